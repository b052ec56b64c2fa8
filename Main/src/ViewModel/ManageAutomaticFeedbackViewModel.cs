/*
 * Edits three stored settings for automatic feedback: whether it is on, whether it waits for
 * positive feedback first, and a list of comment texts. The constructor reads all three from
 * DbManager once, and Save writes them back as three separate SaveSettings calls with string
 * values. The comments are stored as one string joined by the ";|;" separator. They are shown as
 * an editable list padded to at least ten slots, and blank slots are dropped again on save.
 */
using Common;
using Main.DataObject;
using Main.Helper;
using System;
using System.Windows;

namespace Main.ViewModel
{
    public class ManageAutomaticFeedbackViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(p => this.Save(), p => this.CanSave());

                return _saveCommand;
            }
            set
            {
                
            }
        }
        #endregion

        #region Properties
        bool _leaveAutomaticFeedback;
        public bool LeaveAutomaticFeedback
        {
            get { return _leaveAutomaticFeedback; }
            set
            {
                if (_leaveAutomaticFeedback != value)
                {
                    _leaveAutomaticFeedback = value;
                    OnPropertyChanged("LeaveAutomaticFeedback");
                }
            }
        }


        bool _afterReceivingPositiveFeedback;
        public bool AfterReceivingPositiveFeedback
        {
            get { return _afterReceivingPositiveFeedback; }
            set
            {
                if (_afterReceivingPositiveFeedback != value)
                {
                    _afterReceivingPositiveFeedback = value;
                    OnPropertyChanged("AfterReceivingPositiveFeedback");
                }
            }
        }

        MyObservableCollection<string> _availableComments;
        public MyObservableCollection<string> AvailableComments
        {
            get { return _availableComments; }
            set
            {
                if (_availableComments != value)
                {
                    _availableComments = value;
                    OnPropertyChanged("AvailableComments");
                }
            }
        }
        #endregion

        public ManageAutomaticFeedbackViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Manage Automatic Feedback";

            // bool.Parse throws when the setting is missing or is not boolean text; the empty
            // catch then leaves the flag at its default of false.
            try
            {
                LeaveAutomaticFeedback = bool.Parse(DbManager.GetSettingValue(SettingNameEnum.AutomaticFeedback));
            }
            catch (Exception)
            { }
            try
            {
                AfterReceivingPositiveFeedback = bool.Parse(DbManager.GetSettingValue(SettingNameEnum.AutomaticFeedback_AfterReceivingPositiveFeedback));
            }
            catch (Exception)
            { }

            //Display the Feedback Comments
            var commentsStr = DbManager.GetSettingValue(SettingNameEnum.AutomaticFeedbackComments);
            if (String.IsNullOrWhiteSpace(commentsStr) == false)
            {
                string[] separators = { ";|;" };
                // RemoveEmptyEntries drops empty pieces, so "Thanks;|;;|;Great buyer" yields two
                // comments.
                string[] comments = commentsStr.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                AvailableComments = new MyObservableCollection<string>(comments);
            }
            else
            {
                AvailableComments = new MyObservableCollection<string>();
            }
            // Pads the list with empty strings up to ten entries: two stored comments get eight
            // blank slots, while a list already longer than ten is kept as is.
            while (this.AvailableComments.Count < 10)
            {
                this.AvailableComments.Add(string.Empty);
            }
        }

        #region Methods
        private void Save()
        {
            this.Message = new InfoMessageType("Saving. Please stand by...");

            //Save the Setting for Automatic Feedback
            SettingsDOType settingObj = new SettingsDOType();
            settingObj.SettingName = SettingNameEnum.AutomaticFeedback;
            // bool.ToString gives "True" or "False", which bool.Parse in the constructor reads
            // back.
            settingObj.SettingValue = LeaveAutomaticFeedback.ToString();
            DbManager.SaveSettings(settingObj);

            //Save the Setting for Leave only after receiving positive feedback
            settingObj = new SettingsDOType();
            settingObj.SettingName = SettingNameEnum.AutomaticFeedback_AfterReceivingPositiveFeedback;
            settingObj.SettingValue = AfterReceivingPositiveFeedback.ToString();
            DbManager.SaveSettings(settingObj);

            // Joins the non-blank entries, adding the separator only after something has been
            // added: ["A", "", "B"] becomes "A;|;B", and an all-blank list saves an empty string.
            string commentsStr = string.Empty;
            foreach (var c in this.AvailableComments)
            {
                if (string.IsNullOrWhiteSpace(c))
                    continue;
                if (String.IsNullOrWhiteSpace(commentsStr) == false)
                    commentsStr += ";|;";
                commentsStr += c;
            }

            //Save the Setting for Automatic Feedback Comments
            settingObj = new SettingsDOType();
            settingObj.SettingName = SettingNameEnum.AutomaticFeedbackComments;
            settingObj.SettingValue = commentsStr;
            DbManager.SaveSettings(settingObj);

            this.Message = new InfoMessageType("Auomatic feedback automation rule successfully saved.");
        }

        /// <summary>
        /// Always true, so the Save command is never disabled.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }
        #endregion
    }
}
