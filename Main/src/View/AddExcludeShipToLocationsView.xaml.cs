/*
 * Code-behind for a user control; the constructor loads its XAML-defined layout via
 * InitializeComponent, and the class adds no behavior.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddExcludeShipToLocationsView.xaml
    /// </summary>
    public partial class AddExcludeShipToLocationsView : UserControl
    {
        #region Constructor
        public AddExcludeShipToLocationsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
