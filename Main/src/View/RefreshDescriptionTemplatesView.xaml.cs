/*
 * Code-behind that only builds the control from its XAML markup in the constructor; no handlers,
 * fields or state are defined here.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshDescriptionTemplatesView.xaml
    /// </summary>
    public partial class RefreshDescriptionTemplatesView : UserControl
    {
        public RefreshDescriptionTemplatesView()
        {
            InitializeComponent();
        }
    }
}
