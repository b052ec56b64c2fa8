using Main.DataObject;

namespace Main.ViewModel
{
    /// <summary>
    /// What every edit control of an item specific carries: the item specific it edits and
    /// whether it can be edited yet (a child is enabled once its parent has a value).
    /// </summary>
    public class CISEditControl
    {
        public ItemSpecificsDOType Tag { get; set; }
        public bool IsEnabled { get; set; }
    }
}
