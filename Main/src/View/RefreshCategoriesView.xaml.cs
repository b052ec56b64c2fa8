/*
 * Code-behind whose only work is loading the control's XAML in the constructor; it holds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshCategoriesView.xaml
    /// </summary>
    public partial class RefreshCategoriesView : UserControl
    {
        public RefreshCategoriesView()
        {
            InitializeComponent();
        }
    }
}
