/*
 * Lists the general parameters from the database and edits the selected one's description and
 * value, while the read-only box shows who last updated it and when. RefreshMethod rebinds the
 * list, and ShowData copies the selection into the boxes. ShowData also enables Save only while a
 * parameter is selected. SaveMethod writes back through the parameter itself and then reloads, so
 * the boxes show what the database returned.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;

namespace Brivotix.VTSuite.AppConfig
{
    /// <summary>
    /// The general parameters: the list of GeneralParameter rows and the chosen one's value,
    /// saved through Parameter.Update. The ribbon panel holds Refresh (item 0) and Save (item 2).
    /// </summary>
    public class pnlParameterGeneral : UserControl
    {
        private readonly PoolManager connections;
        private readonly Logger logger;
        private readonly ResourceManager rm;
        private readonly RibbonButton btnSaveButton;
        private readonly ListBox lstRecords = new ListBox { Name = "lstRecords", Location = new Point(10, 10), Size = new Size(420, 480), DisplayMember = "ParameterId" };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Location = new Point(560, 10), Size = new Size(400, 21) };
        private readonly TextBox txtValue = new TextBox { Name = "txtValue", Location = new Point(560, 40), Size = new Size(400, 21) };
        private readonly TextBox txtUpdate = new TextBox { Name = "txtUpdate", Location = new Point(560, 70), Size = new Size(400, 21), Enabled = false };

        public pnlParameterGeneral(PoolManager connections, Logger logger, RibbonPanel panelButtons)
        {
            this.connections = connections;
            this.logger = logger;
            rm = new ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.pnlParameterGeneralStrings", typeof(pnlParameterGeneral).Assembly);
            // Save is taken as item 2 of the ribbon panel, so the panel's item order must match.
            btnSaveButton = (RibbonButton)panelButtons.Items[2];
            Controls.Add(lstRecords);
            Controls.Add(new Label { Text = rm.GetString("Label.Description"), Location = new Point(440, 13), AutoSize = true });
            Controls.Add(txtDescription);
            Controls.Add(new Label { Text = rm.GetString("Label.Value"), Location = new Point(440, 43), AutoSize = true });
            Controls.Add(txtValue);
            Controls.Add(new Label { Text = rm.GetString("Label.Update"), Location = new Point(440, 73), AutoSize = true });
            Controls.Add(txtUpdate);
            // Each selection change refreshes the boxes, and RefreshMethod also calls ShowData
            // itself after rebinding.
            lstRecords.SelectedIndexChanged += delegate { ShowData(); };
            RefreshMethod();
        }

        public void RefreshMethod()
        {
            Parameters parameters = new Parameters(connections);
            parameters.LoadAll("");
            // A fresh Parameters list is bound each time, so edits that were not saved are
            // dropped.
            lstRecords.DataSource = parameters;
            ShowData();
        }

        private void ShowData()
        {
            Parameter parameter = lstRecords.SelectedItem as Parameter;
            // With nothing selected, Save is disabled and all three boxes are cleared.
            btnSaveButton.Enabled = parameter != null;
            txtDescription.Text = parameter == null ? "" : parameter.Description;
            txtValue.Text = parameter == null ? "" : parameter.Value;
            txtUpdate.Text = parameter == null ? "" : parameter.UpdateUser + " " + parameter.UpdateDate;
        }

        /// <summary>
        /// Saves the chosen parameter's description and value.
        /// </summary>
        public void SaveMethod()
        {
            Parameter parameter = lstRecords.SelectedItem as Parameter;
            if (parameter == null)
                return;
            parameter.Description = txtDescription.Text;
            parameter.Value = txtValue.Text;
            // A failed update still falls through to the reload, which replaces the typed values
            // with those in the database.
            if (!parameter.Update())
                MessageBox.Show(rm.GetString("Save.Error"), rm.GetString("Save.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The selection is restored by position, so it lands on the same parameter only if
            // LoadAll returns the rows in the same order.
            int index = lstRecords.SelectedIndex;
            RefreshMethod();
            lstRecords.SelectedIndex = index;
        }
    }
}
