// Stand-in for the Office-style Ribbon control library that the configurator's designer code uses
// (System.Windows.Forms.Ribbon*, a third-party control NuGet doesn't serve here), compiled into
// Brivotix.VTSuite.AppConfig. Only the members frmConfigurator and its panels use, built from
// plain WinForms controls: a row of tab buttons, the active tab's panels as group boxes of
// buttons, and the orb as a drop-down menu.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonArrowDirection { Up, Down, Left, Right }

    public enum RibbonElementSizeMode { None, Overflow, DropDown, Compact, Medium, Large }

    public class Ribbon : Control
    {
        private readonly FlowLayoutPanel tabStrip = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        private readonly FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private readonly Button orb = new Button { Text = "\u2630", Width = 30, Height = 26, Visible = false };
        private RibbonTab activeTab;

        public Ribbon()
        {
            Tabs = new RibbonTabCollection(this);
            OrbDropDown = new RibbonOrbDropDown();
            Controls.Add(panels);
            Controls.Add(tabStrip);
            orb.Click += delegate { OrbDropDown.Menu().Show(orb, new Point(0, orb.Height)); };
            tabStrip.Controls.Add(orb);
            // The ribbon's empty part, beside the tabs and the panels, is the ribbon's own.
            foreach (Control part in new Control[] { tabStrip, panels })
            {
                part.Click += delegate(object sender, EventArgs e) { OnClick(e); };
                part.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            }
        }

        public RibbonTabCollection Tabs { get; private set; }

        public RibbonOrbDropDown OrbDropDown { get; private set; }

        /// <summary>
        /// Stored only: the orb button always shows a fixed glyph, unlike the real ribbon, which
        /// paints the orb image.
        /// </summary>
        public Image OrbImage { get; set; }

        public bool OrbVisible { get { return orb.Visible; } set { orb.Visible = value; } }

        /// <summary>
        /// Stored only: setting it does not collapse the panels, as minimizing does in the real
        /// ribbon.
        /// </summary>
        public bool Minimized { get; set; }

        public Font RibbonTabFont { get; set; }

        /// <summary>
        /// Activating a tab raises ActiveChanged on the tab left and on the tab shown.
        /// </summary>
        public RibbonTab ActiveTab
        {
            get { return activeTab; }
            set
            {
                RibbonTab previous = activeTab;
                activeTab = value;
                Rebuild();
                if (previous != null && previous != value)
                    previous.SetActive(false);
                if (value != null && previous != value)
                    value.SetActive(true);
            }
        }

        internal void Rebuild()
        {
            SuspendLayout();
            while (tabStrip.Controls.Count > 1)
                tabStrip.Controls.RemoveAt(1);
            foreach (RibbonTab tab in Tabs)
            {
                RibbonTab target = tab;
                Button button = new Button { Text = tab.Text, AutoSize = true, Font = RibbonTabFont ?? Font, FlatStyle = FlatStyle.Flat };
                button.FlatAppearance.BorderSize = tab == activeTab ? 2 : 0;
                button.Click += delegate { ActiveTab = target; };
                tabStrip.Controls.Add(button);
            }
            panels.Controls.Clear();
            if (activeTab != null && Tabs.Contains(activeTab))
                foreach (RibbonPanel panel in activeTab.Panels)
                    panels.Controls.Add(panel.Box());
            ResumeLayout();
        }
    }

    public class RibbonTabCollection : List<RibbonTab>
    {
        private readonly Ribbon owner;

        internal RibbonTabCollection(Ribbon owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only Add and RemoveRange redraw the ribbon. Insert, Remove, Clear, or any call made
        /// through a List&lt;RibbonTab&gt; reference changes the tabs without refreshing the strip
        /// until the next Rebuild.
        /// </summary>
        public new void Add(RibbonTab tab)
        {
            base.Add(tab);
            owner.Rebuild();
        }

        public new void RemoveRange(int index, int count)
        {
            base.RemoveRange(index, count);
            owner.Rebuild();
        }
    }

    public class RibbonOrbDropDown
    {
        public RibbonOrbDropDown()
        {
            MenuItems = new List<RibbonItem>();
            OptionItems = new List<RibbonItem>();
        }

        public List<RibbonItem> MenuItems { get; private set; }

        public List<RibbonItem> OptionItems { get; private set; }

        public int BorderRoundness { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public string Name { get; set; }

        public int TabIndex { get; set; }

        internal ContextMenuStrip Menu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (RibbonItem item in MenuItems)
                menu.Items.Add(item is RibbonSeparator ? (ToolStripItem)new ToolStripSeparator() : item.MenuItem());
            foreach (RibbonItem item in OptionItems)
                menu.Items.Add(item.MenuItem());
            return menu;
        }
    }

    [DesignTimeVisible(false)]
    public class RibbonTab : Component
    {
        public RibbonTab()
        {
            Panels = new List<RibbonPanel>();
        }

        public List<RibbonPanel> Panels { get; private set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public bool Active { get; private set; }

        public event EventHandler ActiveChanged;

        internal void SetActive(bool active)
        {
            Active = active;
            if (ActiveChanged != null)
                ActiveChanged(this, EventArgs.Empty);
        }
    }

    [DesignTimeVisible(false)]
    public class RibbonPanel : Component
    {
        private GroupBox box;

        public RibbonPanel()
        {
            Items = new List<RibbonItem>();
        }

        public List<RibbonItem> Items { get; private set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public bool ButtonMoreEnabled { get; set; }

        public bool ButtonMoreVisible { get; set; }

        public event EventHandler Click;

        internal void OnClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// A click on the panel's surface, or on an item of it that has no Click handler of its
        /// own, raises the panel's Click.
        /// </summary>
        internal GroupBox Box()
        {
            // The group box is built once and cached. Items added to Items, or a new panel Text,
            // after the first build never appear, unlike in the real ribbon.
            if (box != null)
                return box;
            box = new GroupBox { Text = Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, WrapContents = false };
            // Separators are skipped, so panels show no divider; only the orb menu turns
            // separators into menu separators.
            foreach (RibbonItem item in Items)
                if (!(item is RibbonSeparator))
                    buttons.Controls.Add(item.Button(this));
            box.Controls.Add(buttons);
            box.Click += delegate { OnClick(); };
            buttons.Click += delegate { OnClick(); };
            return box;
        }
    }

    [DesignTimeVisible(false)]
    public class RibbonItem : Component
    {
        private readonly List<Button> buttons = new List<Button>();
        private bool enabled = true;
        private bool visible = true;
        private string text;

        public string Name { get; set; }

        public string Text { get { return text; } set { text = value; buttons.ForEach(button => button.Text = value); } }

        /// <summary>
        /// Image, SmallImage and LargeImage are stored only; the item's button and menu entry show
        /// just Text, or Name when Text is null.
        /// </summary>
        public Image Image { get; set; }

        public Image SmallImage { get; set; }

        public Image LargeImage { get; set; }

        public bool Enabled { get { return enabled; } set { enabled = value; buttons.ForEach(button => button.Enabled = value); } }

        public bool Visible { get { return visible; } set { visible = value; buttons.ForEach(button => button.Visible = value); } }

        public event EventHandler Click;

        internal virtual void OnClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }

        // The item's button in a panel: an item of two panels has a button in each.
        internal Button Button(RibbonPanel panel)
        {
            Button button = new Button { Text = Text ?? Name, AutoSize = true, Enabled = enabled, Visible = visible, Tag = this };
            button.Click += delegate
            {
                OnClick();
                if (Click == null)
                    panel.OnClick();
            };
            buttons.Add(button);
            return button;
        }

        internal ToolStripMenuItem MenuItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text ?? Name) { Enabled = enabled, Tag = this };
            item.Click += delegate { OnClick(); };
            return item;
        }
    }

    public class RibbonButton : RibbonItem
    {
        public RibbonButton()
        {
            DropDownItems = new List<RibbonItem>();
        }

        public List<RibbonItem> DropDownItems { get; private set; }

        public bool CheckOnClick { get; set; }

        /// <summary>
        /// Toggled by CheckOnClick but never drawn: the button has no checked look, unlike the real
        /// ribbon button.
        /// </summary>
        public bool Checked { get; set; }

        public bool DropDownResizable { get; set; }

        public RibbonElementSizeMode MaxSizeMode { get; set; }

        public RibbonElementSizeMode MinSizeMode { get; set; }

        internal override void OnClick()
        {
            if (CheckOnClick)
                Checked = !Checked;
            base.OnClick();
        }
    }

    public class RibbonOrbMenuItem : RibbonButton
    {
        public RibbonArrowDirection DropDownArrowDirection { get; set; }
    }

    public class RibbonOrbOptionButton : RibbonButton
    {
    }

    public class RibbonSeparator : RibbonItem
    {
    }

    public class RibbonItemGroup : RibbonItem
    {
    }
}
