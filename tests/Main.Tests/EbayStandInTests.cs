using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using eBayAPIManager.ProductMetadataService;
using eBayAPIManager.SellerProfilesManagementService;
using Shopping = eBayAPIManager.ShoppingService;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Starts the eBay stand-in (stubs/eBayStandIn) with the shipped data file on a free port and builds
    /// eBayAPIManagerType with the QA values, every endpoint pointing at the stand-in as the QA endpoint file would.
    /// </summary>
    public sealed class EbayStandInFixture : IDisposable
    {
        /// <summary>
        /// The token and user the shared manager is bound to; the sign-in test expects FetchToken
        /// to hand back this same token.
        /// </summary>
        public const string Token = "STANDIN-TOKEN-1";
        public const string UserID = "standin_seller";
        private readonly Process _standIn;
        /// <summary>
        /// A fresh folder for each fixture under the temp directory, so runs never share a log
        /// file; Dispose deletes it with its contents.
        /// </summary>
        private readonly string _logFolder = Path.Combine(Path.GetTempPath(), "ebay-standin-tests-" + Guid.NewGuid().ToString("N"));
        private readonly LogManagerType _logManager;

        public eBayAPIManagerType ApiManager { get; }

        public EbayStandInFixture()
        {
            // Walks up from the test binaries' folder until a directory containing stubs is found;
            // that directory becomes the working directory of the process below, so the relative
            // script and data paths resolve from it.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Standard output is redirected, which requires UseShellExecute to be false, so the
            // constructor can block on the first line the script prints.
            _standIn = Process.Start(new ProcessStartInfo("python3",
                $"stubs/eBayStandIn/ebay_standin.py --port {port} --data tests/Main.Tests/Data/ebay-standin.json")
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true
            });
            _standIn.StandardOutput.ReadLine(); // "listening" once it accepts calls

            _logManager = new LogManagerType(Path.Combine(_logFolder, "wlLogs.csv"));
            string url = $"http://{IPAddress.Loopback}:{port}/ws/api.dll";
            // The sign-in URL is interpolated with doubled braces, which leave literal {0} and {1}
            // in the string for string.Format to fill later with RuName and session ID.
            var qaManager = new eBayAPIManagerType(url, ApiNonUIConstants.QATestAccountAppid, ApiNonUIConstants.QATestAccountDevID,
                ApiNonUIConstants.QATestAccountCertID, ApiNonUIConstants.QATestAccountRuName,
                url, ApiNonUIConstants.EBAY_PRODUCT_SERVICE_VERSION, url, ApiNonUIConstants.EBAY_PRODUCT_METADATA_SERVICE_VERSION,
                url, url, ApiNonUIConstants.EBAY_SELLER_PROFILES_MGMT_SERVICE_VERSION, url, ApiNonUIConstants.EBAY_SHOPPING_SERVICE_VERSION,
                $"http://{IPAddress.Loopback}:{port}/signin?RuName={{0}}&SessID={{1}}", _logManager);
            // Tests use a manager bound to the fixture's token and user, not the base QA manager.
            ApiManager = qaManager.CreateInstanceWithAuthToken(Token, UserID);
        }

        public void Dispose()
        {
            // The log manager is closed before its folder is deleted, so the log file is no longer
            // open when the folder is removed.
            _standIn.Kill();
            _standIn.Dispose();
            _logManager.Close();
            Directory.Delete(_logFolder, true);
        }
    }

    public class EbayStandInTests : IClassFixture<EbayStandInFixture>
    {
        private readonly eBayAPIManagerType _api;

        public EbayStandInTests(EbayStandInFixture fixture)
        {
            _api = fixture.ApiManager;
        }

        [Fact]
        public void Trading_ReadsSellerListAndItem()
        {
            // The item ID and the values asserted in this test come from the shipped data file.
            MyApiResponseType list = _api.GetSellerList(SiteCodeType.US, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
            Assert.True(list.IsSuccessful());
            Assert.Contains("110000000001", ((GetSellerListResponseType)list.ApiResponse).ItemArray.Select(i => i.ItemID));

            ItemType item = ((GetItemResponseType)_api.GetItem(SiteCodeType.US, "110000000001").ApiResponse).Item;
            Assert.Equal("The Stand-in Novel, hardcover", item.Title);
            Assert.Equal(19.99, item.SellingStatus.CurrentPrice.Value);
        }

        [Fact]
        public void Trading_AddItemThenEndItem_ChangesTheListing()
        {
            var newItem = new ItemType
            {
                Title = "Test listing", SKU = "T-1", Currency = CurrencyCodeType.USD, Country = CountryCodeType.US,
                ListingType = ListingTypeCodeType.FixedPriceItem, ListingDuration = "Days_7", Quantity = 2,
                StartPrice = new AmountType { Value = 9.5, currencyID = CurrencyCodeType.USD },
                PrimaryCategory = new CategoryType { CategoryID = "377" }
            };
            MyApiResponseType added = _api.AddItem(newItem, SiteCodeType.US);
            Assert.True(added.IsSuccessful());
            // The new listing is found by SKU within an hour either side of now; Single fails if
            // more than one T-1 listing falls in that window.
            MyApiResponseType list = _api.GetSellerList(SiteCodeType.US, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1));
            ItemType listed = ((GetSellerListResponseType)list.ApiResponse).ItemArray.Single(i => i.SKU == "T-1");
            Assert.Equal("Test listing", listed.Title);
            Assert.Equal(ListingStatusCodeType.Active, listed.SellingStatus.ListingStatus);

            // Ending the listing must turn its status from Active to Completed on the next
            // GetItem.
            Assert.True(_api.EndItem(listed.ItemID, EndReasonCodeType.NotAvailable, SiteCodeType.US).IsSuccessful());
            listed = ((GetItemResponseType)_api.GetItem(SiteCodeType.US, listed.ItemID).ApiResponse).Item;
            Assert.Equal(ListingStatusCodeType.Completed, listed.SellingStatus.ListingStatus);
        }

        [Fact]
        public void Trading_ErrorRepliesComeBackAsErrors()
        {
            MyApiResponseType unknownItem = _api.GetItem(SiteCodeType.US, "999");
            Assert.Equal(AckCodeType.Failure, unknownItem.ApiResponse.Ack);
            // Exactly one error message is expected, and its text names the unknown ID.
            Assert.Contains("999", unknownItem.Messages.Single(m => m.MessageType == MessageTypeEnum.Error).Content);

            // A separate manager bound to an unknown token is derived from the shared one, so the
            // fixture's manager keeps its valid token for the other tests.
            MyApiResponseType badToken = _api.CreateInstanceWithAuthToken("NO-SUCH-TOKEN", "nobody").GetUser(SiteCodeType.US);
            Assert.Equal(AckCodeType.Failure, badToken.ApiResponse.Ack);
            Assert.True(badToken.HasErrors());
        }

        [Fact]
        public void Shopping_FindProductsByIsbn()
        {
            MyShoppingServiceResponseType found = _api.FindProductsUsingShoppingService(SiteCodeType.US, Shopping.ProductIDCodeType.ISBN, "9780000000001");
            Assert.True(found.IsSuccessful());
            Assert.Equal("The Stand-in Novel", ((Shopping.FindProductsResponseType)found.ApiResponse).Product.Single().Title);
        }

        [Fact]
        public void SellerProfiles_AddedProfileIsReturned()
        {
            // profileType and siteId are value fields, and the generated proxy sends them only
            // when their Specified flags are true.
            var profile = new PaymentProfile
            {
                profileName = "Test payment", profileType = ProfileType.SellerPaymentProfile, profileTypeSpecified = true,
                siteId = 0, siteIdSpecified = true,
                paymentInfo = new PaymentInfo { acceptedPaymentMethod = new[] { "PayPal" }, paypalEmailAddress = "pay@example.test" }
            };
            MySellerProfilesManagementServiceResponseType added = _api.AddSellerProfile(SiteCodeType.US, profile, null, null);
            Assert.True(added.IsSuccessful());
            // The new profile's ID is taken from the add response and used to read the profile
            // back.
            long profileID = ((AddSellerProfileResponse)added.ApiResponse).paymentProfile.profileId;

            MySellerProfilesManagementServiceResponseType got = _api.GetSellerProfiles(SiteCodeType.US, new[] { profileID });
            PaymentProfile stored = ((GetSellerProfilesResponse)got.ApiResponse).paymentProfileList.Single();
            Assert.Equal("Test payment", stored.profileName);
            Assert.Equal("pay@example.test", stored.paymentInfo.paypalEmailAddress);
        }

        [Fact]
        public void ProductMetadata_CompatibilitySearchNames()
        {
            MyProductMetadataResponseType names = _api.GetCompatibilitySearchNames(SiteCodeType.US, "33559");
            Assert.True(names.IsSuccessful());
            // Assert.Equal compares the sequences element by element, so the names must come back
            // in this exact order.
            Assert.Equal(new[] { "Make", "Model", "Year" },
                ((GetProductSearchNamesResponse)names.ApiResponse).properties[0].propertyName.Select(p => p.propertyName));
        }

        [Fact]
        public void Pictures_UploadedPictureIsServed()
        {
            byte[] picture = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 };
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, picture);

            // On success the error parameter comes back as an empty string; the temp file is
            // deleted before the asserts so a failed assert does not leave it behind.
            string url = _api.UploadPicture(file, SiteCodeType.US, out string error);
            File.Delete(file);
            Assert.Equal(string.Empty, error);
            using (var client = new WebClient())
            {
                // The bytes served at the returned URL must equal the uploaded bytes exactly.
                Assert.Equal(picture, client.DownloadData(url));
            }
        }

        [Fact]
        public void SignIn_SessionThenToken()
        {
            string sessionID = ((GetSessionIDResponseType)_api.GetSessionID(SiteCodeType.US).ApiResponse).SessionID;
            using (var client = new WebClient())
            {
                // the user signs in on the page the program opens for this session
                client.DownloadString(string.Format(_api.eBaySignInURL, _api.RuName, sessionID));
            }
            MyApiResponseType fetched = _api.FetchToken(SiteCodeType.US, sessionID);
            Assert.True(fetched.IsSuccessful());
            Assert.Equal(EbayStandInFixture.Token, ((FetchTokenResponseType)fetched.ApiResponse).eBayAuthToken);
        }
    }
}
