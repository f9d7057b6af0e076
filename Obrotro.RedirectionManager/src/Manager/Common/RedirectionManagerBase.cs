using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Obrotro.RedirectionManager.COM;
using Microsoft.Win32.SafeHandles;

namespace Obrotro.RedirectionManager.Manager.Common
{
    /// <summary>
    /// A base class for managers that use a pipe to communicate to the client.
    /// </summary>
    public abstract class RedirectionManagerBase : IDisposable, IManager
    {
        public delegate void Delegate_for_OnStatusChanged(int sessionUniqueId);

        public delegate void Delegate_for_OnStopped(int sessionUniqueId);

        private static readonly int SizeInfoLength = "<Size>0x12345678</Size>".Length;

        /// <summary>
        /// How long a caller waits for the client's reply to a request before it gives up.
        /// </summary>
        protected static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(30);

        private readonly String channelName;

        private readonly int sessionId;

        private readonly object readLock = new object();

        /// <summary>
        /// What the last pipe read delivered; 0 at the end of the stream or when the read failed.
        /// </summary>
        private int bytesRead;

        private FileStream pipeStream;

        private SafeFileHandle pipeHandle;

        private Win32WindowHandle parentHandle;

        private InteropCallback interopCallbacks;

        private EventWaitHandle evtHandleSessionRedirManagerRunning;

        private bool evtCreatedNew;

        protected bool isActive;

        private readonly AsyncCallback readAsyncCallback;

        private readonly AsyncCallback writeAsyncCallback;

        public Delegate_for_OnStatusChanged StatusActiveChanged = null;

        public Delegate_for_OnStopped Stopped = null;

        /// <summary>
        /// Constructor for the RedirectionManagerBase. 
        /// A seamless window needs to be passed in to the constructor so that seamless apps are marshalled
        /// properly (see seamless.h in the ICA SDK).
        /// </summary>
        /// <param name="chName">The channel name.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="singleton">Determines whether this manager expects multiple instances of itself.
        /// False: multiple instances are allowed.
        /// True: only one instance is allowed.</param>
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true),
             SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected RedirectionManagerBase(
            int sessionUniqueId,
            InteropCallback callbacks,
            String channelName,
            Win32WindowHandle parent,
            bool singleton)
        {
            this.sessionId = sessionUniqueId;
            this.interopCallbacks = callbacks;
            this.channelName = channelName;
            this.parentHandle = parent;

            readAsyncCallback = new AsyncCallback(this.OnCompletedRead);
            writeAsyncCallback = new AsyncCallback(this.OnCompletedWrite);

            if (singleton)
            {
                String runningEventName = @"Global\ObrotroRedirectionManager-";

                IntPtr sessionMainWindow = IntPtr.Zero;
                if (Callbacks != null && Callbacks.GetSessionMainWindow != null)
                {
                    sessionMainWindow = new IntPtr(Callbacks.GetSessionMainWindow(sessionId));
                }

                if (IntPtr.Zero != sessionMainWindow)
                {
                    runningEventName += (sessionMainWindow.ToString() + "-" + channelName.Trim());
                    try
                    {
                        evtHandleSessionRedirManagerRunning = new EventWaitHandle(
                        false,
                        EventResetMode.ManualReset,
                        runningEventName,
                        out evtCreatedNew);
                        this.KeepAlive = evtCreatedNew;
                    }
                    catch (Exception)
                    {
                        this.KeepAlive = false;
                    }
                }
                else
                {
                    this.KeepAlive = false;
                    return;
                }
            }
            else
            {
                this.KeepAlive = true;
            }
        }

        // The keep alive boolean is used to determine whether this manager is still in use
        protected bool KeepAlive { get; set; }

        public InteropCallback Callbacks
        {
            get { return this.interopCallbacks; }
        }

        public Win32WindowHandle Parent
        {
            get
            {
                return this.parentHandle;
            }
        }

        protected int SessionId
        {
            get
            {
                return sessionId;
            }
        }

        public bool IsActive()
        {
            return isActive;
        }

        public void RegisterEventHandler(ManagerEventHandler code, IntPtr ptrNativeFunction)
        {
            Type type = null;

            switch (code)
            {
                case ManagerEventHandler.OnStatusChanged:
                    type = typeof(Delegate_for_OnStatusChanged);
                    break;

                case ManagerEventHandler.OnStopped:
                    type = typeof(Delegate_for_OnStopped);
                    break;
            }

            this.RegisterEventHandler(code, Marshal.GetDelegateForFunctionPointer(ptrNativeFunction, type));
        }

