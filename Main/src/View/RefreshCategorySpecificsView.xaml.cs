/*
 * Code-behind that only calls InitializeComponent to build the control from its XAML, with no
 * further logic or state.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshCategorySpecificsView.xaml
    /// </summary>
    public partial class RefreshCategorySpecificsView : UserControl
    {
        public RefreshCategorySpecificsView()
        {
            InitializeComponent();
        }
    }
}
