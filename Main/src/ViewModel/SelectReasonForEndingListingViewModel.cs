/*
 * Records why a listing is ended, chosen from four flags, and sends the result on the event bus as
 * a SetReasonForEndingEventObj. A cancelled dialog sends an empty reason.
 */
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Common;

namespace Main.ViewModel
{
    public class SelectReasonForEndingListingViewModel : BaseViewModel
    {
        RelayCommand _setReasonCommand;
        public RelayCommand SetReasonCommand
        {
            get
            {
                return _setReasonCommand ?? (_setReasonCommand = new RelayCommand(p => SetReason()));
            }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(p => Cancel()) );
            }
        }

        public SelectReasonForEndingListingViewModel( BaseViewModel owner ) : base( owner )
        {
            Header = "Select Reason for Ending Listing";
            // NotAvailable is on by default, so SetReason has a reason even if the user changes
            // nothing.
            this.NotAvailable = true;
        }

        /// <summary>
        /// Never reset once set, so after Cancel any later SetReason also sends an empty string.
        /// </summary>
        bool _isCancelled;
        string _endReason;

        public bool NotAvailable
        {
            get;set;
        }
        public bool OtherListingError
        {
            get;set;
        }
        public bool Incorrect
        {
            get;set;
        }
        public bool LostOrBroken
        {
            get;set;
        }
        private void SetReason()
        {
            // The flags are checked in this order and the first true one wins. If none is set,
            // _endReason keeps its previous value, which is null before any reason is chosen.
            if (this.NotAvailable)
            {
                _endReason = EndReasonCodeType.NotAvailable.ToString();
            }
            else if (this.OtherListingError)
            {
                _endReason = EndReasonCodeType.OtherListingError.ToString();
            }
            else if (this.Incorrect)
            {
                _endReason = EndReasonCodeType.Incorrect.ToString();
            }
            else if (this.LostOrBroken)
            {
                _endReason = EndReasonCodeType.LostOrBroken.ToString();
            }
            FireEventSetReasonForEnding();
        }

        private void Cancel()
        {
            _isCancelled = true;
            FireEventSetReasonForEnding();
        }

        private void FireEventSetReasonForEnding()
        {
            SetReasonForEndingEventObj obj = new SetReasonForEndingEventObj(_isCancelled ? string.Empty : _endReason);
            EventBus<SetReasonForEndingEventObj>.Instance.SendMessage(this, obj);
        }
    }
}
