/*
 * Code-behind with no logic beyond loading the control's XAML layout in its constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for CreateListingForSchedulingView.xaml
    /// </summary>
    public partial class CreateListingForSchedulingView : UserControl
    {
        public CreateListingForSchedulingView()
        {
            InitializeComponent();
        }
    }
}
