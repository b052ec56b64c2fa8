using System.Data;

namespace Main.ViewModel
{
    /// <summary>
    /// One best offer of a listing (a ListingBestOffers row), shown inside BestOffersForItemView.
    /// </summary>
    public class BestOfferViewModel : BaseViewModel
    {
        public DataRow BestOffer { get; private set; }

        public BestOfferViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Best Offer";
        }

        internal void Initialize(DataRow drBestOffer)
        {
            BestOffer = drBestOffer;
            OnPropertyChanged("BestOffer");
        }
    }
}
