/*
 * Builds the tracking entries of one order line item from its transaction row. The constructor
 * reads the line item id and passes the stored tracking text to DecodeTrackingString, which splits
 * the text first into entries and then into fields. A row with no tracking text still gets an
 * empty collection, not null.
 */
using System;
using System.Data;

namespace Common.DataObject
{
    /// <summary>
    /// Tracking entries of one order line item, read from its transaction row.
    /// </summary>
    public class ShipmentTrackingDO
    {
        public string OrderLineItemID { get; set; }
        public MyObservableCollection<TrackingData> ListOfTrackingData { get; set; }

        public ShipmentTrackingDO(DataRowView drvTransaction)
        {
            OrderLineItemID = drvTransaction["OrderLineItemID"] as string;
            // The decoder returns null for blank or missing text, so this fallback keeps
            // ListOfTrackingData non-null and bindable.
            ListOfTrackingData = DecodeTrackingString(drvTransaction["ShipmentTrackingDetails"] as string) ?? new MyObservableCollection<TrackingData>();
        }

        /// <summary>
        /// Reads the stored form "ShipmentTrackingNumber=A;|;ShippingCarrierUsed=X?|?..." back into
        /// entries: "?|?" separates entries and ";|;" the fields of one entry. A blank string gives
        /// null.
        /// </summary>
        public static MyObservableCollection<TrackingData> DecodeTrackingString(string trackingString)
        {
            if (String.IsNullOrWhiteSpace(trackingString))
            {
                return null;
            }

            MyObservableCollection<TrackingData> trackings = new MyObservableCollection<TrackingData>();
            foreach (string entry in trackingString.Split(new string[] { "?|?" }, StringSplitOptions.None))
            {
                TrackingData tracking = new TrackingData();
                foreach (string field in entry.Split(new string[] { ";|;" }, StringSplitOptions.None))
                {
                    // A field without '=' is skipped; only the first '=' splits, so a value may
                    // itself contain '='. Any other field name is ignored, and its property stays
                    // null.
                    int idx = field.IndexOf('=');
                    if (idx < 0)
                    {
                        continue;
                    }
                    string name = field.Substring(0, idx);
                    string value = field.Substring(idx + 1);
                    if (name == "ShipmentTrackingNumber")
                    {
                        tracking.TrackingNumber = value;
                    }
                    else if (name == "ShippingCarrierUsed")
                    {
                        tracking.ShippingCarrier = value;
                    }
                }
                // Each entry is added even if no field matched; for example
                // "ShipmentTrackingNumber=1Z?|?" gives two entries, and the second has both
                // properties null.
                trackings.Add(tracking);
            }
            return trackings;
        }
    }
}
