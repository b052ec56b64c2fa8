/*
 * Keeps the payment options list box's multi-selection and the view model's SelectedPaymentOptions
 * in step in both directions. When the data context becomes an AddPaymentProfileViewModel, the
 * view listens for that property's changes and copies the options into the list box. A user's
 * selection change builds a new collection from the list box and assigns it back. The
 * _showingSelection flag stops SelectionChanged events that the view itself raises while refilling
 * the list from writing a half-built selection back.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.DataObject;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddPaymentProfileView.xaml
    /// </summary>
    public partial class AddPaymentProfileView : UserControl
    {
        /// <summary>
        /// True only while ShowSelectedPaymentOptions rewrites the list box's selection.
        /// </summary>
        private bool _showingSelection;

        public AddPaymentProfileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list box's selection cannot be bound: the profile's payment options are shown
        /// whenever the view model loads another profile.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AddPaymentProfileViewModel viewModel = e.NewValue as AddPaymentProfileViewModel;
            if (viewModel == null)
                return;

            viewModel.PropertyChanged += (s, args) =>
            {
                if (args.PropertyName == "SelectedPaymentOptions")
                    ShowSelectedPaymentOptions(viewModel);
            };
            ShowSelectedPaymentOptions(viewModel);
        }

        private void ShowSelectedPaymentOptions(AddPaymentProfileViewModel viewModel)
        {
            _showingSelection = true;
            // Clearing first deselects options left from the previous profile; a null collection
            // leaves nothing selected.
            lbPaymentOptions.SelectedItems.Clear();
            if (viewModel.SelectedPaymentOptions != null)
                foreach (NameValueDOType paymentOption in viewModel.SelectedPaymentOptions)
                    lbPaymentOptions.SelectedItems.Add(paymentOption);
            _showingSelection = false;
        }

        private void PaymentOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_showingSelection)
                return;

            // Built from the list box's full selection each time, so the view model receives the
            // whole current set rather than the single change.
            MyObservableCollection<NameValueDOType> paymentOptions = new MyObservableCollection<NameValueDOType>();
            foreach (NameValueDOType paymentOption in lbPaymentOptions.SelectedItems)
                paymentOptions.Add(paymentOption);
            (this.DataContext as AddPaymentProfileViewModel).SelectedPaymentOptions = paymentOptions;
        }
    }
}
