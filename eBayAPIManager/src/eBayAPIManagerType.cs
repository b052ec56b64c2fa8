/*
 * Holds one seller's eBay connection settings and turns them into configured web service proxies.
 * It also offers static lookups that translate an eBay site code into a numeric site ID, a global
 * ID string, a currency list and a country code. The constructor copies each endpoint, version and
 * credential argument into a property and fills two shared static tables that map site codes to
 * numeric IDs and back. CreateInstanceWithAuthToken clones those settings into a new instance that
 * carries another token and user ID. The private Prepare methods build a request URL from these
 * properties and a site code, set a timeout and, for Trading calls, attach credentials before
 * handing the proxy back to the caller.
 */
using System.Collections.Generic;

namespace eBayAPIManager
{
    /// <summary>
    /// responsible for creating API framework object;
    /// </summary>
    public partial class eBayAPIManagerType
    {
        private const string INVALID_AUTH_TOKEN = "Auth token is invalid.";
        private string INTERNAL_ERROR_TO_APPLICATION = "Internal error to the application.";

        #region protected members
        /// <summary>
        /// holds the complete API version info e.g. 847
        /// </summary>
        public string eBayAPIVersion { get { return "847"; } }
        
        /// <summary>
        /// holds the API endpoint
        /// </summary>
        public string eBayTradingApiEndPoint { get; private set; }

        /// <summary>
        /// holds seller specific application id
        /// </summary>
        public string eBayAppId { get; private set; }

        /// <summary>
        /// holds seller specific developer id
        /// </summary>
        public string eBayDevId { get; private set; }

        /// <summary>
        /// holds seller specific application cert
        /// </summary>
        public string eBayCertId { get; private set; }

        /// <summary>
        /// holds the RuName for the application
        /// </summary>
        public string RuName { get; private set; }

        /// <summary>
        /// Base address for product service calls. PrepareCallForProductService appends
        /// "?OPERATION-NAME=..." directly to it, so the value is expected to carry no query string
        /// of its own.
        /// </summary>
        public string eBayProductServiceEndPoint { get; private set; }

        /// <summary>
        /// Sent as the SERVICE-VERSION query parameter on every product service URL built by
        /// PrepareCallForProductService.
        /// </summary>
        public string eBayProductServiceVersion { get; private set; }

        /// <summary>
        /// Base address for product metadata calls. PrepareCallForProductMetadataService appends
        /// its query string to it in the same way as for the product service.
        /// </summary>
        public string eBayProductMetdadataServiceEndPoint { get; private set; }

        /// <summary>
        /// Sent as the SERVICE-VERSION query parameter on product metadata URLs.
        /// </summary>
        public string eBayProductMetadataServiceVersion { get; private set; }

        /// <summary>
        /// Set once by the constructor and passed unchanged to clones made by
        /// CreateInstanceWithAuthToken.
        /// </summary>
        public string eBaySellerProfilesManagementServiceEndPoint { get; private set; }

        /// <summary>
        /// Set once by the constructor and carried over to clones along with the matching endpoint
        /// above.
        /// </summary>
        public string eBaySellerProfilesManagementServiceVersion { get; private set; }

        /// <summary>
        /// Set once by the constructor and copied into each clone made by
        /// CreateInstanceWithAuthToken.
        /// </summary>
        public string eBayShoppingServiceEndPoint { get; private set; }

        /// <summary>
        /// Set once by the constructor and copied into each clone along with the shopping endpoint.
        /// </summary>
        public string eBayShoppingServiceVersion { get; private set; }

        /// <summary>
        /// Set once by the constructor and copied into each clone made by
        /// CreateInstanceWithAuthToken.
        /// </summary>
        public string eBaySignInURL { get; private set; }

        /// <summary>
        /// Unlike the other settings this one has a public setter, so callers can replace it after
        /// construction. A clone made later by CreateInstanceWithAuthToken takes whatever value it
        /// holds at that moment.
        /// </summary>
        public string eBayEPSURL { get; set; }

        /// <summary>
        /// Default token for Trading calls. PrepareCall sends it whenever the caller passes no
        /// non-blank seller token. It stays null when the constructor's optional token argument is
        /// left out.
        /// </summary>
        public string eBayToken { get; private set; }

        /// <summary>
        /// User ID supplied together with the token. It is null when the constructor's optional
        /// argument is left out, and CreateInstanceWithAuthToken replaces it with the value it is
        /// given.
        /// </summary>
        public string UserID { get; private set; }

