/*
 * Code-behind for the order screen; it loads its XAML in the constructor and has no event handlers
 * or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for OrderView.xaml
    /// </summary>
    public partial class OrderView : UserControl
    {

        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public OrderView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
