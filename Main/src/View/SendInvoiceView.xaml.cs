using System.Collections.ObjectModel;
using System.Windows.Controls;
using Main.DataObject;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SendInvoiceView.xaml
    /// </summary>
    public partial class SendInvoiceView : UserControl
    {
        public SendInvoiceView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list box's selection cannot be bound, so it is copied to the view model.
        /// </summary>
        private void PaymentMethods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Collection<NameValueDOType> paymentMethods = new Collection<NameValueDOType>();
            foreach (NameValueDOType paymentMethod in ((ListBox)sender).SelectedItems)
                paymentMethods.Add(paymentMethod);
            (this.DataContext as SendInvoiceViewModel).SelectedPaymentMethods = paymentMethods;
        }
    }
}
