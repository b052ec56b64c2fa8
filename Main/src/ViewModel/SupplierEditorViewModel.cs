/*
 * Sets up the shared row editor for the Suppliers table, keyed by SupplierID and showing
 * SupplierName, then calls Initialize with null.
 */
using System.Data;
using Common;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    /// <summary>
    /// Adds or edits a supplier (Suppliers table).
    /// </summary>
    public class SupplierEditorViewModel : RowEditorViewModel
    {
        public SupplierEditorViewModel(BaseViewModel owner)
            : base(owner, TableNamesEnum.Suppliers, "SupplierID", "SupplierName")
        {
            Header = "Supplier Editor";
            Initialize(null);
        }

        protected override void FireChangedEvent(DataRow dataRow)
        {
            // Sends the row to SupplierChangedEventObj subscribers through the event bus
            // singleton.
            EventBus<SupplierChangedEventObj>.Instance.SendMessage(this, new SupplierChangedEventObj(dataRow));
        }
    }
}
