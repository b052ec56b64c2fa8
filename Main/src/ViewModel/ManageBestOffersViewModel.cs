/*
 * Builds the best-offer list once, at construction. It makes one child view model for each row the
 * best-offer listing query returns, initializes it from that row's eBayItemID, and adds it to the
 * collection the view shows.
 */
using System.Data;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// The best offers of every listing that has any, one BestOffersForItemViewModel per listing.
    /// </summary>
    public class ManageBestOffersViewModel : BaseViewModel
    {
        public MyObservableCollection<BestOffersForItemViewModel> ListOfBestOffersForItems { get; private set; }

        public ManageBestOffersViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Best Offers";
            ListOfBestOffersForItems = new MyObservableCollection<BestOffersForItemViewModel>();
            foreach (DataRow drItem in DbManager.ExecuteSelectSQLWithParameterValues(DbManager.SQLGetCountOfListingsWithBestOffer(null), null).Rows)
            {
                BestOffersForItemViewModel bestOffersForItemViewModel = new BestOffersForItemViewModel(this);
                // The as cast gives null when the column value is not a string, such as DBNull, so
                // Initialize can receive null.
                bestOffersForItemViewModel.Initialize(drItem["eBayItemID"] as string);
                ListOfBestOffersForItems.Add(bestOffersForItemViewModel);
            }
        }
    }
}
