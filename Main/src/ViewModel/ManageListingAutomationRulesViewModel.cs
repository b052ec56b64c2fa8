/*
 * Shows the listing automation rules loaded from the database and keeps two child view models, a
 * listing panel and a rule editor, in step with the selected rule. Every change of
 * SelectedAutomationRule re-initializes both children, passing rule ID 0 or a null row when
 * nothing is selected, so the children must exist before any selection is made. Enabling,
 * disabling and reloading all go through Initialize, which replaces the whole rule view and picks
 * a selection again. A save announced on the event bus by a view model this object owns triggers a
 * reload that keeps the current rule selected if it still exists.
 */
using Common;
using Main.Helper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;

namespace Main.ViewModel
{
    public class ManageListingAutomationRulesViewModel : BaseViewModel
    {
        #region --Fields
        private RelayCommand _createNewRuleCommand;
        private RelayCommand _disableSelectedRuleCommand;
        private RelayCommand _enableSelectedRuleCommand;
        private DataView _availableAutomationRules;
        private DataRowView _selectedAutomationRule;
        private ListingsWithSpecifiedRuleViewModel _listingsWithSpecifiedRuleViewModelObj;
        private AutomaticListingRulesEditorViewModel _automaticListingRulesEditorViewModelObj;

        #endregion --Fields

        #region --Properties
        public RelayCommand CreateNewRuleCommand
        {
            get { return _createNewRuleCommand ?? (_createNewRuleCommand = new RelayCommand(param => this.CreateNewRule())); }
        }
        public RelayCommand DisableSelectedRuleCommand
        {
            get { return _disableSelectedRuleCommand ?? (_disableSelectedRuleCommand = new RelayCommand(param => this.DisableSelectedRule())); }
        }
        public RelayCommand EnableSelectedRuleCommand
        {
            get { return _enableSelectedRuleCommand ?? (_enableSelectedRuleCommand = new RelayCommand(param => this.EnableSelectedRule())); }
        }
        public DataView AvailableAutomationRules
        {
            get
            {
                return _availableAutomationRules;
            }
            set
            {
                if (_availableAutomationRules != value)
                {
                    _availableAutomationRules = value;
                    OnPropertyChanged("AvailableAutomationRules");
                }
            }
        }
        public DataRowView SelectedAutomationRule
        {
            get
            {
                return _selectedAutomationRule;
            }
            set
            {
                // Rows from a reloaded view are new objects, so reselecting the same rule after
                // Initialize still passes this check and refreshes both children.
                if (_selectedAutomationRule != value)
                {
                    _selectedAutomationRule = value;
                    OnPropertyChanged("SelectedAutomationRule");
                    OnPropertyChanged("ListingsWithSpecifiedRuleVisibility");
                    // Example: a selected row with RuleID 7 passes 7 to the listing panel, while
                    // clearing the selection passes 0.
                    ListingsWithSpecifiedRuleViewModelObj.Initialize((_selectedAutomationRule == null) ? 0 : Convert.ToInt64(_selectedAutomationRule["RuleID"]));
                    AutomaticListingRulesEditorViewModelObj.Initialize((_selectedAutomationRule == null) ? null : _selectedAutomationRule.Row);
                }
            }
        }
        /// <summary>
        /// Visibility of ListingsWithSpecifiedRule panel.
        /// </summary>
        public string ListingsWithSpecifiedRuleVisibility
        {
            get
            {
                // Derived from the selection, which is why the SelectedAutomationRule setter
                // raises a change for this property as well.
                if (SelectedAutomationRule == null)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }
        public ListingsWithSpecifiedRuleViewModel ListingsWithSpecifiedRuleViewModelObj
        {
            get
            {
                return _listingsWithSpecifiedRuleViewModelObj;
            }
            set
            {
                if (_listingsWithSpecifiedRuleViewModelObj != value)
                {
                    _listingsWithSpecifiedRuleViewModelObj = value;
                    OnPropertyChanged("ListingsWithSpecifiedRuleViewModelObj");
                }
            }
        }
        public AutomaticListingRulesEditorViewModel AutomaticListingRulesEditorViewModelObj
        {
            get
            {
                return _automaticListingRulesEditorViewModelObj;
            }
            set
            {
                if (_automaticListingRulesEditorViewModelObj != value)
                {
                    _automaticListingRulesEditorViewModelObj = value;
                    OnPropertyChanged("AutomaticListingRulesEditorViewModelObj");
                }
            }
        }
        #endregion --Properties

        #region --Initialization
        /// <summary>
        /// Both child view models are built before Initialize runs, because selecting a rule calls
        /// Initialize on each of them. They are created with this as owner, and that is how the
        /// save handler recognizes events from its own editor.
        /// </summary>
        public ManageListingAutomationRulesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Automation Rules";
            ListingsWithSpecifiedRuleViewModelObj = new ListingsWithSpecifiedRuleViewModel(this);
            ListingsWithSpecifiedRuleViewModelObj.IsDisplayCloseButtonVisible = false;
            ListingsWithSpecifiedRuleViewModelObj.AreViewInstructionsVisible = false;
            AutomaticListingRulesEditorViewModelObj = new AutomaticListingRulesEditorViewModel(this);
            AutomaticListingRulesEditorViewModelObj.IsDisplayCloseButtonVisible = false;
            AutomaticListingRulesEditorViewModelObj.AreViewInstructionsVisible = false;
            EventBus<ListingAutomationRuleSavedEventObj>.Instance.MessageHandler += OnListingAutomationRuleSavedEvent;
            Initialize(null);
        }
        public override void Cleanup()
        {
            base.Cleanup();
            // Removes the handler added in the constructor, so the shared event bus no longer
            // calls into this instance.
            EventBus<ListingAutomationRuleSavedEventObj>.Instance.MessageHandler -= OnListingAutomationRuleSavedEvent;
        }
        #endregion --Initialization

