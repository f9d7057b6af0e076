/*
 * Wraps a raw window handle as an IWin32Window so WinForms calls such as MessageBox.Show can use a
 * native window as owner; the handle is stored unchanged.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.RedirectionManager.Manager.Common
{
    /// <summary>
    /// Implements System.Windows.Forms.IWin32Window to wrap our HWND.
    /// </summary>
    public class Win32WindowHandle : IWin32Window
    {
        private IntPtr _hwnd;

        public Win32WindowHandle(IntPtr hwnd)
        {
            _hwnd = hwnd;
        }
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
