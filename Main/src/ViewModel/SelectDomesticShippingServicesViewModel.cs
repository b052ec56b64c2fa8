/*
 * Backs a dialog for choosing up to four domestic shipping services for an eBay site, in priority
 * order, along with handling-time and package choices. Initialize loads the lookup lists from
 * DbManager as DataViews, and the view binds to the slot properties below. Each slot N has a
 * service row, a flat cost, an additional-item cost and a surcharge. When slot 1, 2 or 3 is
 * cleared, the later slots move up one place, so the filled slots stay contiguous from slot 1.
 * Callers run Validate and then BuildDomesticShippingServiceOptions to turn the filled slots into
 * eBay ShippingServiceOptionsType entries.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using System;

namespace Main.ViewModel
{
   /// <summary>
   /// The service, cost, additional-cost and surcharge fields run in parallel, and index N in every
   /// set belongs to the same slot. MoveShippingServicesUp depends on that when it shifts all four
   /// sets together. OnPropertyChanged, DbManager and Header come from BaseViewModel.
   /// </summary>
   public class SelectDomesticShippingServicesViewModel : BaseViewModel
   {
      /// <summary>
      /// The lookup DataViews stay null until Initialize runs, so the Select helpers and bindings
      /// find nothing before that.
      /// </summary>
      public SelectDomesticShippingServicesViewModel(BaseViewModel owner)
         : base(owner)
      {
         Header = "Select Domestic Shipping Services";
      }

      /// <summary>
      /// Call this once the site is known. The site code selects which rows DbManager returns for
      /// services, handling times and packages.
      /// </summary>
      public void Initialize(SiteCodeType siteCode)
      {
         IsMultiQuantity = true;
         AvailableDomesticShippingServices = DbManager.GetDomesticShippingServices(siteCode).AsDataView();
         // The filter keeps only rows whose ServiceTypes text begins with "Flat,". It is set on
         // the field after the setter has already raised its notification. Because it changes the
         // same DataView object, bound lists and SelectShippingService still see only the filtered
         // rows.
         _availableDomesticShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";

         DatabaseManager.MySqlResponseType mySqlResponseType;

         // Handling times and shipping packages come from the same site-details query, each asked
         // for with a different detail type.
         AvailableDomesticHandlingTimes = DbManager.GeteBayDetailsForSite(out mySqlResponseType, siteCode, DatabaseManager.eBayDetailsDetailTypeEnum.DispatchTimeMaxDetails).AsDataView();

         AvailableShippingPackages = DbManager.GeteBayDetailsForSite(out mySqlResponseType, siteCode, DatabaseManager.eBayDetailsDetailTypeEnum.ShippingPackageDetails).AsDataView();
      }

      /// <summary>
      /// Returns the first visible row whose ShippingService column equals the given code, or null
      /// when no row matches. Only rows that pass the "Flat," filter are searched.
      /// </summary>
      private DataRowView SelectShippingService(string shippingService)
      {
         DataRowView drvRetVal = null;

         foreach (DataRowView drv in _availableDomesticShippingServices)
         {
            // string.Equals is ordinal and case-sensitive, so the code must match the column text
            // exactly.
            if ((drv["ShippingService"] as string).Equals(shippingService))
            {
               drvRetVal = drv;
               break;
            }
         }

         return drvRetVal;
      }

      /// <summary>
      /// Picks the handling-time row that matches dispatchTimeMax and raises the
      /// DomesticHandlingTime notification itself.
      /// </summary>
      private void SelectDomesticHandlingTime(string dispatchTimeMax)
      {
         // Cleared first, so a blank input, an unmatched input or unloaded lists leave no
         // selection instead of the previous one.
         _domesticHandlingTime = null;

         if (AvailableDomesticHandlingTimes != null && !string.IsNullOrWhiteSpace(dispatchTimeMax))
         {
            foreach (DataRowView drv in AvailableDomesticHandlingTimes)
            {
               // The match is on a prefix, ignoring case under the current culture. The first row
               // in view order whose Description begins with the text wins, and the loop stops
               // there.
               if ((drv["Description"] as string).StartsWith(dispatchTimeMax, StringComparison.CurrentCultureIgnoreCase))
               {
                  _domesticHandlingTime = drv;
                  break;
               }
            }
         }

         // The field was written directly rather than through the property, so the notification
         // has to be raised here. It fires once, whether or not a row was found.
         OnPropertyChanged("DomesticHandlingTime");
      }

      /// <summary>
      /// Picks the first package row whose ExtraInfo contains the given text and raises the
      /// SelectedShippingPackage notification. A null or blank input, or no loaded packages, leaves
      /// no selection.
      /// </summary>
      private void SelectShippingPackage(string currentlySelectedShippingPackage)
      {
         _selectedShippingPackage = null;

         if (_availableShippingPackages != null && !string.IsNullOrWhiteSpace(currentlySelectedShippingPackage))
         {
            foreach (DataRowView drv in _availableShippingPackages)
            {
               // Contains is an ordinal, case-sensitive substring test, so a short input can match
               // a longer ExtraInfo value.
               if ((drv["ExtraInfo"] as string).Contains(currentlySelectedShippingPackage))
               {
                  _selectedShippingPackage = drv;
                  break;
               }
            }
         }

         OnPropertyChanged("SelectedShippingPackage");
      }

      /// <summary>
      /// Closes the gap left by a cleared slot. It finds the first empty slot among 1 to 3, copies
      /// every later slot up by one, and then empties slot 4. Example: slots A,B,C,D with slot 2
      /// cleared become A,C,D,empty, and each slot's costs and surcharge move with its service.
      /// </summary>
      private void MoveShippingServicesUp()
      {
         if (_domesticShippingService1 == null)
         {
            // Costs, additional costs and surcharges move before the services. Setting a service
            // to null can re-enter this method, and the nested call then finds the values already
            // shifted.
            DomesticShippingCost1 = _domesticShippingCost2;
            DomesticShippingCost2 = _domesticShippingCost3;
            DomesticShippingCost3 = _domesticShippingCost4;

            DomesticAdditionalShippingCost1 = _domesticAdditionalShippingCost2;
            DomesticAdditionalShippingCost2 = _domesticAdditionalShippingCost3;
            DomesticAdditionalShippingCost3 = _domesticAdditionalShippingCost4;

            DomesticSurcharge1 = _domesticSurcharge2;
            DomesticSurcharge2 = _domesticSurcharge3;
            DomesticSurcharge3 = _domesticSurcharge4;

            // These assignments go through the setters, so the view is notified. If a slot that
            // held a service gets null from the slot below it, that setter calls this method
            // again. Example: with A,B,C,empty and slot 2 cleared, slot 3 becomes empty, the
            // nested call finds slot 3 empty and clears slot 4, and the result is A,C,empty,empty.
            DomesticShippingService1 = _domesticShippingService2;
            DomesticShippingService2 = _domesticShippingService3;
            DomesticShippingService3 = _domesticShippingService4;
         }
         else if(_domesticShippingService2 == null)
         {
            DomesticShippingCost2 = _domesticShippingCost3;
            DomesticShippingCost3 = _domesticShippingCost4;

            DomesticAdditionalShippingCost2 = _domesticAdditionalShippingCost3;
            DomesticAdditionalShippingCost3 = _domesticAdditionalShippingCost4;

            DomesticSurcharge2 = _domesticSurcharge3;
            DomesticSurcharge3 = _domesticSurcharge4;

            DomesticShippingService2 = _domesticShippingService3;
            DomesticShippingService3 = _domesticShippingService4;
         }
         else if (_domesticShippingService3 == null)
         {
            DomesticShippingCost3 = _domesticShippingCost4;
            DomesticAdditionalShippingCost3 = _domesticAdditionalShippingCost4;
            DomesticSurcharge3 = _domesticSurcharge4;
            DomesticShippingService3 = _domesticShippingService4;
         }

         // Slot 4's contents have either moved up or were already empty, so it is reset here.
         // DomesticShippingService4's setter never triggers a shift, so this cannot recurse.
         DomesticShippingService4 = null;
         DomesticShippingCost4 = null;
         DomesticAdditionalShippingCost4 = null;
         DomesticSurcharge4 = null;
      }

      /// <summary>
      /// Returns an error message for the caller to show, or null when the selection is acceptable.
      /// </summary>
      internal string Validate()
      {
         string strReturn = null;

         // Because cleared slots are closed up from slot 1 down, an empty slot 1 means no service
         // is chosen.
         if (DomesticShippingService1 == null)
         {
            return "At least one shipping service must be selected.";
         }

         return strReturn;
      }

      /// <summary>
      /// Builds one options entry per filled slot, with ShippingServicePriority set to the slot
      /// number and every amount in the given currency. Example: slot 1 with cost null and slot 2
      /// with cost 4.5 give two entries, with priorities 1 and 2 and costs 0 and 4.5. If no slot is
      /// filled, the result is an empty array.
      /// </summary>
      internal ShippingServiceOptionsType[] BuildDomesticShippingServiceOptions(CurrencyCodeType currencyCode)
      {
         // The entries are gathered in a collection and copied out with ToArray at the end.
         var shippingServiceOptions = new MyObservableCollection<ShippingServiceOptionsType>();
            
         ShippingServiceOptionsType sso;
         if (DomesticShippingService1 != null)
         {
            sso = new ShippingServiceOptionsType();
            sso.ShippingServicePriority = 1;
            sso.ShippingServicePrioritySpecified = true;

            // The free-shipping flag is sent only on the priority-1 entry. The cost fields below
            // are still filled in.
            if (IsFirstDomesticServiceFree)
            {
               sso.FreeShipping = true;
               sso.FreeShippingSpecified = true;
            }

            // The service sent is the ShippingService code text from the selected row, not the row
            // itself.
            sso.ShippingService = DomesticShippingService1["ShippingService"] as string;
            sso.ShippingServiceCost = new AmountType();
            sso.ShippingServiceCost.currencyID = currencyCode;
            // A null amount, meaning nothing was entered, is sent as 0. This applies to the cost,
            // the additional cost and the surcharge of every slot.
            sso.ShippingServiceCost.Value = DomesticShippingCost1.HasValue ? DomesticShippingCost1.Value : 0;
            sso.ShippingServiceAdditionalCost = new AmountType();
            sso.ShippingServiceAdditionalCost.currencyID = currencyCode;
            sso.ShippingServiceAdditionalCost.Value = DomesticAdditionalShippingCost1.HasValue ? DomesticAdditionalShippingCost1.Value : 0;
            sso.ShippingSurcharge = new AmountType();
            sso.ShippingSurcharge.currencyID = currencyCode;
            // The surcharge is sent for this slot whether or not IsSurcharge1Applicable is true.
            sso.ShippingSurcharge.Value = DomesticSurcharge1.HasValue ? DomesticSurcharge1.Value : 0;
            shippingServiceOptions.Add(sso);
         }

         // Slots 2 to 4 are built the same way as slot 1, except that they never carry the
         // free-shipping flag.
         if (DomesticShippingService2 != null)
         {
            sso = new ShippingServiceOptionsType();
            sso.ShippingServicePriority = 2;
            sso.ShippingServicePrioritySpecified = true;

            sso.ShippingService = DomesticShippingService2["ShippingService"] as string;
            sso.ShippingServiceCost = new AmountType();
            sso.ShippingServiceCost.currencyID = currencyCode;
            sso.ShippingServiceCost.Value = DomesticShippingCost2.HasValue ? DomesticShippingCost2.Value : 0;
            sso.ShippingServiceAdditionalCost = new AmountType();
            sso.ShippingServiceAdditionalCost.currencyID = currencyCode;
            sso.ShippingServiceAdditionalCost.Value = DomesticAdditionalShippingCost2.HasValue ? DomesticAdditionalShippingCost2.Value : 0;
            sso.ShippingSurcharge = new AmountType();
            sso.ShippingSurcharge.currencyID = currencyCode;
            sso.ShippingSurcharge.Value = DomesticSurcharge2.HasValue ? DomesticSurcharge2.Value : 0;
            shippingServiceOptions.Add(sso);
         }

         if (DomesticShippingService3 != null)
         {
            sso = new ShippingServiceOptionsType();
            sso.ShippingServicePriority = 3;
            sso.ShippingServicePrioritySpecified = true;

            sso.ShippingService = DomesticShippingService3["ShippingService"] as string;
            sso.ShippingServiceCost = new AmountType();
            sso.ShippingServiceCost.currencyID = currencyCode;
            sso.ShippingServiceCost.Value = DomesticShippingCost3.HasValue ? DomesticShippingCost3.Value : 0;
            sso.ShippingServiceAdditionalCost = new AmountType();
            sso.ShippingServiceAdditionalCost.currencyID = currencyCode;
            sso.ShippingServiceAdditionalCost.Value = DomesticAdditionalShippingCost3.HasValue ? DomesticAdditionalShippingCost3.Value : 0;
            sso.ShippingSurcharge = new AmountType();
            sso.ShippingSurcharge.currencyID = currencyCode;
            sso.ShippingSurcharge.Value = DomesticSurcharge3.HasValue ? DomesticSurcharge3.Value : 0;
            shippingServiceOptions.Add(sso);
         }

         if (DomesticShippingService4 != null)
         {
            sso = new ShippingServiceOptionsType();
            sso.ShippingServicePriority = 4;
            sso.ShippingServicePrioritySpecified = true;

            sso.ShippingService = DomesticShippingService4["ShippingService"] as string;
            sso.ShippingServiceCost = new AmountType();
            sso.ShippingServiceCost.currencyID = currencyCode;
            sso.ShippingServiceCost.Value = DomesticShippingCost4.HasValue ? DomesticShippingCost4.Value : 0;
            sso.ShippingServiceAdditionalCost = new AmountType();
            sso.ShippingServiceAdditionalCost.currencyID = currencyCode;
            sso.ShippingServiceAdditionalCost.Value = DomesticAdditionalShippingCost4.HasValue ? DomesticAdditionalShippingCost4.Value : 0;
            sso.ShippingSurcharge = new AmountType();
            sso.ShippingSurcharge.currencyID = currencyCode;
            sso.ShippingSurcharge.Value = DomesticSurcharge4.HasValue ? DomesticSurcharge4.Value : 0;
            shippingServiceOptions.Add(sso);
         }

         return shippingServiceOptions.ToArray();
      }

      #region Commands
      /// <summary>
      /// Each command is created on first access and then reused. The command parameter is ignored.
      /// </summary>
      private RelayCommand _removeAllShippingServicesCommand;
      public RelayCommand RemoveAllShippingServicesCommand
      {
         get
         {
            if (_removeAllShippingServicesCommand == null)
            {
               // Clears every slot. See RemoveAllShippingServices for the order.
               _removeAllShippingServicesCommand = new RelayCommand(p => RemoveAllShippingServices());
            }
            return _removeAllShippingServicesCommand;
         }
      }
      private RelayCommand _removeShippingService1Command;
      public RelayCommand RemoveShippingService1Command
      {
         get
         {
            if (_removeShippingService1Command == null)
            {
               _removeShippingService1Command = new RelayCommand(p => RemoveShippingService1());
            }
            return _removeShippingService1Command;
         }
      }
      private RelayCommand _removeShippingService2Command;
      public RelayCommand RemoveShippingService2Command
      {
         get
         {
            if (_removeShippingService2Command == null)
            {
               _removeShippingService2Command = new RelayCommand(p => RemoveShippingService2());
            }
            return _removeShippingService2Command;
         }
      }
      private RelayCommand _removeShippingService3Command;
      public RelayCommand RemoveShippingService3Command
      {
         get
         {
            if (_removeShippingService3Command == null)
            {
               _removeShippingService3Command = new RelayCommand(p => RemoveShippingService3());
            }
            return _removeShippingService3Command;
         }
      }
      private RelayCommand _removeShippingService4Command;
      public RelayCommand RemoveShippingService4Command
      {
         get
         {
            if (_removeShippingService4Command == null)
            {
               _removeShippingService4Command = new RelayCommand(p => RemoveShippingService4());
            }
            return _removeShippingService4Command;
         }
      }
      #endregion

      #region Domestic Shipping Services
      /// <summary>
      /// The list the service dropdowns bind to. Initialize narrows it with a RowFilter.
      /// </summary>
      private DataView _availableDomesticShippingServices;
      public DataView AvailableDomesticShippingServices
      {
         get { return _availableDomesticShippingServices; }
         set
         {
            _availableDomesticShippingServices = value;
            OnPropertyChanged("AvailableDomesticShippingServices");
         }
      }

      private bool _isFirstDomesticServiceFree;
      /// <summary>
      /// When turned on, slot 1's cost and additional cost are forced to 0 and their inputs are
      /// disabled. Turning it off leaves those zeros in place.
      /// </summary>
      public bool IsFirstDomesticServiceFree
      {
         get { return _isFirstDomesticServiceFree; }
         set
         {
            // Only a real change raises notifications or resets costs.
            if (_isFirstDomesticServiceFree != value)
            {
               _isFirstDomesticServiceFree = value;
               OnPropertyChanged("IsFirstDomesticServiceFree");
               // These two flags read this field, so the view must be told to re-query them.
               OnPropertyChanged("IsDomesticShippingCost1Enabled");
               OnPropertyChanged("IsDomesticAdditionalShippingCost1Enabled");
               if(value)
               {
                  DomesticShippingCost1 = 0;
                  DomesticAdditionalShippingCost1 = 0;
               }
            }
         }
      }

      #region Enable/Disable switches. A dropdown will be enabled once the upper priority service has been selected.
      /// <summary>
      /// Each dropdown becomes usable only when the slot above it holds a service. The slot setters
      /// raise these notifications.
      /// </summary>
      public bool IsDomesticShippingService2Enabled
      {
         get { return DomesticShippingService1 != null; }
      }

      public bool IsDomesticShippingService3Enabled
      {
         get { return DomesticShippingService2 != null; }
      }

      public bool IsDomesticShippingService4Enabled
      {
         get { return DomesticShippingService3 != null; }
      }
      #endregion

      #region Shipping Services drop down boxes.
      /// <summary>
      /// The row chosen for slot 1, taken from AvailableDomesticShippingServices.
      /// </summary>
      private DataRowView _domesticShippingService1;
      public DataRowView DomesticShippingService1
      {
         get { return _domesticShippingService1; }
         set
         {
            // Only a different value triggers the notifications and the shift. Setting the same
            // value, including null to null, does nothing, and that stops the nested calls from
            // MoveShippingServicesUp.
            if (_domesticShippingService1 != value)
            {
               _domesticShippingService1 = value;
               OnPropertyChanged("DomesticShippingService1");
               // The enable and surcharge flags are computed from this slot, so their
               // notifications are raised here.
               OnPropertyChanged("IsDomesticShippingCost1Enabled");
               OnPropertyChanged("IsDomesticAdditionalShippingCost1Enabled");
               OnPropertyChanged("IsSurcharge1Applicable");
               OnPropertyChanged("IsSurcharge1Enabled");
               OnPropertyChanged("IsDomesticShippingService2Enabled");
               
               // Clearing slot 1 pulls slots 2 to 4 up one place.
               if (value == null)
               {
                  MoveShippingServicesUp();
               }
            }
         }
      }

      private DataRowView _domesticShippingService2;
      public DataRowView DomesticShippingService2
      {
         get { return _domesticShippingService2; }
         set
         {
            if (_domesticShippingService2 != value)
            {
               _domesticShippingService2 = value;
               OnPropertyChanged("DomesticShippingService2");
               OnPropertyChanged("IsDomesticShippingCost2Enabled");
               OnPropertyChanged("IsDomesticAdditionalShippingCost2Enabled");
               OnPropertyChanged("IsSurcharge2Applicable");
               OnPropertyChanged("IsSurcharge2Enabled");
               OnPropertyChanged("IsDomesticShippingService3Enabled");

               // Clearing slot 2 pulls slots 3 and 4 up.
               if (value == null)
               {
                  MoveShippingServicesUp();
               }
            }
         }
      }

      private DataRowView _domesticShippingService3;
      public DataRowView DomesticShippingService3
      {
         get { return _domesticShippingService3; }
         set
         {
            if (_domesticShippingService3 != value)
            {
               _domesticShippingService3 = value;
               OnPropertyChanged("DomesticShippingService3");
               OnPropertyChanged("IsDomesticShippingCost3Enabled");
               OnPropertyChanged("IsDomesticAdditionalShippingCost3Enabled");
               OnPropertyChanged("IsSurcharge3Applicable");
               OnPropertyChanged("IsSurcharge3Enabled");
               OnPropertyChanged("IsDomesticShippingService4Enabled");

               // Clearing slot 3 pulls slot 4 up.
               if (value == null)
               {
                  MoveShippingServicesUp();
               }
            }
         }
      }

      private DataRowView _domesticShippingService4;
      public DataRowView DomesticShippingService4
      {
         get { return _domesticShippingService4; }
         set
         {
            // Slot 4 has no slot after it, so clearing it never shifts anything.
            if (_domesticShippingService4 != value)
            {
               _domesticShippingService4 = value;
               OnPropertyChanged("DomesticShippingService4");
               OnPropertyChanged("IsDomesticShippingCost4Enabled");
               OnPropertyChanged("IsDomesticAdditionalShippingCost4Enabled");
               OnPropertyChanged("IsSurcharge4Applicable");
               OnPropertyChanged("IsSurcharge4Enabled");
            }
         }
      }
      #endregion

      #region Removes shipping services that have been selected.
      /// <summary>
      /// Each remove goes through the property setter, so the notifications and the closing-up
      /// shift still run.
      /// </summary>
      private void RemoveShippingService1()
      {
         DomesticShippingService1 = null;
      }
      private void RemoveShippingService2()
      {
         DomesticShippingService2 = null;
      }
      private void RemoveShippingService3()
      {
         DomesticShippingService3 = null;
      }
      private void RemoveShippingService4()
      {
         DomesticShippingService4 = null;
      }
      /// <summary>
      /// Clears from slot 4 upward. Each slot is empty before the slot above it is cleared, so the
      /// shifts only move empty slots. Clearing slot 1 first would pull slot 2's service into slot
      /// 1.
      /// </summary>
      private void RemoveAllShippingServices()
      {
         DomesticShippingService4 = null;
         DomesticShippingService3 = null;
         DomesticShippingService2 = null;
         DomesticShippingService1 = null;
      }
      #endregion
      #endregion

      #region Domestic Shipping Costs
      #region Flags to enable/disable costs depending on whether services have been selected.
      /// <summary>
      /// Slot 1's cost is editable only when slot 1 holds a service and free shipping is off.
      /// </summary>
      public bool IsDomesticShippingCost1Enabled
      {
         get
         {
            if (_isFirstDomesticServiceFree || _domesticShippingService1 == null)
               return false;
            else
               return true;
         }
      }
      /// <summary>
      /// Slots 2 to 4 have no free-shipping option, so their cost inputs depend only on whether a
      /// service is chosen.
      /// </summary>
      public bool IsDomesticShippingCost2Enabled
      {
         get { return _domesticShippingService2 != null; }
      }
      public bool IsDomesticShippingCost3Enabled
      {
         get { return _domesticShippingService3 != null; }
      }
      public bool IsDomesticShippingCost4Enabled
      {
         get { return _domesticShippingService4 != null; }
      }
      #endregion

      #region Shipping Costs corresponding to each shipping service.
      /// <summary>
      /// null means no amount was entered, and BuildDomesticShippingServiceOptions sends it as 0.
      /// Unlike the service setters, these setters notify on every assignment, including an
      /// unchanged value.
      /// </summary>
      private double? _domesticShippingCost1;
      public double? DomesticShippingCost1
      {
         get { return _domesticShippingCost1; }
         set
         {
            _domesticShippingCost1 = value;
            OnPropertyChanged("DomesticShippingCost1");
         }
      }

      private double? _domesticShippingCost2;
      public double? DomesticShippingCost2
      {
         get { return _domesticShippingCost2; }
         set
         {
            _domesticShippingCost2 = value;
            OnPropertyChanged("DomesticShippingCost2");
         }
      }

      private double? _domesticShippingCost3;
      public double? DomesticShippingCost3
      {
         get { return _domesticShippingCost3; }
         set
         {
            _domesticShippingCost3 = value;
            OnPropertyChanged("DomesticShippingCost3");
         }
      }

      private double? _domesticShippingCost4;
      public double? DomesticShippingCost4
      {
         get { return _domesticShippingCost4; }
         set
         {
            _domesticShippingCost4 = value;
            OnPropertyChanged("DomesticShippingCost4");
         }
      }
      #endregion
      #endregion

      #region Domestic Multi Quantity Shipping Costs
      private bool _isMultiQuantity;
      /// <summary>
      /// Initialize turns this on. Its setter notifies on every assignment.
      /// </summary>
      public bool IsMultiQuantity
      {
         get { return _isMultiQuantity; }
         set
         {
            _isMultiQuantity = value;
            OnPropertyChanged("IsMultiQuantity");
         }
      }

      #region Flags to enable/disable costs depending on whether services have been selected.
      /// <summary>
      /// Follows the same rule as IsDomesticShippingCost1Enabled: disabled while slot 1 is empty or
      /// free shipping is on.
      /// </summary>
      public bool IsDomesticAdditionalShippingCost1Enabled
      {
         get
         {
            if (_isFirstDomesticServiceFree || _domesticShippingService1 == null)
               return false;
            else
               return true;
         }
      }
      public bool IsDomesticAdditionalShippingCost2Enabled
      {
         get { return _domesticShippingService2 != null; }
      }
      public bool IsDomesticAdditionalShippingCost3Enabled
      {
         get { return _domesticShippingService3 != null; }
      }
      public bool IsDomesticAdditionalShippingCost4Enabled
      {
         get { return _domesticShippingService4 != null; }
      }
      #endregion

      #region Shipping Costs corresponding to each shipping service.
      /// <summary>
      /// The additional cost for each slot. A null value is sent as 0, and the value moves with its
      /// slot in MoveShippingServicesUp.
      /// </summary>
      private double? _domesticAdditionalShippingCost1;
      public double? DomesticAdditionalShippingCost1
      {
         get { return _domesticAdditionalShippingCost1; }
         set
         {
            _domesticAdditionalShippingCost1 = value;
            OnPropertyChanged("DomesticAdditionalShippingCost1");
         }
      }

      private double? _domesticAdditionalShippingCost2;
      public double? DomesticAdditionalShippingCost2
      {
         get { return _domesticAdditionalShippingCost2; }
         set
         {
            _domesticAdditionalShippingCost2 = value;
            OnPropertyChanged("DomesticAdditionalShippingCost2");
         }
      }

      private double? _domesticAdditionalShippingCost3;
      public double? DomesticAdditionalShippingCost3
      {
         get { return _domesticAdditionalShippingCost3; }
         set
         {
            _domesticAdditionalShippingCost3 = value;
            OnPropertyChanged("DomesticAdditionalShippingCost3");
         }
      }

      private double? _domesticAdditionalShippingCost4;
      public double? DomesticAdditionalShippingCost4
      {
         get { return _domesticAdditionalShippingCost4; }
         set
         {
            _domesticAdditionalShippingCost4 = value;
            OnPropertyChanged("DomesticAdditionalShippingCost4");
         }
      }
      #endregion
      #endregion

      #region Domestic Surcharge
      #region Flags to enable/disable costs depending on whether services have been selected.
      /// <summary>
      /// A surcharge input is enabled only for a filled slot whose service row allows a surcharge.
      /// </summary>
      public bool IsSurcharge1Enabled
      {
         get { return _domesticShippingService1 != null && IsSurcharge1Applicable; }
      }
      public bool IsSurcharge2Enabled
      {
         get { return _domesticShippingService2 != null && IsSurcharge2Applicable; }
      }
      public bool IsSurcharge3Enabled
      {
         get { return _domesticShippingService3 != null && IsSurcharge3Applicable; }
      }
      public bool IsSurcharge4Enabled
      {
         get { return _domesticShippingService4 != null && IsSurcharge4Applicable; }
      }
      #endregion

      #region Checks whether surcharge is applicable for each selected shipping service.
      /// <summary>
      /// True only when slot 1's row holds a boolean true in SurchargeApplicable.
      /// </summary>
      public bool IsSurcharge1Applicable
      {
         get
         {
            if (_domesticShippingService1 == null)
               return false;
            else
            {
               // The as bool? cast turns DBNull, or any non-boolean value, into null, and
               // GetValueOrDefault then yields false.
               var surchargeApplicable = _domesticShippingService1["SurchargeApplicable"] as bool?;
               return surchargeApplicable.GetValueOrDefault() && surchargeApplicable.HasValue;
            }
         }
      }
      public bool IsSurcharge2Applicable
      {
         get
         {
            if (_domesticShippingService2 == null)
               return false;
            else
            {
               var surchargeApplicable = _domesticShippingService2["SurchargeApplicable"] as bool?;
               return surchargeApplicable.GetValueOrDefault() && surchargeApplicable.HasValue;
            }
         }
      }
      public bool IsSurcharge3Applicable
      {
         get
         {
            if (_domesticShippingService3 == null)
               return false;
            else
            {
               var surchargeApplicable = _domesticShippingService3["SurchargeApplicable"] as bool?;
               return surchargeApplicable.GetValueOrDefault() && surchargeApplicable.HasValue;
            }
         }
      }
      public bool IsSurcharge4Applicable
      {
         get
         {
            if (_domesticShippingService4 == null)
               return false;
            else
            {
               var surchargeApplicable = _domesticShippingService4["SurchargeApplicable"] as bool?;
               return surchargeApplicable.GetValueOrDefault() && surchargeApplicable.HasValue;
            }
         }
      }
      #endregion

      #region Surcharge corresponding to each shipping service.
      /// <summary>
      /// The surcharge for each slot. A null value is sent as 0.
      /// </summary>
      private double? _domesticSurcharge1;
      public double? DomesticSurcharge1
      {
         get { return _domesticSurcharge1; }
         set
         {
            _domesticSurcharge1 = value;
            OnPropertyChanged("DomesticSurcharge1");
         }
      }

      private double? _domesticSurcharge2;
      public double? DomesticSurcharge2
      {
         get { return _domesticSurcharge2; }
         set
         {
            _domesticSurcharge2 = value;
            OnPropertyChanged("DomesticSurcharge2");
         }
      }

      private double? _domesticSurcharge3;
      public double? DomesticSurcharge3
      {
         get { return _domesticSurcharge3; }
         set
         {
            _domesticSurcharge3 = value;
            OnPropertyChanged("DomesticSurcharge3");
         }
      }

      private double? _domesticSurcharge4;
      public double? DomesticSurcharge4
      {
         get { return _domesticSurcharge4; }
         set
         {
            _domesticSurcharge4 = value;
            OnPropertyChanged("DomesticSurcharge4");
         }
      }
      #endregion
      #endregion

      #region Handling Times
      #region Handling Time information.
      /// <summary>
      /// The handling-time rows for the site, loaded by Initialize.
      /// </summary>
      private DataView _availableDomesticHandlingTimes;
      public DataView AvailableDomesticHandlingTimes
      {
         get { return _availableDomesticHandlingTimes; }
         set
         {
            _availableDomesticHandlingTimes = value;
            OnPropertyChanged("AvailableDomesticHandlingTimes");
         }
      }

      /// <summary>
      /// Set either by the binding or by SelectDomesticHandlingTime, which writes the field
      /// directly.
      /// </summary>
      private DataRowView _domesticHandlingTime;
      public DataRowView DomesticHandlingTime
      {
         get { return _domesticHandlingTime; }
         set
         {
            _domesticHandlingTime = value;
            OnPropertyChanged("DomesticHandlingTime");
         }
      }
      #endregion

      #region Handling Time Cost.
      /// <summary>
      /// The handling cost. Like GetItFast, the handling time and the package, it is not part of
      /// the array built by BuildDomesticShippingServiceOptions.
      /// </summary>
      private double? _domesticHandlingCost;
      public double? DomesticHandlingCost
      {
         get { return _domesticHandlingCost; }
         set
         {
            _domesticHandlingCost = value;
            OnPropertyChanged("DomesticHandlingCost");
         }
      }
      #endregion

      #region Get it fast.
      private bool _getItFast;
      public bool GetItFast
      {
         get { return _getItFast; }
         set
         {
            _getItFast = value;
            OnPropertyChanged("GetItFast");
         }
      }
      #endregion
      #endregion

      #region Shipping Packages
      /// <summary>
      /// The package rows for the site, loaded by Initialize and searched by SelectShippingPackage.
      /// </summary>
      private DataView _availableShippingPackages;
      public DataView AvailableShippingPackages
      {
         get { return _availableShippingPackages; }
         set
         {
            _availableShippingPackages = value;
            OnPropertyChanged("AvailableShippingPackages");
         }
      }

      private DataRowView _selectedShippingPackage;
      public DataRowView SelectedShippingPackage
      {
         get { return _selectedShippingPackage; }
         set
         {
            _selectedShippingPackage = value;
            OnPropertyChanged("SelectedShippingPackage");
         }
      }
      #endregion
      
      /// <summary>
      /// An auto-property, so unlike the other properties it raises no change notification when
      /// set.
      /// </summary>
      public bool ShippingIrregular { get; set; }
   }
}