        #region --Event Handlers
        /// <summary>
        /// Notification that a rule is added/saved has been raised.
        /// </summary>
        private void OnListingAutomationRuleSavedEvent(object sender, EventBusEventArgs<ListingAutomationRuleSavedEventObj> e)
        {
            // Only saves raised by a view model whose owner is this instance, such as the embedded
            // editor, cause a reload.
            if ((sender as BaseViewModel).Owner != this)
            {// event is not raised from ManageListingAutomationRulesViewModel, just ignore
                return;
            }
            // Passes the current selection so the reload can find the same rule by RuleID. After
            // CreateNewRule the selection is null, so the first rule is selected instead.
            Initialize(_selectedAutomationRule);
        }
        #endregion --Event Handlers

        #region --Methods
        /// <summary>
        /// Reloads every rule into a new view, then selects the row whose RuleID matches
        /// ruleToSelect, or otherwise the first row. If nothing matches and the list is empty, the
        /// existing selection is left as it was.
        /// </summary>
        private void Initialize(System.Data.DataRowView ruleToSelect)
        {
            AvailableAutomationRules = DbManager.GetAllListingAutomationRules(false).AsDataView();
            bool ruleToSelectExists = false;
            if (ruleToSelect != null)
            {
                foreach (DataRowView drv in AvailableAutomationRules)
                {
                    // Compared by RuleID because the rows in the freshly loaded view are different
                    // objects from ruleToSelect.
                    if ((drv["RuleID"] as long?).Value == (ruleToSelect["RuleID"] as long?).Value)
                    {
                        ruleToSelectExists = true;
                        SelectedAutomationRule = drv;
                        break;
                    }
                }
            }
            if (!ruleToSelectExists)
            {
                if (AvailableAutomationRules != null && AvailableAutomationRules.Count > 0)
                {
                    SelectedAutomationRule = AvailableAutomationRules[0];
                }
            }
        }

        /// <summary>
        /// Clearing the selection initializes the editor with null only when something was
        /// selected, since the setter skips unchanged values. The explicit call covers a selection
        /// that was already empty.
        /// </summary>
        private void CreateNewRule()
        {
            SelectedAutomationRule = null;
            AutomaticListingRulesEditorViewModelObj.Initialize(null);
        }

        private void DisableSelectedRule()
        {
            if (SelectedAutomationRule == null)
            {
                return;
            }
            long ruleID = Convert.ToInt64(SelectedAutomationRule["RuleID"]);
            // The second argument is true here and false in EnableSelectedRule. Afterwards the
            // list is reloaded and the first rule is selected, not the one just changed.
            DbManager.DisableListingAutomationRule(ruleID, true);
            Initialize(null);
        }
        private void EnableSelectedRule()
        {
            if (SelectedAutomationRule == null)
            {
                return;
            }
            long ruleID = Convert.ToInt64(SelectedAutomationRule["RuleID"]);
            DbManager.DisableListingAutomationRule(ruleID, false);
            Initialize(null);
        }
        #endregion --Methods
    }
}
