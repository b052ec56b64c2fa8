/*
 * Shows every user returned by DbManager.GetAllUsers in a DataView sorted by UserName, and keeps
 * an embedded AddUserViewModel in step with the selected row. Selecting a row passes that row to
 * AddUserViewModelObj.SetUser, while AddUserCommand passes null instead. The constructor
 * subscribes to UsersListChangedEventObj and Cleanup unsubscribes. Each event reloads the table
 * and tries to keep the same user selected by name.
 */
namespace Main.ViewModel
{
    #region using

    using System.Data;
    using System.Windows;

    using Common;

    using Main.DatabaseManager;
    using Main.DataObject;
    using Main.Helper;
    #endregion
    public class ManageUsersViewModel : BaseViewModel
    {
        #region Fields

        private RelayCommand _addUserCommand;
        private DataView _availableUsersDataTable;
        private DataRowView _selectedUser;
        #endregion

        #region Constructor

        public ManageUsersViewModel(BaseViewModel owner) : base(owner)
        {
            this.Header = "Manage Users";

            // The child must exist before RefreshUsersDataTable runs, because the SelectedUser
            // setter calls SetUser on it and would throw NullReferenceException if it were still
            // null.
            this.AddUserViewModelObj = new AddUserViewModel(this);
            this.AddUserViewModelObj.IsDisplayCloseButtonVisible = false;
            this.AddUserViewModelObj.AreViewInstructionsVisible = false;

            // Must be paired with the removal in Cleanup; otherwise the bus instance keeps a
            // reference to this view model and keeps refreshing it.
            EventBus<UsersListChangedEventObj>.Instance.MessageHandler += this.OnUsersListChangedEvent;

            this.RefreshUsersDataTable();
        }

        public override void Cleanup()
        {
            base.Cleanup();

            EventBus<UsersListChangedEventObj>.Instance.MessageHandler -= this.OnUsersListChangedEvent;
        }

        private void OnUsersListChangedEvent(object sender, EventBusEventArgs<UsersListChangedEventObj> e)
        {
            // Reads the selected name before the table is replaced; a null selection falls back to
            // the first row.
            this.RefreshUsersDataTable(this.SelectedUser != null ? this.SelectedUser["UserName"] as string : null);
        }

        #endregion

        #region Methods

        private void RefreshUsersDataTable(string currentUserName = null)
        {
            // A new DataView replaces the old one each time. When it has no rows, SelectedUser is
            // not touched and can still hold a row from the previous view.
            this.AvailableUsersDataTable = new DataView(DbManager.GetAllUsers());
            if (this.AvailableUsersDataTable.Count > 0)
            {
                // DataView.Find searches on the Sort column, so the sort has to be set before Find
                // is called.
                this.AvailableUsersDataTable.Sort = "UserName";
                if (string.IsNullOrWhiteSpace(currentUserName))
                {
                    this.SelectedUser = this.AvailableUsersDataTable[0];
                }
                else
                {
                    // Find returns -1 when no row has that UserName, for example after the user
                    // was deleted.
                    int index = this.AvailableUsersDataTable.Find(currentUserName);
                    if (index < 0)
                    {
                        //// It could be user got removed hence pick first user if exists
                        this.SelectedUser = this.AvailableUsersDataTable[0];
                    }
                    else
                    {
                        this.SelectedUser = this.AvailableUsersDataTable[index];
                    }
                }
            }
        }

        private void AddUser()
        {
            // Passes null rather than a row. SelectedUser keeps its current row, and because the
            // setter skips unchanged values, reselecting that same row does not send it again.
            this.AddUserViewModelObj.SetUser(null);
        }
        #endregion

        #region Properties

        public RelayCommand AddUserCommand
        {
            get
            {
                return this._addUserCommand ?? (this._addUserCommand = new RelayCommand(param => this.AddUser()));
            }
        }

        public AddUserViewModel AddUserViewModelObj { get; set; }

        public DataView AvailableUsersDataTable
        {
            get
            {
                return this._availableUsersDataTable;
            }

            set
            {
                this._availableUsersDataTable = value;
                this.OnPropertyChanged("AvailableUsersDataTable");
            }
        }

        public DataRowView SelectedUser
        {
            get
            {
                return this._selectedUser;
            }

            set
            {
                // Uses a reference comparison, so assigning the same DataRowView does not call
                // SetUser again.
                if (this._selectedUser == value)
                {
                    return;
                }

                this._selectedUser = value;
                this.OnPropertyChanged("SelectedUser");

                this.AddUserViewModelObj.SetUser(this._selectedUser);
            }
        }

        #endregion
    }
}
