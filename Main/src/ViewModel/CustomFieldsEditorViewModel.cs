/*
 * Shows every custom field from GetAllCustomFields as a DataView, lets the user add one from a
 * name and one of five view-type names, and deletes the selected rows. After a save or delete the
 * view is reloaded, and assigning the new view clears the selection and recounts both totals.
 * Deletion marks rows deleted in the view's table, hands the table to SaveChanges under the
 * CustomFields name, and then reloads.
 */
using Common;
using Main.Helper;
using System;
using System.Data;

namespace Main.ViewModel
{
    public class CustomFieldsEditorViewModel : BaseViewModel
    {
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(p1 => Save());
                return _saveCommand;
            }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                    _deleteCommand = new RelayCommand(p1 => Delete());
                return _deleteCommand;
            }
        }

        private MyObservableCollection<string> _availableTypes;
        public MyObservableCollection<string> AvailableTypes
        {
            get
            {
                return this._availableTypes;
            }
            set
            {
                this.SetNotifyingProperty(() => this.AvailableTypes, ref this._availableTypes, value);
            }
        }

        private string _selectedType;
        public string SelectedType
        {
            get
            {
                return this._selectedType;
            }
            set
            {
                this.SetNotifyingProperty(() => this.SelectedType, ref this._selectedType, value);
            }
        }

        private string _cfName;
        public string CFName
        {
            get
            {
                return this._cfName;
            }
            set
            {
                this.SetNotifyingProperty(() => this.CFName, ref this._cfName, value);
            }
        }

        private DataView _availableCustomFields;
        public DataView AvailableCustomFields
        {
            get
            {
                return this._availableCustomFields;
            }
            // The selection is cleared because its rows belong to the previous view. The available
            // count comes from the view's Count, and a null view counts as 0.
            private set
            {
                this.SetNotifyingProperty(() => this.AvailableCustomFields, ref this._availableCustomFields, value);
                this.SelectedCustomFields = null;
                if (value != null)
                {
                    this.NbrOfAvailableCustomFields = value.Count;
                }
                else
                {
                    this.NbrOfAvailableCustomFields = 0;
                }
            }
        }


        private MyObservableCollection<DataRowView> _selectedCustomFields;
        public MyObservableCollection<DataRowView> SelectedCustomFields
        {
            get
            {
                return this._selectedCustomFields;
            }
            // The count is taken when a collection is assigned here; adding to or removing from
            // the same collection later does not recompute it.
            set
            {
                this.SetNotifyingProperty(() => this.SelectedCustomFields, ref this._selectedCustomFields, value);
                if (value != null)
                {
                    this.NbrOfSelectedCustomFields = value.Count;
                }
                else
                {
                    this.NbrOfSelectedCustomFields = 0;
                }
            }
        }

        private int _nbrOfAvailableCIS;
        public int NbrOfAvailableCustomFields
        {
            get
            {
                return this._nbrOfAvailableCIS;
            }
            private set
            {
                this.SetNotifyingProperty(() => this.NbrOfAvailableCustomFields, ref this._nbrOfAvailableCIS, value);
            }
        }

        private int _nbrOfSelectedCIS;
        public int NbrOfSelectedCustomFields
        {
            get
            {
                return this._nbrOfSelectedCIS;
            }
            private set
            {
                this.SetNotifyingProperty(() => this.NbrOfSelectedCustomFields, ref this._nbrOfSelectedCIS, value);
            }
        }

        public CustomFieldsEditorViewModel(BaseViewModel owner) : base(owner)
        {
            this.Header = "Custom Fields Editor";

            this.AvailableTypes = new MyObservableCollection<string>();
            this.AvailableTypes.Add(ViewType.Products.ToString());
            this.AvailableTypes.Add(ViewType.Listings.ToString());
            this.AvailableTypes.Add(ViewType.Sales.ToString());
            this.AvailableTypes.Add(ViewType.Consignors.ToString());
            this.AvailableTypes.Add(ViewType.Suppliers.ToString());

            // Products, the first type added, is selected by default.
            this.SelectedType = this.AvailableTypes[0];

            this.AvailableCustomFields = (DbManager.GetAllCustomFields()).AsDataView();
        }

        private void Save()
        {
            // The name is checked before the type, so an empty name is the only error reported
            // when both are missing.
            if (String.IsNullOrWhiteSpace(this.CFName))
            {
                this.Message = new ErrorMessageType("Custom Field name must be entered.");
                return;
            }

            if (String.IsNullOrWhiteSpace(this.SelectedType))
            {
                this.Message = new ErrorMessageType("Custom Field type must be selected");
                return;
            }

            this.Message = new InfoMessageType("Saving Custom Field. Please stand by...");

            // Success reloads the list and clears the status message, but CFName keeps the saved
            // name. Failure leaves the list as it was.
            if (DbManager.SaveCustomField(this.CFName, this.SelectedType))
            {
                this.AvailableCustomFields = (DbManager.GetAllCustomFields()).AsDataView();
                this.Message = null;
            }
            else
            {
                this.Message = new ErrorMessageType("An error occurred while saving to database. Please try again after some time.");
            }
        }

        private void Delete()
        {
            // A null or empty selection does nothing and shows no message.
            if (this.SelectedCustomFields == null || this.SelectedCustomFields.Count == 0)
                return;

            foreach (DataRowView drv in this.SelectedCustomFields)
            {
                // Delete marks each row deleted in the view's underlying table; nothing is written
                // until SaveChanges receives that table.
                drv.Delete();
            }

            DbManager.SaveChanges(this.AvailableCustomFields.Table, DatabaseManager.TableNamesEnum.CustomFields.ToString());
            // Reloading also clears the selection through the AvailableCustomFields setter.
            this.AvailableCustomFields = (DbManager.GetAllCustomFields()).AsDataView();
        }
    }
}
