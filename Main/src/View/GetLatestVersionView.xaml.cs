/*
 * Code-behind for a user control whose constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for GetLatestVersionView.xaml
    /// </summary>
    public partial class GetLatestVersionView : UserControl
    {
        #region Constructor
        public GetLatestVersionView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
