/*
 * Edits one listing's item specifics or its variations, as chosen once at construction, over a
 * single shared list of specific data objects whose IsInUseByVariations flag records ownership:
 * false for item specifics, true for variations, null for unused. Initialize loads the listing's
 * stored rows, and SetSiteAndCategory loads the category's names and values, downloading them once
 * when absent. ProcessRecommendations then renders CISGrid as label, edit control and button
 * triples. Control handlers feed SetValuesUsedForItemSpecific and SetValues, which move ownership,
 * publish refresh events for the other mode and, for variations, rebuild the variation table.
 * UpdateItem writes the result into an ItemType.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;
using Main.UseCaseHandlers;
using Main.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Main.ViewModel
{
    /// <summary>
    /// Subclasses pick the mode through the constructor flag. Most collection changes are
    /// marshalled through Application.Current.Dispatcher.Invoke, so these methods can be called
    /// from a worker thread while the bound collections live on the UI thread.
    /// </summary>
    public abstract class ItemSpecificsAndVariationsViewModelBase : BaseViewModel
    {
        /// <summary>
        /// Each command is created on first read and then reused, so bindings that read the
        /// property twice get the same instance. The command parameter is ignored by all three
        /// lambdas.
        /// </summary>
        RelayCommand _clearAllItemSpecificsCommand;
        public RelayCommand ClearAllItemSpecificsCommand
        { get { return _clearAllItemSpecificsCommand ?? (_clearAllItemSpecificsCommand = new RelayCommand((p) => this.ClearAllItemSpecifics())); } }

        RelayCommand _addItemSpecificCommand;
        public RelayCommand AddItemSpecificCommand
        { get { return _addItemSpecificCommand ?? (_addItemSpecificCommand = new RelayCommand((p) => this.AddItemSpecific())); } }

        RelayCommand _clearAllVariationsCommand;
        public RelayCommand ClearAllVariationsCommand
        { get { return _clearAllVariationsCommand ?? (_clearAllVariationsCommand = new RelayCommand((p) => this.ClearAllVariations())); } }

        /// <summary>
        /// Holds the text of a Visibility member ("Visible" or "Collapsed") rather than a
        /// Visibility value. AddItemSpecific sets it to Visible, and
        /// OnRequestCloseAddItemSpecificViewModelObj sets it back to Collapsed when the dialog
        /// closes successfully or is cancelled.
        /// </summary>
        string _addItemSpecificViewModelObjVisibility;
        public string AddItemSpecificViewModelObjVisibility
        {
            get
            {
                return _addItemSpecificViewModelObjVisibility;
            }
            set { SetNotifyingProperty(() => this.AddItemSpecificViewModelObjVisibility, ref _addItemSpecificViewModelObjVisibility, value); }
        }

        /// <summary>
        /// Null whenever no add dialog is open. AddItemSpecific creates a fresh instance each time,
        /// and the close handler sets it back to null, so a failed save keeps the same instance
        /// alive so that its error message can be shown.
        /// </summary>
        AddItemSpecificViewModel _addItemSpecificViewModelObj;
        public AddItemSpecificViewModel AddItemSpecificViewModelObj
        {
            get
            {
                return _addItemSpecificViewModelObj;
            }
            private set { SetNotifyingProperty(() => this.AddItemSpecificViewModelObj, ref _addItemSpecificViewModelObj, value); }
        }

        /// <summary>
        /// The setter raises a change only when a different collection object is assigned.
        /// ProcessRecommendations builds a whole new collection and assigns it once, while
        /// AddCustomItemSpecifics and RemoveValue edit the current collection in place.
        /// </summary>
        CISObjectCollection _CISGrid;
        public CISObjectCollection CISGrid
        {
            get { return _CISGrid; }
            private set 
            {
                if (_CISGrid != value)
                {
                    _CISGrid = value;
                    this.OnPropertyChanged("CISGrid");
                }
            }
        }

        /// <summary>
        /// Every specific of the current category, plus user-created ones, lives here in both
        /// modes; the ownership flag decides which view renders and saves it. Initialize and
        /// SetSiteAndCategory replace or clear its contents, and most lookups go through
        /// FindItemSpecificsDataObjectByName by name.
        /// </summary>
        MyObservableCollection<ItemSpecificsDOType> _availableItemSpecifics;
        public MyObservableCollection<ItemSpecificsDOType> AvailableItemSpecifics { get { return _availableItemSpecifics; } }

        /// <summary>
        /// Set to true only for the duration of ProcessRecommendations while the grid and its
        /// controls are rebuilt.
        /// </summary>
        internal bool InProcessingRecommendations { get; set; }

        /// <summary>
        /// _variationsEnabled is only assigned by SetSiteAndCategory in variations mode, so in item
        /// specifics mode it keeps its default of false and this property reports Collapsed.
        /// </summary>
        public string VariationsVisibility
        {
            get
            {
                if (!_variationsEnabled)
                { return Visibility.Collapsed.ToString(); }

                return Visibility.Visible.ToString();
            }
        }

        /// <summary>
        /// The view wraps a table built by CreateVariationsTableStructure: column 0 is Thumbnail,
        /// then one column per variation name in VariationNamesInUse order, then SKU, Price,
        /// Quantity and QuantitySold. Several methods rely on that layout by position. The setter
        /// raises a change even when the same view is assigned again.
        /// </summary>
        DataView _variationsInUse;
        public DataView VariationsInUse
        {
            get { return _variationsInUse; }
            private set
            {
                _variationsInUse = value;
                this.OnPropertyChanged("VariationsInUse");
            }
        }

        /// <summary>
        /// Names of the specifics used as variations, in the order of the table's name columns.
        /// UpdateVariationsData reads one cell per name, so these names must match column names in
        /// VariationsInUse.
        /// </summary>
        MyObservableCollection<string> _variationNamesInUse;
        public MyObservableCollection<string> VariationNamesInUse 
        {
            get { return _variationNamesInUse; }
            private set
            {
                _variationNamesInUse = value;
                this.OnPropertyChanged("VariationNamesInUse");
            }
        }

        /// <summary>
        /// Name of the variation specific whose values each get their own picture set. Assigning a
        /// different value through this setter rebuilds the picture view models through
        /// HandlePictureVariationNameChanged. ClearAllValues and SetValues write the field directly
        /// instead, which leaves the existing picture view models in place and raises no change.
        /// </summary>
        string _pictureVariation;
        public string PictureVariation
        {
            get { return _pictureVariation; }
            set
            {
                if (_pictureVariation != value)
                {
                    _pictureVariation = value;
                    this.OnPropertyChanged("PictureVariation");
                    this.OnPropertyChanged("IsPictureVariationSelected");
                    this.HandlePictureVariationNameChanged();
                }
            }
        }

        public bool IsPictureVariationSelected
        {
            get { return !String.IsNullOrWhiteSpace(_pictureVariation); }
        }

        /// <summary>
        /// Returns the CurrentValues collection of the matching specific itself, not a copy, so the
        /// picture handlers see the live values. The result is null when no picture variation is
        /// chosen or when no specific has that name.
        /// </summary>
        public MyObservableCollection<string> PictureVariationValues
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_pictureVariation))
                { return null; }

                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(_pictureVariation, _availableItemSpecifics);
                if (isdo != null)
                {
                    return isdo.CurrentValues;
                }

                return null;
            }
        }

        /// <summary>
        /// Price written into each row that CreateVariationSet adds; a null value gives 0.0.
        /// Existing rows keep their own price.
        /// </summary>
        internal Nullable<double> DefaultVariationPrice = 0.0;

        /// <summary>
        /// Holds one picture view model per value of the picture variation.
        /// _mapOfVariationValuePicturesByVariationvalue indexes the same objects by value, and
        /// every method that changes one of the two changes the other as well.
        /// </summary>
        MyObservableCollection<ProductPicturesViewModel> _variationValuePicturesObj;
        public MyObservableCollection<ProductPicturesViewModel> VariationValuePicturesObj { get { return _variationValuePicturesObj; } }

        /// <summary>
        /// The two mode booleans are always opposites. Initialize is then called with a null row,
        /// which only creates the empty collections and a fresh grid.
        /// </summary>
        protected ItemSpecificsAndVariationsViewModelBase(BaseViewModel owner, bool inItemSpecificsRenderingMode)
            :base(owner)
        {
            _inItemSpecificsRenderingMode = inItemSpecificsRenderingMode;
            _inVariationsRenderingMode = !_inItemSpecificsRenderingMode;

            this.Initialize(ListingModesEnum.Create, null);
        }

        /// <summary>
        /// The collections are recreated on the UI thread before anything else, so a second call
        /// starts from an empty state. While _inInitializationMode is true, SetSiteAndCategory
        /// skips its own ownership marking and grid rebuild, because this method does both itself
        /// after the listing's stored rows have been merged in. The finally block clears the flag
        /// even on the early return for a null row or on an exception.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _availableItemSpecifics = new MyObservableCollection<ItemSpecificsDOType>();
                _variationNamesInUse = new MyObservableCollection<string>();
                _variationValuePicturesObj = new MyObservableCollection<ProductPicturesViewModel>();
                _CISGrid = new CISObjectCollection();
            });

            _inInitializationMode = true;
            try
            {
                if (drListing == null)
                { return; }

                // Enum.Parse throws when the Site cell is null or is not a SiteCodeType member
                // name. SetSiteAndCategory must run before the merges that follow, so that stored
                // values are attached to the category's own specifics rather than being recreated
                // as user-created ones.
                _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);
                _categoryID = drListing["PrimaryCategoryID"] as string;

                this.SetSiteAndCategory(_siteCode, _categoryID);

                // The as long? cast followed by .Value throws InvalidOperationException when
                // ListingID is DBNull or not a long. The three tables are kept in fields and read
                // again by the merge, mark and picture methods below.
                _dtListingItemSpecifics = DbManager.GetListingItemSpecifics((drListing["ListingID"] as long?).Value, null, null);
                _dtListingVariations = DbManager.GetListingVariations((drListing["ListingID"] as long?).Value, null, null);
                _dtListingVariationPictures = DbManager.GetListingVariationPictures((drListing["ListingID"] as long?).Value, null, null);

                // Item specifics mode: stored item specifics are merged first and marked false,
                // then names that the stored variations use are marked true, so the grid built by
                // ProcessRecommendations leaves them out.
                if (_inItemSpecificsRenderingMode)
                {
                    this.MergeExistingItemSpecifics(_siteCode, _categoryID);
                    this.MarkISUsedInVariations();
                    this.ProcessRecommendations();
                }
                else
                {
                    // Variations mode: the picture variation name is set before the variation
                    // values are merged, so HandlePictureVariationNameChanged may find no values
                    // yet. ProcessVariationPictures runs last to rebuild the picture view models
                    // from the stored picture rows and the merged values.
                    this.PictureVariation = drListing["PictureVariationSpecificName"] as string;

                    this.MergeExistingVariations(_siteCode, _categoryID);
                    this.MarkISInUseByItemSpecifics();
                    this.ProcessRecommendations();

                    this.ProcessVariationPictures();
                }
            }
            finally
            {
                _inInitializationMode = false;
            }
        }

        /// <summary>
        /// In variations mode, a category without variations returns early. In that case the
        /// variation table and names are dropped and the specifics are not reloaded. Otherwise the
        /// specifics that hold values and are flagged false are set aside, the list is cleared and
        /// reloaded for the new site and category, and the saved ones are merged back. For example,
        /// Brand flagged false with value X survives a category change, while Color flagged true or
        /// null is dropped.
        /// </summary>
        public virtual void SetSiteAndCategory(SiteCodeType siteCode, string categoryID)
        {
            _siteCode = siteCode;
            _categoryID = categoryID;

            if (_inVariationsRenderingMode)
            {
                _variationsEnabled = DbManager.IsVariationsEnabled(siteCode, categoryID);
                this.OnPropertyChanged("VariationsVisibility");
                if (!_variationsEnabled)
                {
                    // Both fields are written directly, so no change is raised for VariationsInUse
                    // or VariationNamesInUse here. The VariationsVisibility notice raised above
                    // collapses the section instead.
                    _variationsInUse = null;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _variationNamesInUse = new MyObservableCollection<string>();
                    });
                    return;
                }
            }

            //first save the merged in use value
            MyObservableCollection<ItemSpecificsDOType> savedItemSpecifics = new MyObservableCollection<ItemSpecificsDOType>();
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                //skip if no values - user added but did not enter any values
                if (isdo.CurrentValues.Count == 0)
                { continue; }

                if (isdo.IsInUseByVariations != null && isdo.IsInUseByVariations == false)
                {
                    savedItemSpecifics.Add(isdo);
                }
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                _availableItemSpecifics.Clear();
            });

            // At most two database reads happen. If the first read finds no names,
            // RefreshCategorySpecifics downloads the names for this single site and category, and
            // the loop reads again. If the second read is still empty, the loop ends and the list
            // stays empty. The returned UseCaseResponseType is not inspected, and Message is reset
            // to null after the download.
            bool done = false;
            bool firstTryWithoutDownload = true;
            while (!done)
            {
                MySqlResponseType mysqlResponseType;
                DataTable dtItemSpecificsNames = DbManager.GetCategorySpecificsNames(out mysqlResponseType,
                                                                                                                    siteCode, categoryID, null, null);
                if (dtItemSpecificsNames != null && dtItemSpecificsNames.Rows.Count > 0)//already downloaded - not first time. Also done for shoppingapi categories
                {
                    done = true;//to come out of loop
                    MyObservableCollection<ItemSpecificsDOType> itemSpecificsCollection = DbManager.CreateDOsAsObservableCollection<ItemSpecificsDOType>(dtItemSpecificsNames);
                    foreach (ItemSpecificsDOType isdo in itemSpecificsCollection)
                    {
                        // The child and parent name strings are parsed into sets, which
                        // ProcessItemSpecifics and CreateCISObject use for nesting and enabling.
                        // Each specific costs one more database query for its values, and each is
                        // added to the bound list on the UI thread.
                        isdo.ExtractSetOfChildren(isdo.ChildrenNames);
                        isdo.ExtractSetOfParents(isdo.ParentNames);
                        isdo.ValuesAvailable = DbManager.GetCategorySpecificsValues(out mysqlResponseType, siteCode, categoryID, isdo.Name, null, null);
                        Application.Current.Dispatcher.Invoke(() => { _availableItemSpecifics.Add(isdo); });
                    }
                }
                else
                {
                    //nothing retrived from DB - looks like first time while program is running.
                    if (firstTryWithoutDownload)
                    {
                        RefreshCategorySpecificsUseCaseHandler m = new RefreshCategorySpecificsUseCaseHandler();
                        UseCaseResponseType useCaseResponseType = m.RefreshCategorySpecifics(new MyObservableCollection<SiteCodeType>() { siteCode }, categoryID, false, this);
                        firstTryWithoutDownload = false;
                        this.Message = null;
                    }
                    else
                    {
                        //already tried downloading - can't do much
                        done = true;
                    }
                }
            }

            // Runs after the reload, so values the user entered survive the category change. A
            // saved name that the new category does not define comes back as a user-created
            // free-text specific.
            this.MergePreviouslySaved(siteCode, categoryID, savedItemSpecifics);

            // Outside Initialize, the ownership of the other mode is re-applied from the stored
            // listing tables before the grid is rebuilt. Without this, names owned by the other
            // view would appear in this grid after a category change.
            if (!_inInitializationMode)
            {
                if (_inItemSpecificsRenderingMode)
                {
                    this.MarkISUsedInVariations();
                }
                else
                {
                    this.MarkISInUseByItemSpecifics();
                }
                this.ProcessRecommendations();
            }
        }

        /// <summary>
        /// Builds one picture view model per distinct VariationSpecificValue in the stored picture
        /// rows and adds each PictureID to it. For example, the rows (Red, 1), (Red, 2) and (Blue,
        /// 3) give two view models, Red holding pictures 1 and 2. Values of the picture variation
        /// that have no stored pictures then get an empty view model, so every current value has an
        /// entry in the map.
        /// </summary>
        private void ProcessVariationPictures()
        {
            if (_dtListingVariationPictures == null || _dtListingVariationPictures.Rows.Count == 0)
            { return; }

            this.VariationValuePicturesObj.Clear();
            _mapOfVariationValuePicturesByVariationvalue.Clear();

            foreach (DataRow dr in _dtListingVariationPictures.Rows)
            {
                string variationValue = dr["VariationSpecificValue"] as string;
                // The as long? cast followed by .Value throws when PictureID is DBNull.
                long pictureId = (dr["PictureID"] as long?).Value;

                ProductPicturesViewModel productPicturesViewModel = null;
                if (!_mapOfVariationValuePicturesByVariationvalue.TryGetValue(variationValue, out productPicturesViewModel))
                {
                    productPicturesViewModel = new ProductPicturesViewModel(this);
                    productPicturesViewModel.ViewTitle = _pictureVariation + ": " + variationValue;
                    productPicturesViewModel.PictureHeight = 48;
                    productPicturesViewModel.PictureWidth = 48;
                    productPicturesViewModel.IsDisplayCloseButtonVisible = false;
                    productPicturesViewModel.AreViewInstructionsVisible = false;

                    _mapOfVariationValuePicturesByVariationvalue.Add(variationValue, productPicturesViewModel);
                    this.VariationValuePicturesObj.Add(productPicturesViewModel);
                }

                productPicturesViewModel.SetPictureByID(pictureId);
            }

            // The picture variation's values were filled by MergeExistingVariations earlier in
            // Initialize, so this pass adds only the values that have no stored picture rows.
            ItemSpecificsDOType isdoPictureVariation = this.FindItemSpecificsDataObjectByName(this.PictureVariation, _availableItemSpecifics);
            foreach (string variationValue in isdoPictureVariation.CurrentValues)
            {
                if (!_mapOfVariationValuePicturesByVariationvalue.ContainsKey(variationValue))
                {
                    ProductPicturesViewModel productPicturesViewModel = new ProductPicturesViewModel(this);
                    productPicturesViewModel.ViewTitle = _pictureVariation + ": " + variationValue;
                    productPicturesViewModel.PictureHeight = 48;
                    productPicturesViewModel.PictureWidth = 48;
                    productPicturesViewModel.IsDisplayCloseButtonVisible = false;
                    productPicturesViewModel.AreViewInstructionsVisible = false;

                    _mapOfVariationValuePicturesByVariationvalue.Add(variationValue, productPicturesViewModel);
                    this.VariationValuePicturesObj.Add(productPicturesViewModel);
                }
            }
        }

        /// <summary>
        /// Publishes this instance's whole shared list to every listener of this event type. Item
        /// specifics mode sends this event, and variations mode sends the item specifics event
        /// below (see ClearAllValues and SetValues).
        /// </summary>
        private void FireRefreshVariationsViewEvent()
        {
            RefreshVariationsViewEventObj<ItemSpecificsDOType> refreshVariationsViewEventObj = new RefreshVariationsViewEventObj<ItemSpecificsDOType>(_availableItemSpecifics);

            EventBus<RefreshVariationsViewEventObj<ItemSpecificsDOType>>.Instance.SendMessage(this, refreshVariationsViewEventObj);
        }

        private void FireRefreshItemSpecificsViewEvent()
        {
            RefreshItemSpecificsViewEventObj<ItemSpecificsDOType> refreshItemSpecificsViewEventObj = new RefreshItemSpecificsViewEventObj<ItemSpecificsDOType>(_availableItemSpecifics);

            EventBus<RefreshItemSpecificsViewEventObj<ItemSpecificsDOType>>.Instance.SendMessage(this, refreshItemSpecificsViewEventObj);
        }

        /// <summary>
        /// Discards every picture view model, along with any pictures added to it, and then creates
        /// one empty 48 by 48 view model per current value of the new picture variation. Choosing
        /// no picture variation leaves both the map and the collection empty.
        /// </summary>
        private void HandlePictureVariationNameChanged()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _variationValuePicturesObj.Clear();
            });

            _mapOfVariationValuePicturesByVariationvalue.Clear();

            if (String.IsNullOrWhiteSpace(this.PictureVariation))
            { return; }

            if (this.PictureVariationValues != null)
            {
                foreach (string variationValue in this.PictureVariationValues)
                {
                    ProductPicturesViewModel productPicturesViewModel = new ProductPicturesViewModel(this);
                    productPicturesViewModel.ViewTitle = _pictureVariation + ": " + variationValue;
                    productPicturesViewModel.PictureHeight = 48;
                    productPicturesViewModel.PictureWidth = 48;
                    productPicturesViewModel.IsDisplayCloseButtonVisible = false;
                    productPicturesViewModel.AreViewInstructionsVisible = false;

                    _mapOfVariationValuePicturesByVariationvalue.Add(variationValue, productPicturesViewModel);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this._variationValuePicturesObj.Add(productPicturesViewModel);
                    });
                }
            }
        }

        /// <summary>
        /// Unlike a change of name, a change of values keeps existing view models and their
        /// pictures. For example, with the map holding {Red, Blue} and the values becoming {Red,
        /// Green}, Green is added, Blue is removed and Red keeps its pictures. Empty values, or no
        /// picture variation, clear everything.
        /// </summary>
        private void HandlePictureVariationValuesChanged()
        {
            if (String.IsNullOrWhiteSpace(this.PictureVariation) || this.PictureVariationValues.Count == 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _variationValuePicturesObj.Clear();
                });
                _mapOfVariationValuePicturesByVariationvalue.Clear();
                return;
            }

            //add
            foreach (string variationValue in this.PictureVariationValues)
            {
                if (_mapOfVariationValuePicturesByVariationvalue.ContainsKey(variationValue))
                {
                    continue;
                }

                ProductPicturesViewModel productPicturesViewModel = new ProductPicturesViewModel(this);
                productPicturesViewModel.ViewTitle = _pictureVariation + ": " + variationValue;
                productPicturesViewModel.PictureHeight = 48;
                productPicturesViewModel.PictureWidth = 48;
                productPicturesViewModel.IsDisplayCloseButtonVisible = false;
                productPicturesViewModel.AreViewInstructionsVisible = false;

                _mapOfVariationValuePicturesByVariationvalue.Add(variationValue, productPicturesViewModel);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this._variationValuePicturesObj.Add(productPicturesViewModel);
                });
            }

            //remove
            MyObservableCollection<string> lstShouldBeRemoved = new MyObservableCollection<string>();
            // Keys to remove are gathered first, because removing from the dictionary while
            // enumerating its Keys throws InvalidOperationException. Values are compared with
            // ordinal, case-sensitive Equals, so "red" and "Red" count as different values.
            foreach (string variationValue in _mapOfVariationValuePicturesByVariationvalue.Keys)
            {
                bool stillExits = false;
                foreach (string newVariationValue in this.PictureVariationValues)
                {
                    if (variationValue.Equals(newVariationValue))
                    {
                        stillExits = true;
                        break;
                    }
                }
                if (!stillExits)
                {
                    lstShouldBeRemoved.Add(variationValue);
                }
            }
            foreach (string variationValue in lstShouldBeRemoved)
            {
                ProductPicturesViewModel productPicturesViewModel = _mapOfVariationValuePicturesByVariationvalue[variationValue];
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this.VariationValuePicturesObj.Remove(productPicturesViewModel);
                });
                _mapOfVariationValuePicturesByVariationvalue.Remove(variationValue);
            }
        }

        /// <summary>
        /// Merges each saved specific into the freshly loaded list by name, one at a time.
        /// </summary>
        private void MergePreviouslySaved(SiteCodeType siteCode, string categoryID, MyObservableCollection<ItemSpecificsDOType> savedItemSpecifics)
        {
            foreach (ItemSpecificsDOType savedisdo in savedItemSpecifics)
            {
                this.MergePreviouslySaved(siteCode, categoryID, savedisdo);
            }
        }

        /// <summary>
        /// A name the reloaded category lacks is recreated as a user-created free-text specific
        /// with MinValues 1 and MaxValues 0, and no values table is set for it. The saved ownership
        /// flag is copied, and only values not already present are appended, using ordinal
        /// comparison. For example, saved {Red, Blue} merged into {Red} gives {Red, Blue}.
        /// </summary>
        private void MergePreviouslySaved(SiteCodeType siteCode, string categoryID, ItemSpecificsDOType savedisdo)
        {
            ItemSpecificsDOType availableIsdo = this.FindItemSpecificsDataObjectByName(savedisdo.Name, _availableItemSpecifics);
            if (availableIsdo == null)
            {
                availableIsdo = new ItemSpecificsDOType();
                availableIsdo.SiteID = siteCode;
                availableIsdo.CategoryID = categoryID;
                availableIsdo.Name = savedisdo.Name;
                availableIsdo.MinValues = 1;
                availableIsdo.MaxValues = 0;
                availableIsdo.SelectionMode = SelectionModeCodeType.FreeText.ToString();//just assuming
                availableIsdo.IsUserCreated = true;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _availableItemSpecifics.Add(availableIsdo);
                });
            }

            availableIsdo.IsInUseByVariations = savedisdo.IsInUseByVariations;

            foreach (string value in savedisdo.CurrentValues)
            {
                bool exists = false;
                foreach (string availableValue in availableIsdo.CurrentValues)
                {
                    if (availableValue.Equals(value))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    availableIsdo.CurrentValues.Add(value);
                }
            }
        }

        /// <summary>
        /// Each stored row is one name and value pair, so several rows with the same name add up to
        /// several values for that name. A name the category lacks is created as user-created free
        /// text with MinValues 0, and its value is also added to ValuesAvailable so that the
        /// controls can show it. A known name is marked false (owned by item specifics), and its
        /// value is added to ValuesAvailable only when no row with the same Name and Value exists
        /// yet.
        /// </summary>
        private void MergeExistingItemSpecifics(SiteCodeType siteCode, string categoryID)
        {
            if (_dtListingItemSpecifics == null)
            { return; }

            foreach (DataRow dr in _dtListingItemSpecifics.Rows)
            {
                string isName = dr["Name"] as string;
                string isValue = dr["Value"] as string;

                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(isName, _availableItemSpecifics);
                if (isdo == null)
                {
                    isdo = new ItemSpecificsDOType();
                    isdo.SiteID = siteCode;
                    isdo.CategoryID = categoryID;
                    isdo.Name = isName;
                    isdo.SelectionMode = SelectionModeCodeType.FreeText.ToString();//just assuming
                    isdo.IsUserCreated = true;
                    isdo.IsInUseByVariations = false;
                    isdo.MinValues = 0;
                    isdo.MaxValues = 0;
                    isdo.CurrentValues.Add(isValue);
                    this.AddItemSpecificValueAvailable(isdo, isName, isValue);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _availableItemSpecifics.Add(isdo);
                    });
                }
                else
                {
                    isdo.IsInUseByVariations = false;
                    isdo.CurrentValues.Add(isValue);

                    bool exist = false;
                    if (isdo.ValuesAvailable != null)
                    {
                        foreach (DataRow drValueAvailable in isdo.ValuesAvailable.Rows)
                        {
                            // Cells are compared with object.Equals, so a DBNull cell never
                            // matches and string cells match only by exact, case-sensitive text.
                            if (drValueAvailable["Name"].Equals(isName))
                            {
                                if (drValueAvailable["Value"].Equals(isValue))
                                {
                                    //already exists in the list => no need to add
                                    exist = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!exist)
                    {
                        //wasn't in the list => needs to be added to the list
                        this.AddItemSpecificValueAvailable(isdo, isName, isValue);
                    }
                }
            }
        }

        /// <summary>
        /// Variation names are read from the first stored variation row only. The local collection
        /// of the same name hides the field, so VariationNamesInUse is not changed here. Names that
        /// the category does not define are skipped rather than created.
        /// </summary>
        private void MarkISUsedInVariations()
        {
            if (_dtListingVariations == null || _dtListingVariations.Rows.Count == 0)
            { return; }

            MyObservableCollection<string> _variationNamesInUse = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                _variationNamesInUse = this.ExtractVariationNamesInUse(_dtListingVariations.Rows[0]);//all the rows would represent the same CIS?
            });

            foreach (string variationNameInUse in _variationNamesInUse)
            {
                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(variationNameInUse, _availableItemSpecifics);
                if (isdo != null)
                {
                    isdo.IsInUseByVariations = true;
                }
            }
        }

        /// <summary>
        /// Copies the IsUsedByVariations flag of each stored item specifics row onto the matching
        /// specific, so names the item specifics view owns stay out of the variations grid. The
        /// .Value call throws when that cell is DBNull, and unknown names are skipped.
        /// </summary>
        private void MarkISInUseByItemSpecifics()
        {
            if (_dtListingItemSpecifics == null)
            { return; }

            foreach (DataRow dr in _dtListingItemSpecifics.Rows)
            {
                bool isUsedByVariations = (dr["IsUsedByVariations"] as bool?).Value;
                string isName = dr["Name"] as string;

                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(isName, _availableItemSpecifics);
                if (isdo != null)
                {
                    isdo.IsInUseByVariations = isUsedByVariations;
                }
            }
        }

        /// <summary>
        /// When the specific has no values table yet, an empty table with the category values
        /// schema is fetched, so the new row gets the expected columns. It is attached to the
        /// specific only after the row is built. The row is flagged IsUserCreated and is always
        /// appended, without checking for duplicates.
        /// </summary>
        private void AddItemSpecificValueAvailable(ItemSpecificsDOType isdo, string name, string value)
        {
            DataTable dtValues;
            if (isdo.ValuesAvailable == null)
            {
                string filter = "SiteID = 'ZZZ'";//to build the schema
                dtValues = DbManager.GetEmptyDataTable(TableNamesEnum.eBayCategorySpecificsValues, filter, null, null);
            }
            else
            {
                dtValues = isdo.ValuesAvailable;
            }

            DataRow drNew = dtValues.NewRow();
            drNew["SiteID"] = isdo.SiteID.ToString();
            drNew["CategoryID"] = isdo.CategoryID;
            drNew["Name"] = name;
            drNew["Value"] = value;
            drNew["IsUserCreated"] = true;

            if (isdo.ValuesAvailable == null)
            {
                isdo.ValuesAvailable = dtValues;
            }

            isdo.ValuesAvailable.Rows.Add(drNew);
        }

        /// <summary>
        /// Thin wrapper that passes the two trailing arguments as null.
        /// </summary>
        private DataTable GetChildCISValues(SiteCodeType siteCode, string categoryID, string parentName, string parentValue)
        {
            return DbManager.GetChildCISValues(siteCode, categoryID, parentName, parentValue, null, null);
        }

        /// <summary>
        /// The first stored row fixes the variation names and their column order. Each name gets
        /// its specific found or created; a created one has VariationSpecifics set to Enabled so
        /// that ProcessItemSpecifics does not skip it in this mode. Every one is flagged true and
        /// its CurrentValues is reset, so that BuildVariationsRow refills it only from the stored
        /// rows. Then the table is created and one row is added per stored variation.
        /// </summary>
        private void MergeExistingVariations(SiteCodeType siteCode, string categoryID)
        {
            if (_dtListingVariations == null || _dtListingVariations.Rows.Count == 0)
            { return; }

            VariationNamesInUse.Clear();
            VariationNamesInUse = ExtractVariationNamesInUse(_dtListingVariations.Rows[0]);//all the rows would represent the same CIS?

            foreach (string variationNameInUse in _variationNamesInUse)
            {
                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(variationNameInUse, _availableItemSpecifics);
                if (isdo == null)
                {
                    isdo = new ItemSpecificsDOType(siteCode, categoryID);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _availableItemSpecifics.Add(isdo);
                    });

                    isdo.Name = variationNameInUse;
                    isdo.MinValues = 1;
                    isdo.MaxValues = 0;
                    isdo.SelectionMode = SelectionModeCodeType.FreeText.ToString();
                    isdo.VariationSpecifics = VariationSpecificsRuleCodeType.Enabled.ToString();
                    isdo.IsUserCreated = true;

                    // Like AddItemSpecificValueAvailable, this fetch serves only to give the new
                    // specific a values table with the right columns for BuildVariationsRow to
                    // append to.
                    string filter = "SiteID = NULL";
                    DataTable dt = DbManager.GetEmptyDataTable(TableNamesEnum.eBayCategorySpecificsValues, filter, null, null);
                    isdo.ValuesAvailable = dt;
                }

                isdo.CurrentValues = new MyObservableCollection<string>();
                isdo.IsInUseByVariations = true;
            }

            VariationsInUse = CreateVariationsTableStructure(_variationNamesInUse).AsDataView();

            foreach (DataRow drListingVariation in _dtListingVariations.Rows)
            {
                BuildVariationsRow(drListingVariation);
            }

            this.OnPropertyChanged("VariationsInUse");
        }

        /// <summary>
        /// Parses the stored "Name=Value||Name=Value" text and writes the values from column 1 on,
        /// skipping Thumbnail, in _variationNamesInUse order. The dictionary lookup throws
        /// KeyNotFoundException when a row lacks a name that the first row had. Each distinct value
        /// is added to CurrentValues, and for user-created specifics a values row is also appended
        /// so the list box can show and select it.
        /// </summary>
        private void BuildVariationsRow(DataRow drListingVariation)
        {
            Dictionary<string, string> dic = this.ExtractVariationNamesAndValues(drListingVariation);

            DataRowView drView = this.VariationsInUse.AddNew();
            int index = 1;
            foreach (string varName in _variationNamesInUse)
            {
                string varValue = dic[varName];
                drView[index++] = varValue;

                ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(varName, _availableItemSpecifics);
                if (!isdo.CurrentValues.Contains(varValue))
                {
                    isdo.CurrentValues.Add(varValue);
                }

                if (isdo.IsUserCreated)
                {
                    DataRow drNew = isdo.ValuesAvailable.NewRow();
                    drNew["SiteID"] = isdo.SiteID.ToString();
                    drNew["CategoryID"] = isdo.CategoryID;
                    drNew["Name"] = varName;
                    drNew["Value"] = varValue;
                    drNew["IsUserCreated"] = true;
                    isdo.ValuesAvailable.Rows.Add(drNew);
                }
            }

            // StartPrice is copied into Price. QuantitySold is stored as DBNull when absent,
            // because the read-only int column cannot hold a null reference.
            drView["SKU"] = drListingVariation["SKU"] as string;
            drView["Price"] = drListingVariation["StartPrice"] as decimal?;
            drView["Quantity"] = drListingVariation["Quantity"] as int?;
            drView["QuantitySold"] = (drListingVariation["QuantitySold"] as int?).HasValue ? (object)(drListingVariation["QuantitySold"] as int?).Value : DBNull.Value;
        }

        /// <summary>
        /// With names Color and Size the columns are Thumbnail, Color, Size, SKU, Price, Quantity
        /// and QuantitySold, so N names give N + 5 columns. The offsets used in
        /// ExtractVariationNamesInUseFromVariationsTable (minus 5) and DoesVariationRowExist (minus
        /// 6, with the temporary IsDeleted column) depend on this layout. An empty name list
        /// returns a table with no columns at all.
        /// </summary>
        private DataTable CreateVariationsTableStructure(ObservableCollection<string> variationNamesInUse)
        {
            DataTable dtVariations = new DataTable();
            if (variationNamesInUse.Count == 0)
            { return dtVariations; }

            DataColumn cThumbnail = new DataColumn("Thumbnail", typeof(string));
            cThumbnail.ReadOnly = true;
            dtVariations.Columns.Add(cThumbnail);

            foreach (string variationNameInUse in variationNamesInUse)
            {
                DataColumn cVarName = new DataColumn(variationNameInUse, typeof(string));
                cVarName.ReadOnly = true;
                dtVariations.Columns.Add(cVarName);
            }

            DataColumn cSKU = new DataColumn("SKU", typeof(string));
            dtVariations.Columns.Add(cSKU);

            DataColumn cPrice = new DataColumn("Price", typeof(decimal));
            dtVariations.Columns.Add(cPrice);

            DataColumn cQuantity = new DataColumn("Quantity", typeof(int));
            dtVariations.Columns.Add(cQuantity);

            DataColumn cQuantitySold = new DataColumn("QuantitySold", typeof(int));
            cQuantitySold.ReadOnly = true;
            dtVariations.Columns.Add(cQuantitySold);

            return dtVariations;
        }

        /// <summary>
        /// For example, "Color=Red||Size=M" gives {Color: Red, Size: M}. Dictionary.Add throws
        /// ArgumentException when a name repeats within one row, and a token without a value makes
        /// s[1] throw IndexOutOfRangeException.
        /// </summary>
        private Dictionary<string, string> ExtractVariationNamesAndValues(DataRow drListingVariation)
        {
            string variationSpecifics = drListingVariation["VariationSpecifics"] as string;
            string[] tokens = variationSpecifics.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (string token in tokens)
            {
                string[] s = token.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                ret.Add(s[0], s[1]);
            }
            return ret;
        }

        /// <summary>
        /// Reconciles the table with the current variation-owned specifics. The row set becomes the
        /// Cartesian product of their CurrentValues in list order: rows that still match a
        /// combination keep their SKU, price and quantity, new combinations get default rows, and
        /// rows whose combination is gone are deleted. For example, Color {Red, Blue} and Size {S,
        /// M} give four combinations; an existing Red, S row is kept, and the Red, M row is added
        /// with SKU "Red||M".
        /// </summary>
        public void CreateVariationSet()
        {
            MyObservableCollection<string> variationNamesInUseSaved = null;
            Application.Current.Dispatcher.Invoke(() =>
            {
                variationNamesInUseSaved = this.ExtractVariationNamesInUseFromVariationsTable();
            });
            // The field gets a new collection, and no change is raised for it until the end of the
            // method.
            _variationNamesInUse = new MyObservableCollection<string>();

            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _variationNamesInUse.Add(isdo.Name);
                    });
                }
            }

            // Names are compared in order: the counts must match and every saved name must be
            // at the same position. A reordering rebuilds the table.
            bool areSame = true;
            if (variationNamesInUseSaved.Count != _variationNamesInUse.Count)
            {
                areSame = false;
            }
            else
            {
                int position = 0;
                foreach (string savedName in variationNamesInUseSaved)
                {
                    bool exists = savedName.Equals(_variationNamesInUse[position++]);
                    if (!exists)
                    {
                        areSame = false;
                        break;
                    }
                }
            }
            // When the names or their order differ from the current columns, or no names are left, the
            // table is rebuilt from scratch. Its existing rows are dropped because the column
            // layout no longer matches.
            if (!areSame || _variationNamesInUse.Count == 0)
            {//if different, start over
                VariationsInUse = CreateVariationsTableStructure(_variationNamesInUse).AsDataView();
            }

            // The accumulator starts as the first specific's own CurrentValues collection and
            // becomes a new product list from the second specific on. If any variation-owned
            // specific has no values, the product is empty, so every existing row stays marked and
            // is deleted. If no specific is variation-owned, ret stays null and the rows are left
            // alone.
            MyObservableCollection<string> ret = null;
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value)
                {
                    if (ret == null)
                    {
                        ret = isdo.CurrentValues;
                    }
                    else
                    {
                        ret = MultiplyListValues(ret, isdo.CurrentValues);
                    }
                }
            }

            if (ret != null)
            {
                //find the ones that exists in the _variationsInUse table, but don't exist in the ret
                AddDeletedColumnAndMarkAllRowsAsDeleted();
                foreach (string info in ret)
                {
                    // Splitting on ";|;" turns a combination back into its values, and rejoining
                    // them with "||" gives the same key that DoesVariationRowExist builds from a
                    // row's name columns.
                    string[] tokens = info.Split(new string[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                    string rowID = this.GenerateRowID(tokens);

                    DataRow drExisting = DoesVariationRowExist(rowID);
                    if (drExisting != null)
                    {
                        drExisting["IsDeleted"] = false;
                        continue;
                    }

                    //add
                    int j = 1;
                    StringBuilder sb = new StringBuilder();
                    DataRowView drView = VariationsInUse.AddNew();
                    foreach (string varValue in tokens)
                    {
                        if (j > 1)
                        {
                            sb.Append("||");
                        }
                        sb.Append(varValue);
                        drView[j++] = varValue;
                    }
                    // The default SKU is the values joined with "||", for example "Red||M", and
                    // Quantity defaults to 1.
                    drView["SKU"] = sb.ToString();
                    drView["Price"] = this.DefaultVariationPrice.HasValue ? this.DefaultVariationPrice.Value : 0.0;
                    drView["Quantity"] = 1;
                    drView["IsDeleted"] = false;
                }
                RemoveDeletedColumnAndDeleteRows();
            }

            OnPropertyChanged("VariationNamesInUse");
            OnPropertyChanged("VariationsInUse");
        }

        /// <summary>
        /// Reads the name columns, which are columns 1 to Count minus 5. For example, 7 columns
        /// give 2 names. A table with no columns gives an empty list. This only holds while the
        /// temporary IsDeleted column is absent, which is why CreateVariationSet reads the names
        /// before adding that column.
        /// </summary>
        private MyObservableCollection<string> ExtractVariationNamesInUseFromVariationsTable()
        {
            MyObservableCollection<string> variationNamesInUse = new MyObservableCollection<string>();
            if (VariationsInUse != null && VariationsInUse.Table.Columns.Count > 0)
            {
                int end = VariationsInUse.Table.Columns.Count - 5;//-5 for Thumbnail, SKU, price, quantity, QuantitySold built-in columns
                for (int i = 0; i < end; i++)
                {
                    variationNamesInUse.Add(VariationsInUse.Table.Columns[i + 1].ColumnName);
                }
            }
            return variationNamesInUse;
        }

        /// <summary>
        /// Rows to delete are collected first, because deleting while enumerating the view would
        /// change it underneath the loop. The view index is taken from the row's position in the
        /// table, which assumes the view has no sort or filter. Removing IsDeleted at the end
        /// restores the N + 5 layout that the other methods expect.
        /// </summary>
        private void RemoveDeletedColumnAndDeleteRows()
        {
            MyObservableCollection<DataRowView> lstTobeDeletedRows = new MyObservableCollection<DataRowView>();
            foreach (DataRowView drView in VariationsInUse)
            {
                if (drView["IsDeleted"] != DBNull.Value)
                {
                    if ((drView["IsDeleted"] as bool?).Value)
                    {
                        lstTobeDeletedRows.Add(drView);
                    }
                }
            }

            foreach (DataRowView drToBeDeleted in lstTobeDeletedRows)
            {
                int index = VariationsInUse.Table.Rows.IndexOf(drToBeDeleted.Row);
                VariationsInUse[index].Delete();
            }

            VariationsInUse.Table.Columns.Remove(VariationsInUse.Table.Columns["IsDeleted"]);
        }

        /// <summary>
        /// Appends the temporary bool column last and marks every row as deleted.
        /// CreateVariationSet then clears the mark on each row that matches a combination, so only
        /// stale rows remain marked. The column must not already exist, or Columns.Add throws
        /// DuplicateNameException.
        /// </summary>
        private void AddDeletedColumnAndMarkAllRowsAsDeleted()
        {
            DataColumn cIsDeleted = new DataColumn("IsDeleted", typeof(bool));
            VariationsInUse.Table.Columns.Add(cIsDeleted);

            foreach (DataRow dataRow in VariationsInUse.Table.Rows)
            {
                dataRow["IsDeleted"] = true;
            }
        }

        /// <summary>
        /// Rebuilds each row's key from its name columns, joined with "||", and returns the first
        /// row that matches. The minus 6 offset holds only while IsDeleted is present. For example,
        /// 8 columns give 2 name columns and a key such as "Red||S". An empty view returns null at
        /// once.
        /// </summary>
        private DataRow DoesVariationRowExist(string rowID)
        {
            if (this.VariationsInUse == null || this.VariationsInUse.Count == 0)
            { return null; }

            DataRow drRet = null;

            foreach (DataRow dr in VariationsInUse.Table.Rows)
            {
                string foundRowID = String.Empty;
                int index = VariationsInUse.Table.Columns.Count - 6;
                for (int i = 0; i < index; i++)//-6 for Thumbnail, SKU, price, quantity, IsDeleted, and QuantitySold built-in columns
                {
                    if (i > 0)
                    {
                        foundRowID += "||";
                    }
                    foundRowID += (dr[i + 1] as string);
                }
                if (foundRowID.Equals(rowID))
                {
                    drRet = dr;
                    break;
                }
            }

            return drRet;
        }

        /// <summary>
        /// For example, ["Red", "S"] gives "Red||S", and an empty array gives an empty string.
        /// </summary>
        private string GenerateRowID(string[] variationValues)
        {
            bool isFirst = true;
            string rowID = String.Empty;
            foreach (string value in variationValues)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    rowID += "||";
                }
                rowID += value;
            }
            return rowID;
        }

        /// <summary>
        /// For example, {Red, Blue} times {S, M} gives Red;|;S, Red;|;M, Blue;|;S and Blue;|;M,
        /// with list1 as the outer loop. An empty list on either side gives an empty result. The
        /// ";|;" separator keeps the combinations apart from the "||" used in row keys and SKUs.
        /// </summary>
        private MyObservableCollection<string> MultiplyListValues(MyObservableCollection<string> list1, MyObservableCollection<string> list2)
        {
            MyObservableCollection<string> ret = new MyObservableCollection<string>();
            foreach (string s1 in list1)
            {
                foreach (string s2 in list2)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(s1);
                    sb.Append(";|;");
                    sb.Append(s2);
                    ret.Add(sb.ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Clears only the values this mode owns; unlike ClearAllVariations, it does not rebuild
        /// the variation table.
        /// </summary>
        private void ClearAllItemSpecifics()
        {
            ClearAllValues();
        }

        /// <summary>
        /// Each call creates a new dialog view model and subscribes the close handler to it, then
        /// shows the dialog.
        /// </summary>
        private void AddItemSpecific()
        {
            AddItemSpecificViewModelObj = new AddItemSpecificViewModel(this);
            AddItemSpecificViewModelObj.RequestClose += new CloseEventHandler(OnRequestCloseAddItemSpecificViewModelObj);
            AddItemSpecificViewModelObjVisibility = Visibility.Visible.ToString();
        }

        /// <summary>
        /// A cancelled dialog is simply hidden and released. Otherwise the name is added in AddOnly
        /// mode; an error or a failed DbManager.SaveCIS writes a message into the dialog and leaves
        /// it open, and only a successful save hides it.
        /// </summary>
        private void OnRequestCloseAddItemSpecificViewModelObj(object sender, EventArgs e)
        {
            if (AddItemSpecificViewModelObj.IsCancelled)
            {
                AddItemSpecificViewModelObjVisibility = Visibility.Collapsed.ToString();
                AddItemSpecificViewModelObj = null;
            }
            else
            {
                bool skippedAsNoChangeNeeded = false;
                string errorMessage = this.AddCustomItemSpecifics(AddItemSpecificViewModelObj.Name, AddItemSpecificViewModelObj.Value,
                                                                                                                    CISChangeMode.AddOnly, out skippedAsNoChangeNeeded);
                if (!String.IsNullOrWhiteSpace(errorMessage))
                {
                    AddItemSpecificViewModelObj.Message = new ErrorMessageType(errorMessage);
                }
                else if (!DbManager.SaveCIS(AddItemSpecificViewModelObj.Name, AddItemSpecificViewModelObj.Value))
                {
                    AddItemSpecificViewModelObj.Message = new ErrorMessageType("An error occurred while saving the Item Specific. Please try again after some time.");
                }
                else
                {
                    AddItemSpecificViewModelObjVisibility = Visibility.Collapsed.ToString();
                    AddItemSpecificViewModelObj = null;
                }
            }
        }

        /// <summary>
        /// AddOnly rejects an existing name, ChangeOnly rejects a missing one, and other modes add
        /// or change as needed. The return value is an error text or null. A change to a specific
        /// whose only value already equals the new one, compared with InvariantCulture, returns
        /// null and sets skippedAsNoChangeNeeded. Any other change overwrites the specific as
        /// single-valued, free-text and user-created. For example, changing a specific that holds
        /// {Red} to "Red" is skipped, while changing it to "Blue" replaces the value.
        /// </summary>
        public string AddCustomItemSpecifics(string cisName, string cisValue, CISChangeMode cisChangeMode, out bool skippedAsNoChangeNeeded)
        {
            skippedAsNoChangeNeeded = false;

            ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(cisName, _availableItemSpecifics);
            if (cisChangeMode == CISChangeMode.AddOnly)
            {
                if (isdo != null)
                {
                    return "The item specific name you are trying to add already exists.";
                }
            }
            else if (cisChangeMode == CISChangeMode.ChangeOnly)
            {
                if (isdo == null)
                {
                    return "The item specific name you are trying to change does not exist.";
                }
            }

            if (isdo == null)
            {//add
                isdo = new ItemSpecificsDOType();
                this.AvailableItemSpecifics.Add(isdo);
            }
            else
            {//change
                if (isdo.CurrentValues != null && isdo.CurrentValues.Count == 1)
                {
                    if (isdo.CurrentValues[0].Equals(cisValue, StringComparison.InvariantCulture))
                    {
                        skippedAsNoChangeNeeded = true;
                        return null;
                    }
                }
            }

            isdo.Name = cisName;
            isdo.MinValues = 1;
            isdo.MaxValues = 1;
            isdo.SelectionMode = SelectionModeCodeType.FreeText.ToString();//just assuming
            isdo.IsUserCreated = true;

            // The specific is flagged false (owned by item specifics) whatever the mode. In
            // variations mode, ProcessItemSpecifics therefore excludes a newly added specific from
            // the grid.
            isdo.IsInUseByVariations = false;
            isdo.CurrentValues = new MyObservableCollection<string>();
            isdo.CurrentValues.Add(cisValue);

            this.OnPropertyChanged("AvailableItemSpecifics");

            // A new specific is appended to the current grid without rebuilding it, and an already
            // rendered one is replaced in its slot. Because ignoreIfChild is true, child specifics
            // are not added.
            if (_mapOfCISToRenderedUIElement.ContainsKey(isdo))
            {
                this.RemoveValue(isdo);
            }
            else
            {
                this.ProcessItemSpecifics(CISGrid, isdo, true);
            }

            return null;
        }

        /// <summary>
        /// After the values are cleared, no specific is flagged true, so CreateVariationSet leaves
        /// a table with no columns.
        /// </summary>
        private void ClearAllVariations()
        {
            ClearAllValues();
            this.CreateVariationSet();
        }

        /// <summary>
        /// Resets only the specifics owned by this mode (true in variations mode, false in item
        /// specifics mode) to null and empties their values; specifics owned by the other mode are
        /// left untouched. The picture variation is cleared through its field, so its setter logic
        /// does not run. The grid is then rebuilt, and the other view is notified through the
        /// EventBus.
        /// </summary>
        private void ClearAllValues()
        {
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (isdo.IsInUseByVariations == null)
                {
                    continue;
                }

                if (isdo.IsInUseByVariations == _inVariationsRenderingMode)
                {
                    isdo.IsInUseByVariations = null;
                    isdo.CurrentValues.Clear();
                }
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                _variationNamesInUse.Clear();
            });
            _pictureVariation = String.Empty;

            this.ProcessRecommendations();

            if (_inItemSpecificsRenderingMode)
            {
                this.FireRefreshVariationsViewEvent();
            }
            else
            {
                this.FireRefreshItemSpecificsViewEvent();
            }
        }

        /// <summary>
        /// Clears the first specific whose name matches exactly, by sending an empty selection and
        /// empty text, which leaves it unused. The break stops after that first match.
        /// </summary>
        internal void ClearItemSpecificByName(string isName)
        {
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (!isdo.Name.Equals(isName))
                { continue; }

                this.SetValuesUsedForItemSpecific(isdo, new MyObservableCollection<DataRowView>(), String.Empty);
                break;
            }
        }

        /// <summary>
        /// Non-empty values claim the specific for this mode, and empty values release it to null
        /// and re-render its control. In variations mode, _variationNamesInUse is kept in step. The
        /// first name added becomes the default picture variation, value changes on the picture
        /// variation update its picture sets, and a released picture variation is cleared. The
        /// table is then reconciled. For example, picking Red for an unused Color flips its flag
        /// from null to true, appends Color to the names, makes it the picture variation, adds its
        /// column and fires the event.
        /// </summary>
        private void SetValues(ItemSpecificsDOType isdo, MyObservableCollection<string> values)
        {
            bool shouldRefreshViewEvent = false;
            isdo.CurrentValues = values;
            if (isdo.CurrentValues != null && isdo.CurrentValues.Count > 0)
            {
                if (isdo.IsInUseByVariations != _inVariationsRenderingMode)
                {
                    isdo.IsInUseByVariations = _inVariationsRenderingMode;
                    shouldRefreshViewEvent = true;
                }
            }
            else
            {
                if (isdo.IsInUseByVariations.HasValue)
                {
                    isdo.IsInUseByVariations = null;
                    // The control is rebuilt from the now-empty values, so the grid shows the
                    // cleared state.
                    this.RemoveValue(isdo);
                    shouldRefreshViewEvent = true;
                }
            }

            if (_inItemSpecificsRenderingMode)
            {
                if (shouldRefreshViewEvent)
                {
                    this.FireRefreshVariationsViewEvent();
                }
            }
            else
            {
                bool isInExistence = false;
                foreach (string variationName in _variationNamesInUse)
                {
                    if (variationName.Equals(isdo.Name))
                    {
                        isInExistence = true;
                        break;
                    }
                }

                if (!isInExistence)
                {
                    if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _variationNamesInUse.Add(isdo.Name);
                        });

                        if (_variationNamesInUse.Count == 1)
                        {//first one to use the pictures variation - so default
                            this.PictureVariation = isdo.Name;
                        }
                    }
                }
                else
                {//"is in existence"
                    if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value)
                    {
                        if (isdo.Name.Equals(_pictureVariation))
                        {//while it is variation, changed its values for pictures
                            this.HandlePictureVariationValuesChanged();
                        }
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _variationNamesInUse.Remove(isdo.Name);
                        });

                        if (isdo.Name.Equals(_pictureVariation))
                        {
                            //was using for pictures - so reset
                            _pictureVariation = String.Empty;
                        }
                    }
                }

                this.CreateVariationSet();

                if (shouldRefreshViewEvent)
                {
                    this.FireRefreshItemSpecificsViewEvent();
                }
            }
        }

        /// <summary>
        /// Rebuilds the rendered triple for a specific from its current values and puts it back at
        /// the same position in the grid, then updates the map. The old entry is found by matching
        /// its edit control's Tag to the specific by reference. The specific must already be in
        /// CISGrid: if it is missing, IndexOf returns -1 and RemoveAt throws.
        /// </summary>
        private void RemoveValue(ItemSpecificsDOType isdo)
        {
            _mapOfCISToRenderedUIElement.Remove(isdo);

            CISObject newCISObj = this.CreateCISObject(isdo);
            CISObject existingCISObjToBeReplaced = null;
            foreach (CISObject cisObj in this.CISGrid)
            {
                if (isdo == cisObj.EditControlObj.Tag)
                {
                    existingCISObjToBeReplaced = cisObj;
                    break;
                }
            }

            int index = this.CISGrid.IndexOf(existingCISObjToBeReplaced);
            this.CISGrid.RemoveAt(index);
            this.CISGrid.Insert(index, newCISObj);

            _mapOfCISToRenderedUIElement.Add(isdo, newCISObj);
        }

        /// <summary>
        /// Writes either the item specifics or the variations into the item, depending on the mode
        /// chosen at construction.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {
            if (_inItemSpecificsRenderingMode)
            {
                this.UpdateItemSpecifics(item);
            }
            else
            {
                UpdateVariations(item);
            }
        }

        /// <summary>
        /// In this mode the check skips specifics flagged true, so only those flagged false are
        /// written. Unused specifics, specifics without values, and a single blank value are also
        /// skipped. item.ItemSpecifics is assigned only when at least one pair remains, so an item
        /// with nothing to add keeps whatever it already had.
        /// </summary>
        private void UpdateItemSpecifics(ItemType item)
        {
            MyObservableCollection<NameValueListType> lstNameValues = new MyObservableCollection<NameValueListType>();
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (!isdo.IsInUseByVariations.HasValue)
                { continue; }

                if (isdo.IsInUseByVariations.Value == _inItemSpecificsRenderingMode)//eBay does not support same being used for both
                { continue; }

                if (isdo.CurrentValues == null || isdo.CurrentValues.Count == 0)
                { continue; }

                NameValueListType nameValue = new NameValueListType();
                nameValue.Name = isdo.Name;
                nameValue.Value = isdo.CurrentValues.ToArray();

                if (nameValue.Value.Length == 1 && String.IsNullOrWhiteSpace(nameValue.Value[0]))
                { continue; }//don't include empty values

                lstNameValues.Add(nameValue);
            }

            if (lstNameValues.Count > 0)
            {
                item.ItemSpecifics = lstNameValues.ToArray();
            }
        }

        /// <summary>
        /// Nothing is written when the category has no variations or no table exists. Pictures are
        /// written only when a picture variation is chosen.
        /// </summary>
        private void UpdateVariations(ItemType item)
        {
            if (!_variationsEnabled)
            { return; }

            if (VariationsInUse == null)
            { return; }

            this.UpdateVariationSpecificsSet(item);
            this.UpdateVariationsData(item);

            if (!String.IsNullOrWhiteSpace(_pictureVariation))
            {
                this.UpdateVariationPictures(item);
            }
        }

        /// <summary>
        /// Writes the name and full value list of each variation-owned specific, using the same
        /// blank-value filter as UpdateItemSpecifics. The Variations object is created only when
        /// there is something to write.
        /// </summary>
        private void UpdateVariationSpecificsSet(ItemType item)
        {
            MyObservableCollection<NameValueListType> lstNameValues = new MyObservableCollection<NameValueListType>();
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (!isdo.IsInUseByVariations.HasValue)
                { continue; }

                if (!isdo.IsInUseByVariations.Value)
                { continue; }

                if (isdo.CurrentValues == null || isdo.CurrentValues.Count == 0)
                { continue; }

                NameValueListType nameValue = new NameValueListType();
                nameValue.Name = isdo.Name;
                nameValue.Value = isdo.CurrentValues.ToArray();

                if (nameValue.Value.Length == 1 && String.IsNullOrWhiteSpace(nameValue.Value[0]))
                { continue; }//don't include empty values

                lstNameValues.Add(nameValue);
            }

            if (lstNameValues.Count > 0)
            {
                if (item.Variations == null)
                {
                    item.Variations = new VariationsType();
                }
                item.Variations.VariationSpecificsSet = lstNameValues.ToArray();
            }
        }

        /// <summary>
        /// Writes one variation per table row. A null Quantity or Price becomes 0, the decimal
        /// price is converted to double, and the currency is taken from the item. Each row's
        /// specifics are read by column name from VariationNamesInUse, so those names must exist as
        /// columns.
        /// </summary>
        private void UpdateVariationsData(ItemType item)
        {
            if (item.Variations == null)
            {
                item.Variations = new VariationsType();
            }

            MyObservableCollection<VariationType> lstVariations = new MyObservableCollection<VariationType>();
            foreach (DataRow drVariation in VariationsInUse.Table.Rows)
            {
                VariationType vartype = new VariationType();
                vartype.Quantity =   (drVariation["Quantity"] as int?).HasValue ?
                                                            (drVariation["Quantity"] as int?).Value : 0;
                vartype.QuantitySpecified = true;
                vartype.SKU = drVariation["SKU"] as string;
                vartype.StartPrice = new AmountType();
                vartype.StartPrice.Value = (drVariation["Price"] as decimal?).HasValue ?
                                                                (double)(drVariation["Price"] as decimal?).Value : 0.0;
                vartype.StartPrice.currencyID = item.Currency;

                MyObservableCollection<NameValueListType> lstNameValues = new MyObservableCollection<NameValueListType>();
                foreach (string variationName in this.VariationNamesInUse)
                {
                    NameValueListType nameValue = new NameValueListType();
                    nameValue.Name = variationName;
                    nameValue.Value = new string[] { drVariation[variationName] as string };
                    lstNameValues.Add(nameValue);
                }
                vartype.VariationSpecifics = lstNameValues.ToArray();

                lstVariations.Add(vartype);
            }

            item.Variations.Variation = lstVariations.ToArray();
        }

        /// <summary>
        /// Always writes a single picture set at index 0, replacing any earlier one. Every value of
        /// the picture variation must have an entry in the picture map, or the indexer throws
        /// KeyNotFoundException. Pictures without an UploadedPath are uploaded first, and upload
        /// errors are logged. Values that have no pictures are left out of the result.
        /// </summary>
        private void UpdateVariationPictures(ItemType item)
        {
            if (item.Variations == null)
            {
                item.Variations = new VariationsType();
            }
            if (item.Variations.Pictures == null)
            {
                item.Variations.Pictures = new PicturesType[1];
            }
            item.Variations.Pictures[0] = new PicturesType();
            item.Variations.Pictures[0].VariationSpecificName = this.PictureVariation;

            ItemSpecificsDOType isdo = this.FindItemSpecificsDataObjectByName(this.PictureVariation, _availableItemSpecifics);
            MyObservableCollection<VariationSpecificPictureSetType> lstVariationValues = new MyObservableCollection<VariationSpecificPictureSetType>();
            foreach (string variationValue in isdo.CurrentValues)
            {
                ProductPicturesViewModel productPicturesViewModel = _mapOfVariationValuePicturesByVariationvalue[variationValue];
                DataTable dtPictures = productPicturesViewModel.GetPictures();
                if (dtPictures != null && dtPictures.Rows.Count > 0)
                {
                    MyObservableCollection<string> picturesURL = new MyObservableCollection<string>();
                    foreach (DataRow drPicture in dtPictures.Rows)
                    {
                        if (drPicture.RowState == DataRowState.Deleted)
                        { continue; }

                        if (String.IsNullOrWhiteSpace(drPicture["UploadedPath"] as string))
                        {
                            string apiErrorMessage = null;
                            drPicture["UploadedPath"] = ApiManager.UploadPicture(drPicture["LocalPath"] as string, isdo.SiteID, out apiErrorMessage);
                            if (!String.IsNullOrWhiteSpace(apiErrorMessage))
                            {
                                LogManager.LogError("Error uploading image file: '" + drPicture["LocalPath"] + "', " + apiErrorMessage);
                            }
                        }

                        picturesURL.Add(drPicture["UploadedPath"] as string);
                    }

                    // Writes the picture rows back, including any new UploadedPath values, keyed
                    // by PictureID.
                    DbManager.SaveChanges(dtPictures, TableNamesEnum.Pictures.ToString(), null, null, "PictureID");

                    VariationSpecificPictureSetType variationPictureSet = new VariationSpecificPictureSetType();
                    variationPictureSet.VariationSpecificValue = variationValue;
                    variationPictureSet.PictureURL = picturesURL.ToArray();
                    lstVariationValues.Add(variationPictureSet);
                }
            }
            item.Variations.Pictures[0].VariationSpecificPictureSet = lstVariationValues.ToArray();
        }

        /// <summary>
        /// Builds a new grid and a fresh map, leaving out specifics owned by the other mode. In
        /// item specifics mode those are the ones flagged true; in variations mode, the ones
        /// flagged false. The local CISGrid hides the property, so the finished grid is assigned
        /// once through this.CISGrid and the view sees one change.
        /// </summary>
        private void ProcessRecommendations()
        {
            this.InProcessingRecommendations = true;
            CISObjectCollection CISGrid = new CISObjectCollection();
            _mapOfCISToRenderedUIElement = new Dictionary<ItemSpecificsDOType, CISObject>();
            foreach (ItemSpecificsDOType isdo in _availableItemSpecifics)
            {
                if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value == _inItemSpecificsRenderingMode)
                {
                    continue;
                }
                this.ProcessItemSpecifics(CISGrid, isdo, true);
            }
            this.CISGrid = CISGrid;
            this.InProcessingRecommendations = false;
        }

        /// <summary>
        /// Top-level specifics are rendered from the list, and each child is rendered straight
        /// after its parent by recursion with ignoreIfChild false, so the grid order is
        /// depth-first. In variations mode, a specific whose VariationSpecifics rule is set to
        /// anything other than Enabled is skipped, while a null rule is allowed. Each specific can
        /// be rendered once per map, because Dictionary.Add throws on a repeated key.
        /// </summary>
        private void ProcessItemSpecifics(CISObjectCollection CISGrid, ItemSpecificsDOType isdo, bool ignoreIfChild = true)
        {
            if (ignoreIfChild && isdo.Parents.Count > 0)
            { return; }

            if (isdo.IsInUseByVariations.HasValue && isdo.IsInUseByVariations.Value == _inItemSpecificsRenderingMode)
            { return; }//should be excluded

            if (_inVariationsRenderingMode)
            {
                if (isdo.VariationSpecifics != null && isdo.VariationSpecifics != VariationSpecificsRuleCodeType.Enabled.ToString())
                {
                    return;
                }
            }

            CISObject cisObj = this.CreateCISObject(isdo);

            CISGrid.Add(cisObj);
            _mapOfCISToRenderedUIElement.Add(isdo, cisObj);

            foreach (string childName in isdo.Children)
            {
                ItemSpecificsDOType isdo2 = this.FindItemSpecificsDataObjectByName(childName, _availableItemSpecifics);
                ProcessItemSpecifics(CISGrid, isdo2, false);
            }
        }

        /// <summary>
        /// The label gets " (*)" when MinValues is above 0, a 10-unit indent for children, and the
        /// user-defined brush for user-created names. In item specifics mode, a category specific
        /// with a selection mode and known values gets a list box when MaxValues is above 1 (for
        /// example 3) and a combo box otherwise (1 or null); every other specific gets a text box.
        /// Variations mode always uses a multi-select list box.
        /// </summary>
        private CISObject CreateCISObject(ItemSpecificsDOType isdo)
        {
            CISLabel cisLabel = new CISLabel();
            cisLabel.Content = isdo.Name;
            cisLabel.MinValues = isdo.MinValues.HasValue ? isdo.MinValues.Value : 0;
            cisLabel.MaxValues = isdo.MaxValues.HasValue ? isdo.MaxValues.Value : 0;
            if (isdo.MinValues.HasValue && isdo.MinValues.Value > 0)
            {
                cisLabel.Content += " (*)";
            }
            if (isdo.Parents.Count > 0)
            {
                cisLabel.Margin = new Thickness(10, 5, 10, 5);//just for the UI - making the child appear a little big in the grid
            }
            else
            {
                cisLabel.Margin = new Thickness(0, 5, 10, 5);
            }

            if (isdo.IsUserCreated)
            {
                cisLabel.Foreground = ForeGroundColorForUserDefinedItemSpecificsName;
            }

            CISEditControl ecisControl = null;
            if (_inItemSpecificsRenderingMode)
            {
                if (!isdo.IsUserCreated && isdo.SelectionMode != null && isdo.ValuesAvailable.Rows.Count > 0)
                {
                    if (isdo.MaxValues.HasValue && isdo.MaxValues.Value > 1)
                    {
                        ecisControl = this.CreateListBox(isdo);
                    }
                    else
                    {
                        ecisControl = this.CreateComboBox(isdo);
                    }
                }
                else
                {
                    ecisControl = this.CreateTextBox(isdo);
                }
            }
            else
            {
                ecisControl = this.CreateListBox(isdo);
            }

            // Child controls start disabled and are enabled by EnableChildrenControls once a
            // parent value is selected.
            if (isdo.Parents.Count > 0)
            {//it would typically be enabled only if parent has been set
                ecisControl.IsEnabled = false;
            }

            CISButton buttonObj = this.CreateButtonImage(isdo.Name);

            return new CISObject()
            {
                LabelObj = cisLabel,
                EditControlObj = ecisControl,
                ButtonObj = buttonObj
            };
        }

        /// <summary>
        /// Shared entry point for all three control handlers; specifics with no rendered control
        /// are ignored. The typed text comes first, then each distinct selected Value. For example,
        /// combo text "Red" with the Red row selected gives the single value Red. Children are
        /// enabled per selected row only after SetValues has stored the values. Variations mode
        /// then refreshes the picture sets and reconciles the table.
        /// </summary>
        public void SetValuesUsedForItemSpecific(ItemSpecificsDOType isdo, IList selectedItems, string userEnteredText)
        {
            CISObject cisObj = null;
            _mapOfCISToRenderedUIElement.TryGetValue(isdo, out cisObj);
            if (cisObj == null)
            { return; }

            MyObservableCollection<string> values = new MyObservableCollection<string>();
            if (!String.IsNullOrWhiteSpace(userEnteredText))
            {
                values.Add(userEnteredText);
            }

            if (selectedItems != null && selectedItems.Count > 0)
            {
                foreach (DataRowView drView in selectedItems)
                {
                    if (drView != null)
                    {
                        string value = drView["Value"] as string;
                        if (!values.Contains(value))
                        {
                            values.Add(drView["Value"] as string);
                        }
                    }
                }
            }

            this.SetValues(isdo, values);

            if (selectedItems != null)
            {
                foreach (DataRowView drView in selectedItems)
                {
                    if (drView != null)
                    {
                        DataRow drView2 = drView.Row;

                        if (isdo.Children.Count > 0)
                        {//enable children
                            this.EnableChildrenControls(isdo, drView2);
                        }
                    }
                }
            }

            if (_inVariationsRenderingMode)
            {
                if (!String.IsNullOrWhiteSpace(this.PictureVariation))
                {
                    if (this.PictureVariation.Equals(isdo.Name))
                    {
                        this.HandlePictureVariationValuesChanged();
                    }
                }

                this.CreateVariationSet();
            }
        }

        /// <summary>
        /// List boxes pass their whole selection and no text.
        /// </summary>
        internal void OnListBoxSelectionChanged(ItemSpecificsDOType isdo, IList selectedItems)
        {
            this.SetValuesUsedForItemSpecific(isdo, selectedItems, null);
        }

        /// <summary>
        /// The single selected row is wrapped in a collection; a null selection is skipped later by
        /// the null checks.
        /// </summary>
        internal void OnComboBoxSelectionChanged(ItemSpecificsDOType isdo, string comboText, DataRowView comboSelectedItem)
        {
            this.SetValuesUsedForItemSpecific(isdo, new Collection<DataRowView>() { comboSelectedItem }, comboText);
        }

        /// <summary>
        /// Text boxes pass only their text, so an empty text clears the specific through SetValues.
        /// </summary>
        internal void OnTextBoxTextChanged(ItemSpecificsDOType isdo, string textBoxText)
        {
            this.SetValuesUsedForItemSpecific(isdo, null, textBoxText);
        }

        /// <summary>
        /// Every child in the map is enabled and its choices are replaced with values valid for
        /// this parent value. When several parent rows are selected, each call replaces
        /// ItemsSource, so the last row's children win. A child missing from the map makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        private void EnableChildrenControls(ItemSpecificsDOType parentItemSpecificsDO, DataRow drParentItemSpecificsValue)
        {
            foreach (string childName in parentItemSpecificsDO.Children)
            {
                ItemSpecificsDOType childItemSpecificsDO = this.FindItemSpecificsDataObjectByName(childName, _availableItemSpecifics);
                CISEditControl ecisChildControl = _mapOfCISToRenderedUIElement[childItemSpecificsDO].EditControlObj;
                ecisChildControl.IsEnabled = true;

                this.PopulateWithApplicableChildValues(childItemSpecificsDO, parentItemSpecificsDO, drParentItemSpecificsValue);
            }
        }

        /// <summary>
        /// Child values come from the database, keyed by the parent row's Name and Value. Only
        /// combo boxes and list boxes receive them; a text box child is left unchanged.
        /// </summary>
        private void PopulateWithApplicableChildValues(ItemSpecificsDOType childItemSpecificsDO, ItemSpecificsDOType parentItemSpecificsDO, 
                                                                                                                                    DataRow drParentItemSpecificsValue)
        {
            DataTable dtChildCISValues = this.GetChildCISValues(childItemSpecificsDO.SiteID, childItemSpecificsDO.CategoryID,
                                                                                                    drParentItemSpecificsValue["Name"] as string, drParentItemSpecificsValue["Value"] as string);
            CISEditControl ecisChildControl = _mapOfCISToRenderedUIElement[childItemSpecificsDO].EditControlObj;
            if (ecisChildControl is CISComboBox)
            {
                CISComboBox cisComboBox = ecisChildControl as CISComboBox;
                cisComboBox.ItemsSource = dtChildCISValues.AsDataView();
                cisComboBox.DisplayMemberPath = "Value";
            }
            else if (ecisChildControl is CISListBox)
            {
                CISListBox cisListBox = ecisChildControl as CISListBox;
                cisListBox.ItemsSource = dtChildCISValues.AsDataView();
                cisListBox.DisplayMemberPath = "Value";
            }
        }

        internal void UpdateItemSpecificsInUseByVariations(ObservableCollection<ItemSpecificsDOType> variationsISDOs)
        {
            foreach (ItemSpecificsDOType isdo in variationsISDOs)
            {
                ItemSpecificsDOType relevantIsdo = this.FindItemSpecificsDataObjectByName(isdo.Name, _availableItemSpecifics);
                // In the variations view, specifics owned by item specifics keep that ownership.
                // Names not found here are skipped.
                if (relevantIsdo == null)
                { continue; }
                // A name flagged false here stays owned by item specifics; a name flagged null or
                // true takes the incoming flag, for example true for Color. The grid is then
                // rebuilt so that newly claimed names drop out of it.
                if (relevantIsdo.IsInUseByVariations != null && relevantIsdo.IsInUseByVariations == false)
                { continue; }

                relevantIsdo.IsInUseByVariations = isdo.IsInUseByVariations;
            }
            this.ProcessRecommendations();
        }

        /// <summary>
        /// Mirror of the method above: names flagged true here stay owned by variations, and all
        /// other matching names take the incoming flag before the grid is rebuilt.
        /// </summary>
        internal void UpdateItemSpecificsInUseByItemSpecifics(ObservableCollection<ItemSpecificsDOType> itemSpecificsISDOs)
        {
            foreach (ItemSpecificsDOType isdo in itemSpecificsISDOs)
            {
                ItemSpecificsDOType relevantIsdo = this.FindItemSpecificsDataObjectByName(isdo.Name, _availableItemSpecifics);
                if (relevantIsdo != null)
                {
                    if (relevantIsdo.IsInUseByVariations != null && relevantIsdo.IsInUseByVariations == true)
                    { continue; }
                    relevantIsdo.IsInUseByVariations = isdo.IsInUseByVariations;
                }
            }
            this.ProcessRecommendations();
        }

        /// <summary>
        /// Linear search that returns the first exact, case-sensitive match, or null when none
        /// matches.
        /// </summary>
        protected ItemSpecificsDOType FindItemSpecificsDataObjectByName(string itemSpecificName, MyObservableCollection<ItemSpecificsDOType> availableItemSpecifics)
        {
            ItemSpecificsDOType isdo = null;
            foreach (ItemSpecificsDOType isdo2 in availableItemSpecifics)
            {
                if (isdo2.Name.Equals(itemSpecificName))
                {
                    isdo = isdo2;
                    break;
                }
            }
            return isdo;
        }

        /// <summary>
        /// For example, "Color=Red||Size=M" gives [Color, Size], in the stored order that defines
        /// the table's column order.
        /// </summary>
        protected MyObservableCollection<string> ExtractVariationNamesInUse(DataRow drListingVariation)
        {
            string variationSpecifics = drListingVariation["VariationSpecifics"] as string;
            string[] tokens = variationSpecifics.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            MyObservableCollection<string> names = new MyObservableCollection<string>();
            foreach (string token in tokens)
            {
                string[] s = token.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                names.Add(s[0]);
            }
            return names;
        }

        /// <summary>
        /// The Tag holds the specific itself, which RemoveValue and the selection handlers rely on.
        /// The list box is disabled when any parent names exist. Rows whose Value matches a current
        /// value start selected; for example, current {Red, Blue} selects both rows out of Red,
        /// Green and Blue.
        /// </summary>
        protected CISListBox CreateListBox(ItemSpecificsDOType isdo)
        {
            CISListBox cisListBox = new CISListBox();
            cisListBox.ItemsSource = isdo.ValuesAvailable.AsDataView();
            cisListBox.DisplayMemberPath = "Value";
            cisListBox.Tag = isdo;

            if (!String.IsNullOrWhiteSpace(isdo.ParentNames))
            {
                cisListBox.IsEnabled = false;
            }
            else
            {
                cisListBox.IsEnabled = true;
            }

            cisListBox.SelectedItems = new MyObservableCollection<DataRowView>();
            foreach (DataRowView drView in cisListBox.ItemsSource)
            {
                foreach (string cisValue in isdo.CurrentValues)
                {
                    if ((drView["Value"] as string).Equals(cisValue))
                    {
                        cisListBox.SelectedItems.Add(drView);
                        break;
                    }
                }
            }

            return cisListBox;
        }

        /// <summary>
        /// A SelectionOnly combo is not editable. A FreeText combo is editable and shows the first
        /// current value as text, even if no row holds it. Other selection modes keep the control's
        /// default. The first row whose Value equals the first current value becomes the selected
        /// item.
        /// </summary>
        protected CISComboBox CreateComboBox(ItemSpecificsDOType isdo)
        {
            CISComboBox cisComboBox = new CISComboBox();
            cisComboBox.ItemsSource = isdo.ValuesAvailable.AsDataView();
            cisComboBox.DisplayMemberPath = "Value";
            cisComboBox.Tag = isdo;

            if (isdo.SelectionMode == SelectionModeCodeType.SelectionOnly.ToString())
            {
                cisComboBox.IsEditable = false;
            }
            else if (isdo.SelectionMode == SelectionModeCodeType.FreeText.ToString())
            {
                cisComboBox.IsEditable = true;
                if (isdo.CurrentValues.Count > 0)
                {//in such case, real value would be set to ItemSpecifics only if user selected from dropdown or user changed text (wait for lost focus)
                    cisComboBox.Text = isdo.CurrentValues[0];
                }
            }

            if (isdo.CurrentValues.Count > 0)//set combo value based upon what has already been set
            {
                foreach (DataRowView drView in cisComboBox.ItemsSource)
                {
                    if ((drView["Value"] as string).Equals(isdo.CurrentValues[0]))
                    {
                        cisComboBox.SelectedItem = drView;
                        break;
                    }
                }
            }

            return cisComboBox;
        }

        /// <summary>
        /// Shows only the first current value, or nothing when there is none.
        /// </summary>
        protected CISTextBox CreateTextBox(ItemSpecificsDOType isdo)
        {
            return new CISTextBox()
            {
                Tag = isdo,
                Text = (isdo.CurrentValues != null && isdo.CurrentValues.Count > 0) ? isdo.CurrentValues[0] : null
            };
        }

        /// <summary>
        /// The button's Tag carries the specific's name rather than the data object.
        /// </summary>
        protected CISButton CreateButtonImage(string forISName)
        {
            return new CISButton()
            {
                Tag = forISName
            };
        }

        /// <summary>
        /// Assigning a different product merges its item specifics into the current values. No
        /// property change is raised, and the grid is not rebuilt here.
        /// </summary>
        public eBayAPIManager.ShoppingService.CatalogProductType CatalogProduct
        {
            get
            {
                return _catalogProduct;
            }
            set
            {
                if (_catalogProduct != value)
                {
                    _catalogProduct = value;
                    this.HandleCatalogProductItemSpecifics();
                }
            }
        }

        /// <summary>
        /// Selecting a row that has a product reference id calls the shopping service
        /// synchronously, in the setter, and stores the first product found in CatalogProduct.
        /// </summary>
        public DataRowView SelectedProduct
        {
            get
            {
                return _selectedProduct;
            }
            set
            {
                if (_selectedProduct != value)
                {
                    _selectedProduct = value;
                    if (_selectedProduct != null)
                    {
                        if (_selectedProduct["eBayProductReferenceID"] != DBNull.Value)
                        {
                            this.GetCatalogProductDetails();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends each product value to the matching specific without checking for duplicates, so
        /// applying the same values twice lists them twice. Names the category does not define are
        /// skipped.
        /// </summary>
        private void HandleCatalogProductItemSpecifics()
        {
            if (_catalogProduct == null || _catalogProduct.ItemSpecifics == null)
            { return; }

            foreach (eBayAPIManager.ShoppingService.NameValueListType nameValue in _catalogProduct.ItemSpecifics)
            {
                ItemSpecificsDOType isdo = FindItemSpecificsDataObjectByName(nameValue.Name, AvailableItemSpecifics);
                if (isdo == null)
                { continue; }//exclude those which are not applicable for our category

                foreach (string value in nameValue.Value)
                {
                    isdo.CurrentValues.Add(value);
                }
            }
        }

        /// <summary>
        /// Looks up the product by reference id on the current site. A failed call, or an empty
        /// result, leaves CatalogProduct unchanged.
        /// </summary>
        private void GetCatalogProductDetails()
        {
            eBayAPIManager.ShoppingService.ProductIDCodeType productIDCodeType = eBayAPIManager.ShoppingService.ProductIDCodeType.ReferenceID;
            string productID = _selectedProduct["eBayProductReferenceID"] as string;
            MyShoppingServiceResponseType myShoppingServiceResponseType = ApiManager.FindProductsUsingShoppingService(
                                                                _siteCode, productIDCodeType, productID, null, null, 1);

            if (myShoppingServiceResponseType.IsSuccessful())
            {
                eBayAPIManager.ShoppingService.FindProductsResponseType response = 
                    myShoppingServiceResponseType.ApiResponse as eBayAPIManager.ShoppingService.FindProductsResponseType;

                if (response != null && response.Product != null && response.Product.Length > 0)
                {
                    this.CatalogProduct = response.Product[0];
                }
            }
        }

        public SiteCodeType GetSite()
        {
            return _siteCode;
        }

        public string GetCategoryID()
        {
            return _categoryID;
        }

        #region Private Data

        /// <summary>
        /// Maps each rendered specific to its label, edit control and button triple.
        /// ProcessRecommendations replaces the map, and SetValuesUsedForItemSpecific,
        /// EnableChildrenControls and RemoveValue read it.
        /// </summary>
        Dictionary<ItemSpecificsDOType, CISObject> _mapOfCISToRenderedUIElement = new Dictionary<ItemSpecificsDOType, CISObject>();

        /// <summary>
        /// Keyed by variation value with ordinal comparison; it always holds the same view models
        /// as VariationValuePicturesObj.
        /// </summary>
        Dictionary<string, ProductPicturesViewModel> _mapOfVariationValuePicturesByVariationvalue = new Dictionary<string, ProductPicturesViewModel>();

        /// <summary>
        /// Stored listing rows loaded by Initialize and read again by the merge, mark and picture
        /// methods; they stay null until a listing row is given.
        /// </summary>
        DataTable _dtListingItemSpecifics;
        DataTable _dtListingVariations;
        DataTable _dtListingVariationPictures;

        /// <summary>
        /// Exactly one of the two mode flags is true, fixed by the constructor.
        /// </summary>
        bool _inItemSpecificsRenderingMode;
        bool _inVariationsRenderingMode;

        /// <summary>
        /// True only while Initialize runs, so that SetSiteAndCategory defers the ownership marking
        /// and grid rebuild to Initialize.
        /// </summary>
        bool _inInitializationMode;

        bool _variationsEnabled;

        SiteCodeType _siteCode;
        string _categoryID;

        /// <summary>
        /// Static and public, so changing a brush affects the labels of every instance created
        /// afterwards.
        /// </summary>
        public static System.Windows.Media.Brush ForeGroundColorForUserDefinedItemSpecificsName = Brushes.Red;
        public static System.Windows.Media.Brush ForeGroundColorForUserDefinedItemSpecificsValue = Brushes.Red;

        eBayAPIManager.ShoppingService.CatalogProductType _catalogProduct;
        DataRowView _selectedProduct;

        #endregion Private Data
    }
}
