/*
 * Code-behind for the picture library screen; its only work is loading the XAML, and its
 * variable-declaration region holds no fields.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for PictureLibraryView.xaml
    /// </summary>
    public partial class PictureLibraryView : UserControl
    {

        // CLASS VARIABLE DECLARATIONS //////////////////////////////////////////////////////
        #region Class Variable Declarations

        #endregion


        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public PictureLibraryView()
        {
            // Builds the controls and bindings declared in the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
