/*
 * Code-behind that only loads the control's XAML markup in its constructor, adding no handlers or
 * state.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefresheBayDetailsView.xaml
    /// </summary>
    public partial class RefresheBayDetailsView : UserControl
    {
        public RefresheBayDetailsView()
        {
            InitializeComponent();
        }
    }
}
