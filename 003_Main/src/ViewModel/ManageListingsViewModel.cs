using System;
using System.Collections.Generic;
using Common;
using Main.DataObject;

namespace Main.ViewModel
{
    /// <summary>
    /// The listings screen: system folders on the left, the listings of the selected folder in
    /// ShowListingsViewModelObj.
    /// </summary>
    public class ManageListingsViewModel : BaseViewModel
    {
        private MyObservableCollection<FolderDO> _availableSystemFolders;
        private FolderDO _selectedFolder;

        /// <summary>
        /// The folders' conditions compare with the current time; its values are given when the
        /// folder is opened.
        /// </summary>
        private readonly Dictionary<FolderDO, int> _nbrOfTimeParameters = new Dictionary<FolderDO, int>();

        public ShowListingsViewModel ShowListingsViewModelObj { get; private set; }

        public MyObservableCollection<FolderDO> AvailableSystemFolders
        {
            get { return _availableSystemFolders; }
            set { SetNotifyingProperty(() => AvailableSystemFolders, ref _availableSystemFolders, value); }
        }

        public FolderDO SelectedFolder
        {
            get { return _selectedFolder; }
            set
            {
                SetNotifyingProperty(() => SelectedFolder, ref _selectedFolder, value);
                ShowListingsForSelectedFolder();
            }
        }

        public ManageListingsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Listings";
            ShowListingsViewModelObj = new ShowListingsViewModel(this);
            ShowListingsViewModelObj.IsDisplayCloseButtonVisible = false;
            BuildListOfSystemFolders();
        }

        private void ShowListingsForSelectedFolder()
        {
            if (SelectedFolder == null)
            {
                return;
            }
            List<object> parameterValues = new List<object>();
            int nbrOfTimeParameters;
            _nbrOfTimeParameters.TryGetValue(SelectedFolder, out nbrOfTimeParameters);
            for (int i = 0; i < nbrOfTimeParameters; i++)
            {
                parameterValues.Add(DateTime.UtcNow);
            }
            ShowListingsViewModelObj.Initialize(SelectedFolder.SQLStatement, parameterValues);
            ShowListingsViewModelObj.ViewTitle = SelectedFolder.Title;
        }

        internal MyObservableCollection<FolderDO> BuildListOfSystemFolders()
        {
            AvailableSystemFolders = new MyObservableCollection<FolderDO>();
            FolderDO allListingsFolder = CreateSystemFolder(1, "All Listings", DbManager.GetCountOfListingsWhereClause(null), 0);
            AvailableSystemFolders.Add(allListingsFolder);
            allListingsFolder.SubFolders.Add(CreateSystemFolder(2, "Active listings", DbManager.GetCountOfActiveListingsWhereClause(null), 2));
            allListingsFolder.SubFolders.Add(CreateSystemFolder(3, "Scheduled listings", DbManager.GetCountOfScheduledListingsWhereClause(null), 1));
            allListingsFolder.SubFolders.Add(CreateSystemFolder(4, "Ended listings", DbManager.GetCountOfEndedListingsWhereClause(null), 1));
            allListingsFolder.SubFolders.Add(CreateSystemFolder(5, "Sold listings", DbManager.GetCountOfSoldListingsWhereClause(null), 1));
            allListingsFolder.SubFolders.Add(CreateSystemFolder(6, "Unsold listings", DbManager.GetCountOfUnsoldListingsWhereClause(null), 1));
            AvailableSystemFolders.Add(CreateSystemFolder(7, "Archived listings", DbManager.GetCountOfArchivedListingsWhereClause(null), 0));
            return AvailableSystemFolders;
        }

        private FolderDO CreateSystemFolder(long folderID, string title, string sqlStatement, int nbrOfTimeParameters)
        {
            FolderDO folder = new FolderDO();
            folder.FolderID = folderID;
            folder.Title = title;
            folder.FolderType = FolderTypeEnum.Listings;
            folder.IsSystem = true;
            folder.DisplayOrder = (int)folderID;
            folder.SQLStatement = sqlStatement;
            folder.CountSQLStatement = sqlStatement;
            folder.DateCreated = DateTime.Now;
            _nbrOfTimeParameters[folder] = nbrOfTimeParameters;
            return folder;
        }
    }
}
