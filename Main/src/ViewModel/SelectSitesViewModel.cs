/*
 * Tracks, for each of 22 eBay sites, whether the user may pick it and whether it is picked, as
 * pairs of boolean properties that a grouped list view binds to. The constructor reads the
 * configured site names from the database once. For each name that matches a SiteCodeType member,
 * it marks that site both enabled and selected; sites that are not configured stay disabled and
 * unselected. GetSelectedSites later turns whatever selected flags the bindings have left set into
 * a collection of SiteCodeType values. When no sites are configured, an error is put on the owning
 * view model and every flag keeps its default false.
 */
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    public class SelectSitesViewModel : BaseViewModel
    {
        #region "Site enabled and selected properties - must be properties in order to add to CollectionViewSource to group in ListBox"
        /// <summary>
        /// Enabled flags record which sites the database lists as configured. This class sets them
        /// only in the constructor, and GetSelectedSites never reads them. As plain auto-properties
        /// they raise no change notification, so assigning one from code after construction does
        /// not by itself update a bound view.
        /// </summary>
        public bool IsEnabled_Australia { get; set; }
        public bool IsEnabled_Austria { get; set; }
        public bool IsEnabled_BelgiumDutch { get; set; }
        public bool IsEnabled_BelgiumFrench { get; set; }
        public bool IsEnabled_Canada { get; set; }
        public bool IsEnabled_CanadaFrench { get; set; }
        public bool IsEnabled_eBayMotors { get; set; }
        public bool IsEnabled_France { get; set; }
        public bool IsEnabled_Germany { get; set; }
        public bool IsEnabled_HongKong { get; set; }
        public bool IsEnabled_India { get; set; }
        public bool IsEnabled_Ireland { get; set; }
        public bool IsEnabled_Italy { get; set; }
        public bool IsEnabled_Malaysia { get; set; }
        public bool IsEnabled_Netherlands { get; set; }
        public bool IsEnabled_Philippines { get; set; }
        public bool IsEnabled_Poland { get; set; }
        public bool IsEnabled_Singapore { get; set; }
        public bool IsEnabled_Spain { get; set; }
        public bool IsEnabled_Switzerland { get; set; }
        public bool IsEnabled_UK { get; set; }
        public bool IsEnabled_US { get; set; }

        /// <summary>
        /// Selected flags start equal to the enabled flags and are the only state GetSelectedSites
        /// reads. A site therefore counts as chosen whenever its selected flag is true, whatever
        /// its enabled flag says.
        /// </summary>
        public bool IsSelected_Australia { get; set; }
        public bool IsSelected_Austria { get; set; }
        public bool IsSelected_BelgiumDutch { get; set; }
        public bool IsSelected_BelgiumFrench { get; set; }
        public bool IsSelected_Canada { get; set; }
        public bool IsSelected_CanadaFrench { get; set; }
        public bool IsSelected_eBayMotors { get; set; }
        public bool IsSelected_France { get; set; }
        public bool IsSelected_Germany { get; set; }
        public bool IsSelected_HongKong { get; set; }
        public bool IsSelected_India { get; set; }
        public bool IsSelected_Ireland { get; set; }
        public bool IsSelected_Italy { get; set; }
        public bool IsSelected_Malaysia { get; set; }
        public bool IsSelected_Netherlands { get; set; }
        public bool IsSelected_Philippines { get; set; }
        public bool IsSelected_Poland { get; set; }
        public bool IsSelected_Singapore { get; set; }
        public bool IsSelected_Spain { get; set; }
        public bool IsSelected_Switzerland { get; set; }
        public bool IsSelected_UK { get; set; }
        public bool IsSelected_US { get; set; }
        #endregion

        /// <summary>
        /// This class controls the sites that are available for selection and configures the
        /// enabled and selected states accordingly. Nothing is stored in the base class, so to
        /// retrieve the list of sites user has chosen call GetSelectedSites()
        /// </summary>
        /// <param name="owner"></param>
        public SelectSitesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select eBay Sites";

            // Site names come back as plain strings and are matched against SiteCodeType member
            // names below. A stored name must spell a member exactly, including case, to enable
            // anything.
            string[] sites = DbManager.GetSitesConfigured();
            if (sites == null || sites.Length == 0)
            {
                // The error goes on the owner, not on this view model. Every flag stays false, so
                // a later GetSelectedSites call returns an empty collection.
                owner.Message = new ErrorMessageType("No sites have been configured. Use 'Manage -> Sites' to configure the sites you wish to list on.");
            }
            else
            {
                // Each name sets at most one pair of flags, and a name listed twice just sets the
                // same pair again. Names matching no member are skipped without notice. Example:
                // {"US", "Germany", "Xyz"} enables and selects US and Germany and ignores "Xyz".
                foreach (string site in sites)
                {
                    // Enum ToString() yields the member name, so each branch compares the stored
                    // string with one site's name. Adding a site needs a branch here, two
                    // properties above and a check in GetSelectedSites.
                    if (site == eBayAPIManager.ebaySvc.SiteCodeType.Australia.ToString())
                    {
                        // Configured sites start selected as well as enabled, so the user removes
                        // sites from the selection rather than adding them to it.
                        IsEnabled_Australia = true;
                        IsSelected_Australia = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Austria.ToString())
                    {
                        IsEnabled_Austria = true;
                        IsSelected_Austria = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.BelgiumDutch.ToString())
                    {
                        IsEnabled_BelgiumDutch = true;
                        IsSelected_BelgiumDutch = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.BelgiumFrench.ToString())
                    {
                        IsEnabled_BelgiumFrench = true;
                        IsSelected_BelgiumFrench = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Canada.ToString())
                    {
                        IsEnabled_Canada = true;
                        IsSelected_Canada = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.CanadaFrench.ToString())
                    {
                        IsEnabled_CanadaFrench = true;
                        IsSelected_CanadaFrench = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors.ToString())
                    {
                        IsEnabled_eBayMotors = true;
                        IsSelected_eBayMotors = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.France.ToString())
                    {
                        IsEnabled_France = true;
                        IsSelected_France = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Germany.ToString())
                    {
                        IsEnabled_Germany = true;
                        IsSelected_Germany = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.HongKong.ToString())
                    {
                        IsEnabled_HongKong = true;
                        IsSelected_HongKong = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.India.ToString())
                    {
                        IsEnabled_India = true;
                        IsSelected_India = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Ireland.ToString())
                    {
                        IsEnabled_Ireland = true;
                        IsSelected_Ireland = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Italy.ToString())
                    {
                        IsEnabled_Italy = true;
                        IsSelected_Italy = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Malaysia.ToString())
                    {
                        IsEnabled_Malaysia = true;
                        IsSelected_Malaysia = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Netherlands.ToString())
                    {
                        IsEnabled_Netherlands = true;
                        IsSelected_Netherlands = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Philippines.ToString())
                    {
                        IsEnabled_Philippines = true;
                        IsSelected_Philippines = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Poland.ToString())
                    {
                        IsEnabled_Poland = true;
                        IsSelected_Poland = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Singapore.ToString())
                    {
                        IsEnabled_Singapore = true;
                        IsSelected_Singapore = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Spain.ToString())
                    {
                        IsEnabled_Spain = true;
                        IsSelected_Spain = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.Switzerland.ToString())
                    {
                        IsEnabled_Switzerland = true;
                        IsSelected_Switzerland = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.UK.ToString())
                    {
                        IsEnabled_UK = true;
                        IsSelected_UK = true;
                    }
                    else if (site == eBayAPIManager.ebaySvc.SiteCodeType.US.ToString())
                    {
                        IsEnabled_US = true;
                        IsSelected_US = true;
                    }
                }
            }
        }


        /// <summary>
        /// Builds a fresh collection from the current IsSelected_ flags on each call, ignoring the
        /// IsEnabled_ flags. Order follows the fixed sequence of checks below, not the order the
        /// database returned names in. For example, with US and Germany selected the result is
        /// Germany then US. With nothing selected the result is an empty collection, not null.
        /// </summary>
        public MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> GetSelectedSites()
        {
            MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> retVal = new MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType>();
            if (IsSelected_Australia) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Australia); }
            if (IsSelected_Austria) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Austria); }
            if (IsSelected_BelgiumDutch) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.BelgiumDutch); }
            if (IsSelected_BelgiumFrench) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.BelgiumFrench); }
            if (IsSelected_Canada) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Canada); }
            if (IsSelected_CanadaFrench) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.CanadaFrench); }
            if (IsSelected_eBayMotors) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors); }
            if (IsSelected_France) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.France); }
            if (IsSelected_Germany) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Germany); }
            if (IsSelected_HongKong) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.HongKong); }
            if (IsSelected_India) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.India); }
            if (IsSelected_Ireland) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Ireland); }
            if (IsSelected_Italy) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Italy); }
            if (IsSelected_Malaysia) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Malaysia); }
            if (IsSelected_Netherlands) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Netherlands); }
            if (IsSelected_Philippines) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Philippines); }
            if (IsSelected_Poland) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Poland); }
            if (IsSelected_Singapore) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Singapore); }
            if (IsSelected_Spain) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Spain); }
            if (IsSelected_Switzerland) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.Switzerland); }
            if (IsSelected_UK) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.UK); }
            if (IsSelected_US) { retVal.Add(eBayAPIManager.ebaySvc.SiteCodeType.US); }
            // Because the collection is new on every call, callers can add to or remove from it
            // without changing any flag on this view model.
            return retVal;
        }
    }
}
