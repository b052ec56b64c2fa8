/*
 * Searches the catalog by product identifier through the Shopping service and lets the user pick a
 * product or decline. Each request combines the chosen identifier type, the search text, the site
 * from the default seller account, an optional domain filter, the category given at construction
 * and the page in GotoPage. Initialize turns the response into domains, page and entry counts and
 * a product list. Choosing a domain reruns the search from page 1. Either closing command removes
 * this view model and publishes the chosen product, or null, as an
 * eBayCatalogProductSelectedEventObj on the EventBus.
 */
using eBayAPIManager;
using eBayAPIManager.ShoppingService;
using Common;
using Main.DataObject;
using Main.Helper;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using SiteCodeType = eBayAPIManager.ebaySvc.SiteCodeType;

namespace Main.ViewModel
{
  public class FindProductsUsingShoppingViewModel : BaseViewModel
  {
    #region Private Members

    // member variables

    // commands
    RelayCommand _searchCommand;
    RelayCommand _useSelectedProductCommand;
    RelayCommand _doNotUseSelectedProductCommand;

    RelayCommand _displaySelectedPageCommand;

    MyObservableCollection<string> _availableSearchFields;
    string _selectedSearchField;

    string _searchValue;

    int _gotoPage;
    int _totalPages;
    int _totalEntries;
    HistogramEntryType[] _availableDomains;
    HistogramEntryType _selectedDomain;
    private MyObservableCollection<CatalogProductUsingShoppingDO> _availableProducts;
    private CatalogProductUsingShoppingDO _selectedProduct;
    string _categoryID;

    /// <summary>
    /// Set while a search started from the SelectedDomain setter runs. While it is set, further
    /// assignments to SelectedDomain are ignored, so selection changes raised during that search
    /// cannot start a nested one.
    /// </summary>
    bool _inDomainSearch;

    #endregion Private Members

    #region Public Members

    #region SearchCommand

    public RelayCommand SearchCommand
    {
      get
      {
        if (_searchCommand == null)
          _searchCommand = new RelayCommand(p => this.ExecuteSearch(), p => this.CanSearch());

        return _searchCommand;
      }
    }

    #endregion SearchCommand

    #region UseSelectedProductCommand

    public RelayCommand UseSelectedProductCommand
    {
      get
      {
        if (_useSelectedProductCommand == null)
          _useSelectedProductCommand = new RelayCommand(p => this.UseSelectedProduct(), p => this.CanUseSelectedProduct());

        return _useSelectedProductCommand;
      }
    }

    #endregion UseSelectedProductCommand

    #region DoNotUseSelectedProductCommand

    public RelayCommand DoNotUseSelectedProductCommand
    {
      get
      {
        if (_doNotUseSelectedProductCommand == null)
          _doNotUseSelectedProductCommand = new RelayCommand(p => this.DoNotUseSelectedProduct(), p => this.CanDoNotUseSelectedProduct());

        return _doNotUseSelectedProductCommand;
      }
    }

    #endregion DoNotUseSelectedProductCommand

    public RelayCommand DisplaySelectedPageCommand
    {
      get
      {
        if (_displaySelectedPageCommand == null)
          _displaySelectedPageCommand = new RelayCommand(p => this.DisplaySelectedPage(), p => this.CanDisplaySelectedPage());

        return _displaySelectedPageCommand;
      }
    }

    #endregion Commands

    #region Public Properties

    public MyObservableCollection<string> AvailableSearchFields
    {
      get => _availableSearchFields;
      private set
      {
        if (_availableSearchFields != value)
        {
          _availableSearchFields = value;
          OnPropertyChanged("AvailableSearchFields");
        }
      }
    }
    public string SelectedSearchField
    {
      get => _selectedSearchField;
      set
      {
        if (_selectedSearchField != value)
        {
          _selectedSearchField = value;
          OnPropertyChanged("SelectedSearchField");
        }
      }
    }

    public string SearchValue
    {
      get => _searchValue;
      set
      {
        if (_searchValue != value)
        {
          _searchValue = value;
          OnPropertyChanged("SearchValue");
        }
      }
    }
    public int GotoPage
    {
      get => _gotoPage;
      set
      {
        if (_gotoPage != value)
        {
          _gotoPage = value;
          OnPropertyChanged("GotoPage");
        }
      }
    }
    public int TotalPages
    {
      get => _totalPages;
      private set
      {
        if (_totalPages != value)
        {
          _totalPages = value;
          OnPropertyChanged("TotalPages");
        }
      }
    }
    public int TotalEntries
    {
      get => _totalEntries;
      private set
      {
        if (_totalEntries != value)
        {
          _totalEntries = value;
          OnPropertyChanged("TotalEntries");
        }
      }
    }
    /// <summary>
    /// Visible only once a response has supplied at least one domain; the AvailableDomains setter
    /// raises this property's change.
    /// </summary>
    public string DomainNamesVisibility
    {
      get
      {
        if (AvailableDomains != null && AvailableDomains.Length > 0)
        {
          return Visibility.Visible.ToString();
        }
        return Visibility.Collapsed.ToString();
      }
    }
    public HistogramEntryType[] AvailableDomains
    {
      get => _availableDomains;
      // Raises both notifications on every assignment, even with the same array, so the visibility
      // string is always re-read.
      private set
      {
        _availableDomains = value;

        this.OnPropertyChanged("AvailableDomains");
        this.OnPropertyChanged("DomainNamesVisibility");
      }
    }

