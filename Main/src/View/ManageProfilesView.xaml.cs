using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageProfilesView.xaml
    /// </summary>
    public partial class ManageProfilesView : UserControl
    {

        public ManageProfilesView()
        {
            // This code-behind only loads the XAML; it holds no other logic.
            InitializeComponent();
        }
    }
}
