/*
 * Lists consignors in a grid with an embedded ConsignorEditorViewModel for the selected one,
 * reloading the list whenever a ConsignorChangedEventObj arrives on the event bus. Loading a list
 * clears the selection, and every selection change reinitializes the editor. For that reason the
 * editor is created in the constructor before the first Initialize, and Cleanup removes the bus
 * subscription.
 */
using Main.DataObject;
using Common;
using Main.Helper;
using System;
using System.Data;
using System.Windows;

namespace Main.ViewModel
{
    public class ManageConsignorsViewModel : BaseViewModel
    {
        #region Constructor

        public ManageConsignorsViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Manage Consignors";
            // Must be assigned before Initialize, because loading clears SelectedConsignor and
            // that setter calls the editor's Initialize.
            ConsignorEditorViewModelObj = new ConsignorEditorViewModel(this);
            // These three flags hide the editor's close controls and instructions while it sits
            // inside this view.
            ConsignorEditorViewModelObj.HideCloseButton = true;
            ConsignorEditorViewModelObj.AreViewInstructionsVisible = false;
            ConsignorEditorViewModelObj.IsDisplayCloseButtonVisible = false;
            Initialize();
            EventBus<ConsignorChangedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<ConsignorChangedEventObj>>(OnConsignorChangedEvent);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // A fresh delegate with the same target and method removes the handler added in the
            // constructor. If Cleanup is skipped, the bus keeps holding this instance.
            EventBus<ConsignorChangedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<ConsignorChangedEventObj>>(OnConsignorChangedEvent);
        }

        #endregion Constructor

        #region Properties

        #region RelayCommand

        private RelayCommand _addConsignorCommand;
        public RelayCommand AddConsignorCommand
        {
            get
            {
                if (_addConsignorCommand == null)
                {
                    _addConsignorCommand = new RelayCommand(p => this.AddConsignor());
                }

                return _addConsignorCommand;
            }
        }

        #endregion RelayCommand

        #region Data Properties

        private ConsignorEditorViewModel _consignorEditorViewModelObj;

        public ConsignorEditorViewModel ConsignorEditorViewModelObj
        {
            get => _consignorEditorViewModelObj;
            private set => _consignorEditorViewModelObj = value;
        }

        private DataView _availableConsignors = null;
        public DataView AvailableConsignors
        {
            get
            {
                return _availableConsignors;
            }

            set
            {
                if (_availableConsignors != value)
                {
                    _availableConsignors = value;
                    // Both notifications fire before the selection is cleared, so bound views see
                    // the new list first and then the null selection.
                    this.OnPropertyChanged("AvailableConsignors");
                    this.OnPropertyChanged("ConsignorsGridVisibility");
                    SelectedConsignor = null;
                }
            }
        }

        private DataRowView _selectedConsignor = null;
        public DataRowView SelectedConsignor
        {
            get
            {
                return _selectedConsignor;
            }

            set
            {
                // Set unconditionally, so reassigning the same row still reinitializes the editor.
                _selectedConsignor = value;
                OnPropertyChanged("SelectedConsignor");
                ConsignorEditorViewModelObj.Initialize(_selectedConsignor != null ? _selectedConsignor.Row : null);
            }
        }

        public string ConsignorsGridVisibility
        {
            get
            {
                // Yields "Visible" only for a loaded, non-empty list, and "Collapsed" otherwise.
                if ((_availableConsignors != null) && (_availableConsignors.Count > 0))
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }

        #endregion Data Properties

        #endregion Properties

        #region Methods

        #region Public

        public void Initialize()
        {
            // Each call replaces the whole view from the database, which also resets the selection
            // and the editor.
            AvailableConsignors = DbManager.GetAllConsignors(null, null).AsDataView();
        }

        #endregion Public

        #region Internal

        /* None */

        #endregion Internal

        #region Private

        private void AddConsignor()
        {
            // Clearing the selection passes a null row to the editor; nothing is created or
            // written here.
            SelectedConsignor = null;
        }

        private void OnConsignorChangedEvent(object sender, EventBusEventArgs<ConsignorChangedEventObj> arg)
        {
            Initialize();
        }

        #endregion Private

        #endregion Methods
    }
}
