/*
 * Tracks which eBay catalog product the user has chosen, and drives a UI that shows either a
 * search panel or the product's details depending on whether a product is selected. The search
 * command opens a separate search view model owned by this one. The remove command clears the
 * selection and publishes the cleared state on the shared EventBus. A helper extracts the
 * Reference-type product ID from a catalog product.
 */
using System;

using System.Windows;

using Main.Helper;

using eBayAPIManager.ShoppingService;


namespace Main.ViewModel
{
    /// <summary>
    /// View Model for selecting eBay catalog product
    /// </summary>
    public class SelectCatalogProductViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Both commands are created on first read and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        RelayCommand _searcheBayCatalogCommand;
        RelayCommand _removeSelectedProductCommand;

        /// <summary>
        /// Every derived property below reads this field, and null means no product is chosen.
        /// </summary>
        CatalogProductType _selectedCatalogProduct;

        #endregion //Fields

        #region Relay Commands

        /// <summary>
        /// Search eBay Catalog when user clicks Search eBay Catalog button
        /// </summary>
        public RelayCommand SearcheBayCatalogCommand
        {
            get
            {
                if (_searcheBayCatalogCommand == null)
                {
                    _searcheBayCatalogCommand = new RelayCommand(p => this.SearcheBayCatalog());
                }

                return _searcheBayCatalogCommand;
            }
        }

        /// <summary>
        /// Clears the current product and tells other view models through the EventBus; see
        /// RemoveSelectedProduct.
        /// </summary>
        public RelayCommand RemoveSelectedProductCommand
        {
            get
            {
                if (_removeSelectedProductCommand == null)
                {
                    _removeSelectedProductCommand = new RelayCommand(p => this.RemoveSelectedProduct());
                }

                return _removeSelectedProductCommand;
            }
        }

        #endregion //Relay Commands

        #region Dependency Properties

        /// <summary>
        /// Returns the Visibility member's name ("Visible" or "Collapsed"). It is always the
        /// opposite of SelectedCatalogProductDetailsVisibility, so exactly one of the two panels
        /// shows.
        /// </summary>
        public string SearchCatalogVisibility
        {
            get
            {
                if (_selectedCatalogProduct == null)
                {
                    return Visibility.Visible.ToString();
                }
                else
                {
                    return Visibility.Collapsed.ToString();
                }
            }
        }

        public string SelectedCatalogProductDetailsVisibility
        {
            get
            {
                if (_selectedCatalogProduct != null)
                {
                    return Visibility.Visible.ToString();
                }
                else
                {
                    return Visibility.Collapsed.ToString();
                }
            }
        }

        public CatalogProductType SelectedCatalogProduct
        {
            get { return _selectedCatalogProduct; }
            set
            {
                // Reference comparison: assigning the same object again raises nothing. The
                // derived title, URL and visibility properties have no setters, so they are raised
                // here or the view would keep stale values.
                if (!Object.ReferenceEquals(_selectedCatalogProduct, value))
                {
                    _selectedCatalogProduct = value;
                    base.OnPropertyChanged("SelectedCatalogProduct");
                    base.OnPropertyChanged("SelectedCatalogProductDetailsVisibility");
                    base.OnPropertyChanged("SelectedCatalogProductTitle");
                    base.OnPropertyChanged("SelectedCatalogProductDetailsURL");
                    base.OnPropertyChanged("SearchCatalogVisibility");
                }
            }
        }

        public string SelectedCatalogProductTitle
        {
            // Yields an empty string rather than null when nothing is selected.
            get { return (_selectedCatalogProduct != null) ? _selectedCatalogProduct.Title : string.Empty; }
        }

        public string SelectedCatalogProductDetailsURL
        {
            get { return (_selectedCatalogProduct != null) ? _selectedCatalogProduct.DetailsURL : string.Empty; }
        }

        #endregion //Dependency Properties

        #region Constructors

        public SelectCatalogProductViewModel(BaseViewModel owner) : base(owner)
        {
            this.Header = "Select eBay Catalog Product";
        }

        #endregion //Constructors

        #region Relay Command Methods

        /// <summary>
        /// Resets to no selection through the setter, so both visibility properties flip. Unlike
        /// RemoveSelectedProduct, it publishes no event.
        /// </summary>
        internal void Initialize()
        {
            SelectedCatalogProduct = null;
        }

        /// <summary>
        /// Search eBay Catalog
        /// </summary>
        private void SearcheBayCatalog()
        {
            // This view model is passed as the owner of the search view model, which is then
            // registered through the static AddViewModel.
            FindProductsUsingShoppingViewModel _viewModel = new FindProductsUsingShoppingViewModel(this);

            BaseViewModel.AddViewModel(_viewModel);
        }

        /// <summary>
        /// Remove selected product
        /// </summary>
        private void RemoveSelectedProduct()
        {
            // Cleared before firing because the event is built from the field, so listeners
            // receive null.
            this.SelectedCatalogProduct = null;

            //raise an event so other view models can initialize their state
            FireeBayProductSelected();
        }

        #endregion //Relay Command Methods

        #region Methods

        /// <summary>
        /// Get the reference ID which defines the product selection
        /// </summary>
        internal string GetProductReferenceID(CatalogProductType _catalogProduct)
        {
            // Stays empty if no entry has type Reference. The first Reference entry wins, e.g.
            // [UPC, Reference "123", Reference "456"] gives "123".
            string _referenceID = string.Empty;

            // The product and its ProductID array must be non-null, because a foreach over a null
            // array throws.
            foreach (ProductIDType _productID in _catalogProduct.ProductID)
            {
                if (_productID.type == ProductIDCodeType.Reference)
                {
                    _referenceID = _productID.Value;
                    break;
                }
            }

            return _referenceID;
        }

        /// <summary>
        /// Raise an event when a eBay catalog product is selected
        /// </summary>
        private void FireeBayProductSelected()
        {
            // Captures the field's value at the moment of the call, so the order of this call
            // relative to the setter decides which product listeners see.
            eBayCatalogProductSelectedEventObj _changeEvent = new eBayCatalogProductSelectedEventObj(_selectedCatalogProduct);

            //Fire EventBus
            Common.EventBus<eBayCatalogProductSelectedEventObj>.Instance.SendMessage(this, _changeEvent);
        }

        #endregion //Methods
    }
}
