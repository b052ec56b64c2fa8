/*
 * Builds and holds a folder tree for one folder type, and passes folder selection and folder
 * commands on to the owning view model. Initialize puts an "All folders" root over three fixed
 * category nodes. It fills the system node from the owner and the two user nodes from database
 * rows, then swaps the tree into AvailableFolders under _lock. The constructor then starts a
 * background loop that asks the owner to recount items under the same lock, until Cleanup signals
 * _stopRefreshing. The move methods save new folder IDs for products, listings or sales and post a
 * message on the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;

using Common;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Acts only through its owner: system folders, counts, folder CRUD and selection all go to the
    /// owner, matched by its concrete type or by IImplementsFolderManagement.
    /// </summary>
    public class NewFoldersViewModel : BaseViewModel
    {

        /// <summary>
        /// Command fields stay null until their property is first read; each getter then creates
        /// the command once and returns the same instance afterwards.
        /// </summary>
        private RelayCommand _ruleBasedCreateFolderCommand;
        private RelayCommand _userManagedCreateFolderCommand;
        private RelayCommand _createSubFolderCommand;
        private RelayCommand _editFolderCommand;
        private RelayCommand _renameFolderCommand;
        private RelayCommand _deleteFolderCommand;
        public RelayCommand RuleBasedCreateFolderCommand
        {
            get
            {
                if (_ruleBasedCreateFolderCommand == null)
                {
                    // The command parameter is ignored; each command sends a fixed command name to
                    // RelayFolderCommandToOwnerViewModel.
                    _ruleBasedCreateFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.CreateRuleBasedFolder));
                }
                return _ruleBasedCreateFolderCommand;
            }
        }
        public RelayCommand UserManagedCreateFolderCommand
        {
            get
            {
                if (_userManagedCreateFolderCommand == null)
                {
                    _userManagedCreateFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.CreateUserManagedFolder));
                }
                return _userManagedCreateFolderCommand;
            }
        }
        public RelayCommand CreateSubFolderCommand
        {
            get
            {
                if (_createSubFolderCommand == null)
                {
                    _createSubFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.CreateSubFolder));
                }
                return _createSubFolderCommand;
            }
        }
        public RelayCommand EditFolderCommand
        {
            get
            {
                if (_editFolderCommand == null)
                {
                    _editFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.EditFolder));
                }
                return _editFolderCommand;
            }
        }
        public RelayCommand RenameFolderCommand
        {
            get
            {
                if (_renameFolderCommand == null)
                {
                    _renameFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.RenameFolder));
                }
                return _renameFolderCommand;
            }
        }
        public RelayCommand DeleteFolderCommand
        {
            get
            {
                if (_deleteFolderCommand == null)
                {
                    _deleteFolderCommand = new RelayCommand(param => RelayFolderCommandToOwnerViewModel(CommandNameEnum.DeleteFolder));
                }
                return _deleteFolderCommand;
            }
        }


        private MyObservableCollection<FolderDO> _availableFolders = new MyObservableCollection<FolderDO>();
        public MyObservableCollection<FolderDO> AvailableFolders
        {
            get
            {
                return _availableFolders;
            }
            set
            {
                // Initialize assigns a whole new collection here, so the change goes through
                // SetNotifyingProperty and bindings pick up the rebuilt tree.
                SetNotifyingProperty(() => AvailableFolders, ref _availableFolders, value);
            }
        }

        private FolderDO _selectedFolder;
        public FolderDO SelectedFolder
        {
            get
            {
                return _selectedFolder;
            }
            set
            {
                // The value is stored first, then pushed to the owner, so SetSelectedFolderOnOwner
                // reads the new selection.
                SetNotifyingProperty(() => SelectedFolder, ref _selectedFolder, value);
                this.SetSelectedFolderOnOwner();
            }
        }
        /// <summary>
        /// Edit, rename, delete and create-subfolder act on this field, not on SelectedFolder;
        /// edit, rename and delete read its FolderID, so it must be non-null before those commands
        /// run.
        /// </summary>
        public FolderDO CurrentFolder;

        private FolderTypeEnum _folderType;
        
        /// <summary>
        /// The loop wakes every 30 seconds, so a refresh runs between 10 and 10.5 minutes after the
        /// last one.
        /// </summary>
        private const Int32 COUNTS_UPDATE_FREQUENCY_IN_MINS = 10;
        /// <summary>
        /// Null means counts have never been computed, so the first pass of the loop runs at once.
        /// </summary>
        private DateTime? _countsLastUpdateTime = null;
        public DateTime? CountsLastUpdateTime
        {
            get
            {
                return _countsLastUpdateTime;
            }
            // Only the count loop writes this, after each full pass, so the notification comes
            // from the worker's thread.
            private set
            {
                SetNotifyingProperty(() => CountsLastUpdateTime, ref _countsLastUpdateTime, value);
            }
        }
        /// <summary>
        /// Manual reset: once Cleanup sets it, it stays signalled, so the loop's next wait returns
        /// at once.
        /// </summary>
        private ManualResetEvent _stopRefreshing = new ManualResetEvent(false);
        /// <summary>
        /// Makes Initialize's swap of AvailableFolders and a count pass exclusive, so a pass never
        /// iterates a collection that is being replaced.
        /// </summary>
        private object _lock = new object();

        #region "Constructors"
        /// <summary>
        /// The folder type is stored first because Initialize and BuildUserFolders read it; the
        /// tree is built before the count loop starts.
        /// </summary>
        public NewFoldersViewModel(BaseViewModel owner, FolderTypeEnum folderType) : base(owner) 
        {
            this._folderType = folderType;
            Initialize();
            ComputeCounts();
        }
        /// <summary>
        /// A count pass already running finishes; the loop then exits at its next wait.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _stopRefreshing.Set();
        }
        #endregion

        #region "Main methods"
        /// <summary>
        /// The four fixed nodes use IDs 0, -1, -2 and -3; none is positive, so selecting them is
        /// not passed to the owner, and edit, rename and delete refuse them.
        /// </summary>
        internal void Initialize()
        {
            // This local shadows the property; the tree is built here and only published at the
            // end through this.AvailableFolders.
            MyObservableCollection<FolderDO> AvailableFolders = new MyObservableCollection<FolderDO>();

            FolderDO overallSystemRootFolder = new FolderDO()
            {
                FolderID = 0,
                Title = "All folders",
                FolderType = this._folderType,
                IsSystem = true,
                DisplayOrder = 1,
                SQLStatement = string.Empty,
                CountSQLStatement = string.Empty,
                DateCreated = DateTime.Now
            };
            AvailableFolders.Add(overallSystemRootFolder);

            FolderDO systemRootFolder = new FolderDO()
            {
                FolderID = -1,
                ParentFolderID = 0,
                Title = "System folders",
                FolderType = this._folderType,
                IsSystem = true,
                DisplayOrder = 1,
                SQLStatement = string.Empty,
                CountSQLStatement = string.Empty,
                DateCreated = DateTime.Now
            };
            overallSystemRootFolder.SubFolders.Add(systemRootFolder);

            FolderDO ruleBasedRootFolder = new FolderDO()
            {
                FolderID = -2,
                ParentFolderID = 0,
                Title = "Rule based user folders",
                FolderType = this._folderType,
                IsSystem = false,
                IsRuleBased = true,
                DisplayOrder = 1,
                SQLStatement = string.Empty,
                CountSQLStatement = string.Empty,
                DateCreated = DateTime.Now
            };
            overallSystemRootFolder.SubFolders.Add(ruleBasedRootFolder);

            FolderDO mfRootFolder = new FolderDO()
            {
                FolderID = -3,
                ParentFolderID = 0,
                Title = "User managed user folders",
                FolderType = this._folderType,
                IsSystem = false,
                IsRuleBased = false,
                DisplayOrder = 1,
                SQLStatement = string.Empty,
                CountSQLStatement = string.Empty,
                DateCreated = DateTime.Now
            };
            overallSystemRootFolder.SubFolders.Add(mfRootFolder);

            // Three lookups fill the tree: one call to the owner, then two database reads, one for
            // rule based folders and one for user managed folders.
            MyObservableCollection<FolderDO> systemFolders = this.BuildSystemFolders();
            systemRootFolder.SubFolders.AddRange(systemFolders);

            MyObservableCollection<FolderDO> userRuleBasedFolders = this.BuildUserFolders(true);
            ruleBasedRootFolder.SubFolders.AddRange(userRuleBasedFolders);

            MyObservableCollection<FolderDO> userManagedFolders = this.BuildUserFolders(false);
            mfRootFolder.SubFolders.AddRange(userManagedFolders);

            // The finished tree replaces the old one in a single assignment, so a count pass sees
            // all of the old tree or all of the new one.
            lock (this._lock)
            {
                this.AvailableFolders = AvailableFolders;
            }
        }
        /// <summary>
        /// Owners other than the three manage view models get an empty list, leaving "System
        /// folders" without children.
        /// </summary>
        private MyObservableCollection<FolderDO> BuildSystemFolders()
        {
            MyObservableCollection<FolderDO> systemFolders = new MyObservableCollection<FolderDO>();

            if (this.Owner is ManageProductsViewModel)
            {
                ManageProductsViewModel owner = this.Owner as ManageProductsViewModel;
                systemFolders = owner.BuildListOfSystemFolders();
            }
            else if (this.Owner is ManageListingsViewModel)
            {
                ManageListingsViewModel owner = this.Owner as ManageListingsViewModel;
                systemFolders = owner.BuildListOfSystemFolders();
            }
            else if (this.Owner is ManageSalesViewModel)
            {
                ManageSalesViewModel owner = this.Owner as ManageSalesViewModel;
                systemFolders = owner.BuildListOfSystemFolders();
            }

            return systemFolders;
        }
        /// <summary>
        /// Each call queries the folder view again and keeps only rows whose IsRuleBased flag
        /// matches. Folders are keyed by ID, so a duplicate ID makes Dictionary.Add throw. Rows
        /// with a null ParentFolderID become roots; the rest are attached below them. A row whose
        /// parent is not among the kept rows never appears. Example: rows A(1, null), B(2, 1) and
        /// C(3, 9) give roots [A], with B under A; C is dropped.
        /// </summary>
        private MyObservableCollection<FolderDO> BuildUserFolders(Boolean isRuleBased)
        {
            DataTable folderTable = DbManager.GetFoldersView(this._folderType);
            MyObservableCollection<FolderDO> UserFolders = new MyObservableCollection<FolderDO>();
            Dictionary<long, FolderDO> mapOfFolderDOByItsID = new Dictionary<long, FolderDO>();

            foreach (DataRow row in folderTable.Rows)
            {
                Boolean _isRuleBased = Convert.ToBoolean(row["IsRuleBased"]);
                if (!(_isRuleBased == isRuleBased))
                {
                    continue;
                }
                FolderDO folder = new FolderDO();
                
                folder.IsRuleBased = true;
                folder.Init(row);
                // The count from the row is stored as text, and it stays as the folder's count
                // until the background loop recomputes it.
                folder.ItemCount = Convert.ToString(row["ItemCount"]);

                mapOfFolderDOByItsID.Add(folder.FolderID, folder);
            }

            // Roots come out in the dictionary's enumeration order, not sorted by DisplayOrder.
            foreach (FolderDO folder in mapOfFolderDOByItsID.Values)
            {
                if (folder.ParentFolderID == null)
                {
                    UserFolders.Add(folder);
                }
            }

            for (int i = 0; i < UserFolders.Count; i++)
            {
                FolderDO folder = UserFolders[i];
                this.AddSubFolders(folder, mapOfFolderDOByItsID);
            }

            return UserFolders;
        }
        /// <summary>
        /// Scans every folder for each parent, so the cost grows with the square of the folder
        /// count. Parent links must form a tree, because the recursion keeps no visited set.
        /// Example: A(1), B(parent 1), C(parent 2): the call for A adds B, then recurses and adds C
        /// under B.
        /// </summary>
        private void AddSubFolders(FolderDO parentFolder, Dictionary<long, FolderDO> mapOfFolderDOByItsID)
        {
            foreach (FolderDO folder in mapOfFolderDOByItsID.Values)
            {
                if (folder.ParentFolderID == null)
                {
                    continue;
                }
                if (folder.ParentFolderID == parentFolder.FolderID)
                {
                    parentFolder.SubFolders.Add(folder);
                    this.AddSubFolders(folder, mapOfFolderDOByItsID);
                }
            }
        }

        /// <summary>
        /// Only folders with a positive ID reach the owner; null and the fixed category nodes (IDs
        /// 0 to -3) leave the owner's selection unchanged.
        /// </summary>
        private void SetSelectedFolderOnOwner()
        {
            // A null selection is not passed on to the owner.
            if (this.SelectedFolder == null || !(this.SelectedFolder.FolderID > 0))
            {
                return;
            }
            if (this.Owner is ManageProductsViewModel)
            {
                ManageProductsViewModel owner = this.Owner as ManageProductsViewModel;
                if (owner == null)
                {
                    return;
                }
                owner.SelectedFolder = this.SelectedFolder;
            }
            else if (this.Owner is ManageListingsViewModel)
            {
                ManageListingsViewModel owner = this.Owner as ManageListingsViewModel;
                if (owner == null)
                {
                    return;
                }
                owner.SelectedFolder = this.SelectedFolder;
            }
            else if (this.Owner is ManageSalesViewModel)
            {
                ManageSalesViewModel owner = this.Owner as ManageSalesViewModel;
                if (owner == null)
                {
                    return;
                }
                owner.SelectedFolder = this.SelectedFolder;
            }
        }
        #endregion

        #region "Count methods"
        /// <summary>
        /// Starts a worker from the base class and returns at once, so construction does not wait
        /// for counts.
        /// </summary>
        private void ComputeCounts()
        {
            BackgroundWorker worker = this.CreateBackgroundWorker();
            worker.RunWorkerAsync();
        }
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            base.DoWork(sender, e);
            this.ComputeCountsInBG();
        }
        /// <summary>
        /// Runs until _stopRefreshing is set. Example: last update at 10:00; a check at 10:09:45
        /// skips, one at 10:10:15 recounts.
        /// </summary>
        private void ComputeCountsInBG()
        {
            while (true)
            {
                Boolean shouldComputeCount = false;
                if (this.CountsLastUpdateTime == null)
                {
                    shouldComputeCount = true;
                }
                else
                {
                    if (this.CountsLastUpdateTime.Value.AddMinutes(COUNTS_UPDATE_FREQUENCY_IN_MINS) <= DateTime.Now)
                    {
                        shouldComputeCount = true;
                    }
                }

                if (shouldComputeCount)
                {
                    lock (this._lock)
                    {
                        // Only the top-level entries are passed; after Initialize that is the
                        // single "All folders" root.
                        foreach (FolderDO folder in this.AvailableFolders)
                        {
                            this.ComputeCountForFolder(folder);
                        }
                        this.CountsLastUpdateTime = DateTime.Now;
                    }
                }

                // WaitOne returns true when the event is signalled, ending the loop, and false
                // after the 30,000 ms timeout, leading to another check.
                if (this._stopRefreshing.WaitOne(30 * 1000))
                {
                    break;
                }
            }
        }
        private void ComputeCountForFolder(FolderDO folder)
        {
            // If the owner does not implement IImplementsFolderManagement, counts are left as
            // loaded.
            IImplementsFolderManagement owner = this.Owner as IImplementsFolderManagement;
            if (owner == null)
            {
                return;
            }
            owner.ComputeCountForFolder(folder);
        }
        #endregion

        #region "Folder CRUD methods"
        private void CreateSubFolder()
        {
        }
        /// <summary>
        /// Create commands go straight to the owner. Create-subfolder passes CurrentFolder
        /// unchecked. Edit, rename and delete go on only for positive IDs; other IDs get a message
        /// on the owner instead. Any other command name, and any owner without
        /// IImplementsFolderManagement, has no effect.
        /// </summary>
        private void RelayFolderCommandToOwnerViewModel(CommandNameEnum commandName)
        {
            IImplementsFolderManagement owner = this.Owner as IImplementsFolderManagement;
            if (owner == null)
            {
                return;
            }
            if (commandName == CommandNameEnum.CreateRuleBasedFolder)
            {
                owner.CreateRuleBasedFolder();
                return;
            }
            if (commandName == CommandNameEnum.CreateUserManagedFolder)
            {
                owner.CreateUserManagedFolder();
                return;
            }
            if (commandName == CommandNameEnum.CreateSubFolder)
            {
                owner.CreateSubFolder(this.CurrentFolder);
                return;
            }
            if (commandName == CommandNameEnum.EditFolder)
            {
                // Positive IDs are user folders from the database; zero and negative IDs are the
                // built-in nodes and any system folders the owner supplies.
                if (this.CurrentFolder.FolderID > 0)
                {
                    owner.EditFolder(this.CurrentFolder);
                    return;
                }
                this.Owner.Message = new InfoMessageType("This is a system folder and can not be edited.");
                return;
            }
            else
            {
                if (commandName == CommandNameEnum.RenameFolder)
                {
                    if (this.CurrentFolder.FolderID > 0)
                    {
                        owner.RenameFolder(this.CurrentFolder);
                        return;
                    }
                    this.Owner.Message = new InfoMessageType("This is a system folder and can not be renamed.");
                    return;
                }
                if (commandName == CommandNameEnum.DeleteFolder)
                {
                    if (this.CurrentFolder.FolderID > 0)
                    {
                        owner.DeleteFolder(this.CurrentFolder);
                        return;
                    }
                    this.Owner.Message = new InfoMessageType("This is a system folder and can not be deleted.");
                }
                return;
            }
        }
        #endregion

        #region "Other methods"
        /// <summary>
        /// Null or empty selections return without a database call or message. Each product's
        /// FolderID is changed in memory first, and then the whole collection is saved.
        /// </summary>
        internal void UpdateFolderIDForProducts(long? folderID, MyObservableCollection<ProductDOType> selectedProducts)
        {
            if (selectedProducts == null || selectedProducts.Count == 0)
            {
                return;
            }
            foreach (ProductDOType product in selectedProducts)
            {
                product.FolderID = folderID;
            }
            DbManager.UpdateFolderIDForProducts(selectedProducts);

            this.Owner.Message = new InfoMessageType("Selected products successfully moved");
        }
        /// <summary>
        /// Builds a comma-separated list of integer IDs, e.g. 12, 34 and 56 give "12,34,56". An
        /// empty string marks the first item, so no leading comma appears.
        /// </summary>
        internal void UpdateFolderIDForListings(long? folderID, MyObservableCollection<DataRowView> selectedListings)
        {
            if (selectedListings == null || selectedListings.Count == 0)
            {
                return;
            }
            string listingIDs = string.Empty;
            foreach (DataRowView listing in selectedListings)
            {
                if (!string.IsNullOrWhiteSpace(listingIDs))
                {
                    listingIDs += ",";
                }
                listingIDs = listingIDs + Convert.ToInt64(listing["ListingID"]);
            }

            DbManager.UpdateFolderIDForListings(folderID, listingIDs);

            this.Owner.Message = new InfoMessageType("Selected listings successfully moved");
        }
        /// <summary>
        /// Each ID is put in single quotes, and single quotes inside it are doubled. Example: IDs
        /// O'1 and 7 give "'O''1','7'".
        /// </summary>
        internal void UpdateFolderIDForSales(long? folderID, List<DataRowView> selectedSales)
        {
            if (selectedSales == null || selectedSales.Count == 0)
            {
                return;
            }
            string orderLinedIDs = string.Empty;
            foreach (DataRowView sale in selectedSales)
            {
                if (!string.IsNullOrWhiteSpace(orderLinedIDs))
                {
                    orderLinedIDs += ",";
                }
                orderLinedIDs = orderLinedIDs + "'" + Convert.ToString(sale["OrderLineItemID"]).Replace("'", "''") + "'";
            }

            DbManager.UpdateFolderIDForSales(folderID, orderLinedIDs);

            this.Owner.Message = new InfoMessageType("Selected sales successfully moved");
        }
        #endregion

    }
}
