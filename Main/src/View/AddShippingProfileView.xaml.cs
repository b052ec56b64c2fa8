/*
 * Code-behind for the shipping profile view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddShippingProfileView.xaml
    /// </summary>
    public partial class AddShippingProfileView : UserControl
    {
        public AddShippingProfileView()
        {
            InitializeComponent();
        }
    }
}
