/*
 * Lists suppliers from DbManager and hosts an embedded SupplierEditorViewModel that shows the
 * selected supplier's row, or an empty editor when nothing is selected. Replacing the list clears
 * the selection, which in turn reinitializes the editor with null. The list is loaded on
 * construction and reloaded whenever a SupplierChangedEventObj arrives on the event bus, until
 * Cleanup detaches the handler.
 */
using Common;
using Main.DataObject;
using Main.Helper;
using System.Data;

namespace Main.ViewModel
{
    public class ManageSuppliersViewModel : BaseViewModel
    {
        #region Commands
        private RelayCommand _addSupplierCommand;
        public RelayCommand AddSupplierCommand
        {
            get
            {
                if (_addSupplierCommand == null)
                    _addSupplierCommand = new RelayCommand(p => this.AddSupplier());

                return _addSupplierCommand;
            }
        }
        #endregion

        #region Properties
        SupplierEditorViewModel _supplierEditorViewModelObj;
        public SupplierEditorViewModel SupplierEditorViewModelObj
        {
            get => _supplierEditorViewModelObj;
            private set => _supplierEditorViewModelObj = value;
        }

        DataView _availableSuppliers;
        public DataView AvailableSuppliers
        {
            get { return _availableSuppliers; }
            set
            {
                if (_availableSuppliers != value)
                {
                    _availableSuppliers = value;
                    OnPropertyChanged("AvailableSuppliers");
                    OnPropertyChanged("SuppliersGridVisibility");
                    // Clearing the selection reinitializes the editor, so after a reload it never
                    // shows a row from the old view.
                    SelectedSupplier = null;
                }
            }
        }

        DataRowView _selectedSupplier;
        public DataRowView SelectedSupplier
        {
            get { return _selectedSupplier; }
            set
            {
                // Unlike the other setters there is no equality check, so assigning null again
                // still reinitializes the editor; AddSupplier depends on this to reset the editor.
                _selectedSupplier = value;
                OnPropertyChanged("SelectedSupplier");

                SupplierEditorViewModelObj.Initialize(_selectedSupplier != null ? _selectedSupplier.Row : null);
            }
        }

        /// <summary>
        /// Returns the name of a WPF Visibility value as text: "Visible" with at least one
        /// supplier, and "Collapsed" for an empty or missing list. The AvailableSuppliers setter
        /// raises its change notification.
        /// </summary>
        public string SuppliersGridVisibility
        {
            get
            {
                if (_availableSuppliers != null && _availableSuppliers.Count > 0)
                    return System.Windows.Visibility.Visible.ToString();

                return System.Windows.Visibility.Collapsed.ToString();
            }
        }
        #endregion

        public ManageSuppliersViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Manage Suppliers";

            // The editor must exist before Initialize runs, because setting AvailableSuppliers
            // clears SelectedSupplier, and that setter calls the editor.
            SupplierEditorViewModelObj = new SupplierEditorViewModel(this);
            SupplierEditorViewModelObj.HideCloseButton = true;
            SupplierEditorViewModelObj.AreViewInstructionsVisible = false;
            SupplierEditorViewModelObj.IsDisplayCloseButtonVisible = false;

            this.Initialize();

            Common.EventBus<Common.SupplierChangedEventObj>.Instance.MessageHandler += OnSupplierChangedEvent;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            Common.EventBus<SupplierChangedEventObj>.Instance.MessageHandler -= OnSupplierChangedEvent;
        }

        #region Methods
        public void Initialize()
        {
            AvailableSuppliers = DbManager.GetAllSuppliers().AsDataView();
        }

        private void AddSupplier()
        {
            SelectedSupplier = null;
        }
        #endregion

        #region EventHandlers
        void OnSupplierChangedEvent(object sender, Common.EventBusEventArgs<Common.SupplierChangedEventObj> arg)
        {
            this.Initialize();
        }
        #endregion
    }
}
