/*
 * Holds a three-way choice of how a listing excludes ship-to locations: no exclusion, leave the
 * item's setting untouched, or a specified set. The specified set is a tree of
 * ExcludeShipToLocationDO nodes whose IsChecked flags mark the excluded IDs. Initialize reads a
 * listing row, loads the site's tree through SetSite and then checks the IDs stored in the
 * listing's shipping profile. SetSite can be called again later to switch sites, carrying the
 * checked IDs over. UpdateItem turns the choice into
 * ItemType.ShippingDetails.ExcludeShipToLocation, gathering checked IDs with ProcessLocation,
 * while SelectExcludedLocations and ProcessChildren do the reverse, marking nodes from a list of
 * IDs.
 */
using Common;
using eBayAPIManager;
using Main.DataObject;
using Main.Helper;
using System;
using System.Data;
using ebaySvc = eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class SelectExcludeShipToLocationsViewModel : BaseViewModel
    {
        /// <summary>
        /// One of three mutually exclusive mode flags. Setting any of them to true clears the other
        /// two backing fields directly, so no notification goes out for those. Setting one to false
        /// clears only itself, which can leave all three false. None of the three setters raises a
        /// property change, so callers raise it themselves after assigning.
        /// </summary>
        private bool _noExclusion;
        public bool NoExclusion
        {
            get { return _noExclusion; }
            set
            {
                if (_noExclusion != value)
                {
                    _noExclusion = value;

                    if (value)
                    {
                        _asPerMyeBaySettings = !value;
                        _asSpecified = !value;
                    }
                }
            }
        }

        private bool _asPerMyeBaySettings;
        public bool AsPerMyeBaySettings
        {
            get { return _asPerMyeBaySettings; }
            set
            {
                if (_asPerMyeBaySettings != value)
                {
                    _asPerMyeBaySettings = value;

                    if (value)
                    {
                        _noExclusion = !value;
                        _asSpecified = !value;
                    }
                }
            }
        }

        private bool _asSpecified;
        public bool AsSpecified
        {
            get { return _asSpecified; }
            set
            {
                if (_asSpecified != value)
                {
                    _asSpecified = value;

                    if (value)
                    {
                        _noExclusion = !value;
                        _asPerMyeBaySettings = !value;
                    }
                }
            }
        }

        /// <summary>
        /// Top-level nodes of the current site's location tree; each node may have Children, and
        /// IsChecked marks it as excluded.
        /// </summary>
        private MyObservableCollection<ExcludeShipToLocationDO> _availableListOfExcludedLocations;
        public MyObservableCollection<ExcludeShipToLocationDO> AvailableListOfExcludedLocations
        {
            get { return _availableListOfExcludedLocations; }
            set
            {
                _availableListOfExcludedLocations = value;
                OnPropertyChanged("AvailableListOfExcludedLocations");
            }
        }

        public SelectExcludeShipToLocationsViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Select Exclude Ship-to-Locations";
            // Starts in no-exclusion mode until Initialize or SelectExcludedLocations picks
            // another.
            NoExclusion = true;
        }

        public void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            if (drListing == null)
                return;

            // The Site column must hold a SiteCodeType member name, or Enum.Parse throws. The
            // site's tree is loaded before the profile is read so the stored IDs have nodes to
            // mark.
            ebaySvc.SiteCodeType siteCode = (ebaySvc.SiteCodeType)Enum.Parse(typeof(ebaySvc.SiteCodeType), drListing["Site"] as string);
            string categoryId = drListing["PrimaryCategoryID"] as string;
            SetSite(siteCode);

            // ShippingProfileID must be present; .Value throws when the column does not hold a
            // long.
            long? ShippingProfileID = drListing["ShippingProfileID"] as long?;
            string eBayUserID = drListing["eBayUserID"] as string;
            DataTable dtShippingProfiles = DbManager.GetShippingProfileByID(siteCode, ShippingProfileID.Value, eBayUserID);
            // With no matching profile the listing falls back to AsPerMyeBaySettings; the change
            // is raised here because the setter does not raise it.
            if ((dtShippingProfiles == null) || (dtShippingProfiles.Rows.Count == 0))
            {
                AsPerMyeBaySettings = true;
                OnPropertyChanged("AsPerMyeBaySettings");
                return;
            }

            DataRow drShippingProfile = dtShippingProfiles.Rows[0];
            string excludeShipToLocation = drShippingProfile["ExcludeShipToLocation"] as string;
            // A profile without a stored exclusion list falls back the same way.
            if (String.IsNullOrWhiteSpace(excludeShipToLocation))
            {
                AsPerMyeBaySettings = true;
                OnPropertyChanged("AsPerMyeBaySettings");
                return;
            }

            // The stored list is comma-separated and empty pieces are dropped, so "A,,B" yields
            // {"A","B"}.
            string[] excludeShipToLocations = excludeShipToLocation.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            SelectExcludedLocations(excludeShipToLocations);
        }

        /// <summary>
        /// The IDs checked in the old tree are gathered before the new site's tree replaces it,
        /// then checked again in the new tree; IDs the new site lacks are simply not found. When
        /// nothing was checked the mode stays as it was; otherwise SelectExcludedLocations switches
        /// it to AsSpecified.
        /// </summary>
        public void SetSite(ebaySvc.SiteCodeType siteCode)
        {
            MyObservableCollection<string> excludedLocations = new MyObservableCollection<string>();
            if (_availableListOfExcludedLocations != null)
            {
                foreach (ExcludeShipToLocationDO excludeShipToLocationDO in _availableListOfExcludedLocations)
                {
                    ProcessLocation(excludeShipToLocationDO, excludedLocations);
                }
            }

            AvailableListOfExcludedLocations = DbManager.GetExcludeShippingLocationDetails(siteCode);
            if (excludedLocations.Count > 0)
                SelectExcludedLocations(excludedLocations.ToArray());
        }

        private void SelectExcludedLocations(string[] excludeShipToLocations)
        {
            if (excludeShipToLocations == null)
                return;

            // Exactly one entry equal to "NONE", in any letter case, means no exclusion; "NONE"
            // together with other IDs is treated like any other ID.
            if ((excludeShipToLocations.Length == 1) && excludeShipToLocations[0].Equals("NONE", StringComparison.CurrentCultureIgnoreCase))
            {
                NoExclusion = true;
                OnPropertyChanged("NoExclusion");
            }
            else
            {
                // IDs are matched by exact, case-sensitive string equality, and existing checks
                // are not cleared first, so new marks add to those already set. A match on a
                // top-level node ends the search for that ID; otherwise each top-level node's
                // subtree is searched through ProcessChildren. An empty array still ends in
                // AsSpecified with nothing newly checked.
                foreach (string excludeShipToLocation in excludeShipToLocations)
                {
                    foreach (ExcludeShipToLocationDO excludeShipToLocationDO in _availableListOfExcludedLocations)
                    {
                        bool foundIt = false;
                        if (excludeShipToLocationDO.Id.Equals(excludeShipToLocation))
                        {
                            foundIt = true;
                            excludeShipToLocationDO.IsChecked = true;
                            break;
                        }

                        if (!foundIt)
                        {
                            ProcessChildren(excludeShipToLocationDO, excludeShipToLocation);
                        }
                    }
                }

                OnPropertyChanged("AvailableListOfExcludedLocations");
                AsSpecified = true;
                OnPropertyChanged("AsSpecified");
            }
        }

        /// <summary>
        /// Walks one node's children depth-first and checks a child whose Id matches. A match stops
        /// the loop at that level and sets the returned flag, but the results of the recursive
        /// calls are not used, so the flag reflects only direct children.
        /// </summary>
        private bool ProcessChildren(ExcludeShipToLocationDO excludeShipToLocationDOAsParent, string excludeShipToLocation)
        {
            bool foundIt = false;

            foreach (ExcludeShipToLocationDO excludeShipToLocationDO in excludeShipToLocationDOAsParent.Children)
            {
                if (excludeShipToLocationDO.Id.Equals(excludeShipToLocation))
                {
                    excludeShipToLocationDO.IsChecked = true;
                    foundIt = true;
                    break;
                }

                if (!foundIt)
                {
                    ProcessChildren(excludeShipToLocationDO, excludeShipToLocation);
                }
            }

            return foundIt;
        }

        /// <summary>
        /// NoExclusion sends the single value "NONE", AsPerMyeBaySettings leaves ShippingDetails
        /// untouched, and any other state, including all three flags false, sends the checked IDs.
        /// When nothing is checked, the item keeps whatever ExcludeShipToLocation it already had.
        /// </summary>
        internal void UpdateItem(ebaySvc.ItemType item, ListingModesEnum listingMode)
        {
            if (NoExclusion)
            {
                if (item.ShippingDetails == null)
                {
                    item.ShippingDetails = new ebaySvc.ShippingDetailsType();
                }

                item.ShippingDetails.ExcludeShipToLocation = new string[] { "NONE" };
            }
            else if (AsPerMyeBaySettings)
            {
                // Do nothing
            }
            else
            {
                MyObservableCollection<string> excludedLocations = new MyObservableCollection<string>();

                foreach (ExcludeShipToLocationDO excludeShipToLocationDO in _availableListOfExcludedLocations)
                {
                    ProcessLocation(excludeShipToLocationDO, excludedLocations);
                }
                if (excludedLocations.Count > 0)
                {
                    if (item.ShippingDetails == null)
                    {
                        item.ShippingDetails = new ebaySvc.ShippingDetailsType();
                    }

                    item.ShippingDetails.ExcludeShipToLocation = excludedLocations.ToArray();
                }
            }
        }

        /// <summary>
        /// A checked node adds its Id and its children are not visited, so a checked parent stands
        /// for its whole subtree. For example, a checked region with a checked child yields only
        /// the region's Id, while an unchecked region with two checked children yields both child
        /// IDs.
        /// </summary>
        private void ProcessLocation(ExcludeShipToLocationDO excludeShipToLocationDO, MyObservableCollection<string> excludedLocations)
        {
            if (excludeShipToLocationDO.IsChecked)
            {
                excludedLocations.Add(excludeShipToLocationDO.Id);
            }
            else
            {
                foreach (ExcludeShipToLocationDO childExcludeShipToLocationDO in excludeShipToLocationDO.Children)
                {
                    ProcessLocation(childExcludeShipToLocationDO, excludedLocations);
                }
            }
        }
    }
}
