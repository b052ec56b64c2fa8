/*
 * Exports the sales grid to CSV, HTML, RTF or PDF files and passes committed row edits back to the
 * view model. Each export handler runs the same steps: find the ConsignorReportViewModel in
 * DataContext, post a progress message, build a fixed path under the user's profile folder, have
 * GridUtil write dgSalesReport there, open the file, then post the path. Every handler does
 * nothing when DataContext is not a ConsignorReportViewModel, because messages and saves go
 * through it.
 */
namespace Main.View
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using Common;
    using Main.DataObject;
    using Main.ViewModel;

    /// <summary>
    /// Interaction logic for ConsignorReportView.xaml
    /// </summary>
    public partial class ConsignorReportView : UserControl
    {
        #region Constructor
        public ConsignorReportView()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The file name is fixed, so every CSV export writes to the same path in the profile
        /// subfolder.
        /// </summary>
        private void MenuItemExportAsCSV_Click(object sender, RoutedEventArgs e)
        {
            ConsignorReportViewModel viewModel = this.DataContext as ConsignorReportViewModel;
            if (viewModel == null)
            {
                return;
            }

            // The completion message below replaces this one; if the export or opening the file
            // throws, it is never posted and this text remains.
            viewModel.Message = new InfoMessageType("Exporting data as CSV. Please stand by...");
            string homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Path.Combine roots the relative subfolder path at the profile folder, so the file
            // lands under the current user's profile rather than the working directory.
            string fullFileName = System.IO.Path.Combine(homeDir, @"WonderLister\ConsignorReport.csv");
            GridUtil.ExportGridAsCSV(dgSalesReport, fullFileName);
            // Passing a file path to Process.Start opens it in the application the system
            // associates with its extension.
            System.Diagnostics.Process.Start(fullFileName);
            viewModel.Message = new InfoMessageType(string.Format("CSV file created as {0}", fullFileName));
        }

        /// <summary>
        /// Same steps as the CSV export, writing ConsignorReport.html through
        /// GridUtil.ExportGridAsHTML.
        /// </summary>
        private void MenuItemExportAsHTML_Click(object sender, RoutedEventArgs e)
        {
            ConsignorReportViewModel viewModel = this.DataContext as ConsignorReportViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.Message = new InfoMessageType("Exporting data as HTML. Please stand by...");
            string homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string fullFileName = System.IO.Path.Combine(homeDir, @"WonderLister\ConsignorReport.html");
            GridUtil.ExportGridAsHTML(dgSalesReport, fullFileName);
            System.Diagnostics.Process.Start(fullFileName);
            viewModel.Message = new InfoMessageType(string.Format("HTML file created as {0}", fullFileName));
        }

        private void MenuItemExportAsRTF_Click(object sender, RoutedEventArgs e)
        {
            ConsignorReportViewModel viewModel = this.DataContext as ConsignorReportViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.Message = new InfoMessageType("Exporting data as RTF. Please stand by...");
            string homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string fullFileName = System.IO.Path.Combine(homeDir, @"WonderLister\ConsignorReport.rtf");
            GridUtil.ExportGridAsRTF(dgSalesReport, fullFileName);
            System.Diagnostics.Process.Start(fullFileName);
            viewModel.Message = new InfoMessageType(string.Format("RTF file created as {0}", fullFileName));
        }

        /// <summary>
        /// Same steps again; only the PDF export passes a title, "Consignor Report", to GridUtil.
        /// </summary>
        private void MenuItemExportAsPDF_Click(object sender, RoutedEventArgs e)
        {
            ConsignorReportViewModel viewModel = this.DataContext as ConsignorReportViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.Message = new InfoMessageType("Exporting data as PDF. Please stand by...");
            string homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string fullFileName = System.IO.Path.Combine(homeDir, @"WonderLister\ConsignorReport.pdf");
            GridUtil.ExportGridAsPDF(dgSalesReport, fullFileName, "Consignor Report");
            System.Diagnostics.Process.Start(fullFileName);
            viewModel.Message = new InfoMessageType(string.Format("PDF file created as {0}", fullFileName));
        }

        private void dgSalesReport_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Cancelled edits return here, so the view model never saves values the user
            // abandoned.
            if (e.EditAction == DataGridEditAction.Cancel)
            {
                return;
            }

            ConsignorReportViewModel viewModel = this.DataContext as ConsignorReportViewModel;
            if (viewModel == null)
            {
                return;
            }

            // The as cast yields null when the row's item is not a SaleReportItemDO, and that null
            // is what SaveChangesToRow receives.
            viewModel.SaveChangesToRow(e.Row.Item as SaleReportItemDO);
        }
        #endregion
    }
}
