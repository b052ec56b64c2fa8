/*
 * Code-behind for a user control; the constructor only loads its XAML-defined layout through
 * InitializeComponent, adding no behavior.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;
    using Main.DataObject;
    using Main.ViewModel;

    /// <summary>
    /// Interaction logic for DashboardView.xaml
    /// </summary>
    public partial class DashboardView : UserControl
    {
        #region Constructor
        public DashboardView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
