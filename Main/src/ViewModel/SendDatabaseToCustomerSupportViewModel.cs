/*
 * Backs up the local database, compresses the backup into a zip archive and uploads it to a fixed
 * support FTP server, reporting each stage through Message. The one command runs the whole
 * sequence, and any exception stops it and is shown as an error message.
 */
using System;
using System.IO.Compression;

using Common;

using Main.Helper;

namespace Main.ViewModel
{
    public class SendDatabaseToCustomerSupportViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _sendDatabaseToCustomerSupportCommand;

        #endregion

        #region Properties

        public RelayCommand SendDatabaseToCustomerSupportCommand
        {
            get
            {
                if (_sendDatabaseToCustomerSupportCommand == null)
                    _sendDatabaseToCustomerSupportCommand = new RelayCommand(param => SendDatabaseToCustomerSupport());
                return _sendDatabaseToCustomerSupportCommand;
            }
        }

        #endregion

        public SendDatabaseToCustomerSupportViewModel(BaseViewModel owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Files go into a fixed subfolder of the machine-wide application data folder, which is
        /// created on first use. Names join the customer user ID, "_backup_" and the current tick
        /// count. For user "abc" at 1234 ticks, that gives abc_backup_1234.bak and
        /// abc_backup_1234.zip. The tick count keeps repeated runs from reusing a name.
        /// </summary>
        private void SendDatabaseToCustomerSupport()
        {
            try
            {
                // backup the database
                Message = new InfoMessageType("Database Backup in progress. This may take a long time depending on the volume of data in your local database. Please stand by...");

                string backupFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\DordaNix";

                if (!System.IO.Directory.Exists(backupFilePath))
                {
                    System.IO.Directory.CreateDirectory(backupFilePath);
                }

                // backup file name would be of the form username_backup_ticks
                string backupFileName = MainWindowViewModel.Instance.CustomerUserId + "_backup_" + DateTime.Now.Ticks.ToString();
                string backupFileNameWithExtension = backupFilePath + "\\" + backupFileName + ".bak";

                string error;
                // Errors come back through the out string rather than as an exception. Any
                // non-blank text ends the method before zipping.
                DbManager.BackupDatabase(backupFileNameWithExtension, out error);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    Message = new ErrorMessageType(error);
                    return;
                }

                // Zip the backup file
                Message = new InfoMessageType("Database Backup completed. Compressing the backup. Please stand by...");
                string sourcePath = backupFilePath + "\\" + backupFileName + ".zip";                
                // Create mode makes a new archive and fails if the file already exists. Disposing
                // the archive finishes writing it and releases the file before the upload reads
                // it.
                using (ZipArchive zip = ZipFile.Open(sourcePath, ZipArchiveMode.Create)) //release lock on file when done
                {
                    // The entry is stored under the bare file name, without the folder path.
                    zip.CreateEntryFromFile(backupFileNameWithExtension, backupFileName + ".bak");
                }

                // Upload the zip file to FTP server                
                FTPClient ebayftp = new FTPClient("ftp://ftp.support-uploads.example:8890", "anonymous", "support@mail.example");
                // Connects with anonymous credentials. The first argument is the zip's file name
                // and the second its full local path. Neither the .bak nor the .zip file is
                // deleted afterwards.
                ebayftp.upload(backupFileName + ".zip", sourcePath);

                Message = new InfoMessageType("Database successfully sent to DordaNix Customer Support.");
            }
            catch(Exception ex)
            {
                // Catches failures from every step, including folder creation, zipping and upload,
                // and shows only the exception's message.
                Message = new ErrorMessageType("Database Backup failed. Exception: " + ex.Message);
            }

        }
    }
}
