using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ToolsOptionsView.xaml
    /// </summary>
    public partial class ToolsOptionsView : UserControl
    {
        public ToolsOptionsView()
        {
            InitializeComponent();
        }
    }
}
