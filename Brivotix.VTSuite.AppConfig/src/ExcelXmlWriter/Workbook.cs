/*
 * Collects rows of text cells in memory and writes them as one SpreadsheetML worksheet.
 * ExcelGenerator fills a Workbook from a DataGridView, header row first, and the report and group
 * panels call Save on the result. Nothing is written until Save, which rebuilds the whole file
 * each time.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace Brivotix.General.ExcelXmlWriter
{
    /// <summary>
    /// A workbook of one worksheet, saved as an Excel XML spreadsheet (SpreadsheetML), which Excel
    /// and LibreOffice open as a spreadsheet.
    /// </summary>
    public class Workbook
    {
        private readonly List<string[]> rows = new List<string[]>();

        public void AddRow(params string[] cells)
        {
            rows.Add(cells);
        }

        public void Save(string file)
        {
            // Every cell is written with type String, so numbers and dates reach the sheet as
            // text, and rows of different lengths are written as they are.
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n" +
                "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n" +
                "<Worksheet ss:Name=\"Sheet1\"><Table>\n");
            foreach (string[] row in rows)
            {
                xml.Append("<Row>");
                foreach (string cell in row)
                    xml.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(cell ?? "") + "</Data></Cell>");
                xml.Append("</Row>\n");
            }
            // Encoding.UTF8 puts a byte order mark before the text.
            System.IO.File.WriteAllText(file, xml.Append("</Table></Worksheet></Workbook>\n").ToString(), Encoding.UTF8);
        }
    }

    public static class ExcelGenerator
    {
        /// <summary>
        /// A workbook of the grid's column headers and then its rows, cell by cell as shown.
        /// </summary>
        public static Workbook Generate(DataGridView grid)
        {
            Workbook book = new Workbook();
            List<string> headers = new List<string>();
            foreach (DataGridViewColumn column in grid.Columns)
                headers.Add(column.HeaderText);
            book.AddRow(headers.ToArray());
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The grid's empty row for new entries is skipped, and FormattedValue gives each
                // cell as the grid displays it.
                if (row.IsNewRow)
                    continue;
                List<string> cells = new List<string>();
                foreach (DataGridViewCell cell in row.Cells)
                    cells.Add(Convert.ToString(cell.FormattedValue));
                book.AddRow(cells.ToArray());
            }
            return book;
        }
    }
}
