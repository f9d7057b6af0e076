namespace Dazzle.Model
{
    /// <summary>
    /// A change that synchronization makes on the server or on this host.
    /// </summary>
    public enum SyncAction
    {
        AddToServer,
        RemoveFromServer,
        AddToHost,
        RemoveFromHost
    }
}
