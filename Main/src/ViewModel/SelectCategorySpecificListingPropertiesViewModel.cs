/*
 * Holds a listing's category-specific choices (item condition, listing-designer theme and design,
 * and hit counter) and writes them onto an ItemType in UpdateItem. Initialize builds the four
 * hit-counter options. For an existing listing row it then calls SetSiteAndCategory and restores
 * the stored condition, design and counter. SetSiteAndCategory loads the category and its valid
 * conditions from DbManager and keeps the previous condition if it is still valid. It reloads
 * themes and designs only when the site changes. Selecting a theme filters the shared designs view
 * by GroupID, and every Available* setter clears its own selection, so lists must be assigned
 * before selections.
 */
using System;
using System.Data;

using eBayAPIManager.ebaySvc;

using Main.DataObject;
using Main.Helper;
using Common;

using System.Windows;

namespace Main.ViewModel
{
    public class SelectCategorySpecificListingPropertiesViewModel : BaseViewModel
    {
        #region Dependency Properties

        /// <summary>
        /// The list is replaced as a whole for each category, and a null or empty list hides the
        /// condition picker.
        /// </summary>
        NameValueDOType[] _availableConditionValues;
        NameValueDOType _selectedConditionValue;

        /// <summary>
        /// Themes and designs are DataViews. The designs view is narrowed in place through
        /// RowFilter, not replaced, when the theme changes.
        /// </summary>
        DataView _availableThemes;
        DataRowView _selectedTheme;
        DataView _availableDesigns;
        DataRowView _selectedDesign;

        /// <summary>
        /// Filled by Initialize with exactly four fixed options whose Value is a HitCounterCodeType
        /// name.
        /// </summary>
        MyObservableCollection<NameValueDOType> _availableVisitorCounters;
        NameValueDOType _selectedVisitorCounter;

        #endregion //Dependency Properties

        #region Constructors

        public SelectCategorySpecificListingPropertiesViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Category Specific Properties";
        }

        #endregion // Constructors

        #region Dependency Properties

        public NameValueDOType[] AvailableConditionValues
        {
            get { return _availableConditionValues; }
            // Raises the change even when the same array is assigned again, then always clears the
            // selection. ConditionVisibility is raised because it depends on this list.
            private set
            {
                _availableConditionValues = value;
                base.OnPropertyChanged("AvailableConditionValues");
                base.OnPropertyChanged("ConditionVisibility");

                //select null
                SelectedConditionValue = null;
            }
        }

        public NameValueDOType SelectedConditionValue
        {
            get { return _selectedConditionValue; }
            set
            {
                if (!Object.ReferenceEquals(_selectedConditionValue, value))
                {
                    _selectedConditionValue = value;
                    base.OnPropertyChanged("SelectedConditionValue");
                }
            }
        }

        public string ConditionVisibility
        {
            get
            {
                // A null list and an empty list are treated alike: the condition picker is hidden.
                if (AvailableConditionValues == null || AvailableConditionValues.Length == 0)
                {
                    return Visibility.Collapsed.ToString();
                }
                else
                {
                    return Visibility.Visible.ToString();
                }
            }
        }

        public DataView AvailableThemes
        {
            get { return _availableThemes; }
            private set
            {
                // Assigning a new view clears the selected theme, and that in turn refilters the
                // designs.
                if (!Object.ReferenceEquals(_availableThemes, value))
                {
                    _availableThemes = value;
                    base.OnPropertyChanged("AvailableThemes");

                    //select null
                    SelectedTheme = null;
                }
            }
        }

        public DataRowView SelectedTheme
        {
            get { return _selectedTheme; }
            set
            {
                if (!Object.ReferenceEquals(_selectedTheme, value))
                {
                    // Any theme change refilters AvailableDesigns and may replace SelectedDesign.
                    // AvailableDesigns must therefore already be assigned, or
                    // PopulateAvailableDesigns dereferences null.
                    _selectedTheme = value;
                    base.OnPropertyChanged("SelectedTheme");

                    //repopulate design
                    PopulateAvailableDesigns();
                }
            }
        }

        public DataView AvailableDesigns
        {
            get { return _availableDesigns; }
            private set
            {
                // Clears SelectedDesign so no row from the previous site's designs stays selected.
                if (!Object.ReferenceEquals(_availableDesigns, value))
                {
                    _availableDesigns = value;
                    base.OnPropertyChanged("AvailableDesigns");

                    //select null
                    SelectedDesign = null;
                }
            }
        }