    public HistogramEntryType SelectedDomain
    {
      get => _selectedDomain;
      set
      {
        // A new domain resets to page 1 and searches at once with that domain as the filter.
        // Assigning null also triggers a search, which then runs without a domain filter.
        if (_selectedDomain != value && !_inDomainSearch)
        {
          _selectedDomain = value;
          OnPropertyChanged("SelectedDomain");

          if (!_inDomainSearch)
          {
            _inDomainSearch = true;

            GotoPage = 1;
            this.Search();

            _inDomainSearch = false;
          }
        }
      }
    }
    public MyObservableCollection<CatalogProductUsingShoppingDO> AvailableProducts
    {
      get => _availableProducts;
      private set
      {
        if (_availableProducts != value)
        {
          _availableProducts = value;
          OnPropertyChanged("AvailableProducts");
        }
      }
    }
    public CatalogProductUsingShoppingDO SelectedProduct
    {
      get => _selectedProduct;
      set
      {
        if (_selectedProduct != value)
        {
          _selectedProduct = value;
          OnPropertyChanged("SelectedProduct");
        }
      }
    }

    #endregion Public Properties

    #region Public Methods

    #region Constructors

    /// <summary>
    /// A null categoryID is passed through to the request as is. The search fields are the names of
    /// five ProductIDCodeType values, and the first, EAN, is selected because Search parses the
    /// selected name back into that enum.
    /// </summary>
    public FindProductsUsingShoppingViewModel(BaseViewModel owner, string categoryID = null) : base(owner)
    {
      Header = "Search eBay Catalog";

      #region Finding Category
      _categoryID = categoryID;
      #endregion Finding Category

      _gotoPage = 1;
      AvailableDomains = null;
      MyObservableCollection<string> availableSearchFields = new MyObservableCollection<string>();
      availableSearchFields.Add(ProductIDCodeType.EAN.ToString());
      availableSearchFields.Add(ProductIDCodeType.ISBN.ToString());
      availableSearchFields.Add(ProductIDCodeType.MPN.ToString());
      availableSearchFields.Add(ProductIDCodeType.Reference.ToString());
      availableSearchFields.Add(ProductIDCodeType.UPC.ToString());
      AvailableSearchFields = availableSearchFields;

      SelectedSearchField = availableSearchFields[0];
    }

    #endregion Constructors

    #endregion Public Methods

    #region Private Methods

    #region Commands

    #region SearchCommand

    private bool CanSearch()
    {
      return true;
    }

    /// <summary>
    /// A new search starts from page 1 with no domain. The field is cleared directly so the
    /// SelectedDomain setter does not start a second search.
    /// </summary>
    private void ExecuteSearch()
    {
      GotoPage = 1;
      _selectedDomain = null;
      Search();
    }

    /// <summary>
    /// Shared by the search command, the domain setter and the page command, all of which read the
    /// current GotoPage and domain.
    /// </summary>
    private void Search()
    {
      // Whitespace-only text counts as empty; the message is set and no request is made.
      if (string.IsNullOrWhiteSpace(_searchValue))
      {
        Message = new ErrorMessageType("Keyword(s) must be entered.");
        return;
      }
      Message = new InfoMessageType("Searching. Please stand by...");

      ProductIDCodeType productIDCodeType = (ProductIDCodeType)Enum.Parse(typeof(ProductIDCodeType), _selectedSearchField);

      SiteCodeType siteCodeType = SiteCodeType.US;
      // The default seller account table must have at least one row, or Rows[0] throws. A Site
      // value that is blank or DBNull keeps US; any other value must be a SiteCodeType name, or
      // Enum.Parse throws.
      DataTable dtDefaultSellerAccount = DbManager.GetDefaultSellerAccount();
      string site = dtDefaultSellerAccount.Rows[0]["Site"] as string;
      if (!String.IsNullOrWhiteSpace(site))
      {
        siteCodeType = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), site);
      }


      // When a domain is selected, only that one domain name is sent; otherwise the filter is
      // null.
      MyShoppingServiceResponseType rv = ApiManager.FindProductsUsingShoppingService(siteCodeType, productIDCodeType, _searchValue, _selectedDomain != null ? new[] { _selectedDomain.Name } : null, _categoryID, _gotoPage);

