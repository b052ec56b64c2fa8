/*
 * Code-behind that loads the XAML layout in its constructor. Its Loaded handler has an empty body.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for CreateListingView.xaml
    /// </summary>
    public partial class CreateListingView : UserControl
    {
        public CreateListingView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
        }
    }
}
