/*
 * Shows a listing and all stored best offers for one eBay item. Initialize sets the item ID, and
 * the property setter loads the listing row, its product row and the offers. Each offer becomes a
 * BestOfferViewModel owned by this view model. The offer collection is created and filled on the
 * application dispatcher thread, because UI bindings observe it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Threading;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class BestOffersForItemViewModel : BaseViewModel
    {
        #region Private members
        private Boolean _isExpanded;
        private DataRowView _listing;
        private String _eBayItemID;
        private MyObservableCollection<BestOfferViewModel> _listOfBestOffersForItem;
        private DataRowView drProduct;
        #endregion

        #region Public properties
        public Boolean IsExpanded { get { return _isExpanded; } set { if (_isExpanded != value) { _isExpanded = value; OnPropertyChanged("IsExpanded"); } } }
        public DataRowView Listing { get { return _listing; } private set { if (_listing != value) { _listing = value; OnPropertyChanged("Listing"); } } }
        /// <summary>
        /// The details load before the change notification, so bindings that react to it already
        /// see Listing, ProductTitle and the offers. Setting the same ID again does not reload.
        /// </summary>
        public String eBayItemID { get { return _eBayItemID; } private set { if (_eBayItemID != value) { _eBayItemID = value; GetItemDetails(); OnPropertyChanged("eBayItemID"); } } }
        /// <summary>
        /// drProduct stays null until GetItemDetails has run.
        /// </summary>
        public String ProductTitle { get { return drProduct["Title"] as String; } }
        public MyObservableCollection<BestOfferViewModel> ListOfBestOffersForItem { get { return _listOfBestOffersForItem; } set { if (_listOfBestOffersForItem != value) { _listOfBestOffersForItem = value; OnPropertyChanged("ListOfBestOffersForItem"); } } }
        #endregion

        #region Ctor
        public BestOffersForItemViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Item Best Offers";
            // The collection is created on the UI thread so later updates through the dispatcher
            // belong to the same thread.
            App.Current.Dispatcher.Invoke(() =>
            {
                _listOfBestOffersForItem = new MyObservableCollection<BestOfferViewModel>();
            });
        }
        #endregion

        #region Logic
        internal void Initialize(String eBayItemID)
        {
            this.eBayItemID = eBayItemID;
        }

        private void GetItemDetails()
        {
            // Only the first listing row and the first product row are used.
            DataTable dtListing = DbManager.GetListingByeBayItemID(_eBayItemID);
            Listing = dtListing.AsDataView()[0];
            DataTable dtProduct = DbManager.GetProductByID((Listing["ProductID"] as long?).Value);
            drProduct = dtProduct.AsDataView()[0];

            BuildListOfBestOffersForItem();

            // The backing field is set directly, so no IsExpanded notification is raised here.
            _isExpanded = true;
        }

        private void BuildListOfBestOffersForItem()
        {
            DataTable dtBestOffers = DbManager.GetAllBestOffersForeBayItemID(eBayItemID);
            // Offers are read off the dispatcher and then swapped into the collection on it. The
            // collection is cleared first, so a reload replaces the list instead of appending to
            // it.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _listOfBestOffersForItem.Clear();
                BestOfferViewModel bestOfferViewModel;
                foreach (DataRow drBestOffer in dtBestOffers.Rows)
                {
                    bestOfferViewModel = new BestOfferViewModel(this);
                    bestOfferViewModel.Initialize(drBestOffer);
                    _listOfBestOffersForItem.Add(bestOfferViewModel);
                }
            }));
        }
        #endregion
    }
}
