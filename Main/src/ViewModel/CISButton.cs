namespace Main.ViewModel
{
    /// <summary>
    /// The remove button beside an item specific; Tag holds the item specific's name.
    /// </summary>
    public class CISButton
    {
        public string Tag { get; set; }
    }
}
