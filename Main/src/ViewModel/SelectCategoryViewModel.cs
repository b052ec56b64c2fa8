/*
 * Holds the category choices for one listing and keeps them in step with the local category tables
 * and the rest of the UI. Initialize reads the listing row and sets the user, site, primary and
 * secondary category IDs and the two store categories, in that order. Setting a category ID looks
 * the row up for the current site, and each accepted change runs HandleCategoryChange or
 * HandleSecondaryCategoryChange. Those handlers reset the message, recompute the leaf flag, reload
 * the child list and the parent path, and publish an event on EventBus. UpdateItem later copies
 * the choices onto an ItemType.
 */
using System;
using eBayAPIManager;

using System.Data;
using System.Windows;

using Common;
using Main.DatabaseManager;
using Main.Helper;
using Main.UseCaseHandlers;
using Main.DataObject;

using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class SelectCategoryViewModel : BaseViewModel
    {
        #region Properties

        #region Controls
        RelayCommand _refreshCategoriesCommand;
        public RelayCommand RefreshCategoriesCommand
        {
            get
            {
                if (_refreshCategoriesCommand == null)
                {
                    // Created on first access and reused. The command ignores its parameter and
                    // refreshes categories only for the current site.
                    _refreshCategoriesCommand = new RelayCommand(p => this.RefreshCategories());
                }
                return _refreshCategoriesCommand;
            }
        }

        public String SuggestedCategoriesVisibility
        {
            get
            {
                // The list is shown only when there are at least two suggestions, so zero or one
                // suggestion keeps it collapsed. The value is the enum name string, for example
                // "Visible".
                if ((_suggestedCategories == null) || (_suggestedCategories.Length <= 1))
                {
                    return Visibility.Collapsed.ToString();
                }
                else
                {
                    return Visibility.Visible.ToString();
                }
            }
        }
        SuggestedCategoryDO[] _suggestedCategories;
        public SuggestedCategoryDO[] SuggestedCategories
        {
            get { return _suggestedCategories; }
            private set
            {
                if (_suggestedCategories != value)
                {
                    _suggestedCategories = value;
                    // Clearing the selection also clears SelectedCategoryID when a suggestion had
                    // been chosen, so the primary category never points at a suggestion from an
                    // older array.
                    SelectedSuggestedCategory = null;
                    OnPropertyChanged("SuggestedCategories");
                    OnPropertyChanged("SuggestedCategoriesVisibility");
                }
            }
        }
        SuggestedCategoryDO _selectedSuggestedCategory;
        public SuggestedCategoryDO SelectedSuggestedCategory
        {
            get { return _selectedSuggestedCategory; }
            set
            {
                if (_selectedSuggestedCategory != value)
                {
                    _selectedSuggestedCategory = value;
                    // The ID is cleared before the new one is set, so HandleCategoryChange runs
                    // again even when the new suggestion has the same ID as the current category.
                    SelectedCategoryID = null;
                    OnPropertyChanged("SelectedSuggestedCategory");

                    if (_selectedSuggestedCategory != null)
                    {
                        // If this ID is not found for the current site, the SelectedCategoryID
                        // setter rejects it and the category stays cleared from the step above.
                        SelectedCategoryID = _selectedSuggestedCategory.CategoryID;
                    }
                    else
                    {
                        SelectedCategoryID = null;
                    }
                }
            }
        }

        DataView _availableCategories;
        public DataView AvailableCategories
        {
            get { return _availableCategories; }
            private set
            {
                _availableCategories = value;
                OnPropertyChanged("AvailableCategories");
            }
        }

        DataView _availableSecondaryCategories;
        public DataView AvailableSecondaryCategories
        {
            get { return _availableSecondaryCategories; }
            private set
            {
                _availableSecondaryCategories = value;
                OnPropertyChanged("AvailableSecondaryCategories");
            }
        }

        String _selectedCategoryID;
        public String SelectedCategoryID
        {
            get { return _selectedCategoryID; }
            set
            {
                // A non-blank ID is stored only when GetCategoryDetails finds it for
                // _selectedSite. Because _drCategory is reset before the lookup, after an unknown
                // ID it stays null while the previous ID is kept. The change notice is still
                // raised, so bound controls read the kept value back.
                if (_selectedCategoryID != value)
                {
                    _drCategory = null;
                    if(!String.IsNullOrWhiteSpace(value))
                    {
                        _drCategory = GetCategoryDetails(_selectedSite, value);
                        if (_drCategory != null)
                        {
                            _selectedCategoryID = value;
                            HandleCategoryChange();
                        }
                    }
                    else
                    {
                        // A null, empty or whitespace ID is always accepted. It makes the handler
                        // list the root categories and leaves the leaf flag false.
                        _selectedCategoryID = value;
                        HandleCategoryChange();
                    }
                    OnPropertyChanged("SelectedCategoryID");
                }
            }
        }

        String _selectedSecondaryCategoryID;
        public String SelectedSecondaryCategoryID
        {
            get { return _selectedSecondaryCategoryID; }
            set
            {
                if (_selectedSecondaryCategoryID != value)
                {
                    // Follows the same rules as SelectedCategoryID: an unknown non-blank ID is not
                    // stored, and a blank one is always stored.
                    _drSecondaryCategory = null;
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        _drSecondaryCategory = GetCategoryDetails(_selectedSite, value);
                        if (_drSecondaryCategory != null)
                        {
                            _selectedSecondaryCategoryID = value;
                            HandleSecondaryCategoryChange();
                        }
                    }
                    else
                    {
                        _selectedSecondaryCategoryID = value;
                        HandleSecondaryCategoryChange();
                    }
                    OnPropertyChanged("SelectedSecondaryCategoryID");
                }
            }
        }
        bool _isLeafCategorySelected;
        public bool IsLeafCategorySelected
        {
            get { return _isLeafCategorySelected; }
            private set
            {
                _isLeafCategorySelected = value;
                OnPropertyChanged("IsLeafCategorySelected");
            }
        }
        bool _isLeafSecondaryCategorySelected;
        public bool IsLeafSecondaryCategorySelected
        {
            get { return _isLeafSecondaryCategorySelected; }
            private set
            {
                _isLeafSecondaryCategorySelected = value;
                OnPropertyChanged("IsLeafSecondaryCategorySelected");
            }
        }

        public String StoreCategoriesVisibility
        {
            get
            {
                // Hidden when there is no user, or when the user has no store categories.
                if ((_availableStoreCategories == null) || (_availableStoreCategories.Count == 0))
                {
                    return Visibility.Collapsed.ToString();
                }
                else
                {
                    return Visibility.Visible.ToString();
                }
            }
        }

        DataView _availableStoreCategories;
        public DataView AvailableStoreCategories
        {
            get { return _availableStoreCategories; }
            private set
            {
                if (_availableStoreCategories != value)
                {
                    _availableStoreCategories = value;
                    OnPropertyChanged("AvailableStoreCategories");
                    OnPropertyChanged("StoreCategoriesVisibility");
                    // Replacing the store category list drops both store selections, so rows from
                    // the previous user's list are not kept.
                    SelectedStoreCategory1 = null;
                    SelectedStoreCategory2 = null;
                }
            }
        }

        DataRowView _selectedStoreCategory1;
        public DataRowView SelectedStoreCategory1
        {
            get { return _selectedStoreCategory1; }
            private set
            {
                if (_selectedStoreCategory1 != value)
                {
                    _selectedStoreCategory1 = value;
                    OnPropertyChanged("SelectedStoreCategory1");
                }
            }
        }

        DataRowView _selectedStoreCategory2;
        public DataRowView SelectedStoreCategory2
        {
            get { return _selectedStoreCategory2; }
            private set
            {
                if (_selectedStoreCategory2 != value)
                {
                    _selectedStoreCategory2 = value;
                    OnPropertyChanged("SelectedStoreCategory2");
                }
            }
        }
        #endregion
        #endregion

        #region Construction
        public SelectCategoryViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Category";
        }

        ListingModesEnum _listingMode;
        DataRow _drListing;
        /// <summary>
        /// Starting site until Initialize or SetSite runs. SetSite resets the categories only when
        /// the new site differs from this value.
        /// </summary>
        SiteCodeType _selectedSite = (SiteCodeType)24;
        String _eBayUserID;

        /// <summary>
        /// The order matters. SetUser loads the store categories that FindStoreCategoryRow
        /// searches, and SetSite must come before the category IDs because each ID is looked up for
        /// _selectedSite. A null row throws ArgumentException after _listingMode has already been
        /// stored. Enum.Parse throws when the Site column does not hold a SiteCodeType name.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            _listingMode = listingMode;
            
            if (drListing == null)
            {
                throw new ArgumentException("SelectCategoryViewModel: Argument drListing is not specified");
            }
            _drListing = drListing;

            SetUser(drListing["eBayUserID"] as String);

            SetSite((SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as String));

            // The "as String" cast turns DBNull into null, which the setters treat as "no
            // category".
            SelectedCategoryID = drListing["PrimaryCategoryID"] as String;
            SelectedSecondaryCategoryID = drListing["SecondaryCategory_CategoryID"] as String;

            // The "as long?" cast gives null for DBNull, and also for a value boxed as another
            // numeric type, so such a store category is not selected.
            long? storefront_storeCategoryID = drListing["Storefront_StoreCategoryID"] as long?;
            long? storefront_storeCategory2ID = drListing["Storefront_StoreCategory2ID"] as long?;
            if (storefront_storeCategoryID.HasValue)
            {
                // Null when no row in the store list has this ID, which leaves the selection
                // empty.
                SelectedStoreCategory1 = FindStoreCategoryRow(storefront_storeCategoryID.Value);
            }
            if (storefront_storeCategory2ID.HasValue)
            {
                SelectedStoreCategory2 = FindStoreCategoryRow(storefront_storeCategory2ID.Value);
            }
         }

        public String GetUser()
        {
            return _eBayUserID;
        }
        /// <summary>
        /// Store categories are reloaded only when the user actually changes, so setting the same
        /// user again keeps the current store selections.
        /// </summary>
        public void SetUser(String eBayUserID)
        {
            if (_eBayUserID != eBayUserID)
            {
                _eBayUserID = eBayUserID;
                PopulateListOfStoreCategories();
            }
        }

        public SiteCodeType GetSite()
        {
            return _selectedSite;
        }

        /// <summary>
        /// After a site change, each of the two handlers runs exactly once. A primary set to "123"
        /// is cleared through its setter, which runs HandleCategoryChange and sets isReset. A blank
        /// primary gets no setter call, so HandleCategoryChange is called directly further down.
        /// The secondary follows the same pattern through the else branch.
        /// </summary>
        public void SetSite(SiteCodeType siteCode)
        {
            if (_selectedSite != siteCode)
            {
                _selectedSite = siteCode;

                // reset category selection if site is changed
                bool isReset = false;
                if (!String.IsNullOrWhiteSpace(SelectedCategoryID))
                {
                    SelectedCategoryID = String.Empty;
                    isReset = true;
                }
                if (!String.IsNullOrWhiteSpace(SelectedSecondaryCategoryID))
                {
                    SelectedSecondaryCategoryID = String.Empty;
                }
                else
                {
                    // The secondary was already blank, so no setter runs. Calling the handler
                    // directly reloads the root list for the new site.
                    HandleSecondaryCategoryChange();
                }
                // Even if no change in primary category or secondary category, still need to refresh

                if (!isReset)
                {
                    HandleCategoryChange();
                }
            }
        }

        /// <summary>
        /// Linear scan of the current store category view. The first row whose CategoryID equals
        /// the given ID wins, and null is returned when none matches.
        /// </summary>
        DataRowView FindStoreCategoryRow(long storeCategoryID)
        {
            DataRowView found = null;
            foreach (DataRowView tmp in AvailableStoreCategories)
            {
                long? catID = tmp["CategoryID"] as long?;
                long toFind = storeCategoryID;
                if (catID == toFind)
                {
                    // check if value is not null... (to use "==" operator due to nullable datatype above)
                    if (catID.HasValue)
                    {
                        found = tmp;
                        break;
                    }
                }
            }
            return found;
        }
        #endregion
        #region Categories
        /// <summary>
        /// Refreshes the stored categories of the current site only, through a one-element
        /// collection.
        /// </summary>
        public void RefreshCategories()
        {
            MyObservableCollection<SiteCodeType> usedSites = new MyObservableCollection<SiteCodeType>();
            usedSites.Add(_selectedSite);
            RefreshCategoriesUseCaseHandler handler = new RefreshCategoriesUseCaseHandler();
            UseCaseResponseType useCaseResponse = handler.RefreshCategories(usedSites, true, this);
            if (useCaseResponse.IsSuccessful())
            {
                Message = null;
                // Both handlers are rerun so that the lists, leaf flags and parent paths are read
                // again from the refreshed tables.
                HandleCategoryChange();
                HandleSecondaryCategoryChange();
            }
            else
            {
                Message = new ErrorMessageType(useCaseResponse.GetFirstErrorMessage);
            }
        }

        void PopulateListOfStoreCategories()
        {
            if (String.IsNullOrWhiteSpace(_eBayUserID))
            {
                AvailableStoreCategories = null;
            }
            else
            {
                // Store categories come from the local database for this user and are shown sorted
                // by Name.
                AvailableStoreCategories = (DbManager.GetStoreCategories(_eBayUserID)).AsDataView();
                AvailableStoreCategories.Sort = "Name";
            }
        }

        #endregion

        /// <summary>
        /// In Revise mode, a category is written only when it differs from the value in the listing
        /// row. In other modes both categories are written. The secondary category is written only
        /// when it has a value. Both store categories share one StorefrontType, which is created by
        /// whichever selection is written first.
        /// </summary>
        public void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {
            //add category information
            if (item == null)
            {
                throw new ArgumentNullException("Parameter ItemType is null");
            }

            // only add primary category for Add mode OR if was changed in Revise mode
            if (listingMode != ListingModesEnum.Revise || hasUserChangedPrimaryCategory())
            {
                item.PrimaryCategory = new CategoryType();
                item.PrimaryCategory.CategoryID = _selectedCategoryID;
            }

            // only add secondary category for Add mode OR if was changed in Revise mode
            if (listingMode != ListingModesEnum.Revise || hasUserChangedSecondaryCategory())
            {
                if (!String.IsNullOrWhiteSpace(_selectedSecondaryCategoryID))
                {
                    item.SecondaryCategory = new CategoryType();
                    item.SecondaryCategory.CategoryID = _selectedSecondaryCategoryID;
                }
            }

            if (SelectedStoreCategory1 != null)
            {
                if (item.Storefront == null)
                {
                    item.Storefront = new StorefrontType();
                }
                // A selected store row always comes from FindStoreCategoryRow, which only returns
                // rows whose CategoryID has a value.
                item.Storefront.StoreCategoryID = (SelectedStoreCategory1["CategoryID"] as long?).Value;
            }
            if (SelectedStoreCategory2 != null)
            {
                if (item.Storefront == null)
                {
                    item.Storefront = new StorefrontType();
                }
                item.Storefront.StoreCategory2ID = (SelectedStoreCategory2["CategoryID"] as long?).Value;
            }
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison of the listing's original primary ID with the
        /// current one.
        /// </summary>
        private bool hasUserChangedPrimaryCategory()
        {
            String oldValue = _drListing["PrimaryCategoryID"] as String;
            String newValue = this.SelectedCategoryID;

            if (oldValue.Equals(newValue))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Two nulls count as unchanged, and null against any string counts as changed. For
        /// example, if the listing had no secondary (null) and a site change set it to "", this
        /// returns true, but UpdateItem still writes nothing because the value is blank.
        /// </summary>
        private bool hasUserChangedSecondaryCategory()
        {
            String oldValue = null;
            if (_drListing != null)
            {
                oldValue = _drListing["SecondaryCategory_CategoryID"] as String;
            }
            String newValue = this.SelectedSecondaryCategoryID;

            // account for null secondary, when none was originally selected
            if ((oldValue != null) && (newValue != null) && (oldValue.Equals(newValue)))
            {
                return false;
            }
            // account for null secondary, when none was originally selected
            if ((oldValue == null) && (newValue == null))
            {
                return false;
            }
            return true;
        }

        #region Category Handling
        /// <summary>
        /// Parent paths for the bound breadcrumb controls, with the root first and the selected
        /// category last. GetParentCategoryTree rebuilds them.
        /// </summary>
        internal MyObservableCollection<DataRowView> SelectedCategories = new MyObservableCollection<DataRowView>();
        internal MyObservableCollection<DataRowView> SelectedSecondaryCategories = new MyObservableCollection<DataRowView>();

        internal DataRow _drCategory;
        /// <summary>
        /// The message check runs first so that any error it sets stays visible after the lists
        /// reload. The leaf flag is true only when the LeafCategory column holds true, so DBNull
        /// counts as not a leaf.
        /// </summary>
        void HandleCategoryChange()
        {
            SetErrorMessageIfInvalidCategory();

            bool isLeaf = false; // default is false, if there is no category selected
            if (_drCategory != null)
            {
                bool? result = _drCategory["LeafCategory"] as bool?;
                if (result == true)
                    isLeaf = true;
            }
            IsLeafCategorySelected = isLeaf;

            PopulateCategoryCombo();
            GetParentCategoryTree();
            FireCategoryChangedEvent();
        }

        internal DataRow _drSecondaryCategory;
        /// <summary>
        /// Same steps as HandleCategoryChange, using the secondary fields, lists and event.
        /// </summary>
        void HandleSecondaryCategoryChange()
        {
            SetErrorMessageIfInvalidCategory(false);

            bool isLeaf = false; // default is false, if there is no category selected
            if (_drSecondaryCategory != null)
            {
                bool? result = _drSecondaryCategory["LeafCategory"] as bool?;
                if (result == true)
                    isLeaf = true;
            }
            IsLeafSecondaryCategorySelected = isLeaf;

            PopulateCategoryCombo(false);
            GetParentCategoryTree(false);
            FireSecondaryCategoryChangedEvent();
        }

        void FireCategoryChangedEvent()
        {
            // Carries the site name and the category row; the row is null when no category is
            // selected.
            CategoryChangedEventObj eventObj = new CategoryChangedEventObj(_selectedSite.ToString(), _drCategory);
            EventBus<CategoryChangedEventObj>.Instance.SendMessage(this, eventObj);
        }

        void FireSecondaryCategoryChangedEvent()
        {
            SecondaryCategoryChangedEventObj eventObj = new SecondaryCategoryChangedEventObj(_selectedSite.ToString(), _drSecondaryCategory);
            EventBus<SecondaryCategoryChangedEventObj>.Instance.SendMessage(this, eventObj);
        }

        /// <summary>
        /// Clears Message before checking, so every category change also clears any earlier
        /// message. Returns true for a blank ID or a found row. Otherwise it sets the error for the
        /// given kind of category and returns false.
        /// </summary>
        private bool SetErrorMessageIfInvalidCategory(bool isPrimaryCategory = true)
        {
            Message = null;
            if (isPrimaryCategory)
            {
                // Category can be empty string
                if (String.IsNullOrWhiteSpace(_selectedCategoryID))
                {
                    return true;
                }
                if (_drCategory != null)
                {
                    return true;
                }

                Message = new ErrorMessageType("No such Category for the selected site.");
            }
            else
            {
                // Secondary category can be empty
                if (String.IsNullOrWhiteSpace(_selectedSecondaryCategoryID))
                {
                    return true;
                }
                if (_drSecondaryCategory != null)
                {
                    return true;
                }

                Message = new ErrorMessageType("No such Secondary Category for the selected site.");
            }

            // error occured
            return false;
        }
        /// <summary>
        /// The database response is not checked; only the returned table is used.
        /// </summary>
        DataTable GetAllRootCategories(SiteCodeType siteCode)
        {
            MySqlResponseType useCaseResponse;
            return DbManager.GetAllRootCategoriesForSite(out useCaseResponse, siteCode);
        }
        DataTable GetAllChildrenCategories(SiteCodeType siteCode, String categoryId)
        {
            MySqlResponseType useCaseResponse;
            return DbManager.GetAllChildrenCategoriesForSite(out useCaseResponse, siteCode, categoryId);
        }
        /// <summary>
        /// Walks from the selected category up to its root, inserting each row at the front so the
        /// list ends root-first. The walk stops when a row's parent ID equals its own ID, or when
        /// the parent is blank, because Convert.ToString turns DBNull into "". For example, 30 with
        /// parent 20, 20 with parent 10, and 10 with parent 10 give [10, 20, 30].
        /// </summary>
        void GetParentCategoryTree(bool isPrimary = true)
        {
            if (isPrimary)
            {
                SelectedCategories.Clear();

                String workingCategoryID = _selectedCategoryID;
                while (!String.IsNullOrWhiteSpace(workingCategoryID))
                {
                    DataRow dr = GetCategoryDetails(_selectedSite, workingCategoryID);
                    // Wraps the first row of the lookup's table as a DataRowView so the breadcrumb
                    // can bind to it.
                    SelectedCategories.Insert(0, new DataView(dr.Table)[0]);

                    String catParentID = Convert.ToString(dr["CategoryParentId"]);
                    if (catParentID == workingCategoryID)
                    {
                        // found root top
                        break;
                    }
                    workingCategoryID = catParentID;
                }
            }
            else
            {
                SelectedSecondaryCategories.Clear();

                String workingCategoryID = _selectedSecondaryCategoryID;
                while (!String.IsNullOrWhiteSpace(workingCategoryID))
                {
                    DataRow dr = GetCategoryDetails(_selectedSite, workingCategoryID);
                    SelectedSecondaryCategories.Insert(0, new DataView(dr.Table)[0]);

                    String catParentID = Convert.ToString(dr["CategoryParentId"]);
                    if (catParentID == workingCategoryID)
                    {
                        // found root top
                        break;
                    }
                    workingCategoryID = catParentID;
                }
            }
        }

        /// <summary>
        /// Returns null when the table is null or empty. If the lookup returns several rows, the
        /// first one is used.
        /// </summary>
        DataRow GetCategoryDetails(SiteCodeType siteCode, String categoryId)
        {
            DataTable dt = DbManager.GetCategoryDetailsForSite(siteCode, categoryId);
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                return null;
            }
            else
            {
                // found a match case
                return dt.Rows[0];
            }
        }

        bool _isDownloadingCategories;
        /// <summary>
        /// A blank selection lists the root categories. A selected category lists its children,
        /// which is the next level to drill into. For the primary only, an empty root list starts a
        /// download. The flag stops the loop RefreshCategories → HandleCategoryChange →
        /// PopulateCategoryCombo from starting a second download, and finally clears it even if the
        /// refresh throws.
        /// </summary>
        void PopulateCategoryCombo(bool isPrimary = true)
        {
            if (isPrimary)
            {
                if (String.IsNullOrWhiteSpace(_selectedCategoryID))
                {
                    AvailableCategories = GetAllRootCategories(_selectedSite).AsDataView();
                    if (!_isDownloadingCategories && ((AvailableCategories == null) || (AvailableCategories.Count == 0)))
                    {
                        // categories have not been imported - so we need to import them first...
                        _isDownloadingCategories = true;
                        try { RefreshCategories(); }
                        finally { _isDownloadingCategories = false; }
                    }
                }
                else
                {
                    AvailableCategories = GetAllChildrenCategories(_selectedSite, _selectedCategoryID).AsDataView();
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(_selectedSecondaryCategoryID))
                {
                    AvailableSecondaryCategories = GetAllRootCategories(_selectedSite).AsDataView();
                }
                else
                {
                    AvailableSecondaryCategories = GetAllChildrenCategories(_selectedSite, _selectedSecondaryCategoryID).AsDataView();
                }
            }
        }

        /// <summary>
        /// Returns a culture for Australia, Canada and UK; every other site gets en-US.
        /// </summary>
        private System.Globalization.CultureInfo SetUICulture(SiteCodeType siteCode)
        {
            switch (siteCode)
            {
                case SiteCodeType.Australia:
                    return new System.Globalization.CultureInfo("en-AU");
                case SiteCodeType.Canada:
                    return new System.Globalization.CultureInfo("en-CA");
                case SiteCodeType.UK:
                    return new System.Globalization.CultureInfo("en-GB");
                default:
                    return new System.Globalization.CultureInfo("en-US");
            }
        }

        #endregion

        #region Suggested Category Methods
        /// <summary>
        /// A blank title or a failed call clears the suggestions and the selection, and a failed
        /// call also shows the first API error. A successful call wraps each returned suggestion in
        /// a SuggestedCategoryDO. It keeps the previously selected ID if it appears again and
        /// otherwise picks the first suggestion, and that selection in turn sets the primary
        /// category.
        /// </summary>
        private void GetSuggestedCategories(String title)
        {
            if (String.IsNullOrWhiteSpace(title))
            {
                SuggestedCategories = null;
                SelectedSuggestedCategory = null;
            }
            else
            {
                // inform user of pending action
                Message = new InfoMessageType("Determining Suggested Categories for the selected product. Please stand by...");

                // get product listing details
                MyApiResponseType resGetSuggestedCategories = ApiManager.GetSuggestedCategories(_selectedSite, title);
                if (!resGetSuggestedCategories.IsSuccessful())
                {
                    // inform the user of error
                    SuggestedCategories = null;
                    SelectedSuggestedCategory = null;
                    Message = new ErrorMessageType(resGetSuggestedCategories.GetFirstErrorMessage);
                }
                else
                {
                    Message = null;

                    GetSuggestedCategoriesResponseType response = resGetSuggestedCategories.ApiResponse as GetSuggestedCategoriesResponseType;
                    if ((response.SuggestedCategoryArray == null) || (response.SuggestedCategoryArray.SuggestedCategory == null) 
                        || (response.SuggestedCategoryArray.SuggestedCategory.Length == 0))
                    {
                        SuggestedCategories = null;
                        SelectedSuggestedCategory = null;
                    }
                    else
                    {
                        // One slot for each suggestion, filled in the order the API returned them.
                        SuggestedCategoryDO[] suggestedCategories = new SuggestedCategoryDO[response.SuggestedCategoryArray.SuggestedCategory.Length];
                        int index = 0;

                        // The selected ID must be read now, because assigning SuggestedCategories
                        // below clears SelectedSuggestedCategory.
                        String selectedCatId = String.Empty;
                        if (SelectedSuggestedCategory != null)
                        {
                            selectedCatId = SelectedSuggestedCategory.CategoryID;
                        }
                        SuggestedCategoryDO newSelectedSuggestedCategory = null;

                        foreach (SuggestedCategoryType catType in response.SuggestedCategoryArray.SuggestedCategory)
                        {
                            SuggestedCategoryDO tempDO = new SuggestedCategoryDO(catType);
                            if (tempDO.CategoryID == selectedCatId)
                            {
                                newSelectedSuggestedCategory = tempDO;
                            }
                            suggestedCategories[index++] = tempDO;
                        }
                        SuggestedCategories = suggestedCategories;
                        
                        // The setter above cleared the selection, so assigning the matching new
                        // object selects it again and sets the primary category anew. An empty
                        // response never reaches this point, so index 0 always exists.
                        if (newSelectedSuggestedCategory != null)
                        {
                            //just triggers update
                            SelectedSuggestedCategory = newSelectedSuggestedCategory;
                        }
                        else
                        {
                            //auto-select the first suggested category
                            SelectedSuggestedCategory = SuggestedCategories[0];
                        }
                    }
                }
            }
        }
        #endregion
    }
}
