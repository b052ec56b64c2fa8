namespace Main.ViewModel
{
    /// <summary>
    /// One row of the item specifics grid: label, edit control and remove button.
    /// </summary>
    public class CISObject
    {
        public CISLabel LabelObj { get; set; }
        public CISEditControl EditControlObj { get; set; }
        public CISButton ButtonObj { get; set; }
    }
}
