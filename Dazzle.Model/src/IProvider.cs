namespace Dazzle.Model
{
    /// <summary>
    /// A provider of an account's resources.
    /// </summary>
    public interface IProvider
    {
    }
}
