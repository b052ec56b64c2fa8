/*
 * Code-behind for a user control whose only work is loading its XAML-defined layout through
 * InitializeComponent.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BulkListerView.xaml
    /// </summary>
    public partial class BulkListerView : UserControl
    {
        #region Constructor
        public BulkListerView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
