/*
 * Code-behind for a user control whose constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddDisputeView.xaml
    /// </summary>
    public partial class AddDisputeView : UserControl
    {
        #region Constructor
        public AddDisputeView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
