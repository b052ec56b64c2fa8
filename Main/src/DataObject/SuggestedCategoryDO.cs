using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// One category eBay suggests for the product's title, shown in the listing editor's list of
    /// suggestions.
    /// </summary>
    public class SuggestedCategoryDO
    {
        public SuggestedCategoryDO(SuggestedCategoryType suggestedCategory)
        {
            CategoryID = suggestedCategory.Category.CategoryID;
            CategoryName = suggestedCategory.Category.CategoryName;
            PercentItemFound = suggestedCategory.PercentItemFound;
        }

        public string CategoryID { get; private set; }
        public string CategoryName { get; private set; }
        public int PercentItemFound { get; private set; }

        public override string ToString()
        {
            return CategoryName + " (" + CategoryID + ") - " + PercentItemFound + "%";
        }
    }
}
