/*
 * Builds, wires, fills and reads back the nine child view models that make up most of the listing
 * editor. CreateChildren runs from the constructor and subscribes to the shared site and seller
 * events, which CleanupChildren removes again. InitializeChildren runs on the background worker
 * once the listing row is known. SetSiteAndCategoryOfChildren passes each new site and category on
 * to the children. UpdateItemFromChildren has each child write its part into the ItemType being
 * submitted, and stops early if the product picker reports an error.
 */
using System;
using Common;
using eBayAPIManager.ebaySvc;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The listing editor's children that pick seller and site, product, category, format and
    /// price, item specifics, variations and business policies.
    /// </summary>
    public partial class CreateListingViewModel
    {
        /// <summary>
        /// Each child is created once by CreateChildren, with this editor as its owner. The other
        /// partial methods use them without null checks, so CreateChildren must run before any of
        /// them.
        /// </summary>
        public SelectSiteAndSellerAccountViewModel SelectSiteAndSellerAccountViewModelObj { get; private set; }
        public SelectUserProductViewModel SelectUserProductViewModelObj { get; private set; }
        public SelectCategoryViewModel SelectCategoryViewModelObj { get; private set; }
        public SelectFormatAndPricingViewModel SelectFormatAndPricingViewModelObj { get; private set; }
        public ItemSpecificsViewModel ItemSpecificsViewModelObj { get; private set; }
        public VariationsViewModel VariationsViewModelObj { get; private set; }
        public SelectShippingProfileViewModel SelectShippingProfileViewModelObj { get; private set; }
        public SelectPaymentProfileViewModel SelectPaymentProfileViewModelObj { get; private set; }
        public SelectReturnPolicyProfileViewModel SelectReturnPolicyProfileViewModelObj { get; private set; }

        partial void CreateChildren()
        {
            SelectSiteAndSellerAccountViewModelObj = new SelectSiteAndSellerAccountViewModel(this);
            SelectUserProductViewModelObj = new SelectUserProductViewModel(this);
            SelectCategoryViewModelObj = new SelectCategoryViewModel(this);
            SelectFormatAndPricingViewModelObj = new SelectFormatAndPricingViewModel(this);
            ItemSpecificsViewModelObj = new ItemSpecificsViewModel(this);
            VariationsViewModelObj = new VariationsViewModel(this);
            SelectShippingProfileViewModelObj = new SelectShippingProfileViewModel(this);
            SelectPaymentProfileViewModelObj = new SelectPaymentProfileViewModel(this);
            SelectReturnPolicyProfileViewModelObj = new SelectReturnPolicyProfileViewModel(this);
            // The event buses are shared instances, so these handlers also receive events raised
            // by other editors' pickers. They stay attached until CleanupChildren removes them.
            EventBus<SiteChangedEventObj>.Instance.MessageHandler += OnSiteChangedEvent;
            EventBus<SellerChangedEventObj>.Instance.MessageHandler += OnSellerChangedEvent;
        }

        /// <summary>
        /// Called from Cleanup. The handlers are removed first so that no site or seller event
        /// reaches a child that is being cleaned up.
        /// </summary>
        partial void CleanupChildren()
        {
            EventBus<SiteChangedEventObj>.Instance.MessageHandler -= OnSiteChangedEvent;
            EventBus<SellerChangedEventObj>.Instance.MessageHandler -= OnSellerChangedEvent;
            SelectSiteAndSellerAccountViewModelObj.Cleanup();
            SelectUserProductViewModelObj.Cleanup();
            SelectShippingProfileViewModelObj.Cleanup();
            SelectPaymentProfileViewModelObj.Cleanup();
            SelectReturnPolicyProfileViewModelObj.Cleanup();
        }

        /// <summary>
        /// Runs on the background worker from DoWork, after _listingMode and _drListing are set.
        /// _drListing is null when neither a row nor a listing ID was given.
        /// </summary>
        partial void InitializeChildren()
        {
            SelectSiteAndSellerAccountViewModelObj.Initialize(_listingMode, _drListing);
            SelectUserProductViewModelObj.Initialize(_listingMode, _drListing);
            // The site and seller picker has to be initialized first, because the category picker
            // takes its user and site from it before its own Initialize.
            SelectCategoryViewModelObj.SetUser(SelectSiteAndSellerAccountViewModelObj.eBayUserID);
            SelectCategoryViewModelObj.SetSite(SelectSiteAndSellerAccountViewModelObj.SelectedSite);
            SelectCategoryViewModelObj.Initialize(_listingMode, _drListing);
            SelectFormatAndPricingViewModelObj.Initialize(_listingMode, _drListing);
            ItemSpecificsViewModelObj.Initialize(_listingMode, _drListing);
            VariationsViewModelObj.Initialize(_listingMode, _drListing);
            SelectShippingProfileViewModelObj.Initialize(_listingMode, _drListing);
            SelectPaymentProfileViewModelObj.Initialize(_listingMode, _drListing);
            SelectReturnPolicyProfileViewModelObj.Initialize(_listingMode, _drListing);
        }

        private void OnSiteChangedEvent(object sender, EventBusEventArgs<SiteChangedEventObj> e)
        {
            // Only events from this editor's own site picker count. The site arrives as a name:
            // for example "UK" parses to SiteCodeType.UK, and a name outside the enum makes
            // Enum.Parse throw.
            if (Object.Equals(sender, SelectSiteAndSellerAccountViewModelObj))
            {
                SelectCategoryViewModelObj.SetSite((SiteCodeType)Enum.Parse(typeof(SiteCodeType), e.Message.SelectedSite));
            }
        }

        private void OnSellerChangedEvent(object sender, EventBusEventArgs<SellerChangedEventObj> e)
        {
            // Same filter as for the site: the category picker gets the new eBay user ID as it was
            // sent.
            if (Object.Equals(sender, SelectSiteAndSellerAccountViewModelObj))
            {
                SelectCategoryViewModelObj.SetUser(e.Message.EBayUserID);
            }
        }

        /// <summary>
        /// Reached through SetSiteAndCategory when a category is picked or a listing is loaded. The
        /// format picker gets the new site first, so the shipping picker is handed the currency the
        /// format picker holds after that change.
        /// </summary>
        partial void SetSiteAndCategoryOfChildren(SiteCodeType siteCode, string categoryID)
        {
            string eBayUserID = SelectSiteAndSellerAccountViewModelObj.eBayUserID;
            SelectFormatAndPricingViewModelObj.SetSiteAndCategory(siteCode, categoryID);
            ItemSpecificsViewModelObj.SetSiteAndCategory(siteCode, categoryID);
            VariationsViewModelObj.SetSiteAndCategory(siteCode, categoryID);
            SelectShippingProfileViewModelObj.SetSiteAndCategory(siteCode, categoryID, eBayUserID, SelectFormatAndPricingViewModelObj.SelectedCurrency);
            SelectPaymentProfileViewModelObj.SetSiteAndCategory(siteCode, categoryID, eBayUserID);
            SelectReturnPolicyProfileViewModelObj.SetSiteAndCategory(siteCode, categoryID, eBayUserID);
        }

        /// <summary>
        /// errorMessage stays null unless the product picker sets it. In that case the item is left
        /// partly filled and BuildItem reports the failure.
        /// </summary>
        partial void UpdateItemFromChildren(ItemType item, ref AbstractMessageType errorMessage)
        {
            SelectSiteAndSellerAccountViewModelObj.UpdateItem(item, _listingMode);
            SelectUserProductViewModelObj.UpdateItem(item, _listingMode, out errorMessage);
            if (errorMessage != null)
                return;
            // SaveListing stores this product ID with the listing.
            _productID = SelectUserProductViewModelObj.RealSelectedProductID;
            SelectCategoryViewModelObj.UpdateItem(item, _listingMode);
            SelectFormatAndPricingViewModelObj.UpdateItem(item, _listingMode);
            ItemSpecificsViewModelObj.UpdateItem(item, _listingMode);
            VariationsViewModelObj.UpdateItem(item, _listingMode);
            SelectShippingProfileViewModelObj.UpdateItem(item, _listingMode);
            SelectPaymentProfileViewModelObj.UpdateItem(item, _listingMode);
            SelectReturnPolicyProfileViewModelObj.UpdateItem(item, _listingMode);
        }
    }
}
