/*
 * Code-behind with no logic of its own; the constructor only loads the view's XAML.
 */
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectDomesticShippingServicesView.xaml
    /// </summary>
    public partial class SelectDomesticShippingServicesView : UserControl
    {
        public SelectDomesticShippingServicesView()
        {
            InitializeComponent();
        }
    }
}
