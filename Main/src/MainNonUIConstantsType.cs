/*
 * Holds fixed strings for the non-UI side of the program: relative paths for log, setup and
 * connection property files, FTP settings for uploading error reports and database backups,
 * setting key names, package codes, and web addresses. Only the two web root properties are
 * computed. They read BaseViewModel.RunTimeEnvironment on every access, so their result follows
 * whichever environment is set at that moment.
 */
using Main.ViewModel;

namespace Main
{
    internal static class MainNonUIConstantsType
    {
        /// <summary>
        /// These are relative paths with backslash separators, all under the same top folder, so
        /// the base folder they resolve against is chosen where they are used.
        /// </summary>
        public const string RELATIVE_LOG_PATH_AND_FILE_NAME = @"WonderLister\Logs\wlLogs.csv";
        public const string RELATIVE_SETUP_LOG_PATH_AND_FILE_NAME = @"WonderLister\Logs\wlSetupLogs.txt";
        public const string RELATIVE_SETUP_PATH_AND_FILE_NAME = @"WonderLister\WLSetup.properties";
        public const string RELATIVE_BT_CONNECTION_PARAMS_PATH_AND_FILE_NAME = @"WonderLister\BTConnectionParams.properties";
        public const string RELATIVE_QA_END_POINTS_CONFIG_PATH_AND_FILE_NAME = @"WonderLister\QAEndPointConfig.properties";

        //Error reporting configuration
        public const string WL_FTP_ERROR_REPORTS_ADDR = @"ftp://ftp.uploadhost.example:8889";
        public const string WL_FTP_ERROR_REPORT_UN = @"anonymous";
        public const string WL_FTP_ERROR_REPORT_PWD = @"admin@listingtool.example";

        //DB Backup configuration
        public const string WL_FTP_DB_UPLOAD_ADDR = @"ftp://ftp.uploadhost.example:8890";
        public const string WL_FTP_DB_UPLOADER_UN = @"anonymous";
        public const string WL_FTP_DB_UPLOADER_PWD = @"admin@listingtool.example";
        public const string WL_SUPPORT_EMAIL = @"support@listingtool.example";

        public const string WL_USERID = @"WLUserID";
        public const string WL_PASSWORD = @"WLPwd";

        public const string WL_CUSTOMER_ID = @"WLCustomerID";

        public const string WL_MAX_NBR_ACTIVE_LISTINGS = @"MaxNbrOfActiveListingsAllowed";

        public const string PackageCode50 = "<PACKAGE_CODE_50>";
        public const string PackageCode100 = "<PACKAGE_CODE_100>";
        public const string PackageCode250 = "<PACKAGE_CODE_250>";
        public const string PackageCode500 = "<PACKAGE_CODE_500>";
        public const string PackageCode1000 = "<PACKAGE_CODE_1000>";
        public const string PackageCode2500 = "<PACKAGE_CODE_2500>";
        public const string PackageCode5000 = "<PACKAGE_CODE_5000>";
        public const string PackageCode7500 = "<PACKAGE_CODE_7500>";
        public const string PackageCode10000 = "<PACKAGE_CODE_10000>";
        public const string PackageCodeUnlimited = "<PACKAGE_CODE_UNLIMITED>";
        public const string PackageCodeInvalid = "<PACKAGE_CODE_INVALID>";
        public const string WL_PAGEID_REGISTER = @"register";

        /// <summary>
        /// Sandbox returns the sandbox root, and any other RunTimeEnvironment value falls through
        /// to the non-sandbox root. Both roots end with a slash, so a path can be appended
        /// directly.
        /// </summary>
        public static string WL_WEB_ROOT_ADDR
        {
            get
            {
                if (BaseViewModel.RunTimeEnvironment == RunTimeEnvironmentEnum.Sandbox)
                {
                    return @"http://www.sandbox.listingtool.example/";
                }
                else
                    return @"http://www.listingtool.example/";
            }
        }

        /// <summary>
        /// This is rebuilt from WL_WEB_ROOT_ADDR on each read, so it switches with the environment.
        /// The string ends at the query key, so appending WL_PAGEID_REGISTER yields a string ending
        /// in pid=register.
        /// </summary>
        public static string WL_WEB_HELP_ROOT_ADDR
        {
            get { return WL_WEB_ROOT_ADDR + @"userguide/index.php?pid="; }
        }
    }
}
