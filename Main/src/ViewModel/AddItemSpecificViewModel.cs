/*
 * Dialog model that asks for one item specific name and value. Both commands are created on first
 * access and close the dialog through CloseCommand. IsCancelled starts true and becomes false only
 * when AddItemSpecific accepts a non-blank Name and Value. After closing, it tells whether those
 * fields were confirmed.
 */
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    public class AddItemSpecificViewModel:BaseViewModel
    {
        #region Private Fields

        private RelayCommand _addItemSpecificCommand;
        private RelayCommand _cancelCommand;
        private string _name;
        private string _value;

        #endregion

        #region Presentation Properties

        public RelayCommand AddItemSpecificCommand {
            get {
                return _addItemSpecificCommand ??
                       (_addItemSpecificCommand = new RelayCommand(
                           p => AddItemSpecific()
                           ));
            }
        }

        public RelayCommand CancelCommand {
            get {
                return _cancelCommand ??
                       (_cancelCommand = new RelayCommand(
                           p => Cancel()
                           ));
            }
        }

        public string Name {
            get {
                return _name;
            }
            set {
                SetNotifyingProperty(() => Name, ref _name, value);
            }
        }

        public string Value {
            get {
                return _value;
            }
            set {
                SetNotifyingProperty(() => Value, ref _value, value);
            }
        }

        public bool IsCancelled {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public AddItemSpecificViewModel(BaseViewModel owner):base(owner) {
            Header = "Add your own Item Specific";
            // Defaults to true, so any close other than a successful add counts as cancelled.
            IsCancelled = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A blank or whitespace-only entry sets an error Message and returns without closing,
        /// leaving IsCancelled true. Name is checked before value, so only the first problem is
        /// reported.
        /// </summary>
        private void AddItemSpecific() {
            #region Validate Name

            if (string.IsNullOrWhiteSpace(Name)) {
                Message = new ErrorMessageType("Item specific name must be entered.");
                return;
            }

            #endregion

            #region Validate Value

            if (string.IsNullOrWhiteSpace(Value)) {
                Message = new ErrorMessageType("Item specific value must be entered.");
                return;
            }

            #endregion

            // Set before CloseCommand runs, so the flag is already false when the dialog closes.
            IsCancelled = false;
            CloseCommand.Execute(null);
        }

        private void Cancel() {
            IsCancelled = true;
            CloseCommand.Execute(null);
        }

        #endregion
    }
}
