/*
 * Code-behind for a product grid that passes user actions to the ShowProductsViewModel held in
 * DataContext. Double-clicks and committed row edits load or save one product, and selection
 * changes copy the grid's selected rows into vm.SelectedProducts. Menu handlers export the grid to
 * a file under the user's profile and open it. On load, a text column is appended for each custom
 * field. The preview mouse handlers share ignoreSelectedRows and startPoint so that pressing on an
 * already selected row keeps a multi-row selection, and moving far enough starts a drag of
 * vm.SelectedProducts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using Main.DataObject;
using Main.ViewModel;
using System.Diagnostics;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ShowProductsView.xaml
    /// </summary>
    public partial class ShowProductsView : UserControl
    {
        /// <summary>
        /// Set when the left button goes down on a row that is already selected, which suppresses
        /// the grid's own click handling; the button-up handler clears it and then narrows the
        /// selection to that row.
        /// </summary>
        private bool ignoreSelectedRows = false; // Workaround for keeping selection while dragging

        public ShowProductsView()
        {
            InitializeComponent();
        }

        private void dgProducts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var vm = DataContext as ShowProductsViewModel;
            if (vm == null)
                return;

            // The handler is cast to work on a DataGridRow sender; the row's bound item becomes
            // SelectedProduct before the command runs, so the command acts on the clicked product.
            var selectedProduct = (sender as DataGridRow).Item as ProductDOType;
            vm.SelectedProduct = selectedProduct;
            // The command takes no parameter and reads the SelectedProduct set just above.
            vm.LoadProductInEditorCommand.Execute(null);
        }

        /// <summary>
        /// Runs whenever a row edit ends. A cancelled edit is skipped; every committed edit is
        /// passed to SaveChangesToProduct.
        /// </summary>
        private void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Cancel)
                return;
            var vm = DataContext as ShowProductsViewModel;

            if (vm == null)
                return;

            // The edited object is cast with as, so an item of another type reaches
            // SaveChangesToProduct as null.
            var element = e.Row.Item as ProductDOType;
            vm.SaveChangesToProduct(element);
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged from combo boxes inside cells bubbles up to the grid; returning
            // here keeps those events from replacing the product selection.
            if (e.OriginalSource is ComboBox)
                return;

            e.Handled = true;
            var vm = DataContext as ShowProductsViewModel;
            if (vm == null)
                return;

            if ((sender as DataGrid) == null)
                return;

            var dataGrid = sender as DataGrid;

            // A new collection is built on every change and assigned as a whole, so an empty
            // selection gives an empty collection rather than null.
            var selItems = new MyObservableCollection<ProductDOType>();

            if (dataGrid.SelectedItems != null && dataGrid.SelectedItems.Count > 0)
            {
                foreach (var item in dataGrid.SelectedItems)
                {
                    // Each item is cast with as, so an item that is not a ProductDOType is added
                    // as null.
                    selItems.Add(item as ProductDOType);
                }
            }

            vm.SelectedProducts = selItems;
        }

        private void btnBulkRevisePicturesOfSelectedProduct_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var vm = DataContext as ShowProductsViewModel;
            if (vm == null)
                return;

            // With nothing selected, an error is shown through the view model and no folder dialog
            // opens.
            if (vm.SelectedProducts == null || vm.SelectedProducts.Count == 0)
            {
                (DataContext as ShowProductsViewModel).Message = new ErrorMessageType(
                  "At least one product must be selected.");
                return;
            }

            // A WinForms folder dialog is used from WPF, which needs the System.Windows.Forms
            // assembly.
            var openDlg = new System.Windows.Forms.FolderBrowserDialog();
            openDlg.Description = "Select new directory for pictures";
            openDlg.ShowNewFolderButton = true;
            var result = openDlg.ShowDialog();

            // Check for result
            if (    result != System.Windows.Forms.DialogResult.OK
                 || string.IsNullOrWhiteSpace(openDlg.SelectedPath))
                return;

            // Only an OK result with a non-blank path gets here; the path goes unchanged to the
            // view model for the selected products.
            string selectedDirectory = openDlg.SelectedPath;

            (DataContext as ShowProductsViewModel).ReviseDirectoryOfSelectedProducts(selectedDirectory);
        }

        private void cmb_Commands_Loaded(object sender, RoutedEventArgs e)
        {
            // Two passes: each item is first measured at unconstrained size, then every item is
            // given the widest width. For example, desired widths of 80, 120 and 95 all become
            // 120. Every item is cast to FrameworkElement.
            var maxWidth = 0.0;

            foreach (var item in cmb_Commands.Items)
            {
                var element = item as FrameworkElement;
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                if (element.DesiredSize.Width > maxWidth)
                    maxWidth = element.DesiredSize.Width;
            }
            foreach (var item in cmb_Commands.Items)
            {
                var element = item as FrameworkElement;
                element.Width = maxWidth;
            }

            e.Handled = true;
        }

        private void MenuItemExportAsCSV_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ShowProductsViewModel;

            if (vm == null)
            {
                e.Handled = true;
                return;
            }
            // The export handlers share one pattern: post a message, build a fixed path in a
            // WonderLister folder under the user profile, export dgProducts, open the file with
            // Process.Start, then post the final path.
            vm.Message = new InfoMessageType("Exporting data as CSV. Please stand by...");
            //===============
            // This does not support changing the "last saved" directory for now.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            // The file name is fixed, so every CSV export targets the same path.
            var strActualFilePath = System.IO.Path.Combine(path, "WonderLister\\Products.csv");
            Common.GridUtil.ExportGridAsCSV(this.dgProducts, strActualFilePath);
            // A bare file path passed to Process.Start opens the file in the program the shell
            // associates with its extension.
            Process.Start(strActualFilePath);
            vm.Message = new InfoMessageType(string.Format("CSV file created as {0}", strActualFilePath));
            //===============
            e.Handled = true;
        }

        private void MenuItemExportAsHTML_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ShowProductsViewModel;

            if (vm == null)
            {
                e.Handled = true;
                return;
            }

            vm.Message = new InfoMessageType("Exporting data as HTML. Please stand by...");
            //===============
            // This does not support changing the "last saved" directory for now.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            // The file name is fixed, so every HTML export targets the same path.
            var strActualFilePath = System.IO.Path.Combine(path, "WonderLister\\Products.html");
            GridUtil.ExportGridAsHTML(this.dgProducts, strActualFilePath);
            Process.Start(strActualFilePath);
            vm.Message = new InfoMessageType(string.Format("HTML file created as {0}", strActualFilePath));
            //===============
            e.Handled = true;
        }

        private void MenuItemExportAsRTF_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ShowProductsViewModel;

            if (vm == null)
            {
                e.Handled = true;
                return;
            }

            vm.Message = new InfoMessageType("Exporting data as RTF. Please stand by...");
            //===============
            // This does not support changing the "last saved" directory for now.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            // The file name is fixed, so every RTF export targets the same path.
            var strActualFilePath = System.IO.Path.Combine(path, "WonderLister\\Products.rtf");
            GridUtil.ExportGridAsRTF(this.dgProducts, strActualFilePath);
            Process.Start(strActualFilePath);
            vm.Message = new InfoMessageType(string.Format("RTF file created as {0}", strActualFilePath));
            //===============
            e.Handled = true;
        }

        private void MenuItemExportAsPDF_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ShowProductsViewModel;

            if (vm == null)
            {
                e.Handled = true;
                return;
            }

            vm.Message = new InfoMessageType("Exporting data as PDF. Please stand by...");
            //===============
            // This does not support changing the "last saved" directory for now.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            var strActualFilePath = System.IO.Path.Combine(path, "WonderLister\\Products.pdf");
            // Unlike the other exports, the PDF export also passes the title "Products".
            GridUtil.ExportGridAsPDF(this.dgProducts, strActualFilePath, "Products");
            Process.Start(strActualFilePath);
            vm.Message = new InfoMessageType(string.Format("PDF file created as {0}", strActualFilePath));
            //===============
            e.Handled = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // XAML not capable of adding custom fields dynamically.. So it must be done in
            // code once the control is loaded...
            AddCustomFields();
        }

        private void AddCustomFields()
        {
            var vm = DataContext as ShowProductsViewModel;
            if (vm == null)
                return;
            // Nothing is added when the view model returns null or an empty list.
            var customFields = vm.GetListOfCustomFields();
            if (customFields == null || customFields.Length == 0)
                return;
            foreach (var customField in customFields)
            {
                var quantityColumn = new DataGridTextColumn();
                // The header wraps the field name in braces so custom columns stand apart from the
                // fixed ones.
                quantityColumn.Header = "{Custom field: " + customField + "}";
                // The path in brackets binds through an indexer on the row item; a field named
                // Color binds to item["Color"]. TwoWay with the PropertyChanged trigger writes
                // every keystroke back to the item.
                var qtyBinding =
                    new System.Windows.Data.Binding("[" + customField +"]");
                qtyBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
                qtyBinding.UpdateSourceTrigger = 
                    System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                quantityColumn.Binding = qtyBinding;
                dgProducts.Columns.Add(quantityColumn);
            }
        }

        /// <summary>
        /// Press position relative to the root element; it is null whenever no drag should start.
        /// </summary>
        private System.Nullable<System.Windows.Point> startPoint;
        
        private void dgProducts_PreviewMouseLeftButtonDown(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // The walk up the visual tree finds the row that encloses the clicked element. Marking
            // the press as handled on a selected row stops the grid from collapsing a multi-row
            // selection before a drag. A press outside any row, such as on a header, clears
            // startPoint so no drag starts.
            startPoint = e.GetPosition(null);
            // Get the row
            DependencyObject dep = (DependencyObject)e.OriginalSource;
            while ((dep != null) && !(dep is DataGridRow))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            if (dep is DataGridRow)
            {
                if (this.dgProducts.SelectedItems.Contains((dep as DataGridRow).Item))
                {
                    e.Handled = true;
                    ignoreSelectedRows = true;
                }
            }
            else
                startPoint = null;
        }

        private void dgProducts_PreviewMouseLeftButtonUp(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // Acts only after a press that the down handler suppressed.
            if (!ignoreSelectedRows)
                return;

            ignoreSelectedRows = false;
            // Get the row
            DependencyObject dep = (DependencyObject)e.OriginalSource;
            while ((dep != null) && !(dep is DataGridRow))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            if (dep is DataGridRow)
            {
                // The press ended without a drag, so the selection is narrowed to this row, which
                // is what the grid would have done on the press.
                this.dgProducts.SelectedItem = (dep as DataGridRow).Item;
                e.Handled = true;
            }
        }

        private void dgProducts_PreviewMouseMove(object sender,
            System.Windows.Input.MouseEventArgs e)
        {
            var vm = DataContext as ShowProductsViewModel;
            // Nothing is dragged while the view model holds no selection collection.
            if (vm.SelectedProducts == null)
                return;
            if (startPoint != null && startPoint.HasValue)
            {
                var mousePos = e.GetPosition(null);
                // Start position minus current position. A drag starts only while the left button
                // is held and either axis exceeds the system minimum; with a minimum of 4, a move
                // of 5 pixels sideways starts one.
                var diff = startPoint.Value - mousePos;
                if (e.LeftButton == MouseButtonState.Pressed &&
                    (Math.Abs(diff.X) > System.Windows.SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > System.Windows.SystemParameters.MinimumVerticalDragDistance))
                {
                    // Drop targets must ask for the "SelectedRows" format, and they receive the
                    // view model's selection collection.
                    var dataObj = new System.Windows.DataObject("SelectedRows", vm.SelectedProducts);
                    // DoDragDrop returns only after the drop or the cancel.
                    DragDrop.DoDragDrop(dgProducts, dataObj, DragDropEffects.Link);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Cancels the drag on Escape, drops when the left button is released, else continues.
        /// </summary>
        private void dgProducts_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                // Clearing startPoint after a cancel or drop keeps later mouse moves from starting
                // another drag until a new press is recorded.
                e.Action = DragAction.Cancel;
                startPoint = null;
            }
            else if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) == 0)
            {
                e.Action = DragAction.Drop;
                startPoint = null;
            }
            else
                e.Action = DragAction.Continue;
        }

    }
}
