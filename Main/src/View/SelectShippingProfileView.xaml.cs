using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectShippingProfileView.xaml
    /// </summary>
    public partial class SelectShippingProfileView : UserControl
    {
        public SelectShippingProfileView()
        {
            InitializeComponent();
        }
    }
}
