using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for MarkOrderAsPaidView.xaml
    /// </summary>
    public partial class MarkOrderAsPaidView : UserControl
    {
        public MarkOrderAsPaidView()
        {
            // Builds the controls declared in MarkOrderAsPaidView.xaml; no other code-behind.
            InitializeComponent();
        }
    }
}
