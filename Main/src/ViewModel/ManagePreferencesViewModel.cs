/*
 * Shows and edits four user preferences: hiding products with no quantity available to list,
 * showing view instructions, debug mode, and how error reports are sent. The constructor reads
 * each stored setting from DbManager. When none is stored, it falls back to a default, to this
 * view model's own state, or to the shared MainWindowViewModel.Instance. It maps the error-report
 * option onto one of three flags bound as choices. Save writes the settings back, folds the flags
 * into a single option value, then asks MainWindowViewModel.Instance to apply them.
 */
using System;
using Common;
using eBayAPIManager;
using Main.Helper;
using Main.DataObject;

namespace Main.ViewModel
{
    public class ManagePreferencesViewModel : BaseViewModel
    {

        #region Bindable Properties

        /// <summary>
        /// Defaults to true, which stays in effect when no setting is stored or the stored text is
        /// not a boolean.
        /// </summary>
        private bool _hideProductsWithNoQtyAvailableToList = true;
        public bool HideProductsWithNoQtyAvailableToList
        {
            get { return _hideProductsWithNoQtyAvailableToList; }
            set
            {
                if (_hideProductsWithNoQtyAvailableToList != value)
                {
                    _hideProductsWithNoQtyAvailableToList = value;
                    OnPropertyChanged("HideProductsWithNoQtyAvailableToList");
                }
            }
        }

        private bool _enableViewInstructions;
        public bool EnableViewInstructions
        {
            get { return _enableViewInstructions; }
            set
            {
                if (_enableViewInstructions != value)
                {
                    _enableViewInstructions = value;
                    OnPropertyChanged("EnableViewInstructions");
                }
            }
        }

        private bool _isDebugModeEnabled;
        public bool IsDebugModeEnabled
        {
            get { return _isDebugModeEnabled; }
            set
            {
                if (_isDebugModeEnabled != value)
                {
                    _isDebugModeEnabled = value;
                    OnPropertyChanged("IsDebugModeEnabled");
                }
            }
        }

        /// <summary>
        /// When true, Save closes the view after reporting success.
        /// </summary>
        public bool AutoCloseOnSave { get; set; }

        #region Send Error Report Options
        private bool _sendErrorReportOption_Automatically;
        /// <summary>
        /// The constructor sets exactly one of these three flags to true. Save checks them in the
        /// order Automatically, Prompt, Never, so if several were true Automatically would win.
        /// </summary>
        public bool SendErrorReportOption_Automatically
        {
            get { return _sendErrorReportOption_Automatically; }
            set
            {
                if (_sendErrorReportOption_Automatically != value)
                {
                    _sendErrorReportOption_Automatically = value;
                    OnPropertyChanged("SendErrorReportOption_Automatically");
                }
            }
        }
        private bool _sendErrorReportOption_Prompt;
        public bool SendErrorReportOption_Prompt
        {
            get { return _sendErrorReportOption_Prompt; }
            set
            {
                if (_sendErrorReportOption_Prompt != value)
                {
                    _sendErrorReportOption_Prompt = value;
                    OnPropertyChanged("SendErrorReportOption_Prompt");
                }
            }
        }

