/*
 * Code-behind with no logic beyond the constructor, which builds the control from its XAML markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshCompatibilitiesView.xaml
    /// </summary>
    public partial class RefreshCompatibilitiesView : UserControl
    {
        public RefreshCompatibilitiesView()
        {
            InitializeComponent();
        }
    }
}
