/*
 * Sorts sync actions into server-side or host-side changes using pattern matching.
 */
namespace Dazzle.Model
{
    public static class SyncActionExtensions
    {
        /// <summary>
        /// Any action other than these four returns false from both checks.
        /// </summary>
        public static bool IsServerChange(this SyncAction action) => action is SyncAction.AddToServer or SyncAction.RemoveFromServer;
        public static bool IsLocalChange(this SyncAction action) => action is SyncAction.AddToHost or SyncAction.RemoveFromHost;
    }
}
