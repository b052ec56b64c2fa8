using System.Windows.Controls;
using System.Windows;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddDomesticShippingProfileView.xaml
    /// </summary>
    public partial class AddDomesticShippingProfileView : UserControl
    {
        /// <summary>
        /// Constructor for Add Domestic Shipping Profile View
        /// </summary>
        public AddDomesticShippingProfileView()
        {
            // Only loads the XAML. Flat and Calculated share a group name, so at most one is
            // checked.
            InitializeComponent();
        }


    }
}
