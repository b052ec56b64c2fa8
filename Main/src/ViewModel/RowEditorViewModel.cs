using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Edits one row of a table with an identity key (supplier, consignor, consignor policy): the
    /// row given to Initialize, or a new one when it is null. The view binds to Row's columns.
    /// </summary>
    public abstract class RowEditorViewModel : BaseViewModel
    {
        private readonly TableNamesEnum _tableName;
        private readonly string _idColumnName;
        private readonly string _nameColumnName;
        private DataTable _dataTable;
        private DataRowView _row;
        private bool _hideCloseButton;
        private RelayCommand _saveCommand;

        protected RowEditorViewModel(BaseViewModel owner, TableNamesEnum tableName, string idColumnName, string nameColumnName)
            : base(owner)
        {
            _tableName = tableName;
            _idColumnName = idColumnName;
            _nameColumnName = nameColumnName;
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(p => Save())); }
        }

        public DataRowView Row
        {
            get { return _row; }
            private set { SetNotifyingProperty(() => Row, ref _row, value); }
        }

        public bool HideCloseButton
        {
            get { return _hideCloseButton; }
            set { SetNotifyingProperty(() => HideCloseButton, ref _hideCloseButton, value); }
        }

        /// <summary>
        /// Loads the stored copy of the row, so that edits stay out of the caller's list until saved.
        /// </summary>
        public void Initialize(DataRow dataRow)
        {
            Message = null;
            long id = dataRow != null ? Convert.ToInt64(dataRow[_idColumnName]) : -1;
            _dataTable = DbManager.ExecuteSelectSQLWithParameterValues(
                "SELECT * FROM " + _tableName + " WHERE " + _idColumnName + " = @p1", new List<object> { id });
            if (_dataTable.Rows.Count == 0)
            {
                DataRow newRow = _dataTable.NewRow();
                InitializeNewRow(newRow);
                _dataTable.Rows.Add(newRow);
            }
            Row = _dataTable.DefaultView[0];
        }

        protected virtual void InitializeNewRow(DataRow newRow)
        {
        }

        /// <summary>
        /// Checks the row before it is saved; returns an error text or null.
        /// </summary>
        protected virtual string Validate(DataRow dataRow)
        {
            return string.IsNullOrWhiteSpace(dataRow[_nameColumnName] as string) ? "Name is required." : null;
        }

        protected abstract void FireChangedEvent(DataRow dataRow);

        private void Save()
        {
            Row.EndEdit();
            DataRow dataRow = _dataTable.Rows[0];
            string error = Validate(dataRow);
            if (error != null)
            {
                Message = new ErrorMessageType(error);
                return;
            }
            if (!DbManager.SaveChanges(_dataTable, _tableName.ToString(), null, null, _idColumnName))
            {
                Message = new ErrorMessageType("Changes could not be saved.");
                return;
            }
            FireChangedEvent(dataRow);
            Message = new InfoMessageType("Changes saved successfully.");
        }
    }
}
