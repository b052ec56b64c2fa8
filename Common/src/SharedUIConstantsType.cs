/*
 * Holds user-facing text: status and log message templates, labels for order states, and HTML
 * snippets for insertion into page content.
 */
namespace Common
{
    public sealed class SharedUIConstantsType
    {
        /// <summary>
        /// Private, so no instance can be created; every member is a const reached through the type
        /// name.
        /// </summary>
        private SharedUIConstantsType()
        {
        }

        // Required Constants
        public const string NOT_SPECIFIED = "Not specified";
        /// <summary>
        /// Templates for string.Format, where {0} is replaced by the first argument; for example,
        /// string.Format(UI_MSG_0015, "Save") gives "Method Start executing: Save.".
        /// </summary>
        public const string UI_MSG_0015 = "Method Start executing: {0}.";
        public const string UI_MSG_0016 = "Method End executing: {0}.";
        public const string UI_MSG_0017 = "Started eBay API Call...";
        public const string UI_MSG_0018 = "Ended eBay API Call...";
        /// <summary>
        /// Takes two arguments; for example, string.Format(UI_MSG_0019, "Load",
        /// TimeSpan.FromSeconds(2)) gives "Call Load took 00:00:02.".
        /// </summary>
        public const string UI_MSG_0019 = "Call {0} took {1}.";
        public const string UI_MSG_0022 = "Failed to save {0}";
        public const string UI_MSG_0023 = "NULL Response returned from API";
        public const string UI_MSG_0024 = "API did not return any Ack Code";
        public const string MSG_SAVED_SUCCESSFULLY = "Saved successfully";
        public const string MSG_AUTH_TOKEN_IS_INVALID = "Auth token is invalid.";
        public const string MSG_AUTH_TOKEN_IS_INVALID_FOR_PROFILES = "Authentication failed : Validation of the authentication token in API request failed.";
        public const string DEFAULT_AUTOMATIC_COMMENT_TEXT = "It was a pleasure working with you. Hope you will come back again.";

        public const string ALL = "All";

        /// <summary>
        /// Display labels for three payment and shipping states.
        /// </summary>
        public const string NOT_PAID = "Not Paid";
        public const string PAID_NOT_SHIPPED = "Paid, Not Shipped";
        public const string PAID_AND_SHIPPED = "Paid & Shipped";

        public const string POWERED_BY_WONDERLISTER_IMAGE_NAME = "PoweredByWonderLister.png";
        /// <summary>
        /// A complete HTML block holding a centered image and a linked credit line, with every tag
        /// it opens closed again.
        /// </summary>
        public const string POWERED_BY_WONDERLISTER =
            "<CENTER>" +
            "<IMG SRC='http://listingtool.example/images/PoweredByWonderLister.png' BORDER='0' />" +
            "<BR />" +
            "<FONT FACE='Arial,Helvetica' SIZE='2'>Powered by <A HREF='http://www.listingtool.example'>Wonder Lister</A>" +
            "<BR />" +
            "</FONT>" +
            "</CENTER>";
        //this link explains why Jalrerix may add such a line http://pages.ebay.com/jalrerix/2013/Domestic_launch-blog1.html
        public const string POWERED_BY_JALRERIX_START = @"<br/><br/><center><small> <a href=\""http://pages.ebay.com/jalrerix/\"" target=\""_blank\""><img align=absbottom border=0 src=\""http://www.jalrerixsw.com/bthome/JalrerixB2Shade_GB.bmp\""</img></a></small></center><br/><center><font face=Arial,Helvetica size=2>Powered by <a href=\""http://pages.ebay.com/jalrerix/\"" target=\""_blank\"">";
        /// <summary>
        /// The start snippet ends with an open center, font and anchor element, and this end
        /// snippet closes them in reverse order, so link text is placed between the two.
        /// </summary>
        public const string POWERED_BY_JALRERIX_END = "</a></font></center>";

    }
}
