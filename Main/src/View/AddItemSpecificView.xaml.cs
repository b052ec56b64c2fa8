using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddItemSpecificView.xaml
    /// </summary>
    public partial class AddItemSpecificView : UserControl
    {
        public AddItemSpecificView()
        {
            InitializeComponent();
        }
    }
}
