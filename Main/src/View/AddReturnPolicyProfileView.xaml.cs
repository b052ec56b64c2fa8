/*
 * Code-behind for the return policy editor: it shows or collapses the return details group
 * according to which returns radio button is checked.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddReturnPolicyProfileView.xaml
    /// </summary>
    public partial class AddReturnPolicyProfileView : UserControl
    {
        public AddReturnPolicyProfileView()
        {
            InitializeComponent();
        }
        private void rbReturnsNotAccepted_Checked(object sender, RoutedEventArgs e)
        {
            // Collapsed rather than Hidden, so the group also gives up its layout space.
            grpReturnDetails.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void rbReturnsAccepted_Checked(object sender, RoutedEventArgs e)
        {
            grpReturnDetails.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
