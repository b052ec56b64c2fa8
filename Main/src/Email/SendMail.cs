/*
 * Holds SMTP settings, addresses, subject, body and attachment paths assigned through its
 * properties, then builds and sends one message when send() is called. The fields must be set
 * before send(), which reads them directly rather than through the properties. Each call creates a
 * new SmtpClient and MailMessage and disposes both afterwards, whether or not sending succeeded.
 * Attachment paths collect in a list across every assignment to FileNames, so one instance keeps
 * attaching files that were added for earlier sends.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Collections;
using System.IO;

namespace Main.Email
{
    /** class: SendMail
     * 
     *  Enables the sending of email.
     */
    class SendMail
    {
        #region Constructor

        #region Private Variables

        private string smtpHost;
        private string userName;
        private string password;
        private bool useSSL;
        private string sendersEmail;
        private string recipientsEmail;
        private string copyEmailTo;
        private string emailText;
        private string subject;
        /// <summary>
        /// Defaults to 25, the standard SMTP port, until Port is assigned.
        /// </summary>
        private int port = 25;

        #endregion

        #region Public Accessors

        internal string ServerName
        {
            get
            {
                return smtpHost;
            }
            set
            {
                smtpHost = value;
            }
        }

        internal int Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        internal string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        internal string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        internal bool UseSSL
        {
            get
            {
                return useSSL;
            }
            set
            {
                useSSL = value;
            }
        }

        internal string From
        {
            get
            {
                return sendersEmail;
            }
            set
            {
                sendersEmail = value;
            }
        }

        internal string To
        {
            get
            {
                return recipientsEmail;
            }
            set
            {
                recipientsEmail = value;
            }
        }

        /// <summary>
        /// The string is later passed to MailMessage.CC.Add, which accepts a single address or a
        /// comma-separated list of addresses.
        /// </summary>
        internal string CC
        {
            get
            {
                return copyEmailTo;
            }
            set
            {
                copyEmailTo = value;
            }
        }

        internal string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        internal string Message
        {
            get
            {
                return emailText;
            }
            set
            {
                emailText = value;
            }
        }

        /// <summary>
        /// Stores paths as untyped objects. Nothing in this class ever removes an entry, so the
        /// list only grows.
        /// </summary>
        private ArrayList fileNames = new ArrayList();

        internal string[] FileNames
        {
            set
            {
                // Appends instead of replacing: assigning {"a.txt"} and then {"b.txt"} leaves both
                // paths in the list. Assigning null is ignored.
                if (value != null)
                {
                    fileNames.AddRange(value);
                }
            }
            get
            {
                // Returns a new array copy, so changing the returned array does not change the
                // stored list.
                return (String[])fileNames.ToArray(typeof(string));
            }

        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Any exception from building the message or from SmtpClient.Send reaches the caller. Send
        /// failures propagate only after the client and message have been disposed.
        /// </summary>
        internal void send()
        {
            SmtpClient smtpClient =
                new SmtpClient(smtpHost, port);

            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

            // A null or empty user name falls back to the default credentials of the process's
            // security context. Otherwise the password is used as given, even if it is null.
            if (userName != null && userName.Length > 0)
            {
                smtpClient.Credentials =
                    new NetworkCredential(userName, password);
            }
            else
            {
                smtpClient.Credentials = CredentialCache.DefaultNetworkCredentials;
            }

            // EnableSsl is applied on whichever port is configured. It does not change the port.
            smtpClient.EnableSsl = useSSL;

            // MailAddress throws on a null, empty or malformed address, so a missing From or To
            // fails here, before any connection is made.
            MailAddress fromAddress =
                new MailAddress(sendersEmail);

            MailAddress toAddress =
                new MailAddress(recipientsEmail);

            MailMessage mailMessage =
                new MailMessage(fromAddress, toAddress);

            mailMessage.Body = emailText;
            // Encoding the body and subject as UTF-8 keeps non-ASCII text intact in the message
            // headers and content.
            mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mailMessage.Subject = subject;
            mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;

            if (copyEmailTo != null && copyEmailTo.Length > 0)
            {
                mailMessage.CC.Add(copyEmailTo);
            }

            if (fileNames != null && fileNames.Count > 0)
            {
                for (int i = 0; i < fileNames.Count; i++)
                {
                    string fileName = (string)fileNames[i];
                    // Every file is sent as generic binary data whatever its extension. The path
                    // is opened when the attachment is created, so a missing or unreadable file
                    // throws at this point.
                    Attachment attachment =
                        new System.Net.Mail.Attachment(fileName, MediaTypeNames.Application.Octet);

                    ContentDisposition disposition = attachment.ContentDisposition;
                    // Copies the file system timestamps into the Content-Disposition header, so
                    // the recipient sees the file's own creation, write and access times.
                    disposition.CreationDate = System.IO.File.GetCreationTime(fileName);
                    disposition.ModificationDate = System.IO.File.GetLastWriteTime(fileName);
                    disposition.ReadDate = System.IO.File.GetLastAccessTime(fileName);

                    mailMessage.Attachments.Add(attachment);
                }
            }

            // The finally block disposes both objects even when Send throws.
            try
            {
                smtpClient.Send(mailMessage);
            }
            finally
            {
                // Disposing the message also releases the attachment file streams.
                mailMessage.Dispose();
                smtpClient.Dispose();
            }
        }
        #endregion
    }
}
