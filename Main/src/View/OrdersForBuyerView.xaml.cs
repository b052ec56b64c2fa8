/*
 * Code-behind for the buyer's orders screen; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;
using Common;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for OrdersForBuyerView.xaml
    /// </summary>
    public partial class OrdersForBuyerView : UserControl
    {

        public OrdersForBuyerView()
        {
            // Creates the controls defined in the markup.
            InitializeComponent();
        }
    }
}
