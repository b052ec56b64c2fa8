/*
 * Shows a Windows Forms print preview for a WPF DataGrid. PrintPreview builds a PrintDocument,
 * names it after the title when one is given, wires its print events and opens a modal preview
 * dialog. The dialog raises PrintPage to render pages, and the page handler hands all drawing to
 * the partial method PrintHeaders.
 */
using System.Drawing.Printing;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Common
{
    public partial class PrintDataGrid
    {
        System.Windows.Controls.DataGrid _dg;
        string _docTitle;

        public PrintDataGrid(System.Windows.Controls.DataGrid dg, string docTitle)
        {
            _dg = dg;
            _docTitle = docTitle;
        }

        public void PrintPreview()
        {
            PrintDocument printDoc = new PrintDocument();
            if (System.String.IsNullOrWhiteSpace(_docTitle) == false)
            {
                printDoc.DocumentName = _docTitle;
            }
            printDoc.BeginPrint += new PrintEventHandler(printDoc_BeginPrint);
            printDoc.EndPrint += new PrintEventHandler(printDoc_EndPrint);
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);

            PrintPreviewDialog previewDialog = new PrintPreviewDialog()
            {
                Document = printDoc
            };
            // ShowDialog blocks until the user closes the preview. PrintPage never sets
            // HasMorePages, which defaults to false, so each print run produces a single page.
            previewDialog.ShowDialog();
        }

        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
        }

        private void printDoc_EndPrint(object sender, PrintEventArgs e)
        {
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintHeaders();
        }

        /// <summary>
        /// C# allows a partial method with no implementing declaration, and in that case calls to
        /// it do nothing.
        /// </summary>
        partial void PrintHeaders();
        
    }
}
