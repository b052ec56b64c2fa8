/*
 * Edits one application user: the name, password, email, admin and disabled flags, plus read-only
 * creation and last-login times. SetUser copies a database row into the properties. SaveUser
 * writes them back to the row found by user name, or to a new row when none exists. DeleteUser
 * removes that row. Both save and delete broadcast a UsersListChanged message so user lists can
 * refresh. Each command is enabled only while the user name is non-blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    public class AddUserViewModel : BaseViewModel
    {
        #region Private members
        private RelayCommand _saveUserCommand;
        private RelayCommand _deleteUserCommand;
        private String _userName;
        public String Password;
        private String _emailAddress;
        private Boolean _isAdmin;
        private Boolean _isDisabled;
        private DateTime? _lastLoginDateTime;
        private DateTime? _creationDateTime;
        #endregion

        #region Public properties
        public RelayCommand SaveUserCommand { get { return _saveUserCommand ?? (_saveUserCommand = new RelayCommand(p => SaveUser(), p => CanSaveUser())); } }
        public RelayCommand DeleteUserCommand { get { return _deleteUserCommand ?? (_deleteUserCommand = new RelayCommand(p => DeleteUser(), p => CanDeleteUser())); } }
        public String UserName { get { return _userName; } set { _userName = value; OnPropertyChanged("UserName"); } }
        public String EmailAddress { get { return _emailAddress; } set { _emailAddress = value; OnPropertyChanged("EmailAddress"); } }
        public Boolean IsAdmin { get { return _isAdmin; } set { _isAdmin = value; OnPropertyChanged("IsAdmin"); } }
        public Boolean IsDisabled { get { return _isDisabled; } set { _isDisabled = value; OnPropertyChanged("IsDisabled"); } }
        public DateTime? LastLoginDateTime { get { return _lastLoginDateTime; } set { _lastLoginDateTime = value; OnPropertyChanged("LastLoginDateTime"); } }
        public DateTime? CreationDateTime { get { return _creationDateTime; } set { _creationDateTime = value; OnPropertyChanged("CreationDateTime"); } }
        #endregion

        #region Ctor
        public AddUserViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "User Editor";
        }
        #endregion

        #region Commands
        /// <summary>
        /// With no row given, a blank template is read through GetEmptyDataTable with a where
        /// clause. Its first row is used, or a new row is added to the view. The "as" casts turn
        /// DBNull into null, so missing flags read as false and missing dates as null.
        /// </summary>
        internal void SetUser(DataRowView selectedUser = null)
        {
            if (selectedUser == null)
            {
                String sqlWhereClause = "UserName = ''";
                DataTable dtSelectedUser = DbManager.GetEmptyDataTable(TableNamesEnum.Users, sqlWhereClause);
                if (dtSelectedUser.AsDataView().Count > 0)
                {
                    selectedUser = dtSelectedUser.AsDataView()[0];
                }
                else
                {
                    selectedUser = dtSelectedUser.AsDataView().AddNew();
                }
            }
            UserName = selectedUser["UserName"] as String;
            Password = selectedUser["Password"] as String;
            EmailAddress = selectedUser["EmailAddress"] as String;
            IsAdmin = (selectedUser["IsAdmin"] as Boolean?).GetValueOrDefault();
            IsDisabled = (selectedUser["IsDisabled"] as Boolean?).GetValueOrDefault();
            CreationDateTime = selectedUser["CreationDateTime"] as DateTime?; ;
            LastLoginDateTime = selectedUser["LastLoginDateTime"] as DateTime?; ;
        }

        /// <summary>
        /// The row is located by the current user name, not by the row passed to SetUser. Saving
        /// under a changed name therefore adds a new user and leaves the old row in place. Only new
        /// rows receive a creation time, and the last-login time is never written here.
        /// </summary>
        internal void SaveUser()
        {
            DataTable dt = DbManager.GetUserByUserName(_userName);
            DataRow dr;
            Boolean createUser = false;
            if (dt.Rows.Count > 0)
            {
                dr = dt.Rows[0];
            }
            else
            {
                dr = dt.NewRow();
                createUser = true;
            }

            dr["UserName"] = _userName;
            dr["Password"] = Password;
            dr["EmailAddress"] = _emailAddress;
            dr["IsAdmin"] = _isAdmin;
            dr["IsDisabled"] = _isDisabled;
            if (createUser)
            {
                // The creation time is stored in UTC.
                dr["CreationDateTime"] = DateTime.UtcNow;
                dt.Rows.Add(dr);
            }

            DbManager.SaveChanges(dt, TableNamesEnum.Users.ToString());
            FireEventUsersListChanged();
        }

        /// <summary>
        /// The same non-blank user name check gates both saving and deleting.
        /// </summary>
        private Boolean CanSaveUser()
        {
            if (String.IsNullOrWhiteSpace(UserName))
                return false;
            return true;
        }

        /// <summary>
        /// A row is deleted only when exactly one row matches the name. Otherwise nothing is saved
        /// and no event is sent.
        /// </summary>
        public void DeleteUser()
        {
            if (String.IsNullOrWhiteSpace(_userName))
                return;

            DataTable dt = DbManager.GetUserByUserName(_userName);
            if (dt.Rows.Count == 1)
            {
                dt.Rows[0].Delete();
                DbManager.SaveChanges(dt, TableNamesEnum.Users.ToString());
                FireEventUsersListChanged();
            }
        }

        private Boolean CanDeleteUser()
        {
            if (String.IsNullOrWhiteSpace(UserName))
                return false;
            return true;
        }

        private void FireEventUsersListChanged()
        {
            UsersListChangedEventObj usersListChangedEventObj = new UsersListChangedEventObj();
            EventBus<UsersListChangedEventObj>.Instance.SendMessage(this, usersListChangedEventObj);
        }
        #endregion
    }
}
