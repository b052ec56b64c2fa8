/*
 * Code-behind for the query screen; it loads its XAML and declares no fields or handlers of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for QueryView.xaml
    /// </summary>
    public partial class QueryView : UserControl
    {

        // CLASS VARIABLE DECLARATIONS //////////////////////////////////////////////////////
        #region Class Variable Declarations

        #endregion


        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public QueryView()
        {
            // Creates the controls and bindings declared in the XAML markup.
            InitializeComponent();
        }
        #endregion
    }
}
