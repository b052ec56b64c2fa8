/*
 * Edits rows of the Consignors table through the generic RowEditorViewModel, keyed by ConsignorID
 * and named by ConsignorName, and publishes a changed row on the event bus.
 */
using System.Data;
using Common;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    /// <summary>
    /// Adds or edits a consignor (Consignors table).
    /// </summary>
    public class ConsignorEditorViewModel : RowEditorViewModel
    {
        public ConsignorEditorViewModel(BaseViewModel owner)
            : base(owner, TableNamesEnum.Consignors, "ConsignorID", "ConsignorName")
        {
            Header = "Consignor Editor";
            Initialize(null);
        }

        protected override void FireChangedEvent(DataRow dataRow)
        {
            // Sends the changed row itself, whereas the policy editor sends an event with no data.
            EventBus<ConsignorChangedEventObj>.Instance.SendMessage(this, new ConsignorChangedEventObj(dataRow));
        }
    }
}
