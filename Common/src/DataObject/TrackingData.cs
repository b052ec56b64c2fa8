namespace Common.DataObject
{
    /// <summary>
    /// One shipment tracking entry: the carrier and its tracking number.
    /// </summary>
    public class TrackingData
    {
        public string ShippingCarrier { get; set; }
        public string TrackingNumber { get; set; }
    }
}
