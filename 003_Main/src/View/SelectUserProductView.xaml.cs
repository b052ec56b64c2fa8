using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectUserProductView.xaml
    /// </summary>
    public partial class SelectUserProductView : UserControl
    {
        public SelectUserProductView()
        {
            InitializeComponent();
        }
    }
}
