/*
 * Drives the listings screen. Choosing a folder runs that folder's SQL through
 * ShowListingsViewModelObj, with one current UTC time value for each time condition the folder was
 * registered with. System folders are built here in code, and their counts come from one query per
 * folder, run recursively. User folders come from NewFoldersViewModelObj. Folder commands open a
 * FolderEditorViewModel in ManageListingsViewModelExObj, and a visibility string tracks it.
 * Closing the editor detaches its handler, clears the property and, when something changed,
 * reloads the folders.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The listings screen: system and user folders on the left, the listings of the selected
    /// folder in ShowListingsViewModelObj and the folder editor that opens over the screen.
    /// </summary>
    public class ManageListingsViewModel : BaseViewModel, IImplementsFolderManagement
    {
        private MyObservableCollection<FolderDO> _availableSystemFolders;
        private FolderDO _selectedFolder;
        /// <summary>
        /// Holds the open folder editor, or null when none is shown. It should be set through the
        /// property so that the visibility notification is raised.
        /// </summary>
        private BaseViewModel _manageListingsViewModelExObj;
        private NewFoldersViewModel _newFoldersViewModelObj;

        /// <summary>
        /// The folders' conditions compare with the current time; its values are given when the
        /// folder is opened.
        /// </summary>
        private readonly Dictionary<FolderDO, int> _nbrOfTimeParameters = new Dictionary<FolderDO, int>();

        public ShowListingsViewModel ShowListingsViewModelObj { get; private set; }

        public BaseViewModel ManageListingsViewModelExObj
        {
            get { return _manageListingsViewModelExObj; }
            private set
            {
                SetNotifyingProperty(() => ManageListingsViewModelExObj, ref _manageListingsViewModelExObj, value);
                // The visibility string is computed from this property, so its change must be
                // raised by hand for the view to show or hide the editor.
                OnPropertyChanged("ManageListingsViewModelExObjVisibility");
            }
        }

        public string ManageListingsViewModelExObjVisibility
        {
            // Returned as text, Visible or Collapsed, rather than as a Visibility value.
            get { return (ManageListingsViewModelExObj != null ? Visibility.Visible : Visibility.Collapsed).ToString(); }
        }

        public NewFoldersViewModel NewFoldersViewModelObj
        {
            get { return _newFoldersViewModelObj; }
            set { SetNotifyingProperty(() => NewFoldersViewModelObj, ref _newFoldersViewModelObj, value); }
        }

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
                // Runs on every assignment, even of the same folder, so selecting again reloads
                // the listings. A null folder leaves the current listings in place.
                ShowListingsForSelectedFolder();
            }
        }

        public ManageListingsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Listings";
            ShowListingsViewModelObj = new ShowListingsViewModel(this);
            ShowListingsViewModelObj.IsDisplayCloseButtonVisible = false;
            // Builds the system folders (BuildListOfSystemFolders) and the user folders.
            NewFoldersViewModelObj = new NewFoldersViewModel(this, FolderTypeEnum.Listings);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            if (ManageListingsViewModelExObj != null)
            {
                // Detached so the editor no longer holds a reference back to this view model
                // through its event.
                ManageListingsViewModelExObj.RequestClose -= ManageListingsViewModelExObj_RequestClose;
            }
            if (NewFoldersViewModelObj != null)
            {
                NewFoldersViewModelObj.Cleanup();
            }
        }

        private void ShowListingsForSelectedFolder()
        {
            if (SelectedFolder == null)
            {
                return;
            }
            // Parameter values are generated on each call, so time-based folders compare against
            // the moment of selection.
            ShowListingsViewModelObj.Initialize(SelectedFolder.SQLStatement, GetParameterValues(SelectedFolder));
            ShowListingsViewModelObj.ViewTitle = SelectedFolder.Title;
        }

        private List<object> GetParameterValues(FolderDO folder)
        {
            List<object> parameterValues = new List<object>();
            int nbrOfTimeParameters;
            // A folder with no entry in the dictionary leaves the count at zero and gets an empty
            // parameter list.
            _nbrOfTimeParameters.TryGetValue(folder, out nbrOfTimeParameters);
            // Example: Active listings was registered with 2, so its query receives two
            // DateTime.UtcNow values as parameters.
            for (int i = 0; i < nbrOfTimeParameters; i++)
            {
                parameterValues.Add(DateTime.UtcNow);
            }
            return parameterValues;
        }

        internal MyObservableCollection<FolderDO> BuildListOfSystemFolders()
        {
            // A new collection is assigned on each call, so the setter notifies the view of the
            // whole tree.
            AvailableSystemFolders = new MyObservableCollection<FolderDO>();
            // All Listings and Archived listings are the top-level folders, and the five status
            // folders sit under All Listings. The last argument is how many time parameters that
            // where clause takes.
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
            // The display order equals the ID, so folders 1 to 7 sort in the order they are
            // created here.
            folder.DisplayOrder = (int)folderID;
            folder.SQLStatement = sqlStatement;
            // One where clause serves both for listing and for counting. ComputeCountForFolder
            // appends it to the count query after AND.
            folder.CountSQLStatement = sqlStatement;
            folder.DateCreated = DateTime.Now;
            // Recorded for GetParameterValues, which supplies this many time values whenever the
            // folder is shown or counted.
            _nbrOfTimeParameters[folder] = nbrOfTimeParameters;
            return folder;
        }

        /// <summary>
        /// Fills ItemCount as text for the folder and all of its descendants; folders with an ID of
        /// zero or less get an empty count.
        /// </summary>
        public void ComputeCountForFolder(FolderDO folder)
        {
            string count = string.Empty;
            // Example: Scheduled listings (ID 3) runs the view count SQL plus AND and its clause
            // with one time parameter, and shows the first cell of the first row. A query that
            // throws shows ??? instead.
            if (folder.FolderID > 0)
            {
                try
                {
                    string query = DbManager.GetListingsViewCountSQL() + " AND " + folder.CountSQLStatement;
                    count = Convert.ToString(DbManager.ExecuteSelectSQLWithParameterValues(query, GetParameterValues(folder)).Rows[0][0]);
                }
                catch (Exception)
                {
                    count = "???";
                }
            }
            folder.ItemCount = count;

            // Depth-first recursion gives the subfolders of All Listings their own counts. A
            // failing count in one folder is caught above and does not stop its siblings or
            // children.
            foreach (FolderDO subfolder in folder.SubFolders)
            {
                ComputeCountForFolder(subfolder);
            }
        }

        #region Folder Management

        public void CreateRuleBasedFolder()
        {
            OpenFolderEditor(CommandNameEnum.CreateRuleBasedFolder, null);
        }

        public void CreateUserManagedFolder()
        {
            OpenFolderEditor(CommandNameEnum.CreateUserManagedFolder, null);
        }

        public void CreateSubFolder(FolderDO currentFolder)
        {
            OpenFolderEditorForFolder(CommandNameEnum.CreateSubFolder, currentFolder);
        }

        public void EditFolder(FolderDO currentFolder)
        {
            OpenFolderEditorForFolder(CommandNameEnum.EditFolder, currentFolder);
        }

        public void RenameFolder(FolderDO currentFolder)
        {
            OpenFolderEditorForFolder(CommandNameEnum.RenameFolder, currentFolder);
        }

        public void DeleteFolder(FolderDO currentFolder)
        {
            OpenFolderEditorForFolder(CommandNameEnum.DeleteFolder, currentFolder);
        }

        private void OpenFolderEditorForFolder(CommandNameEnum commandName, FolderDO currentFolder)
        {
            // A null folder shows an error message instead of opening the editor. The two create
            // commands bypass this check and pass null on purpose.
            if (currentFolder == null)
            {
                Message = new ErrorMessageType("Please select a folder first.");
                return;
            }
            OpenFolderEditor(commandName, currentFolder);
        }

        private void OpenFolderEditor(CommandNameEnum commandName, FolderDO currentFolder)
        {
            // Assigning the property shows the editor over the screen. Subscribing lets this view
            // model learn when the editor closes and whether anything changed.
            ManageListingsViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Listings, commandName, currentFolder);
            ManageListingsViewModelExObj.RequestClose += ManageListingsViewModelExObj_RequestClose;
        }

        /// <summary>
        /// A non-null args means the editor changed something, so the user folders are reloaded.
        /// </summary>
        private void ManageListingsViewModelExObj_RequestClose(object sender, CloseEventArgs e)
        {
            // Detached before the property is cleared, because after the null assignment the
            // editor can no longer be reached to unsubscribe.
            ManageListingsViewModelExObj.RequestClose -= ManageListingsViewModelExObj_RequestClose;
            ManageListingsViewModelExObj = null;
            if (e.args != null)
            {
                NewFoldersViewModelObj.Initialize();
            }
        }
        #endregion
    }
}
