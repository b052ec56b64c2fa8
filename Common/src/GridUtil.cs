/*
 * All four exports work from GetRows, which turns the grid into a header row followed by one
 * string array per item. The CSV, HTML and RTF writers differ only in how they quote cells and
 * mark the header. Each builds the whole document in memory and writes it in one call. PDF output
 * is left to PdfCreator, which gets the grid itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Common
{
    /// <summary>
    /// Writes the visible columns of a WPF DataGrid, in display order and with the text the grid
    /// would copy to the clipboard, to a CSV, HTML, RTF or PDF file. Existing files are overwritten.
    /// </summary>
    public static class GridUtil
    {
        public static void ExportGridAsCSV(DataGrid dataGrid, string filePath)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string[] row in GetRows(dataGrid))
            {
                // Every cell is quoted and its inner quotes doubled, so commas and line breaks
                // stay inside one field; for example, 12" pipe is written as "12"" pipe".
                sb.AppendLine(string.Join(",", row.Select(cell => "\"" + cell.Replace("\"", "\"\"") + "\"")));
            }
            File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
        }

        public static void ExportGridAsHTML(DataGrid dataGrid, string filePath)
        {
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
            // The first row from GetRows is the header, so it gets th cells, and every later row
            // gets td.
            string cellTag = "th";
            foreach (string[] row in GetRows(dataGrid))
            {
                sb.Append("<tr>");
                foreach (string cell in row)
                {
                    sb.Append("<" + cellTag + ">" + WebUtility.HtmlEncode(cell) + "</" + cellTag + ">");
                }
                sb.AppendLine("</tr>");
                cellTag = "td";
            }
            sb.Append("</table></body></html>");
            File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// One RTF table row per grid row; the header row is bold. Columns are 1.5 inches wide.
        /// </summary>
        public static void ExportGridAsRTF(DataGrid dataGrid, string filePath)
        {
            // fs18 sets a 9-point font, because RTF gives font sizes in half-points.
            StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\fs18");
            bool isHeader = true;
            foreach (string[] row in GetRows(dataGrid))
            {
                sb.Append(@"\trowd\trgaph60");
                for (int col = 1; col <= row.Length; col++)
                {
                    // cellx sets each cell's right edge in twips, 2160 per column (1.5 inches at
                    // 1440 twips per inch); the third column therefore ends at 6480.
                    sb.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx" + (col * 2160));
                }
                foreach (string cell in row)
                {
                    // For header cells, \b turns bold on before the text and \b0 turns it off
                    // after it.
                    sb.Append(@"\pard\intbl" + (isHeader ? @"\b " : " ") + RtfEncode(cell) + (isHeader ? @"\b0" : "") + @"\cell");
                }
                sb.AppendLine(@"\row");
                isHeader = false;
            }
            sb.Append("}");
            File.WriteAllText(filePath, sb.ToString(), Encoding.ASCII);
        }

        public static void ExportGridAsPDF(DataGrid dataGrid, string filePath, string title)
        {
            PdfCreator.CreatePdf(dataGrid, filePath, title);
        }

        /// <summary>
        /// First the column headers, then one array per item; the new-item placeholder row is
        /// skipped.
        /// </summary>
        static List<string[]> GetRows(DataGrid dataGrid)
        {
            // Hidden columns are dropped and the rest are ordered by DisplayIndex, so the output
            // follows the column order the user sees.
            List<DataGridColumn> columns = dataGrid.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
            List<string[]> rows = new List<string[]>();
            rows.Add(columns.Select(c => Convert.ToString(c.Header)).ToArray());
            foreach (object item in dataGrid.Items)
            {
                if (item == CollectionView.NewItemPlaceholder)
                {
                    continue;
                }
                // Each cell is read through the column's clipboard content; Convert.ToString turns
                // a null into an empty string, which the CSV writer's Replace needs.
                rows.Add(columns.Select(c => Convert.ToString(c.OnCopyingCellClipboardContent(item))).ToArray());
            }
            return rows;
        }

        static string RtfEncode(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                {
                    sb.Append('\\').Append(ch);
                }
                else if (ch == '\n')
                {
                    // \n becomes \line and \r is dropped, so a CRLF pair gives a single line
                    // break.
                    sb.Append(@"\line ");
                }
                else if (ch > 127)
                {
                    sb.Append(@"\u" + (short)ch + "?");
                }
                else if (ch != '\r')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
    }
}
