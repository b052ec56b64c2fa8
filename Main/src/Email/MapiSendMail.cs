/*
 * Sends a support mail through Outlook COM automation: it creates the application from a fixed
 * CLSID, logs on to MAPI, addresses the item to the main view model's support address, attaches
 * any files and sends it. Nothing is caught, so COM errors reach the caller.
 */
using System;
using Outlook = Main.Email.Outlook;

namespace Main.Email
{
    class MapiSendMail
    {
        internal static void SendMail(string cc, string subject, string body, string[] attachments)
        {
            Type officeType = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
            Outlook.Application outlook = (Outlook.Application)Activator.CreateInstance(officeType);
            Outlook.NameSpace outlookNamespace = outlook.GetNamespace("MAPI");


            outlookNamespace.Logon(null, null, false, true);
            Outlook.MAPIFolder f = outlookNamespace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
            Outlook._MailItem mi = (Outlook._MailItem)outlook.CreateItem(Outlook.OlItemType.olMailItem);
            mi.To = Main.ViewModel.MainWindowViewModel.Instance.WLSupportEmailID;
            mi.CC = cc;
            mi.Subject = subject;
            mi.Body = body;
            if (attachments != null && attachments.Length > 0)
            {
                int i = 1;
                foreach (string filePath in attachments)
                {
                    // Files are attached by value at positions 1, 2, 3 in array order, and each
                    // shows its full path as its display name.
                    mi.Attachments.Add(filePath, Outlook.OlAttachmentType.olByValue, i++, filePath);
                }
            }
            mi.Send();
        }
    }
}
