/*
 * Lets the user choose a listing automation rule from all stored rules and reports the choice
 * through an EventBus message, with a null row when the user cancels. The rule list is loaded in
 * the constructor. It is reloaded when a rule is selected by ID, or when a rule editor opened by
 * this view model saves a rule, and the matching row is then selected. The constructor subscribes
 * to the saved-rule event and Cleanup removes that subscription, so the two calls form a pair.
 */
using System.Data;

using Main.Helper;
using Common;

namespace Main.ViewModel
{
    public class SelectListingAutomationRuleViewModel : BaseViewModel
    {
        #region Commands

        private RelayCommand _selectRuleCommand;
        public RelayCommand SelectRuleCommand
        {
            get
            {
                if (_selectRuleCommand == null)
                    _selectRuleCommand = new RelayCommand(p => SelectRule());
                return _selectRuleCommand;
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(p => Cancel());
                return _cancelCommand;
            }
        }

        private RelayCommand _createNewRuleCommand;
        public RelayCommand CreateNewRuleCommand
        {
            get
            {
                if (_createNewRuleCommand == null)
                    _createNewRuleCommand = new RelayCommand(p => CreateNewRule());
                return _createNewRuleCommand;
            }
        }

        #endregion

        #region Data Members

        private DataView _availableRules;
        private DataRowView _selectedRule;

        #endregion

        #region Properties

        public DataView AvailableRules
        {
            get { return _availableRules; }
            set
            {
                if (_availableRules != value)
                {
                    _availableRules = value;
                    OnPropertyChanged("AvailableRules");
                }
            }
        }

        public DataRowView SelectedRule
        {
            get { return _selectedRule; }
            set
            {
                if (_selectedRule != value)
                {
                    _selectedRule = value;
                    OnPropertyChanged("SelectedRule");
                }
            }
        }

        #endregion

        #region CTORs

        public SelectListingAutomationRuleViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Select Listing Automation Rules";

            Initialize(null);

            EventBus<ListingAutomationRuleSavedEventObj>.Instance.MessageHandler += OnListingAutomationRuleSavedEvent;
        }

        #endregion

        #region Helper Methods

        public override void Cleanup()
        {
            base.Cleanup();

            EventBus<ListingAutomationRuleSavedEventObj>.Instance.MessageHandler -= OnListingAutomationRuleSavedEvent;
        }

        private void OnListingAutomationRuleSavedEvent(object sender, EventBusEventArgs<ListingAutomationRuleSavedEventObj> e)
        {
            // Only saves from an editor whose Owner is this view model are handled, as
            // CreateNewRule sets up; saves from any other editor are ignored.
            if (((sender as BaseViewModel).Owner != this))
                return;

            // The list is reloaded so that the saved rule appears in it, and that rule is then
            // selected.
            Initialize(e.Message.ListingAutomationRule);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks the rule up by ID and, if it is found, reloads the list and selects it. An unknown
        /// ID changes nothing.
        /// </summary>
        internal void SelectRuleID(long ruleID)
        {
            var rules = BaseViewModel.DbManager.GetListingAutomationRuleByID(ruleID, null, null);
            if (rules != null
                && rules.Rows.Count > 0)
            {
                var row = rules.Rows[0];
                Initialize(row);
            }
        }

        /// <summary>
        /// Each call replaces AvailableRules with a new view. The rule to select is then matched by
        /// RuleID against that new view, because rows from an older view or a separate query are
        /// different objects. If no row matches, SelectedRule keeps its previous value.
        /// </summary>
        private void Initialize(DataRow ruleToSelect)
        {
            // Load available rules first
            AvailableRules = BaseViewModel.DbManager.GetAllListingAutomationRules(true, null, null).AsDataView();

            // Select rule if ruleToSelect is not null
            if (ruleToSelect != null)
            {
                foreach (DataRowView r in AvailableRules)
                {
                    if ((r["RuleID"] as long?).Value == ((ruleToSelect["RuleID"]) as long?).Value)
                    {
                        SelectedRule = r;
                        break;
                    }
                }
            }
        }

        private void SelectRule()
        {
            FireListingAutomationRuleSelectedEvent();
        }

        /// <summary>
        /// Clearing the selection first makes the event carry a null row, which lets a cancel be
        /// told apart from a selection.
        /// </summary>
        private void Cancel()
        {
            SelectedRule = null;
            FireListingAutomationRuleSelectedEvent();
        }

        private void CreateNewRule()
        {
            AutomaticListingRulesEditorViewModel newAutomaticListingRulesEditorViewModel = new AutomaticListingRulesEditorViewModel(this);
            BaseViewModel.AddViewModel(newAutomaticListingRulesEditorViewModel);
        }

        private void FireListingAutomationRuleSelectedEvent()
        {
            // The event carries the underlying DataRow, or null when nothing is selected, and this
            // view model is the sender.
            ListingAutomationRuleSelectedEventObj e = new ListingAutomationRuleSelectedEventObj(
                (SelectedRule != null ? SelectedRule.Row : null));
            EventBus<ListingAutomationRuleSelectedEventObj>.Instance.SendMessage(this, e);
        }

        #endregion
    }
}
