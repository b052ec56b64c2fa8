/*
 * Code-behind for a user control whose constructor builds its XAML-defined layout via
 * InitializeComponent and does nothing more.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DashboardWidgetView.xaml
    /// </summary>
    public partial class DashboardWidgetView : UserControl
    {
        #region Constructor
        public DashboardWidgetView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
