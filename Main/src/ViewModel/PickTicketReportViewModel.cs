/*
 * Initialize asks DbManager for pick list rows for a set of order line IDs and copies four fields
 * into a new table, exposed as the DataView PickTicketReport for binding. ConvertToPDFCommand runs
 * ConvertToPDF, which reads that view's underlying table, picks a per-day file path and hands both
 * to the static CreatePdf, then opens the result. PickTicketReport is the only state the two steps
 * share, so the command depends on an earlier Initialize with a non-empty ID list. Progress and
 * errors go to the user through Message.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using Common;
using Main.Helper;

using System.Diagnostics;

namespace Main.ViewModel
{
    /// <summary>
    /// Builds the pick ticket table (picture path, title, quantity, bin) for chosen order lines and
    /// exports it to PDF.
    /// </summary>
    public class PickTicketReportViewModel : BaseViewModel
    {

        /// <summary>
        /// Created lazily on first read of ConvertToPDFCommand and reused; the command parameter is
        /// ignored.
        /// </summary>
        private RelayCommand _convertToPDFCommand;
        public RelayCommand ConvertToPDFCommand
        {
            get
            {
                if (_convertToPDFCommand == null)
                {
                    _convertToPDFCommand = new RelayCommand(param => ConvertToPDF());
                }
                return _convertToPDFCommand;
            }
        }

        private DataView _pickTicketReport;
        /// <summary>
        /// Replaced as a whole by Initialize; SetNotifyingProperty raises change notification so a
        /// bound grid shows the new rows.
        /// </summary>
        public DataView PickTicketReport
        {
            get
            {
                return _pickTicketReport;
            }
            set
            {
                SetNotifyingProperty(() => PickTicketReport, ref _pickTicketReport, value);
            }
        }

        public PickTicketReportViewModel(BaseViewModel owner) : base(owner) 
        {
            this.Header = "Pick Ticket Report";
        }

        #region "Main methods"
        /// <summary>
        /// A null or empty ID list only sets an error message, and PickTicketReport stays as it
        /// was.
        /// </summary>
        public void Initialize(List<string> orderLineItemIDs)
        {
            if (orderLineItemIDs == null || orderLineItemIDs.Count == 0)
            {
                this.Message = new ErrorMessageType("No sales specified for creating Pick Ticket Report.");
                return;
            }

            // Each result row must have LocalPath, Title, QuantityPurchased and StorageLocationBin
            // columns, or the DataRow indexer below throws.
            DataTable results = DbManager.GetPickListReport(orderLineItemIDs);

            // Copies the query results into a fixed four-column table; "PictureSource" is the name
            // CreatePdf looks for to draw images.
            DataTable dt = new DataTable();

            DataColumn pictureSourceColumn = new DataColumn("PictureSource", typeof(string));
            DataColumn titleColumn = new DataColumn("Title", typeof(string));
            // Typed Int32 so CreatePdf right-aligns it; a QuantityPurchased value that cannot
            // convert to Int32 throws on assignment, while DBNull is stored as is.
            DataColumn quantityColumn = new DataColumn("Quantity", typeof(Int32));
            DataColumn binColumn = new DataColumn("Bin", typeof(string));

            dt.Columns.Add(pictureSourceColumn);
            dt.Columns.Add(titleColumn);
            dt.Columns.Add(quantityColumn);
            dt.Columns.Add(binColumn);

            foreach (DataRow resultRow in results.Rows)
            {
                DataRow dataRow = dt.NewRow();

                dataRow[pictureSourceColumn] = resultRow["LocalPath"];
                dataRow[titleColumn] = resultRow["Title"];
                dataRow[quantityColumn] = resultRow["QuantityPurchased"];
                dataRow[binColumn] = resultRow["StorageLocationBin"];

                dt.Rows.Add(dataRow);
            }

            // The view is over the new table dt, so ConvertToPDF gets these four columns back
            // through its Table property.
            this.PickTicketReport = dt.AsDataView();
        }
        /// <summary>
        /// Saves under the user profile in WonderLister\Reports and opens the file in the default
        /// viewer; an earlier export on the same day is overwritten.
        /// </summary>
        private void ConvertToPDF()
        {
            this.Message = new InfoMessageType("Exporting data as PDF. Please stand by...");

            string strUserFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // CreateDirectory builds every missing level, both WonderLister and Reports.
            string reportsFolderPath = Path.Combine(strUserFolder, "WonderLister\\Reports");
            if (!Directory.Exists(reportsFolderPath))
            {
                Directory.CreateDirectory(reportsFolderPath);
            }
            // Month and day are not zero-padded, so month 3, day 7 gives a name ending "_3_7.pdf";
            // every export on one day maps to the same file.
            string pickTicketReportFilePath = Path.Combine(
                        reportsFolderPath,
                        "PickTicket_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + ".pdf");

            // Throws if Initialize has not set PickTicketReport.
            DataTable pickTicketReport = this.PickTicketReport.Table;
            // CreatePdf opens the path with FileMode.Create, which truncates any existing file of
            // that name.
            PickTicketReportViewModel.CreatePdf(pickTicketReport, pickTicketReportFilePath, "Pick Ticket");

            // Reached only after CreatePdf returns, when its finally has closed the document; if
            // CreatePdf throws, nothing is opened and the success message is not set.
            System.Diagnostics.Process.Start(pickTicketReportFilePath);

            this.Message = new InfoMessageType(string.Format("PDF file created as {0}", pickTicketReportFilePath));
        }
        #endregion

        #region "Helper methods"
        /// <summary>
        /// Writes one header table, then one column per DataTable column with a repeating header
        /// row. Rows alternate shading, the first row shaded.
        /// </summary>
        private static void CreatePdf(DataTable dtPickTicketReport, String pdfFilePath, string reportTitle)
        {
            iTextSharp.text.Document doc = null;
            try
            {
                // Stream is not disposed here; doc.Close() in finally is what closes it through
                // the writer.
                FileStream fs = new FileStream(pdfFilePath, FileMode.Create);

                // A4 page with 10-point left and right margins and 50-point top and bottom
                // margins.
                iTextSharp.text.Rectangle reportHeaderSize = new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A4);
                doc = new iTextSharp.text.Document(reportHeaderSize, 10f, 10f, 50f, 50f);

                // The writer is bound to doc before Open, and the title and author metadata are
                // also set before Open.
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                doc.AddTitle(reportTitle);
                doc.AddSubject("");
                doc.AddCreator("");
                doc.AddAuthor("BraleDex");

                // Content can be added only after the document is opened.
                doc.Open();

                doc.NewPage();

                // Single full-width cell acting as a title banner above the data table.
                PdfPTable reportHeader = new PdfPTable(1);
                reportHeader.WidthPercentage = 100;

                PdfPCell cell = new PdfPCell();
                cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                iTextSharp.text.Font headerFont = FontFactory.GetFont("Helvetica-Bold", 12);
                Paragraph header = new Paragraph(reportTitle + Environment.NewLine, headerFont);
                cell.AddElement(header);

                reportHeader.AddCell(cell);

                doc.Add(reportHeader);

                // One PDF column per DataTable column, four for the table Initialize builds.
                PdfPTable table = new PdfPTable(dtPickTicketReport.Columns.Count);
                table.DefaultCell.Padding = 3;
                table.WidthPercentage = 100;
                table.DefaultCell.BorderWidth = 1;
                table.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;

                //Header            

                foreach (DataColumn column in dtPickTicketReport.Columns)
                {
                    iTextSharp.text.Paragraph columnHeader = null;
                    // Caption returns ColumnName when no caption was set, so the columns from
                    // Initialize show as PictureSource, Title, Quantity and Bin.
                    if (string.IsNullOrWhiteSpace(column.Caption))
                    {
                        columnHeader = new iTextSharp.text.Paragraph(column.ColumnName, headerFont);
                    }
                    else
                    {
                        columnHeader = new iTextSharp.text.Paragraph(column.Caption, headerFont);
                    }
                    // Decimal and Int32 columns are right-aligned in both header and data cells.
                    if (column.DataType == typeof(Decimal) || column.DataType == typeof(Int32))
                    {
                        columnHeader.Alignment = Element.ALIGN_RIGHT;
                    }
                    PdfPCell reportColumnHeaderCell = new PdfPCell();
                    reportColumnHeaderCell.AddElement(columnHeader);
                    table.AddCell(reportColumnHeaderCell);
                }
                // Marks the first row as header, so iText repeats it at the top of every page the
                // table spans.
                table.HeaderRows = 1;

                //Data

                table.DefaultCell.BorderWidth = 1;
                BaseColor grdBackgroundColor = new BaseColor(242, 242, 242);

                // Counts from 1, so the first data row is odd.
                int rowCount = 0;
                foreach (DataRow dataRow in dtPickTicketReport.Rows)
                {
                    rowCount += 1;
                    // Odd rows (1, 3, ...) get light grey 242,242,242 and even rows white.
                    if ((rowCount % 2) == 1)
                        table.DefaultCell.BackgroundColor = grdBackgroundColor;
                    else
                        table.DefaultCell.BackgroundColor = iTextSharp.text.BaseColor.White;                    
                    
                    foreach (DataColumn column in dtPickTicketReport.Columns)
                    {
                        PdfPCell reportRowCell = new PdfPCell();
                        // Chosen by column name, so any table passed in with a PictureSource
                        // column gets images in that column.
                        if (column.ColumnName == "PictureSource")
                        {
                            if (!string.IsNullOrWhiteSpace(dataRow[column].ToString()))
                            {
                                // Each picture is scaled to 64x64 pixels and embedded as JPEG; a
                                // missing or unreadable file throws and ends the export.
                                System.Drawing.Image picture = System.Drawing.Image.FromFile(dataRow[column].ToString());
                                // Bitmap(Image, Size) stretches to exactly 64x64 without keeping
                                // the aspect ratio.
                                System.Drawing.Size sizeOfImage = new System.Drawing.Size(64,64);
                                Bitmap newPicture = new Bitmap(picture, sizeOfImage);
                                MemoryStream pictureStream = new MemoryStream();
                                newPicture.Save(pictureStream, ImageFormat.Jpeg);
                                // ToArray copies the JPEG bytes out, so iText's image does not
                                // depend on the bitmap disposed next.
                                iTextSharp.text.Image itsPicture = iTextSharp.text.Image.GetInstance(pictureStream.ToArray());
                                newPicture.Dispose();
                                reportRowCell.AddElement(itsPicture);
                            }
                            else
                            {
                                // A blank path still yields a cell, added below, so each row keeps
                                // one cell per column.
                                reportRowCell.AddElement((iTextSharp.text.Image)null);
                            }
                        }
                        else
                        {
                            // DBNull.ToString gives an empty string, so null values print as blank
                            // cells.
                            iTextSharp.text.Paragraph rowCell = new iTextSharp.text.Paragraph(dataRow[column].ToString());
                            if (column.DataType == typeof(Decimal) || column.DataType == typeof(Int32))
                            {
                                rowCell.Alignment = Element.ALIGN_RIGHT;
                            }
                            reportRowCell.AddElement(rowCell);
                        }
                        // Cells fill rows left to right and wrap after Columns.Count cells, which
                        // keeps each DataRow on one PDF row.
                        table.AddCell(reportRowCell);
                    }
                }
                doc.Add(table);
            }
            finally
            {
                // doc is still null when the FileStream constructor throws, in which case nothing
                // is closed.
                if (doc != null)
                {
                    try
                    {
                        // Errors on close are swallowed so they do not hide an exception from the
                        // try block.
                        doc.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion
    }
}
