using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// Shows what eBay answered to the last submission of the listing editor.
    /// </summary>
    public class CreateListingSubmissionResultsViewModel : BaseViewModel
    {
        public CreateListingSubmissionResultsViewModel(BaseViewModel owner)
            : base(owner)
        {
            MessageCollection = new MessageCollectionType();
        }

        public MessageCollectionType MessageCollection { get; private set; }
    }
}