        private bool _sendErrorReportOption_Never;
        public bool SendErrorReportOption_Never
        {
            get { return _sendErrorReportOption_Never; }
            set
            {
                if (_sendErrorReportOption_Never != value)
                {
                    _sendErrorReportOption_Never = value;
                    OnPropertyChanged("SendErrorReportOption_Never");
                }
            }
        }
        #endregion

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand((p) => Save());
                }
                return _saveCommand;
            }
        }
        #endregion

        #region Constructors
        public ManagePreferencesViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialize
            this.Header = "Manage Preferences";

            //load hide products with no quantity preference
            String hideProductPref = DbManager.GetSettingValue(SettingNameEnum.HideProductsWithNoQtyAvailableToList);
            if (!string.IsNullOrWhiteSpace(hideProductPref))
            {
                // Convert.ToBoolean accepts only "True" or "False" text, case-insensitive and
                // trimmed. Any other text throws, the exception is ignored, and the default stays
                // in effect.
                try
                {
                    HideProductsWithNoQtyAvailableToList = Convert.ToBoolean(hideProductPref);
                }
                catch (Exception)
                {
                }
            }


            String viewInstructionsPref = DbManager.GetSettingValue(SettingNameEnum.AreViewInstructionsVisible.ToString());
            // Without a stored value, this view model's current AreViewInstructionsVisible is
            // used, so Boolean.Parse then sees "True" or "False".
            if (string.IsNullOrWhiteSpace(viewInstructionsPref))
            {
                viewInstructionsPref = this.AreViewInstructionsVisible.ToString();
            }
            EnableViewInstructions = Boolean.Parse(viewInstructionsPref);

            String isDebugModeEnabledPref = DbManager.GetSettingValue(SettingNameEnum.IsDebugModeEnabled.ToString());

            if (!string.IsNullOrWhiteSpace(isDebugModeEnabledPref))
            {
                IsDebugModeEnabled = Boolean.Parse(isDebugModeEnabledPref);
            }
            else
            {
                // With no stored value, the application's current debug mode is mirrored.
                IsDebugModeEnabled = MainWindowViewModel.Instance.IsDebugModeEnabled;
            }

            String sendErrorReportToCSOptionPref = DbManager.GetSettingValue(SettingNameEnum.SendErrorReportsToCSOption.ToString());
            if (!string.IsNullOrWhiteSpace(sendErrorReportToCSOptionPref))
            {
                // The stored option is written straight into the shared
                // MainWindowViewModel.Instance when this view opens, before anything is saved.
                // Enum.Parse throws on text that is not a SendErrorReportsToCSEnum name.
                MainWindowViewModel.Instance.SendErrorReportsTOCSOption = (SendErrorReportsToCSEnum)Enum.Parse(typeof(SendErrorReportsToCSEnum), sendErrorReportToCSOptionPref);
            }


            if (MainWindowViewModel.Instance.SendErrorReportsTOCSOption == SendErrorReportsToCSEnum.Automatically)
            {
                SendErrorReportOption_Automatically = true;
            }
            else if (MainWindowViewModel.Instance.SendErrorReportsTOCSOption == SendErrorReportsToCSEnum.Prompt)
            {
                SendErrorReportOption_Prompt = true;
            }
            else if (MainWindowViewModel.Instance.SendErrorReportsTOCSOption == SendErrorReportsToCSEnum.Never)
            {
                SendErrorReportOption_Never = true;
            }
            else
            {
                // Any other enum value falls back to Automatically, matching the fallback in Save.
                SendErrorReportOption_Automatically = true;
            }
        }

        #endregion

        #region Action Methods
        /// <summary>
        /// Saves every preference in turn, then applies them all (MainWindowViewModel.ApplyPreferences)
        /// so that they take effect without a restart.
        /// </summary>
        private void Save()
        {
            Message = null;

            //save the HideProductsWithNoQtyAvailableToList pref
            SettingsDOType pref = new SettingsDOType();
            pref.SettingName = SettingNameEnum.HideProductsWithNoQtyAvailableToList;
            pref.SettingValue = HideProductsWithNoQtyAvailableToList.ToString();
            DbManager.SaveSettings(pref);


            //save the Show View Instructions model variable
            pref = new SettingsDOType();
            pref.SettingName = SettingNameEnum.AreViewInstructionsVisible;
            pref.SettingValue = EnableViewInstructions.ToString();
            DbManager.SaveSettings(pref);
            // This view model's instruction flag is updated at once, in addition to being stored.
            this.AreViewInstructionsVisible = EnableViewInstructions;

            //save the IsDebugModeEnabled pref
            pref = new SettingsDOType();
            pref.SettingName = SettingNameEnum.IsDebugModeEnabled;
            pref.SettingValue = IsDebugModeEnabled.ToString();
            DbManager.SaveSettings(pref);


            //save the Send Error Report option
            pref = new SettingsDOType();
            pref.SettingName = SettingNameEnum.SendErrorReportsToCSOption;
            // For example, Prompt checked with the others clear saves "Prompt", and no flag
            // checked saves "Automatically".
            if (SendErrorReportOption_Automatically == true)
            {
                pref.SettingValue = SendErrorReportsToCSEnum.Automatically.ToString();
            }
            else if (SendErrorReportOption_Prompt == true)
            {
                pref.SettingValue = SendErrorReportsToCSEnum.Prompt.ToString();
            }
            else if (SendErrorReportOption_Never == true)
            {
                pref.SettingValue = SendErrorReportsToCSEnum.Never.ToString();
            }
            else
            {
                pref.SettingValue = SendErrorReportsToCSEnum.Automatically.ToString();
            }
            DbManager.SaveSettings(pref);
            MainWindowViewModel.Instance.ApplyPreferences();

            Message = new InfoMessageType("Settings successfully saved.");
            // The success message is set before the view is closed.
            if (this.AutoCloseOnSave)
            {
                CloseCommand.Execute(null);
            }
        }
        #endregion
    }
}
