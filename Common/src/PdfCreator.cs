/*
 * Writes tabular data to an A4 PDF file using iTextSharp, from either a WPF DataGrid or a
 * DataTable. Both overloads open the document with 10-point side margins and 50-point top and
 * bottom margins. Each builds one table with a repeating header row and alternately shaded body
 * rows, adds it to the document, and closes the document in a finally block so it is closed even
 * when a later step throws. The DataGrid version includes only visible columns and reads values
 * from DataRowView rows by column name or from other objects by reflection. The DataTable version
 * also writes a title block and right-aligns decimal columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Common
{
    public class PdfCreator
    {
        /// <summary>
        /// Header text for each visible column is its SortMemberPath, not its Header, and the same
        /// SortMemberPath set is collected to filter reflected properties.
        /// </summary>
        public static void CreatePdf(DataGrid dataGrid, string pdfFilePath, string reportTitle)
        {
            Document document = null;

            try
            {
                // FileMode.Create overwrites any existing file at pdfFilePath. The writer is
                // attached before Open so the document's output goes to this stream.
                FileStream fs = new FileStream(pdfFilePath, FileMode.Create);
                Rectangle rect = new Rectangle(PageSize.A4);
                document = new Document(rect, 10, 10, 50, 50);
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                document.AddTitle(reportTitle);
                document.AddSubject("");
                document.AddCreator("");
                document.AddAuthor("BraleDex");
                document.Open();
                document.NewPage();

                // The first pass over the columns counts the visible ones to size the table. The
                // later passes use the same Visibility test so that widths, headers and cells all
                // line up with that count.
                int numOfColumnsInDataGrid = 0;
                HashSet<string> visibleColumns = new HashSet<string>(); ;
                foreach (DataGridColumn column in dataGrid.Columns)
                {
                    if (column.Visibility == Visibility.Visible)
                    {
                        numOfColumnsInDataGrid++;
                        visibleColumns.Add(column.SortMemberPath.ToString());
                    }
                }
                PdfPTable dataGridTable = new PdfPTable(numOfColumnsInDataGrid);
                dataGridTable.DefaultCell.Padding = 3;
                float[] dataGridWiths = new float[numOfColumnsInDataGrid];
                int indexDataGridWiths = 0;
                foreach (DataGridColumn column in dataGrid.Columns)
                {
                    if (column.Visibility == Visibility.Visible)
                    {
                        // ActualWidth values are on-screen sizes, and SetWidths treats them as
                        // relative. A column 100 wide and one 50 wide therefore get two thirds and
                        // one third of the table width.
                        dataGridWiths[indexDataGridWiths++] = (float)column.ActualWidth;
                    }
                }
                dataGridTable.SetWidths(dataGridWiths);
                dataGridTable.DefaultCell.BorderWidth = 1;
                dataGridTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;

                foreach (DataGridColumn column in dataGrid.Columns)
                {
                    if (column.Visibility == Visibility.Visible)
                    {
                        dataGridTable.AddCell(column.SortMemberPath.ToString());
                    }
                }
                // HeaderRows = 1 makes the first row repeat at the top of every page the table
                // spans.
                dataGridTable.HeaderRows = 1;
                dataGridTable.DefaultCell.BorderWidth = 1;

                BaseColor lightGray = new BaseColor(242, 242, 242);
                int rowCounter = 0;
                PropertyInfo[] _Properties = null;
                foreach (var row in dataGrid.Items)
                {
                    // Odd-numbered rows (1, 3, 5 and so on) get the light gray default background
                    // and even rows get white. The setting applies to cells added after it.
                    rowCounter++;
                    if (rowCounter % 2 == 1)
                    {
                        dataGridTable.DefaultCell.BackgroundColor = lightGray;
                    }
                    else
                    {
                        dataGridTable.DefaultCell.BackgroundColor = BaseColor.White;
                    }

                    if (row is System.Data.DataRowView)
                    {
                        DataRow dataTableRow = ((DataRowView)row).Row;
                        foreach (DataGridColumn column in dataGrid.Columns)
                        {
                            if (column.Visibility == Visibility.Visible)
                            {
                                // A column with no SortMemberPath falls back to its Header text as
                                // the DataRow column name. Either name must exist in the row's
                                // table, or the indexer throws.
                                if (string.IsNullOrWhiteSpace(column.SortMemberPath))
                                    dataGridTable.AddCell(dataTableRow[column.Header.ToString()].ToString());
                                else
                                { 
                                    dataGridTable.AddCell(dataTableRow[column.SortMemberPath.ToString()].ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        object dataRow = row;
                        if (_Properties == null)
                        {
                            // Properties are read once, from the first non-DataRowView row, and
                            // reused for all later rows, so every such row is matched against that
                            // first row's type.
                            _Properties = dataRow.GetType().GetProperties();
                        }
                        // Cells follow grid column order, so each value lines up under its header.
                        foreach (DataGridColumn column in dataGrid.Columns)
                        {
                            if (column.Visibility != Visibility.Visible)
                            {
                                continue;
                            }
                            PropertyInfo property = Array.Find(_Properties, p => p.Name == column.SortMemberPath);
                            if(property == null || !visibleColumns.Contains(property.Name))
                            {
                                // A column with no matching property gets an empty cell, so the
                                // later cells stay under their headers.
                                dataGridTable.AddCell(string.Empty);
                                continue;
                            }
                            try
                            {
                                // A null property value makes ToString throw. That exception, like
                                // any getter failure, lands in the catch below and produces an
                                // empty cell, which keeps the row's column count intact.
                                var propValue = property.GetValue(dataRow, null);
                                dataGridTable.AddCell(propValue.ToString());
                            }
                            catch (Exception)
                            {
                                //write empty cell to table
                                dataGridTable.AddCell(string.Empty);
                                continue;
                            }
                        }
                    }

                    
                }

                //Now add the table to the document
                document.Add(dataGridTable);
            }
            finally
            {
                if (document != null)
                {
                    try
                    {
                        // Closing the document completes the PDF output. Any exception from Close
                        // is swallowed so it cannot replace an exception already propagating from
                        // the try block.
                        document.Close();
                    }
                    catch (Exception)
                    {
                        ;//document close has been called already.
                    }
                }
            }
        }

        public static void CreatePdf(DataTable dataTable, string pdfFilePath, string reportTitle)
        {
            Document document = null;

            try
            {
                FileStream fs = new FileStream(pdfFilePath, FileMode.Create);
                Rectangle rect = new Rectangle(PageSize.A4);
                document = new Document(rect, 10, 10, 50, 50);
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                document.AddTitle(reportTitle);
                document.AddSubject("");
                document.AddCreator("");
                document.AddAuthor("BraleDex");
                document.Open();
                document.NewPage();

                // A one-cell table at full page width holds the title in bold 12-point Helvetica
                // above the data table.
                PdfPTable titleTable = new PdfPTable(1);
                titleTable.WidthPercentage = 100;
                PdfPCell titleCell = new PdfPCell();
                titleCell.HorizontalAlignment = Element.ALIGN_CENTER;
                Font titleFont = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12);
                Paragraph paragraph = new Paragraph(reportTitle + Environment.NewLine, titleFont);
                titleCell.AddElement(paragraph);
                titleTable.AddCell(titleCell);
                document.Add(titleTable);


                PdfPTable dataGridTable = new PdfPTable(dataTable.Columns.Count);
                dataGridTable.DefaultCell.Padding = 3;
                dataGridTable.WidthPercentage = 100;
                dataGridTable.DefaultCell.BorderWidth = 1;
                dataGridTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;

                foreach (DataColumn column in dataTable.Columns)
                {
                    Paragraph columnCellName = null;
                    // Header text prefers the column's Caption and uses ColumnName when the
                    // Caption is empty or whitespace. Headers are explicit PdfPCell objects that
                    // use the title font.
                    if (string.IsNullOrWhiteSpace(column.Caption))
                    {
                        columnCellName = new Paragraph(column.ColumnName, titleFont);
                    }
                    else
                    {
                        columnCellName = new Paragraph(column.Caption, titleFont);
                    }

                    // Decimal columns get right-aligned headers and values so their figures line
                    // up on the right.
                    if (column.DataType == typeof(Decimal))
                    {
                        columnCellName.Alignment = 2; // align to right
                    }

                    PdfPCell cell = new PdfPCell();
                    cell.AddElement(columnCellName);
                    dataGridTable.AddCell(cell);
                }
                dataGridTable.HeaderRows = 1;
                dataGridTable.DefaultCell.BorderWidth = 1;

                BaseColor lightGray = new BaseColor(242, 242, 242);
                int rowCounter = 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    rowCounter++;
                    if (rowCounter % 2 == 1)
                    {
                        dataGridTable.DefaultCell.BackgroundColor = lightGray;
                    }
                    else
                    {
                        dataGridTable.DefaultCell.BackgroundColor = BaseColor.White;
                    }
                    foreach (DataColumn cell in dataTable.Columns)
                    {
                        // Each value is converted with ToString, so a DBNull field becomes an
                        // empty string and numbers use the current culture's format.
                        Paragraph cellElement = new Paragraph(row[cell].ToString());
                        if (cell.DataType == typeof(decimal))
                        {
                            cellElement.Alignment = 2; //align to right
                        }
                        PdfPCell pdfCell = new PdfPCell();
                        pdfCell.AddElement(cellElement);
                        dataGridTable.AddCell(pdfCell);

                    }
                }

                //Now add the table to the document
                document.Add(dataGridTable);
            }
            finally
            {
                if (document != null)
                {
                    try
                    {
                        document.Close();
                    }
                    catch (Exception)
                    {
                        ;//document close has been called already.
                    }
                }
            }
        }
    }
}
