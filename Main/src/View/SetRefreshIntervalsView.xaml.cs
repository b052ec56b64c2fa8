using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SetRefreshIntervalsView.xaml
    /// </summary>
    public partial class SetRefreshIntervalsView : UserControl
    {
        public SetRefreshIntervalsView()
        {
            InitializeComponent();
        }
    }
}
