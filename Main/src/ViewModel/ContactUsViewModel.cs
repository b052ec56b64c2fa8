/*
 * Validates the three required fields and splits the attachment paths. When
 * BLManager.ReadEmailConfig returns a configuration, the message is sent through SendMail with
 * those server settings to MainWindowViewModel.Instance.WLSupportEmailID. Otherwise the user's
 * address, subject, text and attachments are handed to MapiSendMail.SendMail. On the SendMail path
 * the user's address is both the sender and the copy recipient. Success, or any exception from
 * either path, ends up as the Message shown to the user.
 */
using System;
using Common;
using Main.DataObject;
using Main.Email;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Writes to customer support: through the SMTP server configured in the settings when there
    /// is one, else through the local Outlook client.
    /// </summary>
    public class ContactUsViewModel : BaseViewModel
    {
        private RelayCommand _sendCommand;
        private string _emailAddress;
        private string _subject;
        private string _messageText;

        public ContactUsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Contact Us";
        }

        public RelayCommand SendCommand
        {
            // Created on first use and then reused.
            get { return _sendCommand ?? (_sendCommand = new RelayCommand(p => Send())); }
        }

        /// <summary>
        /// The user's address: the sender, and a copy goes to it.
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { SetNotifyingProperty(() => EmailAddress, ref _emailAddress, value); }
        }

        public string Subject
        {
            get { return _subject; }
            set { SetNotifyingProperty(() => Subject, ref _subject, value); }
        }

        public string MessageText
        {
            get { return _messageText; }
            set { SetNotifyingProperty(() => MessageText, ref _messageText, value); }
        }

        /// <summary>
        /// Paths of the files to attach, separated by semicolons.
        /// </summary>
        public string Attachments { get; set; }

        private void Send()
        {
            // All three must have non-blank text; text made only of whitespace counts as missing.
            if (string.IsNullOrWhiteSpace(EmailAddress) || string.IsNullOrWhiteSpace(Subject) || string.IsNullOrWhiteSpace(MessageText))
            {
                Message = new ErrorMessageType("Your email address, the subject and the message are required.");
                return;
            }
            // "a.txt;b.pdf" becomes two paths, and a blank field passes null so nothing is
            // attached. Paths are not trimmed, so in "a.txt; b.pdf" the second path keeps its
            // leading space.
            string[] attachments = string.IsNullOrWhiteSpace(Attachments) ? null : Attachments.Split(';');
            try
            {
                // The configuration is fetched on each send rather than at construction.
                EmailConfigDOType emailConfig = BLManager.ReadEmailConfig();
                if (emailConfig != null)
                {
                    SendMail sendMail = new SendMail();
                    sendMail.ServerName = emailConfig.ServerName;
                    // A blank port leaves SendMail's own port value. A non-numeric one makes
                    // Convert.ToInt32 throw a FormatException, which the catch below reports.
                    if (!string.IsNullOrWhiteSpace(emailConfig.Port))
                        sendMail.Port = Convert.ToInt32(emailConfig.Port);
                    sendMail.UserName = emailConfig.UserName;
                    sendMail.Password = emailConfig.Password;
                    sendMail.UseSSL = emailConfig.UseSSL;
                    sendMail.From = EmailAddress;
                    sendMail.To = MainWindowViewModel.Instance.WLSupportEmailID;
                    sendMail.CC = EmailAddress;
                    sendMail.Subject = Subject;
                    sendMail.Message = MessageText;
                    sendMail.FileNames = attachments;
                    sendMail.send();
                }
                else
                {
                    MapiSendMail.SendMail(EmailAddress, Subject, MessageText, attachments);
                }
                // Reached only when the chosen sending path returned without throwing.
                Message = new InfoMessageType("Your message has been sent to customer support.");
            }
            catch (Exception ex)
            {
                // Any failure on either path, including a bad port, is shown with the exception's
                // text, and the fields keep their contents.
                Message = new ErrorMessageType("The message could not be sent: " + ex.Message);
            }
        }
    }
}
