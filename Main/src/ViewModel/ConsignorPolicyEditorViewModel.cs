/*
 * Configures RowEditorViewModel for ConsignorPolicies rows. New rows default to a zero-amount
 * FixedPercentage policy. On top of the base checks, negative amounts are rejected. Rows that
 * already existed are stamped with an update time when they pass validation.
 */
using System;
using System.Data;
using Common;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.ViewModel
{
    /// <summary>
    /// Adds or edits a consignor commission policy (ConsignorPolicies table): a fixed amount or
    /// percentage, with or without expenses.
    /// </summary>
    public class ConsignorPolicyEditorViewModel : RowEditorViewModel
    {
        public ConsignorPolicyEditorViewModel(BaseViewModel owner)
            : base(owner, TableNamesEnum.ConsignorPolicies, "ConsignorPolicyID", "PolicyName")
        {
            Header = "Consignor Policy Editor";
            Initialize(null);
        }

        public string[] AvailablePolicyTypes
        {
            // The policy type names offered to the user, taken straight from PolicyTypeEnum.
            get { return Enum.GetNames(typeof(PolicyTypeEnum)); }
        }

        protected override void InitializeNewRow(DataRow newRow)
        {
            newRow["PolicyType"] = PolicyTypeEnum.FixedPercentage.ToString();
            newRow["PercentOrAmount"] = 0m;
            // Stored in UTC, as is DateLastUpdated in Validate.
            newRow["DateCreated"] = DateTime.UtcNow;
        }

        protected override string Validate(DataRow dataRow)
        {
            string error = base.Validate(dataRow);
            // Runs only if the base checks passed, so the first error found is the one returned;
            // e.g. -5 gives the negative-amount message.
            if (error == null && Convert.ToDecimal(dataRow["PercentOrAmount"]) < 0)
                error = "Percent or amount can not be negative.";
            // Only rows that existed before get DateLastUpdated; a new row, whose RowState is
            // Added, keeps just DateCreated. The stamp is written only when no error was found.
            if (error == null && dataRow.RowState != DataRowState.Added)
                dataRow["DateLastUpdated"] = DateTime.UtcNow;
            return error;
        }

        protected override void FireChangedEvent(DataRow dataRow)
        {
            // Publishes an event with no data; receivers are not told which policy changed.
            EventBus<ConsignorPolicyChangedEventObj>.Instance.SendMessage(this, new ConsignorPolicyChangedEventObj());
        }
    }
}
