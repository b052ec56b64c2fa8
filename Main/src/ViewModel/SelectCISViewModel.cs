/*
 * Lets the user browse, add, edit and delete name/value pairs held in the CISNamesAndValues table,
 * and hands the outcome to the owning listings view model. AvailableCIS wraps the table in a
 * DataView and is reloaded from DbManager after every save or delete, and each reload clears
 * SelectedCIS. Setting SelectedCIS copies the first selected row into CISName and CISValue and
 * sets editorIsInAddMode. SaveCIS then reads that flag to decide whether to remove the old pair
 * before saving. Apply and Cancel only forward to the owner, cast to ShowListingsViewModel.
 */
using System;
using System.Windows;
using Main.Helper;
using eBayAPIManager.ebaySvc;
using Common;
using System.Data;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Main.DataObject;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    //=========================================================================================
    // Class SelectCISViewModel
    //=========================================================================================
    public class SelectCISViewModel : BaseViewModel
    {
        // ************************************************************************
        // Private members
        // ************************************************************************
        private RelayCommand _saveCISCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _deleteCommand;
        private String _cisName;
        private String _cisValue;
        private DataView _availableCIS;
        private MyObservableCollection<DataRowView> _selectedCIS;
        private int _nbrOfAvailableCIS;
        private int _nbrOfSelectedCIS;

        /// <summary>
        /// True while nothing is selected, so Save inserts a new pair; false after a non-empty
        /// selection is loaded, so Save replaces the first selected pair.
        /// </summary>
        private bool editorIsInAddMode = true;
        // ************************************************************************
        // Command properties
        // ************************************************************************
        #region Command properties

        public RelayCommand SaveCISCommand
        {
            get
            {
                // Created on first read and cached, so every binding receives the same command
                // instance; the other command properties follow the same pattern.
                if (_saveCISCommand == null)
                    _saveCISCommand = new RelayCommand(p => SaveCIS());
                return _saveCISCommand;
            }
        }

        public RelayCommand ApplyCommand
        {
            get
            {
                if (_applyCommand == null)
                    _applyCommand = new RelayCommand(p => Apply());
                return _applyCommand;
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(p => Cancel());
                return _cancelCommand;
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                    _deleteCommand = new RelayCommand(p => Delete());
                return _deleteCommand;
            }
        }

        #endregion
        // ************************************************************************
        // Public properties
        // ************************************************************************
        #region Public Properties
        public String CISName
        {
            get
            {
                return _cisName;
            }
            set
            {
                SetNotifyingProperty(() => this.CISName, ref _cisName, value);
            }
        }

        public String CISValue
        {
            get
            {
                return _cisValue;
            }
            set
            {
                SetNotifyingProperty(() => this.CISValue, ref _cisValue, value);
            }
        }

        public DataView AvailableCIS
        {
            get
            {
                return _availableCIS;
            }
            private set
            {
                SetNotifyingProperty(() => this.AvailableCIS, ref _availableCIS, value);
                // Setting the selection to null returns Save to add mode but leaves the editor
                // text as it was, because only a non-null selection resets it.
                this.SelectedCIS = null;
                
                // A null view counts as zero rows; otherwise the count is the number of rows
                // visible through the view.
                if (value != null)
                {
                    this.NbrOfAvailableCIS = value.Count;
                }
                else
                {
                    this.NbrOfAvailableCIS = 0;
                }
            }
        }

        public MyObservableCollection<DataRowView> SelectedCIS
        {
            get
            {
                return _selectedCIS;
            }
            set
            {
                SetNotifyingProperty(() => this.SelectedCIS, ref _selectedCIS, value);
                if (value != null)
                {
                    this.NbrOfSelectedCIS = value.Count;
                    // Only the first selected row fills the editor, even when several rows are
                    // selected, while Delete acts on all of them.
                    if (value.Count > 0)
                    {
                        CISName = value[0]["CISName"] as String;
                        CISValue = value[0]["CISValue"] as String;
                        editorIsInAddMode = false;
                    }
                    else
                    {
                        // An empty but non-null selection clears both editor fields before
                        // switching back to add mode.
                        CISName = null;
                        CISValue = null;
                        editorIsInAddMode = true;
                    }
                }
                else
                {
                    this.NbrOfSelectedCIS = 0;
                    editorIsInAddMode = true;
                }
            }
        }

        public int NbrOfAvailableCIS
        {
            get
            {
                return _nbrOfAvailableCIS;
            }
            private set
            {
                SetNotifyingProperty(() => this.NbrOfAvailableCIS, ref _nbrOfAvailableCIS, value);
            }
        }

        public int NbrOfSelectedCIS
        {
            get
            {
                return _nbrOfSelectedCIS;
            }
            private set
            {
                SetNotifyingProperty(() => this.NbrOfSelectedCIS, ref _nbrOfSelectedCIS, value);
            }
        }
        #endregion
        // ************************************************************************
        // Constructor
        // ************************************************************************
        #region Constructor

        public SelectCISViewModel(BaseViewModel owner) : base(owner)
        {
            // The first load goes through the AvailableCIS setter, so the counts and the selection
            // state start out the same way they do after a save.
            this.AvailableCIS = DbManager.GetAllCISNamesAndValues().AsDataView();
        }
        #endregion
        // ************************************************************************
        // Command methods
        // ************************************************************************
        #region Command Methods
        private void SaveCIS()
        {
            // Both fields are checked before any message is shown or any database work starts;
            // text made only of whitespace is rejected too.
            if (String.IsNullOrWhiteSpace(this.CISName))
            {
                this.Message = new ErrorMessageType("Item specific name must be entered.");
                return;

            }
            else if (String.IsNullOrWhiteSpace(this.CISValue))
            {
                this.Message = new ErrorMessageType("Item specific value must be entered.");
                return;

            }
            this.Message = new InfoMessageType("Saving Item specific. Please stand by...");


            // In edit mode the originally selected pair is deleted first, using the values stored
            // in SelectedCIS[0] rather than the edited text, so editing a pair replaces it instead
            // of adding a second copy. This delete is not reversed if the save below returns
            // false.
            if (!editorIsInAddMode)
            {
                DbManager.DeleteCIS(SelectedCIS[0]["CISName"] as String, SelectedCIS[0]["CISValue"] as String);
            }

            if (DbManager.SaveCIS(this.CISName, this.CISValue))
            {
                // Reloading resets the selection through the setter, so after a successful edit
                // the editor returns to add mode with the saved text still shown.
                this.AvailableCIS = DbManager.GetAllCISNamesAndValues().AsDataView();
                this.Message = null;
            }
            else
            {
                this.Message = new ErrorMessageType("An error occurred while saving to database. Please try again after some time.");
            }
        }

        /// <summary>
        /// Owner is cast with as, so an owner that is not a ShowListingsViewModel gives null and
        /// the call throws NullReferenceException; Cancel behaves the same way.
        /// </summary>
        private void Apply()
        {
            (Owner as ShowListingsViewModel).ApplyCIS();
        }

        private void Cancel()
        {
            (Owner as ShowListingsViewModel).CacnelApplyCIS();
        }

        private void Delete()
        {
            if (this.SelectedCIS == null)
                return;
            if (this.SelectedCIS.Count == 0)
                return;

            // Each selected row is only marked deleted in the table behind AvailableCIS.
            // SaveChanges then writes those deletions by table name, and the reload drops both the
            // deleted rows and the old selection.
            foreach (DataRowView drv in this.SelectedCIS)
            {
                drv.Delete();
            }

            DbManager.SaveChanges(this.AvailableCIS.Table, TableNamesEnum.CISNamesAndValues.ToString());
            this.AvailableCIS = DbManager.GetAllCISNamesAndValues().AsDataView();
        }
        #endregion
    } // End of Class SelectCISViewModel
}
