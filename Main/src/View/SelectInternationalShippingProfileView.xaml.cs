/*
 * Code-behind with no logic of its own; the view is declared in XAML, which the constructor loads.
 */
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectInternationalShippingProfileView.xaml
    /// </summary>
    public partial class SelectInternationalShippingProfileView : UserControl
    {
        public SelectInternationalShippingProfileView()
        {
            InitializeComponent();
        }
    }
}
