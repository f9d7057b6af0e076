/*
 * Tests the list-state collection and the sync-action helpers. The collection raises
 * PropertyChanged for State only when the new value differs from the current one. Each sync action
 * is classed as either a server change or a local change.
 */
using System.Collections.Generic;
using Dazzle.Model;
using Obrotro.DeliveryServices.Clients.EnumeratorView;
using Xunit;

namespace Obrotro.Tests
{
    public class DazzleModelTests
    {
        [Fact]
        public void StateChangeIsNotifiedOnlyWhenItChanges()
        {
            var collection = new CollectionWithState<string>();
            var changes = new List<string>();
            collection.PropertyChanged += (sender, args) => changes.Add(args.PropertyName);

            Assert.Equal(ListState.Empty, collection.State);
            // Assigning the current value, Empty, raises nothing. Of the next three assignments,
            // only the two real changes are reported.
            collection.State = ListState.Empty;
            Assert.Empty(changes);
            collection.State = ListState.Loading;
            collection.State = ListState.Loading;
            collection.State = ListState.Loaded;
            Assert.Equal(new[] { "State", "State" }, changes);
            Assert.Equal(ListState.Loaded, collection.State);
        }

        [Fact]
        public void SyncActionsAreServerOrLocalChanges()
        {
            Assert.True(SyncAction.AddToServer.IsServerChange());
            Assert.True(SyncAction.RemoveFromServer.IsServerChange());
            Assert.False(SyncAction.AddToHost.IsServerChange());
            Assert.True(SyncAction.AddToHost.IsLocalChange());
            Assert.True(SyncAction.RemoveFromHost.IsLocalChange());
            Assert.False(SyncAction.RemoveFromServer.IsLocalChange());
        }
    }
}
