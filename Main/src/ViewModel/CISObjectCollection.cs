using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// The rows of the item specifics grid, in display order.
    /// </summary>
    public class CISObjectCollection : MyObservableCollection<CISObject>
    {
    }
}
