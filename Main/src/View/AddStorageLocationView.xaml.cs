/*
 * Code-behind for a user control that only builds its XAML-defined layout in the constructor
 * through InitializeComponent.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddStorageLocationView.xaml
    /// </summary>
    public partial class AddStorageLocationView : UserControl
    {
        #region Constructor
        public AddStorageLocationView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
