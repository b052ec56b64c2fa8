using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ProductLedgerReportView.xaml
    /// </summary>
    public partial class ProductLedgerReportView : UserControl
    {

        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Default constructor
        public ProductLedgerReportView()
        {
            InitializeComponent();
        }
        #endregion


        // EVENTS ///////////////////////////////////////////////////////////////////////////
        #region Events

        // Called when user clicks the Export As CSV menu item
        private void MenuItemExportAsCSV_Click(object sender, RoutedEventArgs e)
        {
            // Get a reference to the data context
            ProductLedgerReportViewModel vm = this.DataContext as ProductLedgerReportViewModel;
            // Without a report view model there is nowhere to show progress, so the export is
            // skipped entirely and no file is written.
            if (vm == null)
            {
                return;
            }

            // Let the user know what is happening
            vm.Message = new Common.InfoMessageType("Exporting data as CSV. Please stand by...");


            // Export the grid
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // The path is fixed under the user profile, for example
            // C:\Users\name\WonderLister\ProductLedger.csv. Every CSV export targets this same
            // file, and the WonderLister folder is not created here.
            string csvFilePath = System.IO.Path.Combine(userFolder, "WonderLister\\ProductLedger.csv");
            // The file must be fully written before it is opened. Process.Start opens it with the
            // program registered for .csv and throws a Win32Exception if there is none.
            GridUtil.ExportGridAsCSV(dgProductLedger, csvFilePath);


            // View the exported data
            System.Diagnostics.Process.Start(csvFilePath);


            // Let the user know that it's complete
            vm.Message = new Common.InfoMessageType(string.Format("CSV file created as {0}", csvFilePath));
        }


        // Called when user clicks the Export As HTML menu item
        private void MenuItemExportAsHTML_Click(object sender, RoutedEventArgs e)
        {
            // Get a reference to the data context
            ProductLedgerReportViewModel vm = this.DataContext as ProductLedgerReportViewModel;
            if (vm == null)
            {
                return;
            }

            // Let the user know what is happening
            vm.Message = new Common.InfoMessageType("Exporting data as HTML. Please stand by...");


            // Export the grid
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Same fixed-path rule as the CSV export, with an .html extension.
            string htmlFilePath = System.IO.Path.Combine(userFolder, "WonderLister\\ProductLedger.html");
            // Export finishes before Process.Start opens the file in the program registered for
            // .html.
            GridUtil.ExportGridAsHTML(dgProductLedger, htmlFilePath);


            // View the exported data
            System.Diagnostics.Process.Start(htmlFilePath);


            // Let the user know that it's complete
            vm.Message = new Common.InfoMessageType(string.Format("HTML file created as {0}", htmlFilePath));
        }


        // Called when user clicks the Export As RTF menu item
        private void MenuItemExportAsRTF_Click(object sender, RoutedEventArgs e)
        {
            // Get a reference to the data context
            ProductLedgerReportViewModel vm = this.DataContext as ProductLedgerReportViewModel;
            if (vm == null)
            {
                return;
            }

            // Let the user know what is happening
            vm.Message = new Common.InfoMessageType("Exporting data as RTF. Please stand by...");
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Same fixed-path rule as the CSV export, with an .rtf extension.
            string rtfFilePath = System.IO.Path.Combine(userFolder, "WonderLister\\ProductLedger.rtf");
            // Export finishes before Process.Start opens the file in the program registered for
            // .rtf.
            GridUtil.ExportGridAsRTF(dgProductLedger, rtfFilePath);


            // View the exported data
            System.Diagnostics.Process.Start(rtfFilePath);


            // Let the user know that it's complete
            vm.Message = new Common.InfoMessageType(string.Format("RTF file created as {0}", rtfFilePath));
        }


        // Called when user clicks the Export As PDF menu item
        private void MenuItemExportAsPDF_Click(object sender, RoutedEventArgs e)
        {
            // Get a reference to the data context
            ProductLedgerReportViewModel vm = this.DataContext as ProductLedgerReportViewModel;
            if (vm == null)
            {
                return;
            }

            // Let the user know what is happening
            vm.Message = new Common.InfoMessageType("Exporting data as PDF. Please stand by...");
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Same fixed-path rule as the CSV export, with a .pdf extension.
            string pdfFilePath = System.IO.Path.Combine(userFolder, "WonderLister\\ProductLedger.pdf");
            // Only the PDF export also passes the report name, "Product Ledger", to GridUtil.
            GridUtil.ExportGridAsPDF(dgProductLedger, pdfFilePath, "Product Ledger");


            // View the exported data
            System.Diagnostics.Process.Start(pdfFilePath);


            // Let the user know that it's complete
            vm.Message = new Common.InfoMessageType(string.Format("PDF file created as {0}", pdfFilePath));
        }
        #endregion
    }
}