        public DataRowView SelectedDesign
        {
            get { return _selectedDesign; }
            set
            {
                if (!Object.ReferenceEquals(_selectedDesign, value))
                {
                    _selectedDesign = value;
                    base.OnPropertyChanged("SelectedDesign");
                }
            }
        }

        public MyObservableCollection<NameValueDOType> AvailableVisitorCounters
        {
            get { return _availableVisitorCounters; }
            private set
            {
                // Replacing the collection clears the selection. Items added later through Add do
                // not pass through this setter.
                if (!Object.ReferenceEquals(_availableVisitorCounters, value))
                {
                    _availableVisitorCounters = value;
                    base.OnPropertyChanged("AvailableVisitorCounters");

                    //select null
                    this.SelectedVisitorCounter = null;
                }
            }
        }

        public NameValueDOType SelectedVisitorCounter
        {
            get { return _selectedVisitorCounter; }
            set
            {
                if (!Object.ReferenceEquals(_selectedVisitorCounter, value))
                {
                    _selectedVisitorCounter = value;
                    base.OnPropertyChanged("SelectedVisitorCounter");
                }
            }
        }

        #endregion //Dependency Properties

        #region Methods

        /// <summary>
        /// Dispose resources
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #region Initialize

        /// <summary>
        /// Stays null until SetSiteAndCategory first runs, and that null marks the first call as a
        /// site change.
        /// </summary>
        SiteCodeType? _siteCode;
        string _categoryID;
        /// <summary>
        /// Set from the first row of the category lookup. It keeps its previous value when the
        /// lookup returns no rows.
        /// </summary>
        DataRow _drCategory;
        
        DataRow _drListing;

        /// <summary>
        /// While non-empty, PopulateAvailableDesigns looks for this design ID instead of picking
        /// the first design in the filtered view.
        /// </summary>
        string _designID;

