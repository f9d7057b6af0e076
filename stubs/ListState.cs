// Stand-in for Obrotro.DeliveryServices.Clients.EnumeratorView, the enumeration view that part
// 008's CollectionWithState and IFileOrFolder take their list state from.
namespace Obrotro.DeliveryServices.Clients.EnumeratorView
{
    /// <summary>
    /// Whether a list's contents are empty, loading or loaded.
    /// </summary>
    public enum ListState
    {
        Empty,
        Loading,
        Loaded
    }
}
