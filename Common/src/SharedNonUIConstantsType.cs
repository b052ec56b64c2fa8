/*
 * Holds shared constants: delimiters for splitting and joining strings, key prefixes ending in '='
 * for name=value settings, limits, unit conversion factors and validation phrases.
 */
namespace Common
{
    public static class SharedNonUIConstantsType
    {
        // Required Constants
        public const string COMMA = ",";
        public const string EQUALSIGN = "=";
        public const string COLON = ":";
        public const string COLON_EQUALS = ":=";
        public const string SEMI_COLON = ";";
        /// <summary>
        /// FIELD_DELIMITER and OBJECT_DELIMITER are multi-character sequences, so splitting on them
        /// needs a string-based Split rather than a char-based one.
        /// </summary>
        public const string FIELD_DELIMITER = ";|;";
        public const string OBJECT_DELIMITER = "?|?";
        public const string NAME_VALUE_SEPARATOR = "||";
        public const string VALUE_SEPARATOR = ",";

        public const int MAX_API_FAILURE_COUNT = 5;

        // database constants
        public const string MASTER = "master";
        /// <summary>
        /// Each prefix already ends in '=', so a setting is written as prefix plus value; for
        /// example, COMPUTER_NAME_EQUALS + "host" gives "ComputerName=host".
        /// </summary>
        public const string COMPUTER_NAME_EQUALS = "ComputerName=";
        public const string INSTANCE_NAME_EQUALS = "InstanceName=";
        public const string IS_NT_AUTHENTICATION_NAME_EQUALS = "IsNTAuthentication=";
        public const string USER_NAME_EQUALS = "Username=";
        public const string PASSWORD_EQUALS = "Password=";
        public const string DATABASE_NAME_EQUALS = "DatabaseName=";
        public const string ALL = "All";

        public const string WLWebSvc_AppID = "YOUR_APP_ID";
        public const string WLWebSvc_DevID = "YOUR_DEV_ID";
        public const int MAX_MINUTES_FOR_SCHEDULED_LISTING = 10;

        public const int MAX_PRODUCT_TITLE_LENGTH_ON_EBAY = 80;
        public const int MAX_PRODUCT_SUBTITLE_LENGTH_ON_EBAY = 80;
        /// <summary>
        /// Multiply inches by 2.54 to get centimeters and pounds by 453.592 to get grams; for
        /// example, 10 inches gives 25.4 cm.
        /// </summary>
        public const double CENTIMETERS_PER_INCH = 2.54;
        public const double GRAMS_PER_POUND = 453.592;

        // validation constants
        public const string MUST_BE_UNIQUE = "must be unique";
        public const string ALREADY_HAS_A_DEFAULT = "already has a DEFAULT";
        public const string ALREADY_EXISTS = "already exists";
        public const string DOES_NOT_EXIST = "does not exist";
        public const string ALREADY_HAS_A_PRIMARY_KEY = "already has a primary key";
        public const string DEFAULT_WL_SQL_INSTANCE_NAME = "WonderLister";
        public const string DEFAULT_WL_SQL_DATABASE_NAME = "WonderLister"; 
        /// <summary>
        /// The const members' values are copied into callers at build time, so changing one
        /// requires rebuilding those callers. WHERE, by contrast, is a static field read at run
        /// time and can be reassigned. Its surrounding spaces let it sit between SQL fragments.
        /// </summary>
        public static string WHERE = " WHERE ";
    }
}
