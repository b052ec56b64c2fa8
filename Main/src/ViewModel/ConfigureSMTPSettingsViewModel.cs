/*
 * Loads the stored email settings into editable properties at construction, falling back to an
 * empty configuration with port 25. SaveEmailConfig validates the values, then writes them back as
 * one comma-separated string under the EmailConfig setting. Both validation errors and the save
 * result are reported through Message.
 */
using Common;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Edits the SMTP server settings that mail to customer support is sent through; they are
    /// stored as the EmailConfig setting and read back by BLManager.ReadEmailConfig.
    /// </summary>
    public class ConfigureSMTPSettingsViewModel : BaseViewModel
    {
        public ConfigureSMTPSettingsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "SMTP Settings";
            EmailConfigDOType emailConfig = BLManager.ReadEmailConfig() ?? new EmailConfigDOType() { Port = "25" };
            ServerName = emailConfig.ServerName;
            Port = emailConfig.Port;
            UserName = emailConfig.UserName;
            Password = emailConfig.Password;
            UseSSL = emailConfig.UseSSL;
        }

        public string ServerName { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseSSL { get; set; }

        public void SaveEmailConfig()
        {
            int port;
            // The port must parse as an int: "587" passes, while "smtp" or an empty port is
            // rejected before anything is saved. The parsed number itself is not used.
            if (string.IsNullOrWhiteSpace(ServerName) || !int.TryParse(Port, out port))
            {
                Message = new ErrorMessageType("A server name and a numeric port are required.");
                return;
            }
            // Joins the values as they stand, e.g.
            // ServerName=smtp1,Port=25,UserName=u,Password=p,UseSSL=False, since a bool prints as
            // True or False.
            string emailSetting = "ServerName=" + ServerName + ",Port=" + Port + ",UserName=" + UserName +
                ",Password=" + Password + ",UseSSL=" + UseSSL;
            MySqlResponseType response = DbManager.SaveSettings(SettingNameEnum.EmailConfig.ToString(), emailSetting);
            // IsSuccessful decides between the error and the info message; the cast gives the
            // conditional operator a common type for both branches.
            Message = !response.IsSuccessful() ? (AbstractMessageType)new ErrorMessageType("The settings could not be saved.") : new InfoMessageType("The settings have been saved.");
        }
    }
}
