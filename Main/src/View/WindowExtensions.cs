/*
 * Wraps a WPF window's native handle in a Windows Forms IWin32Window, so that a Windows Forms
 * dialog can take the window as its owner.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Main.View
{
    /// <summary>
    /// Lets a WPF window own a Windows Forms dialog.
    /// </summary>
    public static class WindowExtensions
    {
        public static System.Windows.Forms.IWin32Window GetWin32Window(this Window window)
        {
            // WindowInteropHelper.Handle is zero until the window's native window has been
            // created.
            return new Win32Window(new WindowInteropHelper(window).Handle);
        }

        private class Win32Window : System.Windows.Forms.IWin32Window
        {
            public Win32Window(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
