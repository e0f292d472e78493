/*
 * Edits groups and the defaults that a group's members start with. For each of six functions there
 * is a use flag, a total quota and an unlimited flag, along with the colour and password flags and
 * the quota type. Selecting a group copies it into the controls through ShowData, which records it
 * as currentGroup. SaveMethod writes the controls back into that same object, creates or updates
 * it, and then reloads. Massive load and export share one CSV layout, with one column per public
 * Group property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using Brivotix.General.ExcelXmlWriter;
using Brivotix.VTSuite.Core;

namespace Brivotix.VTSuite.AppConfig
{
    /// <summary>
    /// The groups, with the quotas, quota type and rights that a new user of the group starts
    /// with. The ribbon panel holds New, Refresh, Delete, Save, Cancel, Massive load and Export
    /// (items 0, 2, … 12). Exports and massive loads use the columns of Group's properties.
    /// </summary>
    public class pnlParameterGroup : UserControl
    {
        /// <summary>
        /// Each name is the suffix of three Group properties, FlagQuota, TotalQuota and
        /// FlagIlimited, which are reached by reflection. A name lacking any of the three makes
        /// GetProperty return null, and the access then throws.
        /// </summary>
        private static readonly string[] Functions = { "Copy", "Email", "Ftp", "Fax", "Print", "Eco" };
        private readonly PoolManager connections;
        private readonly Logger logger;
        private readonly ResourceManager rm;
        private readonly RibbonButton btnNewButton, btnDeleteButton, btnSaveButton, btnCancelButton;
        private readonly ListBox lstRecords = new ListBox { Name = "lstRecords", Location = new Point(10, 10), Size = new Size(300, 420), DisplayMember = "Description" };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Location = new Point(460, 10), Size = new Size(300, 21) };
        private readonly ComboBox cboQuotaType = new ComboBox { Name = "cboQuotaType", Location = new Point(460, 40), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// The three dictionaries are keyed by function name and are filled together in the
        /// constructor, one row of controls per function.
        /// </summary>
        private readonly Dictionary<string, CheckBox> can = new Dictionary<string, CheckBox>(), unlimited = new Dictionary<string, CheckBox>();
        private readonly Dictionary<string, TextBox> quota = new Dictionary<string, TextBox>();
        private readonly CheckBox chkColorCopy = new CheckBox { Name = "chkColorCopy", Location = new Point(330, 260), Size = new Size(150, 22) };
        private readonly CheckBox chkColorPrint = new CheckBox { Name = "chkColorPrint", Location = new Point(480, 260), Size = new Size(150, 22) };
        private readonly CheckBox chkNeedPassword = new CheckBox { Name = "chkNeedPassword", Location = new Point(630, 260), Size = new Size(150, 22) };
        private readonly CheckBox chkCsv = new CheckBox { Name = "chkCsv", Location = new Point(330, 300), Size = new Size(150, 22), Checked = true };
        /// <summary>
        /// When ticked, a massive load updates groups by the GroupId in each line instead of
        /// creating new ones.
        /// </summary>
        private readonly CheckBox chkUpdate = new CheckBox { Name = "chkUpdate", Location = new Point(480, 300), Size = new Size(200, 22) };
        private readonly DataGridView dataGridView = new DataGridView { Name = "dataGridView", Location = new Point(10, 440), Size = new Size(960, 100), ReadOnly = true };
        private readonly OpenFileDialog dlFile = new OpenFileDialog();
        private Groups groups;
        private Group currentGroup;

        public pnlParameterGroup(PoolManager connections, Logger logger, RibbonPanel panelButtons)
        {
            this.connections = connections;
            this.logger = logger;
            rm = new ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.pnlParameterGroupStrings", typeof(pnlParameterGroup).Assembly);
            // Ribbon items 0, 4, 6 and 8 are taken as New, Delete, Save and Cancel, so the panel
            // must keep that order.
            btnNewButton = (RibbonButton)panelButtons.Items[0];
            btnDeleteButton = (RibbonButton)panelButtons.Items[4];
            btnSaveButton = (RibbonButton)panelButtons.Items[6];
            btnCancelButton = (RibbonButton)panelButtons.Items[8];
            // The items are added as UNIQUE then EACH because the selected index is cast directly
            // to and from QuotaType, so the combo order must match the enum's integer values.
            cboQuotaType.Items.Add(QuotaType.UNIQUE.ToString());
            cboQuotaType.Items.Add(QuotaType.EACH.ToString());
            Controls.AddRange(new Control[] { lstRecords, txtDescription, cboQuotaType, chkColorCopy, chkColorPrint, chkNeedPassword, chkCsv, chkUpdate, dataGridView });
            Controls.Add(new Label { Text = rm.GetString("Label.Description"), Location = new Point(330, 13), AutoSize = true });
            Controls.Add(new Label { Text = rm.GetString("Label.QuotaType"), Location = new Point(330, 43), AutoSize = true });
            for (int i = 0; i < Functions.Length; i++)
            {
                string function = Functions[i];
                int y = 75 + i * 28;
                can[function] = new CheckBox { Name = "chk" + function, Text = function, Location = new Point(330, y), Size = new Size(120, 22) };
                quota[function] = new TextBox { Name = "txtTotalQuota" + function, Location = new Point(460, y), Size = new Size(100, 21) };
                unlimited[function] = new CheckBox { Name = "chkIlimited" + function, Text = rm.GetString("Label.Unlimited"), Location = new Point(580, y), Size = new Size(150, 22) };
                Controls.AddRange(new Control[] { can[function], quota[function], unlimited[function] });
            }
            chkColorCopy.Text = rm.GetString("Label.ColorCopy");
            chkColorPrint.Text = rm.GetString("Label.ColorPrint");
            chkNeedPassword.Text = rm.GetString("Label.NeedPassword");
            chkCsv.Text = rm.GetString("Label.Csv");
            chkUpdate.Text = rm.GetString("Label.Update");
            // Clearing the selection for a new group yields a null item, which is ignored so that
            // the fresh group stays shown.
            lstRecords.SelectedIndexChanged += delegate { if (lstRecords.SelectedItem != null) ShowData((Group)lstRecords.SelectedItem); };
            RefreshMethod();
        }

        public void RefreshMethod()
        {
            groups = new Groups(connections);
            groups.LoadAll(null);
            // The list is unbound and then rebound to the freshly loaded Groups, and browsing mode
            // is restored.
            lstRecords.DataSource = null;
            lstRecords.DisplayMember = "Description";
            lstRecords.DataSource = groups;
            Mode(false);
            if (lstRecords.SelectedItem != null)
                ShowData((Group)lstRecords.SelectedItem);
        }

        public void NewMethod()
        {
            lstRecords.ClearSelected();
            Mode(true);
            // A new group starts as EACH with a password required. SaveMethod creates rather than
            // updates it as long as its GroupId is not above zero.
            ShowData(new Group(connections) { QuotaType = QuotaType.EACH, FlagNeedPassword = true });
        }

        public void CancelMethod()
        {
            // When nothing is selected, as right after NewMethod, the unsaved group stays in the
            // controls and remains currentGroup.
            Mode(false);
            if (lstRecords.SelectedItem != null)
                ShowData((Group)lstRecords.SelectedItem);
        }

        public void DeleteMethod()
        {
            // A group that was never stored, with a GroupId of zero or less, is not deleted.
            if (currentGroup == null || currentGroup.GroupId <= 0)
                return;
            if (MessageBox.Show(rm.GetString("Delete.Message"), rm.GetString("Delete.Message.Title"), MessageBoxButtons.YesNo,
                                MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            if (!currentGroup.Delete())
                MessageBox.Show(rm.GetString("Delete.Error"), rm.GetString("Delete.Message.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            RefreshMethod();
        }

        public void SaveMethod()
        {
            int number;
            // The description and a quota type are required. Every quota box must hold an integer,
            // even for an unlimited function, before anything is copied into the group.
            if (txtDescription.Text.Trim().Equals("") || cboQuotaType.SelectedIndex < 0)
            {
                MessageBox.Show(rm.GetString("Validate.Obligatory"), rm.GetString("Validate.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            foreach (TextBox total in quota.Values)
                if (!int.TryParse(total.Text, out number))
                {
                    MessageBox.Show(rm.GetString("Validate.Numeric"), rm.GetString("Validate.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            // The edits go into the shown group object itself, so the list item changes in memory
            // even if the save fails, until the reload below replaces it.
            Group group = currentGroup;
            group.Description = txtDescription.Text.Trim();
            group.QuotaType = (QuotaType)cboQuotaType.SelectedIndex;
            foreach (string function in Functions)
            {
                Set(group, "FlagQuota" + function, can[function].Checked);
                Set(group, "TotalQuota" + function, int.Parse(quota[function].Text));
                Set(group, "FlagIlimited" + function, unlimited[function].Checked);
            }
            group.FlagColorCopy = chkColorCopy.Checked;
            group.FlagColorPrint = chkColorPrint.Checked;
            group.FlagNeedPassword = chkNeedPassword.Checked;
            // A GroupId above zero marks a stored group to update, and any other group is created.
            bool saved = group.GroupId > 0 ? group.Update() : group.Create();
            if (!saved)
                MessageBox.Show(rm.GetString("Save.Error"), rm.GetString("Validate.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            RefreshMethod();
            // Reselects the saved group by GroupId in the reloaded list, and if none matches, the
            // selection stays where RefreshMethod put it.
            foreach (Group listed in groups)
                if (listed.GroupId == group.GroupId)
                    lstRecords.SelectedItem = listed;
        }

        private void ShowData(Group group)
        {
            currentGroup = group;
            txtDescription.Text = group.Description;
            cboQuotaType.SelectedIndex = (int)group.QuotaType;
            foreach (string function in Functions)
            {
                // The flags are unboxed with a cast, so each FlagQuota and FlagIlimited property
                // must be a bool.
                can[function].Checked = (bool)Get(group, "FlagQuota" + function);
                quota[function].Text = Get(group, "TotalQuota" + function).ToString();
                unlimited[function].Checked = (bool)Get(group, "FlagIlimited" + function);
            }
            chkColorCopy.Checked = group.FlagColorCopy;
            chkColorPrint.Checked = group.FlagColorPrint;
            chkNeedPassword.Checked = group.FlagNeedPassword;
            // Delete is offered only for GroupId values above 2, so the first two groups cannot be
            // deleted through the button.
            btnDeleteButton.Enabled = group.GroupId > 2;
        }

        private void Mode(bool editingNew)
        {
            lstRecords.Enabled = !editingNew;
            btnNewButton.Enabled = !editingNew;
            btnCancelButton.Enabled = editingNew;
            btnSaveButton.Enabled = true;
        }

        private static object Get(Group group, string property)
        {
            return typeof(Group).GetProperty(property).GetValue(group, null);
        }

        private static void Set(Group group, string property, object value)
        {
            typeof(Group).GetProperty(property).SetValue(group, value, null);
        }

        /// <summary>
        /// Creates (or, with the update box ticked, updates by GroupId) a group a line of a CSV
        /// file written by ExportMethod; lines starting with '#' are skipped.
        /// </summary>
        public void MassiveLoadMethod()
        {
            // The update box chooses which of two prompt texts is shown. No, which is the default
            // button, stops before the file dialog.
            if (MessageBox.Show(rm.GetString(chkUpdate.Checked ? "Massive.Description1" : "Massive.Description"), rm.GetString("Massive.Title"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            if (dlFile.ShowDialog() != DialogResult.OK)
                return;
            // GetProperties is the same call ExportMethod uses for its columns, so an exported
            // file lines up column for column when it is loaded back.
            PropertyInfo[] columns = typeof(Group).GetProperties();
            string errors = "";
            foreach (string line in File.ReadAllLines(dlFile.FileName))
            {
                // Comment lines, including the header that ExportMethod writes, are skipped along
                // with blank lines.
                if (line.StartsWith("#") || line.Trim().Equals(""))
                    continue;
                Group group = new Group(connections);
                try
                {
                    // Each value is trimmed and converted to its property's type, enums by member
                    // name and others through Convert.ChangeType. A line with fewer values than
                    // properties, or with a value that fails to convert, goes to the error list
                    // without touching the database.
                    string[] values = line.Split(',');
                    for (int i = 0; i < columns.Length; i++)
                        columns[i].SetValue(group, columns[i].PropertyType.IsEnum ? Enum.Parse(columns[i].PropertyType, values[i].Trim())
                                                    : Convert.ChangeType(values[i].Trim(), columns[i].PropertyType), null);
                }
                catch (Exception)
                {
                    errors += line + "\n";
                    continue;
                }
                // Update depends on the GroupId read from the line, and a false result from either
                // call also lists the line.
                if (!(chkUpdate.Checked ? group.Update() : group.Create()))
                    errors += line + "\n";
            }
            // The list is reloaded before failed lines are reported, so the lines that succeeded
            // are already shown.
            RefreshMethod();
            if (!errors.Equals(""))
                MessageBox.Show("Error:\n" + errors, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes the groups to a CSV file (a '#' header line, then a line a group) or, with the CSV
        /// box cleared, to an Excel spreadsheet.
        /// </summary>
        public void ExportMethod()
        {
            // The grid is rebound to the currently loaded groups because the spreadsheet export
            // takes its columns and cells from the grid.
            dataGridView.DataSource = null;
            dataGridView.DataSource = groups;
            using (SaveFileDialog sd = new SaveFileDialog { AddExtension = true, DefaultExt = chkCsv.Checked ? ".csv" : ".xls",
                       Filter = chkCsv.Checked ? "Comma Separated Values(*.csv)|*.csv" : "Microsoft Excel Workbook (*.xls)|*.xls" })
            {
                if (sd.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    if (chkCsv.Checked)
                    {
                        PropertyInfo[] columns = typeof(Group).GetProperties();
                        // The header is the property names after a '#', which MassiveLoadMethod
                        // skips. Each group then becomes one line of Convert.ToString values, so
                        // enums appear by name and bools as True or False.
                        List<string> lines = new List<string> { "#" + string.Join(",", Array.ConvertAll(columns, column => column.Name)) };
                        foreach (Group group in groups)
                            lines.Add(string.Join(",", Array.ConvertAll(columns, column => Convert.ToString(column.GetValue(group, null)))));
                        File.WriteAllLines(sd.FileName, lines);
                    }
                    else
                        ExcelGenerator.Generate(dataGridView).Save(sd.FileName);
                }
                catch (Exception ex)
                {
                    logger.Write("Error = " + ex, " || pnlParameterGroup - ExportMethod");
                    MessageBox.Show(rm.GetString(chkCsv.Checked ? "Error.Export.CSV" : "Error.Export.Excel"), "Error", MessageBoxButtons.OK);
                }
            }
        }
    }
}