        public void RegisterEventHandler(ManagerEventHandler code, Delegate method)
        {
            switch (code)
            {
                case ManagerEventHandler.OnStatusChanged:
                    StatusActiveChanged += (Delegate_for_OnStatusChanged)method;
                    break;

                case ManagerEventHandler.OnStopped:
                    Stopped += (Delegate_for_OnStopped)method;
                    break;
            }
        }

        /// <summary>
        /// Polls our pipe until its opened by Dazzle.  KeepAlive must be true.
        /// Receive data from our pipe until it closes.  KeepAlive must be false to return.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void Go()
        {
            if (channelName.Length != 7)
            {
                return;
            }

            while (KeepAlive)
            {
                try
                {
                    // Poll our pipe to wait for our channel number to be opened by dazzle.
                    while (KeepAlive &&
                        Callbacks.GetGlobalChannelNumber.Invoke(SessionId, channelName) == 0)
                    {
                        Thread.Sleep(1000);
                    }

                    if (KeepAlive)
                    {
                        String pipename;
                        do
                        {
                            pipename = @"\\.\pipe\ObrotroRedirectionManager-" + channelName.Trim() + @"-0x" + Convert.ToString(DateTime.Now.Ticks, 16);
                            pipeHandle = UnsafeNamedPipe.CreateVCPipe(pipename);
                            Thread.Sleep(200);
                        }
                        while (KeepAlive && pipeHandle.IsInvalid);

                        if (KeepAlive &&
                            Callbacks.CreateChannelComms.Invoke(SessionId, channelName, pipename))
                        {
                            pipeStream = new FileStream(pipeHandle, FileAccess.ReadWrite, 1024, true);
                            PipeStateChange(true);
                            ReceiveLoop();
                            PipeStateChange(false);
                        }

                        if (!pipeHandle.IsClosed)
                        {
                            UnsafeNamedPipe.ClosePipe(pipeHandle);
                        }
                    }
                }
                catch (Exception)
                {
                    this.PipeStateChange(false);
                    // A pipe created before the failure is closed, so the next pass does not
                    // leave it open.
                    if (pipeHandle != null && !pipeHandle.IsClosed)
                    {
                        UnsafeNamedPipe.ClosePipe(pipeHandle);
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Loop to constantly wait for messages from the redirection pipe and parse them.
        /// </summary>
        protected virtual void ReceiveLoop()
        {
            try
            {
                while (KeepAlive)
                {
                    byte[] info = this.ReadAsync(SizeInfoLength);

                    if (KeepAlive && info.Length == SizeInfoLength)
                    {
                        MemoryStream stream = new MemoryStream(info);
                        XmlReader xmlReader = XmlReader.Create(stream);
                        if (xmlReader.ReadToDescendant("Size") && xmlReader.Read())
                        {
                            int msgLength = Convert.ToInt32(xmlReader.Value, 16);
                            if (msgLength >= 0)
                            {
                                byte[] msg = this.ReadAsync(msgLength);

                                if (KeepAlive && msg.Length == msgLength)
                                {
                                    this.ProcessData(msg);
                                }
                            }
                            else
                            {
                                PipeStateChange(false);
                            }
                        }
                        stream.Close();
                    }
                    else
                    {
                        // A short header means the pipe has ended or failed.
                        break;
                    }
                } // keepalive
            }
            catch (Exception)
            {
            }
        }

        private void OnCompletedRead(IAsyncResult asyncResult)
        {
            try
            {
                bytesRead = pipeStream.EndRead(asyncResult);
            }
            catch
            {
                PipeStateChange(false);
            }
            lock (asyncResult.AsyncState)
            {
                Monitor.Pulse(asyncResult.AsyncState);
            }
        }

        private void OnCompletedWrite(IAsyncResult asyncResult)
        {
            try
            {
                pipeStream.EndWrite(asyncResult);
            }
            catch
            {
                PipeStateChange(false);
            }
        }

        /// <summary>
        /// Read from the redirection pipe.
        /// </summary>
        protected byte[] ReadAsync(int count)
        {
            try
            {
                if (!pipeHandle.IsClosed)
                {
                    byte[] data = new byte[count];
                    int offset = 0;
                    lock (readLock)
                    {
                        // A read may deliver fewer bytes than asked for, so reads repeat until
                        // the data is whole; a read that delivers none means the pipe has ended.
                        while (offset < count)
                        {
                            bytesRead = 0;
                            pipeStream.BeginRead(data, offset, count - offset, readAsyncCallback, readLock);
                            Monitor.Wait(readLock);
                            if (bytesRead == 0)
                            {
                                PipeStateChange(false);
                                return new byte[0];
                            }
                            offset += bytesRead;
                        }
                    }
                    return data;
                }
                PipeStateChange(false);
            }
            catch
            {
                PipeStateChange(false);
            }
            return new byte[0];
        }

        /// <summary>
        /// Write to the redirection pipe.
        /// </summary>
        protected void WriteAsync(String data)
        {
            try
            {
                if (!pipeHandle.IsClosed)
                {
                    byte[] byteData = Encoding.UTF8.GetBytes(data);
                    pipeStream.BeginWrite(byteData, 0, byteData.Length, writeAsyncCallback, null);
                }
                else
                {
                    PipeStateChange(false);
                }
            }
            catch
            {
                PipeStateChange(false);
            }
        }

        /// <summary>
        /// Transmit data to the client.
        /// </summary>
        /// <param name="data">A byte array containing the data.</param>
        protected virtual void TransmitData(byte[] data)
        {
            if (KeepAlive)
            {
                string header = "<Size>0x" + data.Length.ToString("X8", System.Globalization.NumberFormatInfo.InvariantInfo) + "</Size>";
                WriteAsync(header + Encoding.UTF8.GetString(data));
            }
        }

        /// <summary>
        /// Terminates and cleans up our thread by closing the redirection pipe and setting the 
        /// KeepAlive loop condition to false.
        /// </summary>
        public virtual void Stop()
        {
            // Ensures all existing threads are stopped.
            if (this.pipeStream != null)
            {
                try
                {
                    this.pipeStream.Close();
                }
                catch (Exception)
                {
                }
            }

            PipeStateChange(false);

            this.KeepAlive = false;
        }

        /// <summary>
        /// Displays a message to the user.
        /// </summary>
        /// <param name="owner">An object that implements System.Windows.Forms.IWin32Window</param>
        /// <param name="text">Text to display in the window.</param>
        /// <param name="caption">Caption of the window.</param>
        /// <param name="buttons">Buttons to display.</param>
        /// <param name="icon">The icon to display.</param>
        protected void ShowPopup(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (SessionId != -1)
            {
                // Redirect modal dialogs to native.
                if (interopCallbacks != null &&
                    interopCallbacks.StartOrEndSeamlessModalMode != null)
                {
                    interopCallbacks.StartOrEndSeamlessModalMode(SessionId, true);
                }
                // Mark our manager as inactive.
                isActive = false;
                OnStatusActiveChanged();
            }

            // Show our message box (this is blocking).
            MessageBox.Show(owner, text, caption, buttons, icon);

            if (SessionId != -1)
            {
                isActive = true;
                OnStatusActiveChanged();

                if (interopCallbacks != null &&
                    interopCallbacks.StartOrEndSeamlessModalMode != null)
                {
                    interopCallbacks.StartOrEndSeamlessModalMode(SessionId, false);
                }
            }
        }

        protected void OnStatusActiveChanged()
        {
            if (this.StatusActiveChanged != null)
            {
                this.StatusActiveChanged(sessionId);
            }
        }

        protected void OnStopped()
        {
            if (this.Stopped != null)
            {
                this.Stopped(sessionId);
            }
        }

        /// <summary>
        /// Subclass hook to process data from the client.
        /// </summary>
        /// <param name="data">A byte array containing the data.</param>
        protected abstract void ProcessData(byte[] data);

        /// <summary>
        /// Subclass hook to process when the pipe state changes.
        /// </summary>
        /// <param name="newActiveState">A boolean indicating if the pipe is active.</param>
        protected abstract void PipeStateChange(Boolean newActiveState);

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            if (pipeStream != null)
            {
                pipeStream.Dispose();
            }
            if (evtHandleSessionRedirManagerRunning != null)
            {
                evtHandleSessionRedirManagerRunning.Close();
                evtHandleSessionRedirManagerRunning = null;
            }
        }

        public virtual void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
