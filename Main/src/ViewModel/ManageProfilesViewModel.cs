/*
 * Switches a single content area between the payment, return-policy and shipping profile managers.
 * Each command creates its child view model on first use and reuses it afterwards, so a manager
 * keeps its loaded data and selections when the user switches away and back. Assigning
 * SelectedViewModel hides the child's view instructions and close button before the view is
 * notified.
 */
using System;
using Main.Helper;

namespace Main.ViewModel
{
    public class ManageProfilesViewModel : BaseViewModel
    {

        #region Bindable Properties

        RelayCommand _managePaymentProfilesCommand;
        public RelayCommand ManagePaymentProfilesCommand
        {
            get
            {
                if (_managePaymentProfilesCommand == null)
                {
                    _managePaymentProfilesCommand = new RelayCommand(
                                                (param) => this.ManagePaymentProfiles());
                }
                return _managePaymentProfilesCommand;
            }
        }

        RelayCommand _manageReturnProfilesCommand;
        public RelayCommand ManageReturnProfilesCommand
        {
            get
            {
                if (_manageReturnProfilesCommand == null)
                {
                    _manageReturnProfilesCommand = new RelayCommand(
                                                (param) => this.ManageReturnProfiles());
                }
                return _manageReturnProfilesCommand;
            }
        }

        RelayCommand _manageShippingProfilesCommand;
        public RelayCommand ManageShippingProfilesCommand
        {
            get
            {
                if (_manageShippingProfilesCommand == null)
                {
                    _manageShippingProfilesCommand = new RelayCommand(
                                                (param) => this.ManageShippingProfiles());
                }
                return _manageShippingProfilesCommand;
            }
        }

        private BaseViewModel _selectedViewModel;
        public BaseViewModel SelectedViewModel
        {
            get
            {
                return _selectedViewModel;
            }
            // Only the three action methods set this. A newly assigned child gets its instructions
            // and close button turned off before the change is raised, and assigning the current
            // child again does nothing.
            private set
            {
                if (_selectedViewModel != value)
                {
                    _selectedViewModel = value;
                    _selectedViewModel.AreViewInstructionsVisible = false;
                    _selectedViewModel.IsDisplayCloseButtonVisible = false;
                    OnPropertyChanged("SelectedViewModel");
                }
            }
        }

        #region ChildViewModels
        /// <summary>
        /// Each cached child is null until its command first runs. Building the payment manager
        /// reads sites and accounts from the database and subscribes to profile-change events, and
        /// that happens only at this first use.
        /// </summary>
        ManagePaymentProfilesViewModel _managePaymentProfilesViewModel;
        ManageReturnPolicyProfilesViewModel _manageReturnPolicyProfilesViewModel;
        ManageShippingProfilesViewModel _manageShippingProfilesViewModel;
        #endregion

        #endregion

        #region Constructors
        public ManageProfilesViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialize
            this.Header = "Manage Profiles";
        }
        #endregion

        /// <summary>
        /// The override has an empty body, so neither base.Cleanup nor any cached child's Cleanup
        /// runs when this view model is cleaned up.
        /// </summary>
        public override void Cleanup()
        {

        }

        #region Action Methods
        /// <summary>
        /// For example, the first call builds the payment manager and shows it, and a later call
        /// shows the same instance again with its state intact.
        /// </summary>
        private void ManagePaymentProfiles()
        {
            if (_managePaymentProfilesViewModel == null)
            {
                _managePaymentProfilesViewModel = new ManagePaymentProfilesViewModel(this);
            }
            this.SelectedViewModel = _managePaymentProfilesViewModel;
        }

        private void ManageReturnProfiles()
        {
            if (_manageReturnPolicyProfilesViewModel == null)
            {
                _manageReturnPolicyProfilesViewModel = new ManageReturnPolicyProfilesViewModel(this);
            }
            this.SelectedViewModel = _manageReturnPolicyProfilesViewModel;
        }

        private void ManageShippingProfiles()
        {
            if (_manageShippingProfilesViewModel == null)
            {
                _manageShippingProfilesViewModel = new ManageShippingProfilesViewModel(this);
            }
            this.SelectedViewModel = _manageShippingProfilesViewModel;
        }
        #endregion
    }
}
