/*
 * Static holder for shared state: one super-root item and a collection of shares.
 */
namespace Dazzle.Model
{
	static public class FMD
	{
		#region V3 elements
		static public IFileOrFolder SuperRoot;

		static public CollectionWithState<IFileOrFolder> Shares;
		#endregion
	}
}
