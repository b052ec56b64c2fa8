/*
 * Lets the user view and edit the endpoint URLs used against the QA environment, and keeps them in
 * a key=value properties file. The constructor reads that file into the seven string properties.
 * When the file is absent, it fills them with built-in QA defaults and creates the folder without
 * writing the file. SetURLsCommand writes all seven properties back in one pass, so the file
 * exists only after the user has saved once. Successful loads and writes are reported through
 * Message.
 */
using Common;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace Main.ViewModel
{
  public class EndPointEditorViewModel : BaseViewModel
  {
    #region Private Members

    #region Constants

    /// <summary>
    /// Each key keeps its trailing '=' so it can be compared with parts[0] + "=" when reading and
    /// put straight before the value when writing. Changing any key's text stops files already
    /// saved from supplying that value, since reading matches the exact key.
    /// </summary>
    private const string SIGNIN_END_POINT_EQUALS = "eBaySignInEndPoint=";

    private const string TRADING_API_END_POINT_EQUALS = "eBayTradingApiEndPoint=";

    private const string PRODUCT_SERVICE_END_POINT_EQUALS = "eBayProductServiceEndPoint=";
    private const string PRODUCT_METADATA_SERVICE_END_POINT_EQUALS = "eBayProductMetdadataServiceEndPoint=";

    private const string SELLER_PROFILES_END_POINT_EQUALS = "eBaySellerProfilesManagementServiceEndPoint=";

    private const string SHOPPING_SERVICE_END_POINT_EQUALS = "eBayShoppingServiceEndPoint=";

    private const string EPS_END_POINT_EQUALS = "eBayEPSURL=";

    #endregion Constants


    #region Commands

    RelayCommand _setURLsCommand;
    
    #region SetURLsCommand

    /// <summary>
    /// Always enabled; each run overwrites the whole file with the current property values.
    /// </summary>
    public RelayCommand SetURLsCommand
    {
      get
      {
        if (_setURLsCommand == null)
          _setURLsCommand = new RelayCommand(p => this.SetURLs());

        return _setURLsCommand;
      }
    }

    #endregion SetURLsCommand

    #endregion Commands

    // member variables
    private string _eBaySignInEndPoint;
    private string _eBayTradingApiEndPoint;
    private string _eBayProductServiceEndPoint;
    private string _eBayProductMetdadataServiceEndPoint;
    private string _eBaySellerProfilesManagementServiceEndPoint;
    private string _eBayShoppingServiceEndPoint;
    private string _eBayEPSURL;

    #endregion Private Members

    #region Public Properties

    // Properties
    public string eBaySignInEndPoint
    {
      get => _eBaySignInEndPoint;
      set
      {
        if (_eBaySignInEndPoint != value)
        {
          _eBaySignInEndPoint = value;
          OnPropertyChanged("eBaySignInEndPoint");
        }
      }
    }
    public string eBayTradingApiEndPoint
    {
      get => _eBayTradingApiEndPoint;
      set
      {
        if (_eBayTradingApiEndPoint != value)
        {
          _eBayTradingApiEndPoint = value;
          OnPropertyChanged("eBayTradingApiEndPoint");
        }
      }
    }
    public string eBayProductServiceEndPoint
    {
      get => _eBayProductServiceEndPoint;
      set
      {
        if (_eBayProductServiceEndPoint != value)
        {
          _eBayProductServiceEndPoint = value;
          OnPropertyChanged("eBayProductServiceEndPoint");
        }
      }
    }
    public string eBayProductMetdadataServiceEndPoint
    {
      get => _eBayProductMetdadataServiceEndPoint;
      set
      {
        if (_eBayProductMetdadataServiceEndPoint != value)
        {
          _eBayProductMetdadataServiceEndPoint = value;
          OnPropertyChanged("eBayProductMetdadataServiceEndPoint");
        }
      }
    }
    public string eBaySellerProfilesManagementServiceEndPoint
    {
      get => _eBaySellerProfilesManagementServiceEndPoint;
      set
      {
        if (_eBaySellerProfilesManagementServiceEndPoint != value)
        {
          _eBaySellerProfilesManagementServiceEndPoint = value;
          OnPropertyChanged("eBaySellerProfilesManagementServiceEndPoint");
        }
      }
    }
    public string eBayShoppingServiceEndPoint
    {
      get => _eBayShoppingServiceEndPoint;
      set
      {
        if (_eBayShoppingServiceEndPoint != value)
        {
          _eBayShoppingServiceEndPoint = value;
          OnPropertyChanged("eBayShoppingServiceEndPoint");
        }
      }
    }
    public string eBayEPSURL
    {
      get => _eBayEPSURL;
      set
      {
        if (_eBayEPSURL != value)
        {
          _eBayEPSURL = value;
          OnPropertyChanged("eBayEPSURL");
        }
      }
    }
    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Reading runs in the constructor, so the properties and the load message are set before the
    /// view binds to them.
    /// </summary>
    public EndPointEditorViewModel(BaseViewModel owner) : base(owner)
    {
      Header = "QA End Point Editor";
      ReadQAEndPointsConfigFile();
    }

    #endregion Constructors

    #region Private Methods

    private void SetURLs()
    {
      WriteQAEndPointsConfigFile();
    }

    /// <summary>
    /// Yields a path such as &lt;ApplicationData&gt;\WonderLister\QAEndPointConfig.properties;
    /// ApplicationData is the roaming folder.
    /// </summary>
    private static string GetQAEndPointConfigFileName()
    {
      string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

      string qaEndPointsConfigFileName = Path.Combine(appDataFolder, $@"WonderLister\QAEndPointConfig.properties");

      return qaEndPointsConfigFileName;
    }

    /// <summary>
    /// When the file exists, properties whose keys are absent from it stay null, because defaults
    /// are applied only when the file is missing. Unknown keys are ignored, and if a key appears
    /// twice the later line wins.
    /// </summary>
    private void ReadQAEndPointsConfigFile()
    {
      string qaEndPointsConfigFileName = GetQAEndPointConfigFileName();
      if (!File.Exists(qaEndPointsConfigFileName))
      {
        this.SetupDefaultsForQA();
        // Strips the file name to get the folder. CreateDirectory also creates missing parent
        // folders and does nothing if the folder already exists, so a later save has somewhere to
        // write.
        int endOfDir = qaEndPointsConfigFileName.LastIndexOf("\\");
        Directory.CreateDirectory(qaEndPointsConfigFileName.Remove(endOfDir));
      }
      else
      {
        string[] lines = File.ReadAllLines(qaEndPointsConfigFileName);
        foreach (string curLine in lines)
        {
          // Splitting on every '=' means a value can span several parts. A line with no '=' gives
          // the key "text=" and a blank line gives "=", neither matches a known key, and both are
          // skipped.
          string[] parts = curLine.Split('=');

          string key = parts[0] + "=";

          // Keys match case-insensitively under the current culture, so "EBAYSIGNINENDPOINT=" is
          // accepted too.
          if (key.Equals(SIGNIN_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            // The sign-in URL carries its own '=' characters in the query string, so every part
            // after the key is rejoined with '='. For example, "eBaySignInEndPoint=a?x=1&y=2"
            // splits into four parts and is rebuilt as "a?x=1&y=2".
            var sb = new StringBuilder();
            for (int i = 1; i < parts.Length; i++)
            {
              if (i > 1)
              {
                sb.Append("=");
              }

              sb.Append(parts[i]);
            }

            this.eBaySignInEndPoint = sb.ToString();
          }
          else if (key.Equals(TRADING_API_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            // The other keys take only parts[1], so their values keep just the text between the
            // first and second '='.
            this.eBayTradingApiEndPoint = parts[1];
          }
          else if (key.Equals(PRODUCT_SERVICE_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            this.eBayProductServiceEndPoint = parts[1];
          }
          else if (key.Equals(PRODUCT_METADATA_SERVICE_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            this.eBayProductMetdadataServiceEndPoint = parts[1];
          }
          else if (key.Equals(SELLER_PROFILES_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            this.eBaySellerProfilesManagementServiceEndPoint = parts[1];
          }
          else if (key.Equals(EPS_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            this.eBayEPSURL = parts[1];
          }
          else if (key.Equals(SHOPPING_SERVICE_END_POINT_EQUALS, StringComparison.CurrentCultureIgnoreCase))
          {
            this.eBayShoppingServiceEndPoint = parts[1];
          }
        }

        this.Message = new InfoMessageType("QA End Points Config file: " + qaEndPointsConfigFileName + " successfully loaded.");
      }
    }

    /// <summary>
    /// Used only when no config file exists yet. The sign-in default holds {0} and {1} placeholders
    /// and '=' characters, which is why the reader rebuilds that value from all parts.
    /// </summary>
    private void SetupDefaultsForQA()
    {
      this.eBayTradingApiEndPoint = "http://eazye.qa.ebay.com/wsapi";
      this.eBayProductServiceEndPoint = "http://apifinding.qa.ebay.com/services/marketplacecatalog/ProductService/v1";
      this.eBayProductMetdadataServiceEndPoint = "http://apifinding.qa.ebay.com/services/marketplacecatalog/ProductMetadataService/v1";
      this.eBayEPSURL = "https://api.qa.ebay.com/ws/api.dll";
      this.eBaySellerProfilesManagementServiceEndPoint = "http://sellerprof.qa.ebay.com/services/selling/v1/SellerProfilesManagementService";
      this.eBayShoppingServiceEndPoint = "http://open.api.qa.ebay.com/shopping";
      this.eBaySignInEndPoint = "https://signin.qa.ebay.com/ws/eBayISAPI.dll?SignIn&RuName={0}&SessID={1}";
    }

    /// <summary>
    /// Writes the seven keys in a fixed order, one per line; the reader does not depend on that
    /// order.
    /// </summary>
    private void WriteQAEndPointsConfigFile()
    {
      var sbContents = new StringBuilder();
      sbContents.Append(SIGNIN_END_POINT_EQUALS + this.eBaySignInEndPoint + Environment.NewLine);
      sbContents.Append(TRADING_API_END_POINT_EQUALS + this.eBayTradingApiEndPoint + Environment.NewLine);
      sbContents.Append(PRODUCT_SERVICE_END_POINT_EQUALS + this.eBayProductServiceEndPoint + Environment.NewLine);
      sbContents.Append(PRODUCT_METADATA_SERVICE_END_POINT_EQUALS + this.eBayProductMetdadataServiceEndPoint + Environment.NewLine);
      sbContents.Append(SELLER_PROFILES_END_POINT_EQUALS + this.eBaySellerProfilesManagementServiceEndPoint + Environment.NewLine);
      sbContents.Append(SHOPPING_SERVICE_END_POINT_EQUALS + this.eBayShoppingServiceEndPoint + Environment.NewLine);
      sbContents.Append(EPS_END_POINT_EQUALS + this.eBayEPSURL + Environment.NewLine);

      string qaEndPointsConfigFileName = GetQAEndPointConfigFileName();
      // The whole text goes in as one element, and WriteAllLines appends its own line ending, so
      // the file ends with an extra blank line, which the reader skips. When the file was missing,
      // the constructor created the folder this needs.
      File.WriteAllLines(qaEndPointsConfigFileName, new[] { sbContents.ToString() });
      this.Message = new InfoMessageType("QA End Points Config file: " + qaEndPointsConfigFileName + " successfully written.");
    }

    #endregion Private Methods
  }
}
