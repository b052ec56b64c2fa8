/*
 * Code-behind with no logic of its own; the view's behaviour is declared in its XAML, which the
 * constructor loads.
 */
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectCategorySpecificListingPropertiesView.xaml
    /// </summary>
    public partial class SelectCategorySpecificListingPropertiesView : UserControl
    {
        public SelectCategorySpecificListingPropertiesView()
        {
            InitializeComponent();
        }
    }
}
