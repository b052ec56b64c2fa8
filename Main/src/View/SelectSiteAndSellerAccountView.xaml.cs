using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectSiteAndSellerAccountView.xaml
    /// </summary>
    public partial class SelectSiteAndSellerAccountView : UserControl
    {
        public SelectSiteAndSellerAccountView()
        {
            // Loads and wires up the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
