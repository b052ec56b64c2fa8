/*
 * Code-behind for the preferences screen; it only loads its XAML and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManagePreferencesView.xaml
    /// </summary>
    public partial class ManagePreferencesView : UserControl
    {

        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public ManagePreferencesView()
        {
            // Creates the controls declared in the XAML markup.
            InitializeComponent();
        }
        #endregion
    }
}
