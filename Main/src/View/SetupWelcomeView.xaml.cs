using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SetupWelcomeView.xaml
    /// </summary>
    public partial class SetupWelcomeView : UserControl
    {
        public SetupWelcomeView()
        {
            InitializeComponent();
        }
    }
}
