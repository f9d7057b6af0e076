namespace Dazzle.Model
{
    /// <summary>
    /// The application's global state, handed to downloaders and migration.
    /// </summary>
    public interface IGlobalState
    {
    }
}
