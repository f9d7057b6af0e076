/*
 * Holds the native side's callbacks as typed delegates in public fields that the managers and
 * controller invoke. A caller hands over either a native function pointer or a ready delegate. The
 * IntPtr overload of RegisterCallback turns a pointer into a delegate of the type matching the
 * code. Both paths end in the Delegate overload, which stores the delegate in the field for that
 * code. Each registration replaces the field's previous delegate, and every field stays null until
 * registered.
 */
using Obrotro.RedirectionManager.COM;
using System;
using System.Runtime.InteropServices;

namespace Obrotro.RedirectionManager.Manager.Common
{
    [Guid("e5a04dab-5d65-448f-b919-79f108f05182")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class InteropCallback : IInteropCallback
    {
        /// <summary>
        /// A result of 0 makes Go sleep a second and ask again, until the channel has a number or
        /// KeepAlive is cleared.
        /// </summary>
        public delegate int Delegate_for_GetGlobalChannelNumber(int sessionUniqueId, string channelName);

        /// <summary>
        /// A false result makes Go skip the receive loop and close the pipe it just created before
        /// its next pass.
        /// </summary>
        public delegate bool Delegate_for_CreateChannelComms(int sessionUniqueId, string channelName, string pipeName);

        public delegate bool Delegate_for_WaitForUIShowup(int sessionUniqueId);

        public delegate bool Delegate_for_StartOrEndSeamlessModalMode(int sessionUniqueId, bool start);

        /// <summary>
        /// Returns a window handle as a 64-bit integer, which callers wrap in IntPtr. The manager
        /// base's singleton path treats 0 as no window.
        /// </summary>
        public delegate Int64 Delegate_for_GetSessionMainWindow(int sessionUniqueId);

        public Delegate_for_GetGlobalChannelNumber GetGlobalChannelNumber = null;

        public Delegate_for_CreateChannelComms CreateChannelComms = null;

        public Delegate_for_WaitForUIShowup WaitForUIShowup = null;

        public Delegate_for_StartOrEndSeamlessModalMode StartOrEndSeamlessModalMode = null;

        public Delegate_for_GetSessionMainWindow GetSessionMainWindow = null;

        /// <summary>
        /// Deprecated method. For COM interface support.
        /// </summary>
        public void RegisterCallback(InteropCallbackFunction code, IntPtr ptrNativeFunction)
        {
            Type type = null;

            // An unlisted code leaves type null, and GetDelegateForFunctionPointer then throws
            // ArgumentNullException.
            switch (code)
            {
                case InteropCallbackFunction.GetGlobalChannelNumber:
                    type = typeof(Delegate_for_GetGlobalChannelNumber);
                    break;

                case InteropCallbackFunction.CreateChannelComms:
                    type = typeof(Delegate_for_CreateChannelComms);
                    break;

                case InteropCallbackFunction.WaitForUIShowup:
                    type = typeof(Delegate_for_WaitForUIShowup);
                    break;

                case InteropCallbackFunction.StartOrEndSeamlessModalMode:
                    type = typeof(Delegate_for_StartOrEndSeamlessModalMode);
                    break;

                case InteropCallbackFunction.GetSessionMainWindow:
                    type = typeof(Delegate_for_GetSessionMainWindow);
                    break;
            }

            this.RegisterCallback(code, Marshal.GetDelegateForFunctionPointer(ptrNativeFunction, type));
        }

        public void RegisterCallback(InteropCallbackFunction code, Delegate method)
        {
            // The cast throws InvalidCastException when method's type does not match the code, and
            // an unlisted code stores nothing. Plain assignment, not +=, means only the latest
            // delegate is called.
            switch (code)
            {
                case InteropCallbackFunction.GetGlobalChannelNumber:
                    GetGlobalChannelNumber = (Delegate_for_GetGlobalChannelNumber)method;
                    break;

                case InteropCallbackFunction.CreateChannelComms:
                    CreateChannelComms = (Delegate_for_CreateChannelComms)method;
                    break;

                case InteropCallbackFunction.WaitForUIShowup:
                    WaitForUIShowup = (Delegate_for_WaitForUIShowup)method;
                    break;

                case InteropCallbackFunction.StartOrEndSeamlessModalMode:
                    StartOrEndSeamlessModalMode = (Delegate_for_StartOrEndSeamlessModalMode)method;
                    break;

                case InteropCallbackFunction.GetSessionMainWindow:
                    GetSessionMainWindow = (Delegate_for_GetSessionMainWindow)method;
                    break;
            }
        }
    }
}
