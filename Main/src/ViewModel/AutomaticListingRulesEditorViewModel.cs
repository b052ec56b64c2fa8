/*
 * Edits one automatic listing rule: its name, whether it runs always or only for unsold items,
 * which quantity and price to use, when to run and the WillBorrow flag. Each choice is a pair of
 * bool properties whose setters keep the two sides opposite. Some setters also announce string
 * visibility properties that a view can bind to. Initialize either sets defaults or reloads a rule
 * by ID from the database. SaveRule writes the fields into a new or existing table row, saves it,
 * keeps the returned ID and sends a rule-saved event carrying the row.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using Main.Helper;

namespace Main.ViewModel
{
    public class AutomaticListingRulesEditorViewModel : BaseViewModel
    {
        #region - Data members -

        private RelayCommand _saveRuleCommand;

        private bool _executeOnlyIfUnsold;
        private bool _executeAlways;

        private bool _originalQuantity;
        private bool _quantityUnsold;

        private bool _originalPrice;
        private bool _newPrice;
        private decimal? _newPricePercentage;

        private bool _immediately;
        private bool _afterSpecifiedHoursAndMinutes;
        private int? _hours;
        private int? _minutes;

        private bool _willBorrow;

        private string _ruleName;

        /// <summary>
        /// ID of the rule being edited; 0 means the next save adds a new row. SaveRule replaces it
        /// after a successful save.
        /// </summary>
        private long _ruleID;

        #endregion

        #region - Public properties -

        public RelayCommand SaveRuleCommand
        {
            get
            {
                if (_saveRuleCommand == null)
                {
                    // The can-execute check returns true, so the name check happens inside
                    // SaveRule, which reports problems through Message.
                    _saveRuleCommand = new RelayCommand((p) => this.SaveRule(), (p) => this.CanSaveRule());
                }
                return _saveRuleCommand;
            }
        }

        public bool ExecuteOnlyIfUnsold
        {
            get { return _executeOnlyIfUnsold; }
            // Each setter of a pair calls its partner with the opposite value, and the change
            // guard ends the loop. Example: setting true while false stores true and sets
            // ExecuteAlways to false; that setter sets this property back to true, which matches
            // the field and returns. The partner's change is announced before this one's.
            set
            {
                if (_executeOnlyIfUnsold != value)
                {
                    _executeOnlyIfUnsold = value;
                    this.ExecuteAlways = !value;
                    this.OnPropertyChanged("ExecuteOnlyIfUnsold");
                }
            }
        }

        public bool ExecuteAlways
        {
            get { return _executeAlways; }
            // QuantityVisibility is announced only from this setter; a change of
            // ExecuteOnlyIfUnsold reaches it through the paired call whenever ExecuteAlways
            // actually changes.
            set
            {
                if (_executeAlways != value)
                {
                    _executeAlways = value;
                    this.ExecuteOnlyIfUnsold = !value;
                    this.OnPropertyChanged("ExecuteAlways");
                    this.OnPropertyChanged("QuantityVisibility");
                }
            }
        }

        /// <summary>
        /// Returns the Visibility member name as a string: "Collapsed" while ExecuteAlways is true,
        /// "Visible" otherwise. SaveRule likewise ignores the quantity choice when the rule runs
        /// always.
        /// </summary>
        public string QuantityVisibility
        {
            get
            {
                if (_executeAlways)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }

        public bool OriginalQuantity
        {
            get { return _originalQuantity; }
            set
            {
                if (_originalQuantity != value)
                {
                    _originalQuantity = value;
                    this.QuantityUnsold = !value;
                    this.OnPropertyChanged("OriginalQuantity");
                }
            }
        }

        public bool QuantityUnsold
        {
            get { return _quantityUnsold; }
            set
            {
                if (_quantityUnsold != value)
                {
                    _quantityUnsold = value;
                    this.OriginalQuantity = !value;
                    this.OnPropertyChanged("QuantityUnsold");
                }
            }
        }

        public bool OriginalPrice
        {
            get { return _originalPrice; }
            set
            {
                if (_originalPrice != value)
                {
                    _originalPrice = value;
                    this.NewPrice = !value;
                    this.OnPropertyChanged("OriginalPrice");
                }
            }
        }

        public bool NewPrice
        {
            get { return _newPrice; }
            set
            {
                if (_newPrice != value)
                {
                    _newPrice = value;
                    this.OriginalPrice = !value;
                    this.OnPropertyChanged("NewPrice");
                    this.OnPropertyChanged("NewPriceVisibility");
                }
            }
        }

        /// <summary>
        /// "Visible" only when a new price is chosen, matching SaveRule, which stores a percentage
        /// only in that case.
        /// </summary>
        public string NewPriceVisibility
        {
            get
            {
                if (this.NewPrice)
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }

        public decimal? NewPricePercentage
        {
            get { return _newPricePercentage; }
            set
            {
                if (_newPricePercentage != value)
                {
                    _newPricePercentage = value;
                    this.OnPropertyChanged("NewPricePercentage");
                }
            }
        }

        public bool Immediately
        {
            get { return _immediately; }
            set
            {
                if (_immediately != value)
                {
                    _immediately = value;
                    this.AfterSpecifiedHoursAndMinutes = !value;
                    this.OnPropertyChanged("Immediately");
                }
            }
        }

        public bool AfterSpecifiedHoursAndMinutes
        {
            get { return _afterSpecifiedHoursAndMinutes; }
            set
            {
                if (_afterSpecifiedHoursAndMinutes != value)
                {
                    _afterSpecifiedHoursAndMinutes = value;
                    this.Immediately = !value;
                    this.OnPropertyChanged("AfterSpecifiedHoursAndMinutes");
                    this.OnPropertyChanged("AfterSpecifiedHoursAndMinutesVisibility");
                }
            }
        }

        /// <summary>
        /// "Visible" only while the run is delayed; Hours and Minutes are stored only in that case.
        /// </summary>
        public string AfterSpecifiedHoursAndMinutesVisibility
        {
            get
            {
                if (_afterSpecifiedHoursAndMinutes)
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }

        public int? Hours
        {
            get { return _hours; }
            set
            {
                if (_hours != value)
                {
                    _hours = value;
                    this.OnPropertyChanged("Hours");
                }
            }
        }

        public int? Minutes
        {
            get { return _minutes; }
            set
            {
                if (_minutes != value)
                {
                    _minutes = value;
                    this.OnPropertyChanged("Minutes");
                }
            }
        }

        public bool WillBorrow
        {
            get { return _willBorrow; }
            set
            {
                if (_willBorrow != value)
                {
                    _willBorrow = value;
                    this.OnPropertyChanged("WillBorrow");
                }
            }
        }

        public string RuleName
        {
            get
            {
                return _ruleName;
            }

            set
            {
                if (_ruleName != value)
                {
                    _ruleName = value;
                    this.OnPropertyChanged("RuleName");
                }
            }
        }
        #endregion

        #region - Constructor -

        public AutomaticListingRulesEditorViewModel(BaseViewModel owner = null): base(owner)
        {
            this.Header = "Listing Rules Editor";
            // Loading defaults here gives every pair one true side; before this call both fields
            // of each pair are false.
            this.Initialize(null);
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Initialize with default values if selectedAutomationRule is null, or with values for the specified selectedAutomationRule.
        /// </summary>
        /// <param name="selectedAutomationRule">If null then default values are initialized. Otherwise, values for the specified selectedAutomationRule are initialized.</param>
        public void Initialize(DataRow selectedAutomationRule)
        {
            // Clears any message left from a previous save or error.
            this.Message = null;

            if (selectedAutomationRule == null)
            {
                _ruleID = 0;
                this.RuleName = string.Empty;
                // Setting one side of a pair sets its partner, so ExecuteOnlyIfUnsold,
                // OriginalQuantity, NewPrice and AfterSpecifiedHoursAndMinutes end up false.
                this.ExecuteAlways = true;
                this.QuantityUnsold = true;
                this.OriginalPrice = true;
                this.NewPricePercentage = null;
                this.Immediately = true;
                this.Hours = null;
                this.Minutes = null;
                this.WillBorrow = true;
            }
            else
            {
                // Only RuleID is taken from the given row; the other values are reloaded from the
                // database by that ID.
                _ruleID = Convert.ToInt64(selectedAutomationRule["RuleID"]);
                DataTable rules = DbManager.GetListingAutomationRuleByID(_ruleID, null, null);
                DataRow drRule = null;
                if (rules != null && rules.Rows.Count > 0)
                {
                    drRule = rules.Rows[0];
                }
                else
                {
                    // With no row found, the other fields keep their current values.
                    return;
                }

                this.RuleName = drRule["RuleName"] as string;
                // A DBNull column gives a null bool? and so false; setting one side of a pair also
                // sets its partner, e.g. false here makes ExecuteAlways true.
                this.ExecuteOnlyIfUnsold = (drRule["ExecuteOnlyIfUnsold"] as bool?).GetValueOrDefault();
                this.OriginalQuantity = (drRule["OriginalQuantity"] as bool?).GetValueOrDefault();
                this.OriginalPrice = (drRule["OriginalPrice"] as bool?).GetValueOrDefault();
                // The percentage and the delay are read only when they apply, and a missing value
                // then becomes 0; otherwise those properties keep their current values.
                if (this.OriginalPrice == false)
                {
                    this.NewPricePercentage = (drRule["NewPricePercentage"] as decimal?) ?? 0;
                }

                this.Immediately = (drRule["Immediately"] as bool?).GetValueOrDefault();
                if (this.Immediately == false)
                {
                    this.Hours = (drRule["Hours"] as int?) ?? 0;
                    this.Minutes = (drRule["Minutes"] as int?) ?? 0;
                }

                this.WillBorrow = (drRule["WillBorrow"] as bool?).GetValueOrDefault();
            }
        }
        #endregion

        #region - Private methods -
        private bool CanSaveRule()
        {
            return true;
        }

        private void SaveRule()
        {
            // The only validation is here: a blank or whitespace name stops the save with an error
            // message.
            if (string.IsNullOrWhiteSpace(this.RuleName))
            {
                this.Message = new Common.ErrorMessageType("Rule name must be entered.");
                return;
            }

            DataTable rules = null;
            DataRow drRule = null;
            bool isAdd = false;
            // An existing rule is reloaded so that the save updates its row; a new rule gets a
            // fresh row from an empty table with the same columns.
            if (_ruleID > 0)
            {
                rules = DbManager.GetListingAutomationRuleByID(_ruleID, null, null);
                drRule = rules.Rows[0];
            }
            else
            {
                string condition = "RuleID = -1";
                // The condition limits the load to rows with RuleID -1, so the table mainly
                // supplies the column layout that NewRow needs.
                rules = DbManager.GetEmptyDataTable(Main.DatabaseManager.TableNamesEnum.ListingAutomationRules, condition, null, null);
                drRule = rules.NewRow();
                isAdd = true;
            }

            drRule["RuleName"] = this.RuleName;
            drRule["ExecuteOnlyIfUnsold"] = this.ExecuteOnlyIfUnsold;
            // When the rule runs always, the quantity choice is not used and OriginalQuantity is
            // written as true.
            if (this.ExecuteOnlyIfUnsold)
            {
                drRule["OriginalQuantity"] = this.OriginalQuantity;
            }
            else
            {
                drRule["OriginalQuantity"] = true;
            }

            drRule["OriginalPrice"] = this.OriginalPrice;
            if (this.OriginalPrice)
            {
                // DBNull clears any percentage left from an earlier setting, so only a rule with a
                // new price stores one.
                drRule["NewPricePercentage"] = DBNull.Value;
            }
            else
            {
                // A missing percentage or delay is stored as DBNull too.
                drRule["NewPricePercentage"] = (object)this.NewPricePercentage ?? DBNull.Value;
            }

            drRule["Immediately"] = this.Immediately;
            // The delay works the same way: an immediate rule stores no hours or minutes.
            if (this.Immediately)
            {
                drRule["Hours"] = DBNull.Value;
                drRule["Minutes"] = DBNull.Value;
            }
            else
            {
                drRule["Hours"] = (object)this.Hours ?? DBNull.Value;
                drRule["Minutes"] = (object)this.Minutes ?? DBNull.Value;
            }

            drRule["WillBorrow"] = this.WillBorrow;

            // Only a new row gets a creation time, in UTC, and is added to the table; an existing
            // row already belongs to it.
            if (isAdd)
            {
                drRule["CreatedOn"] = DateTime.UtcNow;
                rules.Rows.Add(drRule);
            }

            // RuleID is passed as the key column. A false result leaves _ruleID unchanged and
            // shows an error message instead.
            if (DbManager.SaveChanges(rules, Main.DatabaseManager.TableNamesEnum.ListingAutomationRules.ToString(), null, null, "RuleID") == true)
            {
                // A new rule's ID comes back in its row, so saving again updates it.
                _ruleID = Convert.ToInt64(drRule["RuleID"]);
                this.Message = new Common.InfoMessageType("Rule successfully saved.");
                this.FireListingAutomationRuleSavedEvent(drRule);
            }
            else
            {
                this.Message = new Common.ErrorMessageType("An error occurred while saving the rule. Please try again later.");
            }
        }

        /// <summary>
        /// Broadcasts the saved row on the event bus, with this view model as the sender.
        /// </summary>
        private void FireListingAutomationRuleSavedEvent(DataRow drRule)
        {
            Common.ListingAutomationRuleSavedEventObj eventObj = new Common.ListingAutomationRuleSavedEventObj(drRule);
            Common.EventBus<Common.ListingAutomationRuleSavedEventObj>.Instance.SendMessage(this, eventObj);
        }

        #endregion
    }
}
