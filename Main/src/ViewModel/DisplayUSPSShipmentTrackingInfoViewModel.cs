/*
 * Builds the address of USPS's tracking page for the number set on USPSTrackingNumber and
 * publishes it through TrackingInfoUri with a change notification, so a bound view can load it.
 * ShowTrackingInfo must be called after the number is set.
 */
using System;

namespace Main.ViewModel
{
    /// <summary>
    /// Shows USPS's own tracking page for one tracking number.
    /// </summary>
    public class DisplayUSPSShipmentTrackingInfoViewModel : BaseViewModel
    {
        const string USPS_TRACKING_PAGE_URL = "https://tools.usps.com/go/TrackConfirmAction?tLabels=";

        private Uri _trackingInfoUri;

        public DisplayUSPSShipmentTrackingInfoViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "USPS Tracking";
        }

        public string USPSTrackingNumber { get; set; }

        public Uri TrackingInfoUri
        {
            get { return _trackingInfoUri; }
            private set { SetNotifyingProperty(() => TrackingInfoUri, ref _trackingInfoUri, value); }
        }

        internal void ShowTrackingInfo()
        {
            Header = "USPS Tracking - " + USPSTrackingNumber;
            // The number is escaped as one query value, and a null number gives an empty value
            // rather than an exception.
            TrackingInfoUri = new Uri(USPS_TRACKING_PAGE_URL + Uri.EscapeDataString(USPSTrackingNumber ?? string.Empty));
        }
    }
}
