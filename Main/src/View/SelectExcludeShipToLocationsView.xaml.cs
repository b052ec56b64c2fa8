/*
 * Code-behind whose only work is loading the control's XAML markup in its constructor; it defines
 * no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectExcludeShipToLocationsView.xaml
    /// </summary>
    public partial class SelectExcludeShipToLocationsView : UserControl
    {
        public SelectExcludeShipToLocationsView()
        {
            InitializeComponent();
        }
    }
}
