using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectCatalogProductView.xaml
    /// </summary>
    public partial class SelectCatalogProductView : UserControl
    {
        public SelectCatalogProductView()
        {
            InitializeComponent();
        }
    }
}
