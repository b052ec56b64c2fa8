/*
 * Declares late-bound COM interfaces for Outlook's application, namespace, folder, mail item and
 * attachment collection, plus three enums that each hold one Outlook constant used when creating,
 * filing or attaching items.
 */
using System;
using System.Runtime.InteropServices;

// The parts of Outlook's automation objects that MapiSendMail uses. Each is reached through its
// IDispatch interface (the IID below), so members are found by name on the running Outlook.
namespace Main.Email.Outlook
{
    /// <summary>
    /// All five interfaces carry the same IDispatch IID, so an Outlook object casts to any of them
    /// and each call is resolved by member name; a misspelled or absent member fails only when it
    /// is called.
    /// </summary>
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        NameSpace GetNamespace(string type);
        object CreateItem(OlItemType itemType);
    }

    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface NameSpace
    {
        /// <summary>
        /// Every argument is typed object because IDispatch passes arguments as variants, which
        /// lets a caller supply values of any type.
        /// </summary>
        void Logon(object profile, object password, object showDialog, object newSession);
        MAPIFolder GetDefaultFolder(OlDefaultFolders folderType);
    }

    /// <summary>
    /// Declares no members; it only gives GetDefaultFolder a return type.
    /// </summary>
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MAPIFolder
    {
    }

    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _MailItem
    {
        string To { get; set; }
        string CC { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        Attachments Attachments { get; }
        void Send();
    }

    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Attachments
    {
        /// <summary>
        /// As with Logon, the arguments are objects passed through to Outlook unchanged.
        /// </summary>
        object Add(object source, object type, object position, object displayName);
    }

    public enum OlItemType
    {
        /// <summary>
        /// The value is handed to Outlook as is, so it must equal Outlook's own constant.
        /// </summary>
        olMailItem = 0
    }

    public enum OlDefaultFolders
    {
        /// <summary>
        /// The value is handed to Outlook as is, so it must equal Outlook's own constant.
        /// </summary>
        olFolderOutbox = 4
    }

    public enum OlAttachmentType
    {
        /// <summary>
        /// The value is handed to Outlook as is, so it must equal Outlook's own constant.
        /// </summary>
        olByValue = 1
    }
}