        /// <summary>
        /// Logger handed in by the constructor. CreateInstanceWithAuthToken passes this same object
        /// to the clone, so an instance and all its clones log through one shared logger.
        /// </summary>
        private Common.LogManagerType LogManager;

        #endregion

        #region Initializing Intl Framework
        /// <summary>
        /// initializes API framework object; Seller token will be populated by default
        /// </summary>
        /// <param name="eBayEndPoint"></param>
        /// <param name="eBayAppId"></param>
        /// <param name="eBayDevId"></param>
        /// <param name="eBayCertId"></param>
        /// <param name="RuName"></param>
        public eBayAPIManagerType(
            string eBayEndPoint, 
            string eBayAppId, 
            string eBayDevId, 
            string eBayCertId, 
            string RuName,
			string eBayProductServiceEndPoint, 
			string eBayProductServiceVersion,
			string eBayProductMetdadataServiceEndPoint, 
			string eBayProductMetadataServiceVersion, 
			string eBayEPSURL, 
			string eBaySellerProfilesManagementServiceEndPoint, 
			string eBaySellerProfilesManagementServiceVersion, 
			string eBayShoppingServiceEndPoint, 
			string eBayShoppingServiceVersion, 
			string eBaySignInURL,
            Common.LogManagerType logManager,
            string eBayAuthToken = null,
            string userID = null
            )
        {
            // Each setting is stored exactly as given, with no null or format checks. A missing
            // endpoint therefore only shows up later, when a Prepare method concatenates it into a
            // URL.
            this.eBayTradingApiEndPoint = eBayEndPoint;
            this.eBayAppId = eBayAppId;
            this.eBayDevId = eBayDevId;
            this.eBayCertId = eBayCertId;
            this.RuName = RuName;
            this.eBayProductServiceEndPoint = eBayProductServiceEndPoint;
            this.eBayProductServiceVersion = eBayProductServiceVersion;
            this.eBayProductMetdadataServiceEndPoint = eBayProductMetdadataServiceEndPoint;
            this.eBayProductMetadataServiceVersion = eBayProductMetadataServiceVersion;
            this.eBayEPSURL = eBayEPSURL;
            this.eBaySellerProfilesManagementServiceEndPoint = eBaySellerProfilesManagementServiceEndPoint;
            this.eBaySellerProfilesManagementServiceVersion = eBaySellerProfilesManagementServiceVersion;
            this.eBayShoppingServiceEndPoint = eBayShoppingServiceEndPoint;
            this.eBayShoppingServiceVersion = eBayShoppingServiceVersion;
            this.eBaySignInURL = eBaySignInURL;

            this.LogManager = logManager;

            // Both values are optional. An instance built without a token can still prepare
            // GetSessionID calls, because PrepareCall attaches no token for that call name. Any
            // other Trading call needs either this token or a sellerToken argument.
            UserID = userID;
            eBayToken = eBayAuthToken;

            // The two lookup tables are used from static methods, so one pair is shared by every
            // instance. They are filled only while empty, in practice by the first construction.
            // Later instances, clones included, skip this block, which also keeps Add from meeting
            // keys that are already present.
            if(mapOfSiteCodeTypeToNumericSiteId.Count == 0) {
                // Site code to numeric ID, 22 entries. For example, Australia maps to 15, UK to 3
                // and US to 0. PrepareCall puts these numbers into the siteid query parameter.
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Australia, 15);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Austria, 16);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Belgium_Dutch, 123);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Belgium_French, 23);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Canada, 2);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.CanadaFrench, 210);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.eBayMotors, 100);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.France, 71);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Germany, 77);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.HongKong, 201);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.India, 203);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Ireland, 205);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Italy, 101);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Malaysia, 207);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Netherlands, 146);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Philippines, 211);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Poland, 212);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Singapore, 216);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Spain, 186);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.Switzerland, 193);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.UK, 3);
                mapOfSiteCodeTypeToNumericSiteId.Add(ebaySvc.SiteCodeType.US, 0);

                // Reverse table holding the same 22 pairs with key and value swapped, so that
                // GetSiteCodeType(15) returns Australia. When a site is added, both lists need the
                // matching pair or the two directions disagree.
                mapOfNumericSiteIdToSiteCodeType.Add(15, ebaySvc.SiteCodeType.Australia);
                mapOfNumericSiteIdToSiteCodeType.Add(16, ebaySvc.SiteCodeType.Austria);
                mapOfNumericSiteIdToSiteCodeType.Add(123, ebaySvc.SiteCodeType.Belgium_Dutch);
                mapOfNumericSiteIdToSiteCodeType.Add(23, ebaySvc.SiteCodeType.Belgium_French);
                mapOfNumericSiteIdToSiteCodeType.Add(2, ebaySvc.SiteCodeType.Canada);
                mapOfNumericSiteIdToSiteCodeType.Add(210, ebaySvc.SiteCodeType.CanadaFrench);
                mapOfNumericSiteIdToSiteCodeType.Add(100, ebaySvc.SiteCodeType.eBayMotors);
                mapOfNumericSiteIdToSiteCodeType.Add(71, ebaySvc.SiteCodeType.France);
                mapOfNumericSiteIdToSiteCodeType.Add(77, ebaySvc.SiteCodeType.Germany);
                mapOfNumericSiteIdToSiteCodeType.Add(201, ebaySvc.SiteCodeType.HongKong);
                mapOfNumericSiteIdToSiteCodeType.Add(203, ebaySvc.SiteCodeType.India);
                mapOfNumericSiteIdToSiteCodeType.Add(205, ebaySvc.SiteCodeType.Ireland);
                mapOfNumericSiteIdToSiteCodeType.Add(101, ebaySvc.SiteCodeType.Italy);
                mapOfNumericSiteIdToSiteCodeType.Add(207, ebaySvc.SiteCodeType.Malaysia);
                mapOfNumericSiteIdToSiteCodeType.Add(146, ebaySvc.SiteCodeType.Netherlands);
                mapOfNumericSiteIdToSiteCodeType.Add(211, ebaySvc.SiteCodeType.Philippines);
                mapOfNumericSiteIdToSiteCodeType.Add(212, ebaySvc.SiteCodeType.Poland);
                mapOfNumericSiteIdToSiteCodeType.Add(216, ebaySvc.SiteCodeType.Singapore);
                mapOfNumericSiteIdToSiteCodeType.Add(186, ebaySvc.SiteCodeType.Spain);
                mapOfNumericSiteIdToSiteCodeType.Add(193, ebaySvc.SiteCodeType.Switzerland);
                mapOfNumericSiteIdToSiteCodeType.Add(3, ebaySvc.SiteCodeType.UK);
                mapOfNumericSiteIdToSiteCodeType.Add(0, ebaySvc.SiteCodeType.US);
            }
        }

        /// <summary>
        /// Returns the numeric site ID through the table indexer. For example, UK gives 3. Its
        /// entries come from the constructor, so a lookup made before any instance exists, or for a
        /// code the constructor never adds, finds no entry.
        /// </summary>
        public static long GetNumericSiteId(eBayAPIManager.ebaySvc.SiteCodeType sideCode) {
            return mapOfSiteCodeTypeToNumericSiteId[sideCode];
        }

        /// <summary>
        /// Inverse of GetNumericSiteId. For example, 0 gives US and 100 gives eBayMotors. Only the
        /// 22 IDs added in the constructor resolve.
        /// </summary>
        public static eBayAPIManager.ebaySvc.SiteCodeType GetSiteCodeType(long sideId) {
            return mapOfNumericSiteIdToSiteCodeType[sideId];
        }

        /// <summary>
        /// Joins the selected site codes into one readable string in collection order. A null or
        /// empty collection returns an empty string before the loop, which keeps the Remove below
        /// from running on an empty string.
        /// </summary>
        public static string GetSitesSelectedAsCSV(Common.MyObservableCollection<ebaySvc.SiteCodeType> sitesSelected) {
            string returnValue = string.Empty;
            if (sitesSelected == null || sitesSelected.Count == 0)
            {
                return returnValue;
            }

            foreach (var siteCode in sitesSelected)
            {
                // Each code's enum name is followed by ", ", the last one included. The trailing
                // separator is stripped after the loop.
                returnValue = returnValue + siteCode.ToString() + ", ";
            }

            // Trim removes the final space and Remove drops the final comma. For [US, UK], "US,
            // UK, " becomes "US, UK," and then "US, UK". For a single site, "Germany, " becomes
            // "Germany".
            returnValue = returnValue.Trim();
            returnValue = returnValue.Remove(returnValue.Length - 1);
            return returnValue;
        }
        
        #region SetGlobalID
        /// <summary>
        /// Maps a site code to the GLOBAL-ID text that both product URL builders send. For example,
        /// Germany gives "EBAY-DE" and Belgium_Dutch gives "EBAY-NLBE". A code with no case here
        /// leaves the result as an empty string, which then goes into the URL unchanged.
        /// </summary>
        private string GetGlobalID(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId)
        {
            string globalID = string.Empty;

            switch(eBaySiteId)
            {
                case eBayAPIManager.ebaySvc.SiteCodeType.Australia:
                    globalID = "EBAY-AU";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Austria:
                    globalID = "EBAY-AT";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_Dutch:
                    globalID = "EBAY-NLBE";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_French:
                    globalID = "EBAY-FRBE";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Canada:
                    globalID = "EBAY-ENCA";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.CanadaFrench:
                    globalID = "EBAY-FRCA";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors:
                    globalID = "EBAY-MOTOR";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.France:
                    globalID = "EBAY-FR";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Germany:
                    globalID = "EBAY-DE";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.HongKong:
                    globalID = "EBAY-HK";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.India:
                    globalID = "EBAY-IN";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Ireland:
                    globalID = "EBAY-IE";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Italy:
                    globalID = "EBAY-IT";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Malaysia:
                    globalID = "EBAY-MY";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Netherlands:
                    globalID = "EBAY-NL";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Philippines:
                    globalID = "EBAY-PH";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Poland:
                    globalID = "EBAY-PL";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Singapore:
                    globalID = "EBAY-SG";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Spain:
                    globalID = "EBAY-ES";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Switzerland:
                    globalID = "EBAY-CH";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.UK:
                    globalID = "EBAY-GB";
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.US:
                    globalID = "EBAY-US";
                    break;
            }

            return globalID;
        }
        #endregion

        #region GetSupportedCurrenciesForSite
        /// <summary>
        /// Builds a new collection on each call, so a caller can change it without affecting later
        /// calls. Canada and CanadaFrench each get two entries, CAD then USD in that order. Every
        /// other listed site gets exactly one currency name, and any code not listed falls through
        /// to default and gets USD.
        /// </summary>
        public static Common.MyObservableCollection<string> GetSupportedCurrenciesForSite(eBayAPIManager.ebaySvc.SiteCodeType siteCode) {
        
            Common.MyObservableCollection<string> supportedCurrencies = new Common.MyObservableCollection<string>();

            switch(siteCode) {

                case eBayAPIManager.ebaySvc.SiteCodeType.Australia:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.AUD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Austria:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_Dutch:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_French:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Canada:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.CAD.ToString());
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.USD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.CanadaFrench:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.CAD.ToString());
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.USD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.USD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.France:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Germany:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.HongKong:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.HKD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.India:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.INR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Ireland:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Italy:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Malaysia:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.MYR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Netherlands:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Philippines:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.PHP.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Poland:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.PLN.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Singapore:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.SGD.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Spain:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.EUR.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Switzerland:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.CHF.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.UK:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.GBP.ToString());
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.US:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.USD.ToString());
                    break;

                default:
                    supportedCurrencies.Add(eBayAPIManager.ebaySvc.CurrencyCodeType.USD.ToString());
                    break;
            }

            return supportedCurrencies;
        }
        #endregion

        #region GetCountryCodeForSite
        /// <summary>
        /// Both Belgium variants map to BE and both Canada variants map to CA. eBayMotors shares US
        /// with the US site, and any code not listed also falls back to US through the default
        /// branch.
        /// </summary>
        public static eBayAPIManager.ebaySvc.CountryCodeType GetCountryCodeForSite(eBayAPIManager.ebaySvc.SiteCodeType siteCode) {

            eBayAPIManager.ebaySvc.CountryCodeType countryCode;
            switch(siteCode) {

                case eBayAPIManager.ebaySvc.SiteCodeType.Australia:
                    countryCode = ebaySvc.CountryCodeType.AU;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Austria:
                    countryCode = ebaySvc.CountryCodeType.AT;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_Dutch:
                    countryCode = ebaySvc.CountryCodeType.BE;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Belgium_French:
                    countryCode = ebaySvc.CountryCodeType.BE;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Canada:
                    countryCode = ebaySvc.CountryCodeType.CA;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.CanadaFrench:
                    countryCode = ebaySvc.CountryCodeType.CA;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors:
                    countryCode = ebaySvc.CountryCodeType.US;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.France:
                    countryCode = ebaySvc.CountryCodeType.FR;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Germany:
                    countryCode = ebaySvc.CountryCodeType.DE;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.HongKong:
                    countryCode = ebaySvc.CountryCodeType.HK;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.India:
                    countryCode = ebaySvc.CountryCodeType.IN;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Ireland:
                    countryCode = ebaySvc.CountryCodeType.IE;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Italy:
                    countryCode = ebaySvc.CountryCodeType.IT;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Malaysia:
                    countryCode = ebaySvc.CountryCodeType.MY;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Netherlands:
                    countryCode = ebaySvc.CountryCodeType.NL;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Philippines:
                    countryCode = ebaySvc.CountryCodeType.PH;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Poland:
                    countryCode = ebaySvc.CountryCodeType.PL;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Singapore:
                    countryCode = ebaySvc.CountryCodeType.SG;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Spain:
                    countryCode = ebaySvc.CountryCodeType.ES;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.Switzerland:
                    countryCode = ebaySvc.CountryCodeType.CH;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.UK:
                    countryCode = ebaySvc.CountryCodeType.GB;
                    break;

                case eBayAPIManager.ebaySvc.SiteCodeType.US:
                    countryCode = ebaySvc.CountryCodeType.US;
                    break;

                default:
                    countryCode = ebaySvc.CountryCodeType.US;
                    break;
            }
            return countryCode;
        }
        #endregion



        /// <summary>
        /// Copies the keys of the numeric-to-site table into a new array sized to the table's
        /// count, giving one entry per site added in the constructor. The order is the order in
        /// which the table enumerates its keys.
        /// </summary>
        public static long[] GetSiteIds() {
            long[] siteIds = new long[mapOfNumericSiteIdToSiteCodeType.Count];
            mapOfNumericSiteIdToSiteCodeType.Keys.CopyTo(siteIds,0);
            return siteIds;
        }

        #endregion
        #region CreateInstanceWithAuthToken
        /// <summary>
        /// Create a new framework object based on the auth token passed to this funcion
        /// </summary>
        /// <param name="eBayAuthToken"></param>
        /// <returns></returns>
        public eBayAPIManagerType CreateInstanceWithAuthToken(string eBayAuthToken, string userID)
        {
            // Builds a separate instance that copies each endpoint, version, credential and the
            // logger from this one, replacing only the token and user ID. This instance is left as
            // it was. The site tables are already filled by then, so this constructor call skips
            // refilling them.
            eBayAPIManagerType i_eBAYAPIMgr = new eBayAPIManagerType(this.eBayTradingApiEndPoint,
                this.eBayAppId, this.eBayDevId,
                this.eBayCertId, RuName,
				eBayProductServiceEndPoint, eBayProductServiceVersion,
				eBayProductMetdadataServiceEndPoint, eBayProductMetadataServiceVersion, eBayEPSURL, 
				eBaySellerProfilesManagementServiceEndPoint, eBaySellerProfilesManagementServiceVersion, 
				eBayShoppingServiceEndPoint, eBayShoppingServiceVersion, eBaySignInURL, 
                this.LogManager, eBayAuthToken, userID);

            return i_eBAYAPIMgr;
        }
        #endregion

        #region PrepareCall
        /// <summary>
        /// prepares the eBay API service object for the given call
        /// </summary>
        private ebaySvc.eBayAPIInterfaceService PrepareCall(string callName, ebaySvc.SiteCodeType eBaySiteId = ebaySvc.SiteCodeType.US, int timeOut = 0, string sellerToken = null)
        {
            // Builds the Trading URL from the endpoint and query parameters. For example, callName
            // "GetItem" on UK gives endpoint?callname=GetItem&siteid=3&appid=<app
            // id>&version=847&routing=default. GetNumericSiteId runs before the proxy is created,
            // so a site missing from the table stops the call at this point.
            string stEBayUrl = this.eBayTradingApiEndPoint + "?callname=" +
                                    callName + "&siteid=" +
                                    GetNumericSiteId(eBaySiteId) + "&appid=" +
                                    this.eBayAppId + "&version=" +
                                    this.eBayAPIVersion + "&routing=default";

            ebaySvc.eBayAPIInterfaceService ebay = new ebaySvc.eBayAPIInterfaceService();

            // A positive timeOut is used as given. Zero, the default, or a negative value falls
            // back to 300000.
            if(timeOut > 0)
            {
                ebay.Timeout = timeOut;
            }
            else
            {
                 //files will be large hence timeout needs to be increased
                ebay.Timeout = 300000;
            }

            // The proxy is pointed at the per-call URL built above, so each prepared proxy serves
            // only the call name and site it was made for.
            ebay.Url = stEBayUrl;

            //Setup for Making the Calls
            ebay.RequesterCredentials = new ebaySvc.CustomSecurityHeaderType();

            // Call names are compared case-insensitively through ToLower, so callName must not be
            // null. A call named GetSessionID in any casing gets no auth token. Every other call
            // gets sellerToken when it has non-whitespace text, and otherwise gets this instance's
            // eBayToken.
            if(!callName.ToLower().Equals("GetSessionID".ToLower()))
            {
                if(string.IsNullOrWhiteSpace(sellerToken))
                {
                    ebay.RequesterCredentials.eBayAuthToken = this.eBayToken;
                }
                else
                {
                    ebay.RequesterCredentials.eBayAuthToken = sellerToken;
                }
            }

            // App, dev and cert IDs are attached to every Trading call, GetSessionID included, and
            // always come from this instance's settings.
            ebay.RequesterCredentials.Credentials = new ebaySvc.UserIdPasswordType();
            ebay.RequesterCredentials.Credentials.AppId = eBayAppId;
            ebay.RequesterCredentials.Credentials.DevId = eBayDevId;
            ebay.RequesterCredentials.Credentials.AuthCert = eBayCertId;

            return ebay;
        }
        #endregion

        #region PrepareCallForProductService
        /// <summary>
        /// Builds a product service proxy for one operation on one site. For example, Germany gives
        /// GLOBAL-ID=EBAY-DE, and the OPERATION-NAME is the callName as given. The site defaults to
        /// US, which yields EBAY-US. Unlike PrepareCall, this method attaches no token or cert; the
        /// proxy relies on the app ID in the query string.
        /// </summary>
        private ProductService.ProductService PrepareCallForProductService(string callName, ebaySvc.SiteCodeType eBaySiteId = ebaySvc.SiteCodeType.US, int timeOut = 0, string sellerToken = null)
        {
            string globalID = GetGlobalID(eBaySiteId);

            string stProductServiceUrl = eBayProductServiceEndPoint + "?OPERATION-NAME=" + 
                                        callName + "&SECURITY-APPNAME=" +
                                        eBayAppId + "&SERVICE-VERSION=" + 
                                        eBayProductServiceVersion + "&GLOBAL-ID=" +
                                        globalID + "&RESPONSE-DATA-FORMAT=XML";

            ProductService.ProductService service = new ProductService.ProductService();

            // Same timeout rule as PrepareCall: a positive value is used, and anything else
            // becomes 300000.
            if (timeOut > 0)
            {
                service.Timeout = timeOut;
            }
            else
            {
                service.Timeout = 300000;
            }

            service.Url = stProductServiceUrl;

            // The proxy sends the running process's default network credentials; no eBay
            // credential header is set on it here.
            service.UseDefaultCredentials = true;

            return service;
        }
        #endregion

        #region PrepareCallForProductMetadataService
        /// <summary>
        /// Mirrors PrepareCallForProductService for the metadata endpoint and version, with one
        /// difference: here the site comes first and has no default. The GLOBAL-ID again comes from
        /// GetGlobalID, so a site without a case there yields an empty GLOBAL-ID value.
        /// </summary>
        private ProductMetadataService.ProductMetadataService PrepareCallForProductMetadataService(ebaySvc.SiteCodeType eBaySiteId, string callName, int timeOut = 0)
        {
            string globalID = GetGlobalID(eBaySiteId);

            string stProductMetadataServiceUrl = eBayProductMetdadataServiceEndPoint + "?OPERATION-NAME=" +
                                        callName + "&SECURITY-APPNAME=" +
                                        eBayAppId + "&SERVICE-VERSION=" +
                                        eBayProductMetadataServiceVersion + "&GLOBAL-ID=" +
                                        globalID + "&RESPONSE-DATA-FORMAT=XML";

            ProductMetadataService.ProductMetadataService service = new ProductMetadataService.ProductMetadataService();
            // A positive timeOut is used as given. Zero, the default, or a negative value becomes
            // 300000, as in the other two builders.
            if (timeOut > 0)
            {
                service.Timeout = timeOut;
            }
            else
            {
                service.Timeout = 300000;
            }

            service.Url = stProductMetadataServiceUrl;

            // Default process credentials are used, and the app ID travels only as
            // SECURITY-APPNAME in the URL.
            service.UseDefaultCredentials = true;

            return service;
        }
        #endregion
    }
}
