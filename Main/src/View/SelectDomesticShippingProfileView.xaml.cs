/*
 * Code-behind that only builds the control from its XAML markup in the constructor; it adds no
 * handlers, fields or other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectDomesticShippingProfileView.xaml
    /// </summary>
    public partial class SelectDomesticShippingProfileView : UserControl
    {
        public SelectDomesticShippingProfileView()
        {
            InitializeComponent();
        }
    }
}
