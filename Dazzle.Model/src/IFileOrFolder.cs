/*
 * Defines the status message kinds and the contract for one entry in a file and folder tree. An
 * entry exposes display data and capability flags, its children with their ListState, and its
 * parent. It also exposes actions on the entry, and it raises PropertyChanged so views can follow
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Obrotro.DeliveryServices.Clients.EnumeratorView;

namespace Dazzle.Model
{
    public enum StatusMessageType
    {
        DoneLink,
        DoneSubscription,
        DoneDownload,
        DoneUnsubscribe,
        ErrorSubscription,
        ErrorDownload,
        DoneRefresh,
        ErrorRefresh,
        CancelledRefresh,
        SecondaryDialogClosed,
        SecondaryDialogOpen,
        StartRefresh,
        StartDownload,
        DefaultMessage
    }
    public interface IFileOrFolder : INotifyPropertyChanged
    {
        string Name { get; }
        object ImageFile48 { get; }
        string ToolTipText { get; }
        string LocalPath { get; }

        /// <summary>
        /// Capability and status flags are read-only here; only the implementing type decides them.
        /// </summary>
        bool IsFolder { get; }
        bool IsRoot { get; }
        bool IsDeletable { get; }
        bool IsShareable { get; }
        bool IsSendable { get; }
        bool IsSubscribed { get; }
        bool IsHomeDir { get; }
        bool IsNew { get; }
        bool IsWritable { get; }
        bool ShowsWritableIcon { get; }

        /// <summary>
        /// These two flags are the only settable members, so callers mark which entry is current
        /// and which entries came from a search.
        /// </summary>
        bool IsCurrentFolder { get; set; }
        bool IsSearchResult { get; set; }

        ICollection<IFileOrFolder> Contents { get; }
        /// <summary>
        /// Uses the same ListState type as CollectionWithState, describing how far listing Contents
        /// has progressed.
        /// </summary>
        ListState EnumerationState { get; }
        IFileOrFolder Parent { get; }

        void MakeFocused();
        void Refresh();
        /// <summary>
        /// The owner window is typed as object, so the contract does not depend on any particular
        /// UI library.
        /// </summary>
        void Send(Object ownerWindow);
        void InviteToFolder(Object ownerWindow);
        void CopyLink();
        void Delete();
        void Subscribe();
        void Unsubscribe();
        void OpenWith();
        /// <summary>
        /// Unlike the other actions, Download returns a string.
        /// </summary>
        string Download();
    }
}
