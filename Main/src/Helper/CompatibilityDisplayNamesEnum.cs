namespace Main.Helper
{
    /// <summary>
    /// Display names of the compatibility properties (eBay's search names per site and category
    /// group, e.g. Make/Model/Year for US cars, Marke/Modell/Typ for German cars). The listing
    /// compatibility screens use them as column names and find each one's column in the stored
    /// search values by it.
    /// </summary>
    public static class CompatibilityDisplayNamesEnum
    {
        public const string Baujahr = "Baujahr";
        public const string Bodystyle = "Bodystyle";
        public const string CompatibilityID = "CompatibilityID";
        public const string Engine = "Engine";
        public const string FitmentComments = "FitmentComments";
        public const string Make = "Make";
        public const string Marke = "Marke";
        public const string Model = "Model";
        public const string Modell = "Modell";
        public const string Motor = "Motor";
        public const string Plattform = "Plattform";
        public const string Submodel = "Submodel";
        public const string Trim = "Trim";
        public const string Typ = "Typ";
        public const string Type = "Type";
        public const string Variant = "Variant";
        public const string Year = "Year";
    }
}
