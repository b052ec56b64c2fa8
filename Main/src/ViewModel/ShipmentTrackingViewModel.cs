/*
 * Lets the user enter shipment tracking numbers and carriers for the line items of one order and
 * sends them to eBay. Initialize must run first: it keeps the order row and its transaction view
 * and builds one ShipmentTrackingDO per transaction that has an OrderLineItemID. SaveTrackingInfo
 * validates every entry, takes the seller's auth token from the database, then makes one
 * AddShipmentTrackingDetails call per line item. When all calls succeed it publishes a
 * ShipmentTrackingInfoChangedEventObj on the EventBus with the order ID and the edited collection.
 * Any failure is shown through Message instead.
 */
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using System;
using System.Data;

namespace Main.ViewModel
{
    public class ShipmentTrackingViewModel : BaseViewModel
    {
        private RelayCommand _saveTrackingInfoCommand;
        private RelayCommand _cancelCommand;
        private MyObservableCollection<ShipmentTrackingDO> _shipmentTrackingDOs;
        /// <summary>
        /// Order row whose SellerUserID, SiteID and OrderID columns are read by SaveTrackingInfo
        /// and by the change event.
        /// </summary>
        private DataRow _drOrder;
        private DataView _dvTransactions;

        public RelayCommand SaveTrackingInfoCommand
        {
            get
            {
                if(_saveTrackingInfoCommand == null)
                {
                    _saveTrackingInfoCommand = new RelayCommand(p => SaveTrackingInfo());
                }
                return _saveTrackingInfoCommand;
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                if(_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(p => Cancel());
                }
                return _cancelCommand;
            }
        }

        public MyObservableCollection<ShipmentTrackingDO> ShipmentTrackingDOs
        {
            get
            {
                return _shipmentTrackingDOs;
            }
            set
            {
                if (_shipmentTrackingDOs != value)
                {
                    _shipmentTrackingDOs = value;
                    OnPropertyChanged("ShipmentTrackingDOs");
                }
            }
        }

        public ShipmentTrackingViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Shipment Tracking";
        }

        internal void Initialize(DataRow drOrder, DataView dvTransactions)
        {
            _drOrder = drOrder;
            _dvTransactions = dvTransactions;

            ShipmentTrackingDOs = new MyObservableCollection<ShipmentTrackingDO>();
            foreach (DataRowView drv in _dvTransactions)
            {
                // The 'as string' cast gives null for DBNull or non-string values, so rows without
                // a usable line item ID are left out of the editable list.
                if (String.IsNullOrWhiteSpace(drv["OrderLineItemID"] as string))
                {
                    continue;
                }
                ShipmentTrackingDO item = new ShipmentTrackingDO(drv);
                ShipmentTrackingDOs.Add(item);
            }
        }

        private void SaveTrackingInfo()
        {
            // The first pass only validates, so no API call is made unless every entry passes. An
            // entry with both fields blank is an unused row and is skipped. An entry with exactly
            // one field filled sets the error and stops both loops.
            bool errFound = false;
            foreach (var shipmentTrackingDO in ShipmentTrackingDOs)
            {
                foreach (var trackingData in shipmentTrackingDO.ListOfTrackingData)
                {
                    if (String.IsNullOrWhiteSpace(trackingData.TrackingNumber) && String.IsNullOrWhiteSpace(trackingData.ShippingCarrier))
                    {
                        continue;
                    }
                    else if (String.IsNullOrWhiteSpace(trackingData.TrackingNumber) || String.IsNullOrWhiteSpace(trackingData.ShippingCarrier))
                    {
                        Message = new ErrorMessageType("Both the tracking number and the carrier must be entered.");
                        errFound = true;
                        break;
                    }
                }
                if (errFound)
                {
                    break;
                }
            }
            if (errFound)
            {
                return;
            }

            string customerUserId = _drOrder["SellerUserID"] as string;
            // Enum.Parse takes the SiteCodeType member name or numeric value stored in the row and
            // throws if the text matches neither.
            SiteCodeType siteCodeType = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as string);

            DataTable dt = DbManager.GetSellerAccountByUserID(customerUserId, null, null);
            // The token comes from the first row returned for the seller, so every call below acts
            // under the account stored in the database.
            string authToken = dt.Rows[0]["eBayAuthToken"] as string;

            bool apiFailureFound = false;
            foreach (var shipmentTrackingDO in ShipmentTrackingDOs)
            {
                string currentOrderLineItemIDidStr = shipmentTrackingDO.OrderLineItemID;

                // The two lists are filled in step, so index i of each describes the same package.
                // Entries ("123","UPS") and ("","") give ["123"] and ["UPS"]. A line item whose
                // entries are all blank still gets a call, with empty lists.
                MyObservableCollection<string> shippingCarriersColl = new MyObservableCollection<string>();
                MyObservableCollection<string> trackingNumbersColl = new MyObservableCollection<string>();

                foreach (var trackingData in shipmentTrackingDO.ListOfTrackingData)
                {
                    if (String.IsNullOrWhiteSpace(trackingData.TrackingNumber) && String.IsNullOrWhiteSpace(trackingData.ShippingCarrier))
                    {
                        continue;
                    }
                    trackingNumbersColl.Add(trackingData.TrackingNumber);
                    shippingCarriersColl.Add(trackingData.ShippingCarrier);
                }

                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(authToken, customerUserId); // Make sure to use the authtoken stored in the DB for this user.
                MyApiResponseType response = apiManager.AddShipmentTrackingDetails(siteCodeType, currentOrderLineItemIDidStr, trackingNumbersColl, shippingCarriersColl);
                // Calls go out one line item at a time. On the first failure the loop stops and
                // that error is shown; items already sent stay sent and no event is raised.
                if (((MyAbstractResponseType)response).IsSuccessful() == false)
                {
                    apiFailureFound = true;
                    Message = new ErrorMessageType(((MyAbstractResponseType)response).GetFirstErrorMessage);
                    break;
                }
            }
            if (apiFailureFound)
            {
                return;
            }

            // Reached only when validation passed and every call succeeded.
            FireShipmentTrackingInfoChangedEvent();
        }

        private void Cancel()
        {
        }

        private void FireShipmentTrackingInfoChangedEvent()
        {
            // The order ID is read with 'as string', so a non-string OrderID value reaches
            // subscribers as null.
            ShipmentTrackingInfoChangedEventObj eo = new ShipmentTrackingInfoChangedEventObj(_drOrder["OrderID"] as string, ShipmentTrackingDOs);
            EventBus<ShipmentTrackingInfoChangedEventObj>.Instance.SendMessage(this, eo);
        }
    }
}
