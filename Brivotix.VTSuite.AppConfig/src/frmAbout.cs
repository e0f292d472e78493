/*
 * Builds a fixed-size About dialog in code that shows the version of the running assembly and has
 * one OK button that closes it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Brivotix.VTSuite.AppConfig
{
    /// <summary>
    /// The product's name and version.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            Label product = new Label
            {
                Text = "VTSuite configurator\nVersion " + Assembly.GetExecutingAssembly().GetName().Version,
                Location = new Point(20, 20), Size = new Size(280, 40), Name = "lblProduct"
            };
            // DialogResult.OK makes the button close the form when it is shown modally, and
            // AcceptButton also lets Enter press it.
            Button ok = new Button { Text = "OK", Location = new Point(120, 75), DialogResult = DialogResult.OK, Name = "btnOk" };
            Controls.Add(product);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
