using System;

namespace Main.ViewModel
{
    /// <summary>
    /// Lets the user have the program submit the listing later, at a time of his choosing, instead
    /// of now. In a bulk run each further listing is scheduled the chosen number of minutes after
    /// the one before it.
    /// </summary>
    public class CreateListingForSchedulingViewModel : BaseViewModel
    {
        private bool _useWLScheduling;
        private DateTime _scheduleTime = DateTime.Now;
        private int _minutesBetweenListings;
        private int _bulkListingNumber;

        public CreateListingForSchedulingViewModel(BaseViewModel owner, bool isBulkListing = false)
            : base(owner)
        {
            IsBulkListing = isBulkListing;
        }

        public bool IsBulkListing { get; private set; }

        public bool UseWLScheduling
        {
            get { return _useWLScheduling; }
            set { SetNotifyingProperty(() => UseWLScheduling, ref _useWLScheduling, value); }
        }

        public DateTime ScheduleTime
        {
            get { return _scheduleTime; }
            set { SetNotifyingProperty(() => ScheduleTime, ref _scheduleTime, value); }
        }

        public int MinutesBetweenListings
        {
            get { return _minutesBetweenListings; }
            set { SetNotifyingProperty(() => MinutesBetweenListings, ref _minutesBetweenListings, value); }
        }

        public void ResetBulkListingNumber()
        {
            _bulkListingNumber = 0;
        }

        public void IncrementBulkListingNumber()
        {
            _bulkListingNumber++;
        }

        /// <summary>
        /// The time (UTC) at which the current listing is to be submitted.
        /// </summary>
        internal DateTime GetScheduleTimeUtc()
        {
            return ScheduleTime.ToUniversalTime().AddMinutes(_bulkListingNumber * MinutesBetweenListings);
        }
    }
}