      if (rv.IsSuccessful())
      {
        FindProductsResponseType productResponse = rv.ApiResponse as FindProductsResponseType;
        Initialize(productResponse);

        Message = new InfoMessageType(productResponse.TotalProducts + " products found");
      }
      else
      {
        // On failure the previous product list and counts stay in place and only the message
        // changes.
        Message = new ErrorMessageType(rv.GetFirstErrorMessage);
      }
    }

    #endregion SearchCommand

    /// <summary>
    /// Always replaces AvailableProducts with a new collection, which is empty for a null response
    /// or one with no products. AvailableDomains and TotalPages are replaced only when the response
    /// carries them, so earlier values survive a response without them, while TotalEntries is
    /// always overwritten.
    /// </summary>
    internal void Initialize(FindProductsResponseType productResponse)
    {
      MyObservableCollection<CatalogProductUsingShoppingDO> availableProducts = new MyObservableCollection<CatalogProductUsingShoppingDO>();

      if (productResponse != null)
      {
        if (productResponse.DomainHistogram != null && productResponse.DomainHistogram.Domain != null)
        { 
          AvailableDomains = productResponse.DomainHistogram.Domain;
        }

        if (productResponse.ApproximatePagesSpecified)
        {
          TotalPages = productResponse.ApproximatePages;
        }
        TotalEntries = productResponse.TotalProducts;
        if (productResponse.Product != null)
        {
          foreach (CatalogProductType catalogProduct in productResponse.Product)
          {
            CatalogProductUsingShoppingDO catalogProductUsingShoppingDO = new CatalogProductUsingShoppingDO(catalogProduct);
            availableProducts.Add(catalogProductUsingShoppingDO);
          }
        }
      }
      AvailableProducts = availableProducts;
    }

    #region UseSelectedProductCommand

    /// <summary>
    /// Enabled once a search has returned products. A selection is not required, so using with
    /// nothing selected publishes null, just as the decline command does.
    /// </summary>
    private bool CanUseSelectedProduct()
    {
      return AvailableProducts != null && AvailableProducts.Count > 0;
    }

    private void UseSelectedProduct()
    {
      BaseViewModel.RemoveViewModel(this);
      FireeBayProductSelected();
    }

    #endregion UseSelectedProductCommand

    #region DoNotUseSelectedProductCommand

    private bool CanDoNotUseSelectedProduct()
    {
      return AvailableProducts != null && AvailableProducts.Count > 0;
    }

    private void DoNotUseSelectedProduct()
    {
      // Clearing the field first makes the published event carry null whatever was selected; the
      // field is set directly, so no change notification is raised.
      _selectedProduct = null;

      // Both closing commands remove the view model before sending the event.
      BaseViewModel.RemoveViewModel(this);
      FireeBayProductSelected();
    }

    #endregion DoNotUseSelectedProductCommand

    #region DisplaySelectedPageCommand

    /// <summary>
    /// Paging is offered only when the last response reported more than one page; TotalPages stays
    /// 0 until then.
    /// </summary>
    private bool CanDisplaySelectedPage()
    {
      return 1 < _totalPages;
    }

    /// <summary>
    /// Unlike ExecuteSearch, this keeps GotoPage and the current domain, so the page the user
    /// entered is fetched with the same filter.
    /// </summary>
    private void DisplaySelectedPage()
    {
      Search();
    }

    #endregion DisplaySelectedPageCommand

    private void FireeBayProductSelected()
    {
      // Carries the selected product's CatalogProduct, or null when nothing is selected or the
      // user declined.
      eBayCatalogProductSelectedEventObj eBayCatalogProductSelectedEventObj = new eBayCatalogProductSelectedEventObj(_selectedProduct != null ? _selectedProduct.CatalogProduct : null);
      EventBus<eBayCatalogProductSelectedEventObj>.Instance.SendMessage(this, eBayCatalogProductSelectedEventObj);
    }

    #endregion Commands

    #endregion Private Methods
  }

  /// <summary>
  /// Event payload tagged eBayCatalogProductSelected; CatalogProduct is null when no product was
  /// chosen.
  /// </summary>
  public class eBayCatalogProductSelectedEventObj : EventObj
  {
    #region Private Memebers

    eBayAPIManager.ShoppingService.CatalogProductType _catalogProduct;

    #endregion Private Memebers

    public eBayCatalogProductSelectedEventObj(eBayAPIManager.ShoppingService.CatalogProductType catalogProduct) : base(EventTypeEnum.eBayCatalogProductSelected)
    {
      _catalogProduct = catalogProduct;
    }

    public eBayAPIManager.ShoppingService.CatalogProductType CatalogProduct => _catalogProduct;
  }
}
