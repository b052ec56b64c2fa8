using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectFormatAndPricingView.xaml
    /// </summary>
    public partial class SelectFormatAndPricingView : UserControl
    {
        public SelectFormatAndPricingView()
        {
            InitializeComponent();
        }
    }
}
