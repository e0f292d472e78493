using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.AppConfig
{
    /// <summary>
    /// The exit tab's panel: it shows nothing, so that no other panel is left in view.
    /// </summary>
    public class pnlBlank : UserControl
    {
        public pnlBlank(PoolManager connections, Logger logger, RibbonPanel panelButtons)
        {
            BackColor = System.Drawing.Color.GhostWhite;
        }
    }
}
