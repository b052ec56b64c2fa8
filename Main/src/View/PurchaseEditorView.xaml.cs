using System;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for PurchaseEditorView.xaml
    /// </summary>
    public partial class PurchaseEditorView : UserControl
    {
        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public PurchaseEditorView()
        {
            InitializeComponent();
        }
        #endregion

        // EVENTS ///////////////////////////////////////////////////////////////////////////
        #region Events

        // Called whenever the 'Add Purchase Transaction' button is clicked
        private void AddPurchaseTransactionButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored while the data context is not a PurchaseEditorViewModel, for
            // example before one is assigned.
            if ((this.DataContext as PurchaseEditorViewModel) == null)
            {
                return;
            }

            // Invoke the relevant method on the VM
            PurchaseEditorViewModel vm = (this.DataContext as PurchaseEditorViewModel);
            vm.AddPurchaseTransactionIfNeeded();
        }


        // Called whenever the 'Delete Purchase Transaction' button is clicked
        private void DeletePurchaseTransactionButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored without a PurchaseEditorViewModel data context.
            if ((this.DataContext as PurchaseEditorViewModel) == null)
            {
                return;
            }

            // Get the index from the button's tag
            if ((sender as Button) == null)
            {
                return;
            }
            // The button's Tag holds the index of the transaction to delete. Tag "3" gives 3, a
            // null Tag gives 0, and non-numeric text throws a FormatException.
            int index = Convert.ToInt32((sender as Button).Tag);

            // Invoke the relevant method on the VM
            PurchaseEditorViewModel vm = (this.DataContext as PurchaseEditorViewModel);
            vm.DeletePurchaseTransaction(index);
        }
        #endregion
    }

}
