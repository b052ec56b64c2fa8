/*
 * Lists consignor policies in a grid and hosts an embedded editor for the selected one. The
 * constructor builds and configures the editor, loads the policies, and subscribes to
 * ConsignorPolicyChangedEventObj on the event bus so that any change reloads the list. Cleanup
 * must be called to drop that subscription. Reloading resets the selection, and every selection
 * change reinitializes the editor with the selected row or with null.
 */
using System;
using System.Data;

using Common;

using Main.Helper;
using System.Windows;

namespace Main.ViewModel
{
    public class ManageConsignorPoliciesViewModel : BaseViewModel
    {
        #region Constructor

        public ManageConsignorPoliciesViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Manage Consignor Policies";
            // The editor must exist before Initialize runs. Loading sets
            // AvailableConsignorPolicies, whose setter clears SelectedConsignorPolicy, whose
            // setter in turn calls ConsignorPolicyEditorViewModelObj.Initialize.
            ConsignorPolicyEditorViewModelObj = new ConsignorPolicyEditorViewModel(this);
            // These three flags hide the editor's close controls and instructions while it is
            // embedded in this view.
            ConsignorPolicyEditorViewModelObj.HideCloseButton = true;
            ConsignorPolicyEditorViewModelObj.AreViewInstructionsVisible = false;
            ConsignorPolicyEditorViewModelObj.IsDisplayCloseButtonVisible = false;
            Initialize();
            EventBus<ConsignorPolicyChangedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<ConsignorPolicyChangedEventObj>>(OnConsignorPolicyChangedEvent);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Unsubscribing with a new delegate works because delegates compare equal when their
            // target and method match. Without this call the bus keeps a reference to this
            // instance and the handler keeps firing.
            EventBus<ConsignorPolicyChangedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<ConsignorPolicyChangedEventObj>>(OnConsignorPolicyChangedEvent);
        }

        #endregion Constructor

        #region Properties

        #region RelayCommand

        private RelayCommand _addConsignorPolicyCommand;
        public RelayCommand AddConsignorPolicyCommand
        {
            get
            {
                if (_addConsignorPolicyCommand == null)
                {
                    _addConsignorPolicyCommand = new RelayCommand(p => this.AddConsignorPolicy());
                }

                return _addConsignorPolicyCommand;
            }
        }

        #endregion RelayCommand

        #region Data Properties

        private ConsignorPolicyEditorViewModel _consignorPolicyEditorViewModelObj;

        public ConsignorPolicyEditorViewModel ConsignorPolicyEditorViewModelObj
        {
            get => _consignorPolicyEditorViewModelObj;
            private set => _consignorPolicyEditorViewModelObj = value;
        }

        private DataView _availableConsignorPolicies;
        public DataView AvailableConsignorPolicies
        {
            get
            {
                return _availableConsignorPolicies;
            }

            set
            {
                if (_availableConsignorPolicies != value)
                {
                    _availableConsignorPolicies = value;
                    // A new list drops the old selection, which also resets the editor to no row.
                    SelectedConsignorPolicy = null;
                    OnPropertyChanged("AvailableConsignorPolicies");
                    OnPropertyChanged("ConsignorPoliciesGridVisibility");
                }
            }
        }

        private DataRowView _selectedConsignorPolicy;
        public DataRowView SelectedConsignorPolicy
        {
            get
            {
                return _selectedConsignorPolicy;
            }

            set
            {
                // There is no equality check here, so assigning the same row again still
                // reinitializes the editor.
                _selectedConsignorPolicy = value;
                OnPropertyChanged("SelectedConsignorPolicy");
                ConsignorPolicyEditorViewModelObj.Initialize(_selectedConsignorPolicy != null ? _selectedConsignorPolicy.Row : null);
            }
        }

        public string ConsignorPoliciesGridVisibility
        {
            get
            {
                // Returns the Visibility name as text: "Visible" when at least one policy is
                // loaded, "Collapsed" for a null or empty list.
                if ((_availableConsignorPolicies != null) && (_availableConsignorPolicies.Count > 0))
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }

        #endregion Data Properties

        #endregion Properties

        #region Delegates

        /* None */

        #endregion Delegates

        #region Methods

        #region Public

        public void Initialize()
        {
            AvailableConsignorPolicies = DbManager.GetAllConsignorPolicies(null, null).AsDataView();
        }

        #endregion Public

        #region Internal

        /* None */

        #endregion Internal

        #region Private

        private void AddConsignorPolicy()
        {
            // Adding only clears the selection, which passes a null row to the editor; no row is
            // created or saved here.
            SelectedConsignorPolicy = null;
        }

        private void OnConsignorPolicyChangedEvent(object sender, EventBusEventArgs<ConsignorPolicyChangedEventObj> arg)
        {
            // Any policy change reloads every policy from the database and discards the current
            // selection.
            Initialize();
        }

        #endregion Private

        #endregion Methods
    }
}
