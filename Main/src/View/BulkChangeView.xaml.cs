using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for BulkChangeView.xaml
    /// </summary>
    public partial class BulkChangeView : UserControl
    {
        public BulkChangeView()
        {
            InitializeComponent();
        }
    }
}
