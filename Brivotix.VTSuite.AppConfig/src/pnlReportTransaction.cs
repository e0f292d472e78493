/*
 * Builds a reports panel over Transaction with five report kinds and filters for user, device,
 * group, function and dates, all set up in the constructor from lookup tables loaded once.
 * FindMethod turns the current filters into a fresh Transaction and loads the chosen report into
 * the read-only grid. It also formats the per-function totals into a label that ShowReport shows
 * or hides. ExportMethod writes whatever the grid holds, either as comma-separated text or through
 * ExcelGenerator.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using Brivotix.General.ExcelXmlWriter;
using Brivotix.VTSuite.Core;

namespace Brivotix.VTSuite.AppConfig
{
    /// <summary>
    /// The reports of Transaction: totals by printer, by operation, by group and by user, and a
    /// transaction's page details, filtered by user, printer, group, function and dates. Find
    /// (also F3) fills the grid, Export writes it to CSV or Excel.
    /// </summary>
    public class pnlReportTransaction : UserControl
    {
        private readonly PoolManager connections;
        private readonly Logger logger;
        private readonly ResourceManager rm;
        /// <summary>
        /// Combo is static so that these field initializers can call it. Each combo is a drop-down
        /// list, so only bound entries can be chosen.
        /// </summary>
        private readonly ComboBox cboReport = Combo("cboReport", 10, 25, 250);
        private readonly ComboBox cboUser = Combo("cboUser", 270, 25, 180);
        private readonly ComboBox cboMFP = Combo("cboMFP", 460, 25, 180);
        private readonly ComboBox cboGroup = Combo("cboGroup", 650, 25, 150);
        private readonly ComboBox cboFunction = Combo("cboFunction", 810, 25, 120);
        private readonly DateTimePicker dtFrom = new DateTimePicker { Name = "dtFrom", Location = new Point(10, 75), Size = new Size(200, 21) };
        private readonly DateTimePicker dtTo = new DateTimePicker { Name = "dtTo", Location = new Point(220, 75), Size = new Size(200, 21) };
        private readonly TextBox txtTransaction = new TextBox { Name = "txtTransaction", Location = new Point(430, 75), Size = new Size(120, 21) };
        private readonly CheckBox chkCsv = new CheckBox { Name = "chkCsv", Location = new Point(570, 75), Size = new Size(120, 22), Checked = true };
        private readonly Label lblTotals = new Label { Name = "lblTotals", Location = new Point(10, 105), Size = new Size(960, 20), Visible = false };
        private readonly DataGridView dataGridView = new DataGridView { Name = "dataGridView", Location = new Point(10, 130), Size = new Size(960, 400), ReadOnly = true };
        /// <summary>
        /// The field is replaced on each find, and the constructor's instance serves only to load
        /// the lookup tables.
        /// </summary>
        private Transaction transaction;

        private static ComboBox Combo(string name, int x, int y, int width)
        {
            return new ComboBox { Name = name, Location = new Point(x, y), Size = new Size(width, 21), DropDownStyle = ComboBoxStyle.DropDownList };
        }

        public pnlReportTransaction(PoolManager connections, Logger logger, RibbonPanel panelButtons)
        {
            this.connections = connections;
            this.logger = logger;
            rm = new ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.pnlReportTransactionStrings", typeof(pnlReportTransaction).Assembly);
            transaction = new Transaction(connections);
            // A report's position in this list is the index FindMethod switches on, so the order
            // must stay Total, Operations, Groups, Users, Details.
            foreach (string report in new[] { "Report.Total", "Report.Operations", "Report.Groups", "Report.Users", "Report.Details" })
                cboReport.Items.Add(rm.GetString(report));
            cboReport.SelectedIndex = 1;
            // The All entry carries 0 for users and devices but -1 for groups, and that value
            // reaches the Transaction filter unchanged.
            Fill(cboUser, transaction.LoadUserData(), "UserId", "UserName", 0);
            Fill(cboMFP, transaction.LoadMFPData(), "MFPId", "Description", 0);
            Fill(cboGroup, transaction.LoadGroupData(), "GroupId", "Description", -1);
            DataTable functions = new DataTable();
            functions.Columns.Add("Id", typeof(int));
            functions.Columns.Add("Name");
            // Each entry is an id and a name split at the comma: All is id 10, and the functions
            // are 0 to 5, passed as Operation.
            foreach (string function in new[] { "10,All", "0,Copy", "1,Email", "2,FTP", "3,Fax", "4,Print", "5,EcoCopy" })
                functions.Rows.Add(int.Parse(function.Split(',')[0]), function.Split(',')[1]);
            cboFunction.DisplayMember = "Name";
            cboFunction.ValueMember = "Id";
            cboFunction.DataSource = functions;
            // The default range runs from one month before today to the start of tomorrow, because
            // FindMethod passes only the date part of each picker.
            dtFrom.Value = DateTime.Today.AddMonths(-1);
            dtTo.Value = DateTime.Today.AddDays(1);
            string[] captions = { "Label.Report", "Label.User", "Label.MFP", "Label.Group", "Label.Function" };
            Control[] combos = { cboReport, cboUser, cboMFP, cboGroup, cboFunction };
            for (int i = 0; i < combos.Length; i++)
                Controls.Add(new Label { Text = rm.GetString(captions[i]), Location = new Point(combos[i].Left, 5), AutoSize = true });
            Controls.Add(new Label { Text = rm.GetString("Label.Dates"), Location = new Point(10, 55), AutoSize = true });
            Controls.Add(new Label { Text = rm.GetString("Label.Transaction"), Location = new Point(430, 55), AutoSize = true });
            chkCsv.Text = rm.GetString("Label.Csv");
            Controls.AddRange(new Control[] { cboReport, cboUser, cboMFP, cboGroup, cboFunction, dtFrom, dtTo, txtTransaction, chkCsv, lblTotals, dataGridView });
        }

        // The rows of a lookup table, after an "All" entry with the given id.
        private void Fill(ComboBox combo, DataTable rows, string id, string name, int all)
        {
            // Each lookup id is parsed from its string form into an int. A null table leaves only
            // the All entry, which keeps every combo non-empty.
            DataTable items = new DataTable();
            items.Columns.Add("Id", typeof(int));
            items.Columns.Add("Name");
            items.Rows.Add(all, rm.GetString("Label.All"));
            if (rows != null)
                foreach (DataRow row in rows.Rows)
                    items.Rows.Add(int.Parse(row[id].ToString()), row[name].ToString());
            // DisplayMember and ValueMember are set before DataSource, so SelectedValue yields the
            // int Id that FindMethod casts.
            combo.DisplayMember = "Name";
            combo.ValueMember = "Id";
            combo.DataSource = items;
        }

        /// <summary>
        /// The handle of the combo box that chooses the report.
        /// </summary>
        public IntPtr selectCombo()
        {
            // Reading Handle creates the control's window handle if it does not exist yet.
            return cboReport.Handle;
        }

        public void FindMethod()
        {
            // Each find starts from a new Transaction, so no filter carries over from an earlier
            // search. The int casts need every combo to have a selection.
            transaction = new Transaction(connections)
            {
                UserId = (int)cboUser.SelectedValue, MFPId = (int)cboMFP.SelectedValue, GroupId = (int)cboGroup.SelectedValue,
                Operation = (int)cboFunction.SelectedValue, OperationFrom = dtFrom.Value.Date, OperationTo = dtTo.Value.Date
            };
            DataTable rows;
            switch (cboReport.SelectedIndex)
            {
                case 0: rows = transaction.LoadDataTotal(); break;
                case 1: rows = transaction.LoadDataByOperations(); break;
                case 2: rows = transaction.LoadDataByGroups(); break;
                case 3: rows = transaction.LoadDataByUsers(); break;
                // The details report is index 4, and the default also catches any other index. It
                // reads the transaction number typed into the text box.
                default: rows = transaction.LoadDetailsData(txtTransaction.Text); break;
            }
            dataGridView.DataSource = rows;
            // The totals are read from the same Transaction after its load call and fill
            // placeholders 0 to 5 in the order copy, email, FTP, fax, print and eco.
            lblTotals.Text = string.Format(rm.GetString("Label.Totals"), transaction.QuantityCopy, transaction.QuantityEmail, transaction.QuantityFtp,
                                           transaction.QuantityFax, transaction.QuantityPrint, transaction.QuantityEco);
        }

        /// <summary>
        /// Shows or hides the totals by function of the last report found.
        /// </summary>
        public void ShowReport(bool show)
        {
            lblTotals.Visible = show;
        }

        /// <summary>
        /// Writes the grid to a CSV file or, with the CSV box cleared, to an Excel spreadsheet.
        /// </summary>
        public void ExportMethod()
        {
            if (dataGridView.Rows.Count == 0)
                return;
            using (SaveFileDialog sd = new SaveFileDialog { AddExtension = true, DefaultExt = chkCsv.Checked ? ".csv" : ".xls",
                       Filter = chkCsv.Checked ? "Comma Separated Values(*.csv)|*.csv" : "Microsoft Excel Workbook (*.xls)|*.xls" })
            {
                if (sd.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    if (chkCsv.Checked)
                    {
                        StringBuilder csv = new StringBuilder();
                        foreach (DataGridViewColumn column in dataGridView.Columns)
                            csv.Append((column.Index == 0 ? "#" : ",") + column.HeaderText);
                        csv.AppendLine();
                        foreach (DataGridViewRow row in dataGridView.Rows)
                        {
                            if (row.IsNewRow)
                                continue;
                            foreach (DataGridViewCell cell in row.Cells)
                                csv.Append((cell.ColumnIndex == 0 ? "" : ",") + Convert.ToString(cell.FormattedValue));
                            csv.AppendLine();
                        }
                        // File.WriteAllText without an encoding writes UTF-8 with no byte order
                        // mark, unlike the spreadsheet path.
                        File.WriteAllText(sd.FileName, csv.ToString());
                    }
                    else
                        ExcelGenerator.Generate(dataGridView).Save(sd.FileName);
                }
                catch (Exception ex)
                {
                    // Failures are logged with the full exception, and the message shown is chosen
                    // by the same box that chose the format.
                    logger.Write("Error = " + ex, " || pnlReportTransaction - ExportMethod");
                    MessageBox.Show(rm.GetString(chkCsv.Checked ? "Error.Export.CSV" : "Error.Export.Excel"), "Error", MessageBoxButtons.OK);
                }
            }
        }
    }
}
