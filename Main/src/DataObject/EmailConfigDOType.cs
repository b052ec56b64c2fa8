namespace Main.DataObject
{
    /// <summary>
    /// The SMTP settings read from the e-mail configuration file.
    /// </summary>
    public class EmailConfigDOType
    {
        public string ServerName { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseSSL { get; set; }
    }
}