        /// <summary>
        /// Initialize viewmodels
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing = null)
        {
            _drListing = drListing;

            //initialize
            _designID = string.Empty;
            // Cleared before the options list is rebuilt.
            this.SelectedVisitorCounter = null;

            // Each Value is an enum name, so it round-trips through Enum.Parse in UpdateItem and
            // in the hit-counter restore below.
            NameValueDOType _visitorNone = new NameValueDOType();
            _visitorNone.Name = "None";
            _visitorNone.Value = HitCounterCodeType.NoHitCounter.ToString();

            NameValueDOType _visitorBasicStyle = new NameValueDOType();
            _visitorBasicStyle.Name = "Basic Style";
            _visitorBasicStyle.Value = HitCounterCodeType.BasicStyle.ToString();

            NameValueDOType _visitorRetroStyle = new NameValueDOType();
            _visitorRetroStyle.Name = "Retro Style";
            _visitorRetroStyle.Value = HitCounterCodeType.RetroStyle.ToString();

            NameValueDOType _visitorHiddenStyle = new NameValueDOType();
            _visitorHiddenStyle.Name = "Hidden";
            _visitorHiddenStyle.Value = HitCounterCodeType.Hidden.ToString();

            this.AvailableVisitorCounters = new MyObservableCollection<NameValueDOType>();
            this.AvailableVisitorCounters.Add(_visitorNone);
            this.AvailableVisitorCounters.Add(_visitorBasicStyle);
            this.AvailableVisitorCounters.Add(_visitorRetroStyle);
            this.AvailableVisitorCounters.Add(_visitorHiddenStyle);

            // Defaults to None. For an existing listing it is replaced below if the row stores a
            // counter.
            this.SelectedVisitorCounter = _visitorNone;

            try
            {
                //if new listing, then quit
                if (drListing == null)
                {
                    // A new listing keeps these defaults, and its site and category arrive later
                    // through a direct SetSiteAndCategory call.
                    return;
                }

                // The Site column must hold the name of a SiteCodeType member, because Enum.Parse
                // throws otherwise.
                SiteCodeType _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);

                string _primaryCategoryID = drListing["PrimaryCategoryID"] as string;

                // Must run before the restores below: it loads the condition list and, on a site
                // change, the theme and design views they search.
                SetSiteAndCategory(_siteCode, _primaryCategoryID);

                #region Condition

                // Runs after the conditions are loaded. An ID that is not in the category's list
                // leaves no condition selected.
                SelectConditionValue(drListing["ConditionID"] as string);

                #endregion //Condition

                #region Listing Design

                // Convert.ToString turns DBNull into an empty string, so a listing without a
                // stored design skips the restore block.
                _designID = Convert.ToString(drListing["ListingDesigner_ThemeID"]);

                // Start from the "None" theme with no design, so nothing from a previous listing stays selected.
                this.SelectedTheme = null;
                this.SelectedDesign = null;
                // Finds the "None" row (GroupID "0") added by SetSiteAndCategory. Selecting it
                // filters designs to group 0, and because _designID is set, it tries the stored
                // design there first.
                foreach (DataRowView row in this.AvailableThemes)
                {
                    if ("0".Equals(row["GroupID"] as string))
                    {
                        this.SelectedTheme = row;
                        break;
                    }
                }

                if (!string.IsNullOrWhiteSpace(_designID))
                {
                    // The stored design's group is not yet known, so the filter is removed to
                    // search every design.
                    this.AvailableDesigns.RowFilter = string.Empty;

                    foreach (DataRowView row in this.AvailableDesigns)
                    {
                        //each row holds list of section with content appropriate to theme            
                        if ((row["ID"] as string) == _designID)
                        {
                            this.SelectedDesign = row;
                            break;
                        }
                    }

                    // Selecting the found design's theme refilters to that group. With _designID
                    // still set, PopulateAvailableDesigns reselects the same design rather than
                    // the first, e.g. design "12" in group "3" selects theme "3", filters to
                    // GroupID '3' and keeps design "12".
                    if (_selectedDesign != null)
                    {
                        string groupID = this.SelectedDesign["GroupID"] as string;

                        if (!string.IsNullOrWhiteSpace(groupID))
                        {
                            foreach (DataRowView row in this.AvailableThemes)
                            {
                                //each row holds list of section with content appropriate to theme            
                                if ((row["GroupID"] as string).Equals(groupID))
                                {
                                    this.SelectedTheme = row;
                                    break;
                                }
                            }
                        }
                    }

                    //if no matching selection then the designer events are not triggered
                    OnPropertyChanged("SelectedDesign");
                }

                // The stored design is only used while loading; later theme changes pick the first design.
                _designID = string.Empty;

                #endregion //Listing Design

                #region Hit Counter

                // An empty stored value keeps the None default.
                if (!string.IsNullOrWhiteSpace(drListing["HitCounter"] as string))
                {
                    // Parsing and then comparing with ToString matches on the canonical enum name
                    // held in each option's Value.
                    HitCounterCodeType _hitCounter = (HitCounterCodeType)Enum.Parse(typeof(HitCounterCodeType), drListing["HitCounter"] as string);

                    foreach (NameValueDOType _visitorCounter in this.AvailableVisitorCounters)
                    {
                        if (_visitorCounter.Value.Equals(_hitCounter.ToString()))
                        {
                            this.SelectedVisitorCounter = _visitorCounter;
                            break;
                        }
                    }

                    // Raised even when the selection did not change, e.g. when the stored counter
                    // is NoHitCounter, which was already selected.
                    OnPropertyChanged("SelectedVisitorCounter");
                }

                #endregion //Hit Counter
            }
            finally
            {
            }
        }

        /// <summary>
        /// Set the default site and category (for new listings)
        /// </summary>
        public void SetSiteAndCategory(SiteCodeType siteCode, string categoryID)
        {
            //if the site did not change the listing designer selection is left as is
            bool _siteCategoryChanged = false;

            //initialize
            if (_siteCode == null || _siteCode != siteCode)
            {
                // True on the first call or when the site differs. A category-only change keeps
                // the current theme and design lists and selections.
                _siteCategoryChanged = true;
            }

            _siteCode = siteCode;
            _categoryID = categoryID;

            #region Category

            // Reads through the static DbManager shared by all view models.
            DataTable _dtCategory = BaseViewModel.DbManager.GetCategoryDetailsForSite(siteCode, categoryID);

            if (_dtCategory != null && _dtCategory.Rows.Count > 0)
            {
                _drCategory = _dtCategory.Rows[0];
            }

            #endregion //Category

            #region Condition

            //store old selection
            string _conditionID = (this.SelectedConditionValue == null) ? string.Empty : this.SelectedConditionValue.Value;

            //get the list of valid conditions for the category
            this.SelectedConditionValue = null;

            // The setter clears the selection again. SelectConditionValue then restores the old ID
            // only if the new list contains it, e.g. an old value "1000" survives only when the
            // new category also offers "1000".
            AvailableConditionValues = BaseViewModel.DbManager.GetConditionValues(siteCode, categoryID);

            SelectConditionValue(_conditionID);

            #endregion //Condition

            if (_siteCategoryChanged)
            {
                #region Listing Designer

                // Designs are assigned before themes because the themes setter clears
                // SelectedTheme, which filters AvailableDesigns.
                AvailableDesigns = BaseViewModel.DbManager.GetAllDescTemplates(_siteCode.Value).AsDataView();
                AvailableThemes = BaseViewModel.DbManager.GetAllDescTemplateGroups(_siteCode.Value).AsDataView();

                // A "None" theme (GroupID "0") is added to the view and selected, which filters
                // designs to group 0.
                DataRowView _drSelected = AvailableThemes.AddNew();
                _drSelected["SiteID"] = _siteCode.ToString();
                _drSelected["GroupID"] = "0";
                _drSelected["GroupName"] = "None";
                this.SelectedTheme = _drSelected;

                #endregion //Listing Designer
            }
        }

        /// <summary>
        /// Set condition
        /// </summary>
        private void SelectConditionValue(string conditionID)
        {
            // Cleared first so an empty or unmatched ID leaves no condition selected.
            this.SelectedConditionValue = null;

            if (AvailableConditionValues != null && !string.IsNullOrWhiteSpace(conditionID))
            {
                foreach (NameValueDOType _nameValue in AvailableConditionValues)
                {
                    if (_nameValue.Value.Equals(conditionID))
                    {
                        this.SelectedConditionValue = _nameValue;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Populate Available Designers based upon selected site and theme
        /// </summary>
        private void PopulateAvailableDesigns()
        {
            if (this.SelectedTheme != null)
            {
                //refine section list based upon theme
                this.AvailableDesigns.RowFilter = "GroupID = '" + SelectedTheme["GroupID"] + "'";

                if (this.AvailableDesigns.Count > 0)
                {
                    // Outside Initialize, _designID is empty and the first design of the group is
                    // chosen. Otherwise the matching ID is chosen, and if none matches,
                    // SelectedDesign is not changed here.
                    if (string.IsNullOrEmpty(this._designID))
                    {
                        this.SelectedDesign = AvailableDesigns[0];
                    }
                    else
                    {
                        foreach (DataRowView row in this.AvailableDesigns)
                        {
                            if ((row["ID"] as string) == _designID)
                            {
                                this.SelectedDesign = row;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                //refine section list based none theme
                this.AvailableDesigns.RowFilter = "GroupID = '" + "0" + "'";
            }

            //refresh designs
            OnPropertyChanged("AvailableDesigns");
        }

        #endregion //Initialize

        #region Listing Details

        /// <summary>
        /// Copies the current selections onto the item being built. The item's other fields are
        /// left untouched.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {
            if (_selectedConditionValue != null)
            {
                // The condition Value must be a numeric string for Convert.ToInt32.
                item.ConditionID = Convert.ToInt32(_selectedConditionValue.Value);
                item.ConditionIDSpecified = true;
            }

            // A new ListingDesigner is created only if the item has none, so existing designer
            // settings are kept.
            if (item.ListingDesigner == null)
            {
                item.ListingDesigner = new ListingDesignerType();
            }

            if (SelectedDesign != null)
            {
                // The design row's ID becomes ThemeID. With no design, ThemeID is 0, and the
                // Specified flag below is always set so 0 is sent as well.
                item.ListingDesigner.ThemeID = Convert.ToInt32(this.SelectedDesign["ID"]);
            }
            else
            {
                item.ListingDesigner.ThemeID = 0;
            }

            item.ListingDesigner.ThemeIDSpecified = true;
            
            if (SelectedVisitorCounter != null)
            {
                // The stored Value is an enum name, so it parses back to the counter. With no
                // selection, NoHitCounter is used.
                item.HitCounter = (HitCounterCodeType)Enum.Parse(typeof(HitCounterCodeType), this.SelectedVisitorCounter.Value);
            }
            else
            {
                item.HitCounter = HitCounterCodeType.NoHitCounter;
            }
            item.HitCounterSpecified = true;
        }

        #endregion //Listing Details

        #region Set Category

        /// <summary>
        /// return site
        /// </summary>
        public SiteCodeType GetSite()
        {
            // SetSiteAndCategory must have run first. Otherwise Value on the null nullable throws.
            return _siteCode.Value;
        }

        /// <summary>
        /// return category ID
        /// </summary>
        public string GetCategoryID()
        {
            // Null until SetSiteAndCategory has run.
            return _categoryID;
        }

        #endregion //Set Category

        #endregion //Methods
    }
}
