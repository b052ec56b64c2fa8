/*
 * Code-behind that only loads the order management screen's XAML and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;
using Common;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageOrdersView.xaml
    /// </summary>
    public partial class ManageOrdersView : UserControl
    {

        public ManageOrdersView()
        {
            InitializeComponent();
        }
    }
}
