/*
 * Declares the standard COM IOleCommandTarget interface, used to query and execute commands on a
 * native object, along with the OLECMD record passed to QueryStatus.
 */
using System;
using System.Runtime.InteropServices;

namespace HtmlEditor.IOleCommandTarget
{
    [ComImport(), ComVisible(true), Guid("b722bccb-4e68-101b-a2bc-00aa00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IOleCommandTarget
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing, and the methods must stay
        /// in native vtable order because the interface binds by slot.
        /// </summary>
        [PreserveSig()]
        int QueryStatus(ref Guid pguidCmdGroup, uint cCmds,
                        [MarshalAs(UnmanagedType.LPArray,
                                        SizeParamIndex = 1)]
                        OLECMD[] prgCmds, ref IntPtr pCmdText);

        [PreserveSig()]
        int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdExecOpt,
                 ref object pvaIn, ref object pvaOut);
    }
}

namespace HtmlEditor
{
    /// <summary>
    /// Sequential layout keeps cmdID before cmdf, matching the native field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [ComVisibleAttribute(true)]
    internal struct OLECMD
    {
        private int cmdID;
        private int cmdf;
    }
}
