namespace Brivotix.VTSuite.AppConfig {
    partial class frmConfigurator {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigurator));
            this.rMain = new System.Windows.Forms.Ribbon();
            this.mnuGroup = new System.Windows.Forms.RibbonOrbMenuItem();
            this.mnuUser = new System.Windows.Forms.RibbonOrbMenuItem();
            this.mnuMFP = new System.Windows.Forms.RibbonOrbMenuItem();
            this.MnuParameters = new System.Windows.Forms.RibbonOrbMenuItem();
            this.mnuReports = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonSeparator21 = new System.Windows.Forms.RibbonSeparator();
            this.mnuAbout = new System.Windows.Forms.RibbonOrbMenuItem();
            this.rbExit = new System.Windows.Forms.RibbonOrbOptionButton();
            this.tabGroups = new System.Windows.Forms.RibbonTab();
            this.pnlGroups = new System.Windows.Forms.RibbonPanel();
            this.rbNewGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator1 = new System.Windows.Forms.RibbonSeparator();
            this.rbRefreshGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator2 = new System.Windows.Forms.RibbonSeparator();
            this.rbDeleteGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator3 = new System.Windows.Forms.RibbonSeparator();
            this.rbSaveGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator4 = new System.Windows.Forms.RibbonSeparator();
            this.rbCancelGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator5 = new System.Windows.Forms.RibbonSeparator();
            this.rbMassiveLoadGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator6 = new System.Windows.Forms.RibbonSeparator();
            this.rbExportGroup = new System.Windows.Forms.RibbonButton();
            this.pnlUpdatePermission = new System.Windows.Forms.RibbonPanel();
            this.rbUpdatePermission = new System.Windows.Forms.RibbonButton();
            this.pnlAbout = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton1 = new System.Windows.Forms.RibbonButton();
            this.tabUsers = new System.Windows.Forms.RibbonTab();
            this.pnlUsers = new System.Windows.Forms.RibbonPanel();
            this.rbNewUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator7 = new System.Windows.Forms.RibbonSeparator();
            this.rbRefreshUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator8 = new System.Windows.Forms.RibbonSeparator();
            this.rbDeleteUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator9 = new System.Windows.Forms.RibbonSeparator();
            this.rbSaveUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator10 = new System.Windows.Forms.RibbonSeparator();
            this.rbCancelUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator11 = new System.Windows.Forms.RibbonSeparator();
            this.rbMassiveLoadUser = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator12 = new System.Windows.Forms.RibbonSeparator();
            this.rbExportUser = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel1 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton2 = new System.Windows.Forms.RibbonButton();
            this.tabMultifunctional = new System.Windows.Forms.RibbonTab();
            this.pnlMfp = new System.Windows.Forms.RibbonPanel();
            this.rbNewMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator13 = new System.Windows.Forms.RibbonSeparator();
            this.rbRefreshMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator14 = new System.Windows.Forms.RibbonSeparator();
            this.rbDeleteMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator15 = new System.Windows.Forms.RibbonSeparator();
            this.rbSaveMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator16 = new System.Windows.Forms.RibbonSeparator();
            this.rbCancelMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator17 = new System.Windows.Forms.RibbonSeparator();
            this.rbMassiveLoadMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator18 = new System.Windows.Forms.RibbonSeparator();
            this.rbExportMfp = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel2 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton3 = new System.Windows.Forms.RibbonButton();
            this.tabGeneralParameters = new System.Windows.Forms.RibbonTab();
            this.pnlGeneralParameters = new System.Windows.Forms.RibbonPanel();
            this.rbRefreshParameters = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator19 = new System.Windows.Forms.RibbonSeparator();
            this.rbSaveParameters = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel3 = new System.Windows.Forms.RibbonPanel();
            this.tabReports = new System.Windows.Forms.RibbonTab();
            this.pnlReports = new System.Windows.Forms.RibbonPanel();
            this.rbSearch = new System.Windows.Forms.RibbonButton();
            this.ribbonItemGroup1 = new System.Windows.Forms.RibbonItemGroup();
            this.ribbonSeparator20 = new System.Windows.Forms.RibbonSeparator();
            this.rbExport = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator22 = new System.Windows.Forms.RibbonSeparator();
            this.rbReport = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel4 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton5 = new System.Windows.Forms.RibbonButton();
            this.ribbonTab1 = new System.Windows.Forms.RibbonTab();
            this.pnlExit = new System.Windows.Forms.RibbonPanel();
            this.rbQuit = new System.Windows.Forms.RibbonButton();
            this.ribbonButtonExit = new System.Windows.Forms.RibbonButton();
            this.btnExit = new System.Windows.Forms.Button();
            this.gbDetail = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rMain
            // 
            resources.ApplyResources(this.rMain, "rMain");
            this.rMain.Minimized = false;
            this.rMain.Name = "rMain";
            // 
            // 
            // 
            this.rMain.OrbDropDown.BorderRoundness = 8;
            this.rMain.OrbDropDown.Location = ((System.Drawing.Point)(resources.GetObject("rMain.OrbDropDown.Location")));
            this.rMain.OrbDropDown.MenuItems.Add(this.mnuGroup);
            this.rMain.OrbDropDown.MenuItems.Add(this.mnuUser);
            this.rMain.OrbDropDown.MenuItems.Add(this.mnuMFP);
            this.rMain.OrbDropDown.MenuItems.Add(this.MnuParameters);
            this.rMain.OrbDropDown.MenuItems.Add(this.mnuReports);
            this.rMain.OrbDropDown.MenuItems.Add(this.ribbonSeparator21);
            this.rMain.OrbDropDown.MenuItems.Add(this.mnuAbout);
            this.rMain.OrbDropDown.Name = "";
            this.rMain.OrbDropDown.OptionItems.Add(this.rbExit);
            this.rMain.OrbDropDown.Size = ((System.Drawing.Size)(resources.GetObject("rMain.OrbDropDown.Size")));
            this.rMain.OrbDropDown.TabIndex = ((int)(resources.GetObject("rMain.OrbDropDown.TabIndex")));
            this.rMain.OrbImage = ((System.Drawing.Image)(resources.GetObject("rMain.OrbImage")));
            this.rMain.OrbVisible = false;
            this.rMain.RibbonTabFont = new System.Drawing.Font("Trebuchet MS", 9F);
            this.rMain.Tabs.Add(this.tabGroups);
            this.rMain.Tabs.Add(this.tabUsers);
            this.rMain.Tabs.Add(this.tabMultifunctional);
            this.rMain.Tabs.Add(this.tabGeneralParameters);
            this.rMain.Tabs.Add(this.tabReports);
            this.rMain.Tabs.Add(this.ribbonTab1);
            this.rMain.Click += new System.EventHandler(this.rMain_Click);
            this.rMain.DoubleClick += new System.EventHandler(this.rMain_DoubleClick);
            // 
            // mnuGroup
            // 
            this.mnuGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.mnuGroup.Image = ((System.Drawing.Image)(resources.GetObject("mnuGroup.Image")));
            this.mnuGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuGroup.LargeImage")));
            this.mnuGroup.Name = "mnuGroup";
            this.mnuGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuGroup.SmallImage")));
            resources.ApplyResources(this.mnuGroup, "mnuGroup");
            this.mnuGroup.Click += new System.EventHandler(this.mnuGroup_Click);
            // 
            // mnuUser
            // 
            this.mnuUser.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.mnuUser.Image = ((System.Drawing.Image)(resources.GetObject("mnuUser.Image")));
            this.mnuUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuUser.LargeImage")));
            this.mnuUser.Name = "mnuUser";
            this.mnuUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuUser.SmallImage")));
            resources.ApplyResources(this.mnuUser, "mnuUser");
            this.mnuUser.Click += new System.EventHandler(this.mnuUser_Click);
            // 
            // mnuMFP
            // 
            this.mnuMFP.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.mnuMFP.Image = ((System.Drawing.Image)(resources.GetObject("mnuMFP.Image")));
            this.mnuMFP.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuMFP.LargeImage")));
            this.mnuMFP.Name = "mnuMFP";
            this.mnuMFP.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuMFP.SmallImage")));
            resources.ApplyResources(this.mnuMFP, "mnuMFP");
            this.mnuMFP.Click += new System.EventHandler(this.mnuMFP_Click);
            // 
            // MnuParameters
            // 
            this.MnuParameters.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.MnuParameters.Image = ((System.Drawing.Image)(resources.GetObject("MnuParameters.Image")));
            this.MnuParameters.LargeImage = ((System.Drawing.Image)(resources.GetObject("MnuParameters.LargeImage")));
            this.MnuParameters.Name = "MnuParameters";
            this.MnuParameters.SmallImage = ((System.Drawing.Image)(resources.GetObject("MnuParameters.SmallImage")));
            resources.ApplyResources(this.MnuParameters, "MnuParameters");
            this.MnuParameters.Click += new System.EventHandler(this.MnuParameters_Click);
            // 
            // mnuReports
            // 
            this.mnuReports.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Up;
            this.mnuReports.Image = ((System.Drawing.Image)(resources.GetObject("mnuReports.Image")));
            this.mnuReports.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuReports.LargeImage")));
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuReports.SmallImage")));
            resources.ApplyResources(this.mnuReports, "mnuReports");
            this.mnuReports.Click += new System.EventHandler(this.mnuReports_Click);
            // 
            // ribbonSeparator21
            // 
            this.ribbonSeparator21.Name = "ribbonSeparator21";
            // 
            // mnuAbout
            // 
            this.mnuAbout.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.mnuAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuAbout.Image")));
            this.mnuAbout.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuAbout.LargeImage")));
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuAbout.SmallImage")));
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // rbExit
            // 
            this.rbExit.Image = ((System.Drawing.Image)(resources.GetObject("rbExit.Image")));
            this.rbExit.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbExit.LargeImage")));
            this.rbExit.Name = "rbExit";
            this.rbExit.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbExit.SmallImage")));
            resources.ApplyResources(this.rbExit, "rbExit");
            this.rbExit.Click += new System.EventHandler(this.rbExit_Click);
            // 
            // tabGroups
            // 
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Panels.Add(this.pnlGroups);
            this.tabGroups.Panels.Add(this.pnlUpdatePermission);
            this.tabGroups.Panels.Add(this.pnlAbout);
            resources.ApplyResources(this.tabGroups, "tabGroups");
            this.tabGroups.ActiveChanged += new System.EventHandler(this.tabGroups_ActiveChanged);
            // 
            // pnlGroups
            // 
            this.pnlGroups.ButtonMoreEnabled = false;
            this.pnlGroups.ButtonMoreVisible = false;
            this.pnlGroups.Items.Add(this.rbNewGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator1);
            this.pnlGroups.Items.Add(this.rbRefreshGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator2);
            this.pnlGroups.Items.Add(this.rbDeleteGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator3);
            this.pnlGroups.Items.Add(this.rbSaveGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator4);
            this.pnlGroups.Items.Add(this.rbCancelGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator5);
            this.pnlGroups.Items.Add(this.rbMassiveLoadGroup);
            this.pnlGroups.Items.Add(this.ribbonSeparator6);
            this.pnlGroups.Items.Add(this.rbExportGroup);
            this.pnlGroups.Name = "pnlGroups";
            resources.ApplyResources(this.pnlGroups, "pnlGroups");
            // 
            // rbNewGroup
            // 
            this.rbNewGroup.DropDownResizable = true;
            this.rbNewGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbNewGroup.Image")));
            this.rbNewGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbNewGroup.LargeImage")));
            this.rbNewGroup.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.rbNewGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.rbNewGroup.Name = "rbNewGroup";
            this.rbNewGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbNewGroup.SmallImage")));
            resources.ApplyResources(this.rbNewGroup, "rbNewGroup");
            this.rbNewGroup.Click += new System.EventHandler(this.rbNewGroup_Click);
            // 
            // ribbonSeparator1
            // 
            this.ribbonSeparator1.Name = "ribbonSeparator1";
            // 
            // rbRefreshGroup
            // 
            this.rbRefreshGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbRefreshGroup.Image")));
            this.rbRefreshGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshGroup.LargeImage")));
            this.rbRefreshGroup.Name = "rbRefreshGroup";
            this.rbRefreshGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshGroup.SmallImage")));
            resources.ApplyResources(this.rbRefreshGroup, "rbRefreshGroup");
            this.rbRefreshGroup.Click += new System.EventHandler(this.rbRefreshGroup_Click);
            // 
            // ribbonSeparator2
            // 
            this.ribbonSeparator2.Name = "ribbonSeparator2";
            // 
            // rbDeleteGroup
            // 
            this.rbDeleteGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbDeleteGroup.Image")));
            this.rbDeleteGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteGroup.LargeImage")));
            this.rbDeleteGroup.Name = "rbDeleteGroup";
            this.rbDeleteGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteGroup.SmallImage")));
            resources.ApplyResources(this.rbDeleteGroup, "rbDeleteGroup");
            this.rbDeleteGroup.Click += new System.EventHandler(this.rbDeleteGroup_Click);
            // 
            // ribbonSeparator3
            // 
            this.ribbonSeparator3.Name = "ribbonSeparator3";
            // 
            // rbSaveGroup
            // 
            this.rbSaveGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbSaveGroup.Image")));
            this.rbSaveGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSaveGroup.LargeImage")));
            this.rbSaveGroup.Name = "rbSaveGroup";
            this.rbSaveGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSaveGroup.SmallImage")));
            resources.ApplyResources(this.rbSaveGroup, "rbSaveGroup");
            this.rbSaveGroup.Click += new System.EventHandler(this.rbSaveGroup_Click);
            // 
            // ribbonSeparator4
            // 
            this.ribbonSeparator4.Name = "ribbonSeparator4";
            // 
            // rbCancelGroup
            // 
            this.rbCancelGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbCancelGroup.Image")));
            this.rbCancelGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbCancelGroup.LargeImage")));
            this.rbCancelGroup.Name = "rbCancelGroup";
            this.rbCancelGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbCancelGroup.SmallImage")));
            resources.ApplyResources(this.rbCancelGroup, "rbCancelGroup");
            this.rbCancelGroup.Click += new System.EventHandler(this.rbCancelGroup_Click);
            // 
            // ribbonSeparator5
            // 
            this.ribbonSeparator5.Name = "ribbonSeparator5";
            // 
            // rbMassiveLoadGroup
            // 
            this.rbMassiveLoadGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadGroup.Image")));
            this.rbMassiveLoadGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadGroup.LargeImage")));
            this.rbMassiveLoadGroup.Name = "rbMassiveLoadGroup";
            this.rbMassiveLoadGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadGroup.SmallImage")));
            resources.ApplyResources(this.rbMassiveLoadGroup, "rbMassiveLoadGroup");
            this.rbMassiveLoadGroup.Click += new System.EventHandler(this.rbMassiveLoadGroup_Click);
            // 
            // ribbonSeparator6
            // 
            this.ribbonSeparator6.Name = "ribbonSeparator6";
            // 
            // rbExportGroup
            // 
            this.rbExportGroup.Image = ((System.Drawing.Image)(resources.GetObject("rbExportGroup.Image")));
            this.rbExportGroup.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbExportGroup.LargeImage")));
            this.rbExportGroup.Name = "rbExportGroup";
            this.rbExportGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbExportGroup.SmallImage")));
            resources.ApplyResources(this.rbExportGroup, "rbExportGroup");
            this.rbExportGroup.Click += new System.EventHandler(this.rbExportGroup_Click);
            // 
            // pnlUpdatePermission
            // 
            this.pnlUpdatePermission.ButtonMoreEnabled = false;
            this.pnlUpdatePermission.ButtonMoreVisible = false;
            this.pnlUpdatePermission.Items.Add(this.rbUpdatePermission);
            this.pnlUpdatePermission.Name = "pnlUpdatePermission";
            resources.ApplyResources(this.pnlUpdatePermission, "pnlUpdatePermission");
            // 
            // rbUpdatePermission
            // 
            this.rbUpdatePermission.Image = ((System.Drawing.Image)(resources.GetObject("rbUpdatePermission.Image")));
            this.rbUpdatePermission.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbUpdatePermission.LargeImage")));
            this.rbUpdatePermission.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.rbUpdatePermission.Name = "rbUpdatePermission";
            this.rbUpdatePermission.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbUpdatePermission.SmallImage")));
            resources.ApplyResources(this.rbUpdatePermission, "rbUpdatePermission");
            this.rbUpdatePermission.Click += new System.EventHandler(this.rbUpdatePermission_Click);
            // 
            // pnlAbout
            // 
            this.pnlAbout.ButtonMoreEnabled = false;
            this.pnlAbout.ButtonMoreVisible = false;
            this.pnlAbout.Items.Add(this.ribbonButton1);
            this.pnlAbout.Name = "pnlAbout";
            resources.ApplyResources(this.pnlAbout, "pnlAbout");
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.Image")));
            this.ribbonButton1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.LargeImage")));
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.SmallImage")));
            this.ribbonButton1.Click += new System.EventHandler(this.ribbonButton1_Click);
            // 
            // tabUsers
            // 
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Panels.Add(this.pnlUsers);
            this.tabUsers.Panels.Add(this.ribbonPanel1);
            resources.ApplyResources(this.tabUsers, "tabUsers");
            this.tabUsers.ActiveChanged += new System.EventHandler(this.tabUsers_ActiveChanged);
            // 
            // pnlUsers
            // 
            this.pnlUsers.ButtonMoreEnabled = false;
            this.pnlUsers.ButtonMoreVisible = false;
            this.pnlUsers.Items.Add(this.rbNewUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator7);
            this.pnlUsers.Items.Add(this.rbRefreshUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator8);
            this.pnlUsers.Items.Add(this.rbDeleteUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator9);
            this.pnlUsers.Items.Add(this.rbSaveUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator10);
            this.pnlUsers.Items.Add(this.rbCancelUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator11);
            this.pnlUsers.Items.Add(this.rbMassiveLoadUser);
            this.pnlUsers.Items.Add(this.ribbonSeparator12);
            this.pnlUsers.Items.Add(this.rbExportUser);
            this.pnlUsers.Name = "pnlUsers";
            resources.ApplyResources(this.pnlUsers, "pnlUsers");
            // 
            // rbNewUser
            // 
            this.rbNewUser.Image = ((System.Drawing.Image)(resources.GetObject("rbNewUser.Image")));
            this.rbNewUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbNewUser.LargeImage")));
            this.rbNewUser.Name = "rbNewUser";
            this.rbNewUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbNewUser.SmallImage")));
            resources.ApplyResources(this.rbNewUser, "rbNewUser");
            this.rbNewUser.Click += new System.EventHandler(this.rbNewUser_Click);
            // 
            // ribbonSeparator7
            // 
            this.ribbonSeparator7.Name = "ribbonSeparator7";
            // 
            // rbRefreshUser
            // 
            this.rbRefreshUser.Image = ((System.Drawing.Image)(resources.GetObject("rbRefreshUser.Image")));
            this.rbRefreshUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshUser.LargeImage")));
            this.rbRefreshUser.Name = "rbRefreshUser";
            this.rbRefreshUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshUser.SmallImage")));
            resources.ApplyResources(this.rbRefreshUser, "rbRefreshUser");
            this.rbRefreshUser.Click += new System.EventHandler(this.rbRefreshUser_Click);
            // 
            // ribbonSeparator8
            // 
            this.ribbonSeparator8.Name = "ribbonSeparator8";
            // 
            // rbDeleteUser
            // 
            this.rbDeleteUser.Image = ((System.Drawing.Image)(resources.GetObject("rbDeleteUser.Image")));
            this.rbDeleteUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteUser.LargeImage")));
            this.rbDeleteUser.Name = "rbDeleteUser";
            this.rbDeleteUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteUser.SmallImage")));
            resources.ApplyResources(this.rbDeleteUser, "rbDeleteUser");
            this.rbDeleteUser.Click += new System.EventHandler(this.rbDeleteUser_Click);
            // 
            // ribbonSeparator9
            // 
            this.ribbonSeparator9.Name = "ribbonSeparator9";
            // 
            // rbSaveUser
            // 
            this.rbSaveUser.Image = ((System.Drawing.Image)(resources.GetObject("rbSaveUser.Image")));
            this.rbSaveUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSaveUser.LargeImage")));
            this.rbSaveUser.Name = "rbSaveUser";
            this.rbSaveUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSaveUser.SmallImage")));
            resources.ApplyResources(this.rbSaveUser, "rbSaveUser");
            this.rbSaveUser.Click += new System.EventHandler(this.rbSaveUser_Click);
            // 
            // ribbonSeparator10
            // 
            this.ribbonSeparator10.Name = "ribbonSeparator10";
            // 
            // rbCancelUser
            // 
            this.rbCancelUser.Image = ((System.Drawing.Image)(resources.GetObject("rbCancelUser.Image")));
            this.rbCancelUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbCancelUser.LargeImage")));
            this.rbCancelUser.Name = "rbCancelUser";
            this.rbCancelUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbCancelUser.SmallImage")));
            resources.ApplyResources(this.rbCancelUser, "rbCancelUser");
            this.rbCancelUser.Click += new System.EventHandler(this.rbCancelUser_Click);
            // 
            // ribbonSeparator11
            // 
            this.ribbonSeparator11.Name = "ribbonSeparator11";
            // 
            // rbMassiveLoadUser
            // 
            this.rbMassiveLoadUser.Image = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadUser.Image")));
            this.rbMassiveLoadUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadUser.LargeImage")));
            this.rbMassiveLoadUser.Name = "rbMassiveLoadUser";
            this.rbMassiveLoadUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadUser.SmallImage")));
            resources.ApplyResources(this.rbMassiveLoadUser, "rbMassiveLoadUser");
            this.rbMassiveLoadUser.Click += new System.EventHandler(this.rbMassiveLoadUser_Click);
            // 
            // ribbonSeparator12
            // 
            this.ribbonSeparator12.Name = "ribbonSeparator12";
            // 
            // rbExportUser
            // 
            this.rbExportUser.Image = ((System.Drawing.Image)(resources.GetObject("rbExportUser.Image")));
            this.rbExportUser.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbExportUser.LargeImage")));
            this.rbExportUser.Name = "rbExportUser";
            this.rbExportUser.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbExportUser.SmallImage")));
            resources.ApplyResources(this.rbExportUser, "rbExportUser");
            this.rbExportUser.Click += new System.EventHandler(this.rbExportUser_Click);
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.ButtonMoreEnabled = false;
            this.ribbonPanel1.ButtonMoreVisible = false;
            this.ribbonPanel1.Items.Add(this.ribbonButton2);
            this.ribbonPanel1.Name = "ribbonPanel1";
            resources.ApplyResources(this.ribbonPanel1, "ribbonPanel1");
            this.ribbonPanel1.Click += new System.EventHandler(this.ribbonPanel1_Click);
            // 
            // ribbonButton2
            // 
            this.ribbonButton2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.Image")));
            this.ribbonButton2.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.LargeImage")));
            this.ribbonButton2.Name = "ribbonButton2";
            this.ribbonButton2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.SmallImage")));
            // 
            // tabMultifunctional
            // 
            this.tabMultifunctional.Name = "tabMultifunctional";
            this.tabMultifunctional.Panels.Add(this.pnlMfp);
            this.tabMultifunctional.Panels.Add(this.ribbonPanel2);
            resources.ApplyResources(this.tabMultifunctional, "tabMultifunctional");
            this.tabMultifunctional.ActiveChanged += new System.EventHandler(this.tabMultifunctional_ActiveChanged);
            // 
            // pnlMfp
            // 
            this.pnlMfp.ButtonMoreEnabled = false;
            this.pnlMfp.ButtonMoreVisible = false;
            this.pnlMfp.Items.Add(this.rbNewMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator13);
            this.pnlMfp.Items.Add(this.rbRefreshMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator14);
            this.pnlMfp.Items.Add(this.rbDeleteMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator15);
            this.pnlMfp.Items.Add(this.rbSaveMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator16);
            this.pnlMfp.Items.Add(this.rbCancelMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator17);
            this.pnlMfp.Items.Add(this.rbMassiveLoadMfp);
            this.pnlMfp.Items.Add(this.ribbonSeparator18);
            this.pnlMfp.Items.Add(this.rbExportMfp);
            this.pnlMfp.Name = "pnlMfp";
            resources.ApplyResources(this.pnlMfp, "pnlMfp");
            // 
            // rbNewMfp
            // 
            this.rbNewMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbNewMfp.Image")));
            this.rbNewMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbNewMfp.LargeImage")));
            this.rbNewMfp.Name = "rbNewMfp";
            this.rbNewMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbNewMfp.SmallImage")));
            resources.ApplyResources(this.rbNewMfp, "rbNewMfp");
            this.rbNewMfp.Click += new System.EventHandler(this.rbNewMfp_Click);
            // 
            // ribbonSeparator13
            // 
            this.ribbonSeparator13.Name = "ribbonSeparator13";
            // 
            // rbRefreshMfp
            // 
            this.rbRefreshMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbRefreshMfp.Image")));
            this.rbRefreshMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshMfp.LargeImage")));
            this.rbRefreshMfp.Name = "rbRefreshMfp";
            this.rbRefreshMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshMfp.SmallImage")));
            resources.ApplyResources(this.rbRefreshMfp, "rbRefreshMfp");
            this.rbRefreshMfp.Click += new System.EventHandler(this.rbRefreshMfp_Click);
            // 
            // ribbonSeparator14
            // 
            this.ribbonSeparator14.Name = "ribbonSeparator14";
            // 
            // rbDeleteMfp
            // 
            this.rbDeleteMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbDeleteMfp.Image")));
            this.rbDeleteMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteMfp.LargeImage")));
            this.rbDeleteMfp.Name = "rbDeleteMfp";
            this.rbDeleteMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbDeleteMfp.SmallImage")));
            resources.ApplyResources(this.rbDeleteMfp, "rbDeleteMfp");
            this.rbDeleteMfp.Click += new System.EventHandler(this.rbDeleteMfp_Click);
            // 
            // ribbonSeparator15
            // 
            this.ribbonSeparator15.Name = "ribbonSeparator15";
            // 
            // rbSaveMfp
            // 
            this.rbSaveMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbSaveMfp.Image")));
            this.rbSaveMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSaveMfp.LargeImage")));
            this.rbSaveMfp.Name = "rbSaveMfp";
            this.rbSaveMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSaveMfp.SmallImage")));
            resources.ApplyResources(this.rbSaveMfp, "rbSaveMfp");
            this.rbSaveMfp.Click += new System.EventHandler(this.rbSaveMfp_Click);
            // 
            // ribbonSeparator16
            // 
            this.ribbonSeparator16.Name = "ribbonSeparator16";
            // 
            // rbCancelMfp
            // 
            this.rbCancelMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbCancelMfp.Image")));
            this.rbCancelMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbCancelMfp.LargeImage")));
            this.rbCancelMfp.Name = "rbCancelMfp";
            this.rbCancelMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbCancelMfp.SmallImage")));
            resources.ApplyResources(this.rbCancelMfp, "rbCancelMfp");
            this.rbCancelMfp.Click += new System.EventHandler(this.rbCancelMfp_Click);
            // 
            // ribbonSeparator17
            // 
            this.ribbonSeparator17.Name = "ribbonSeparator17";
            // 
            // rbMassiveLoadMfp
            // 
            this.rbMassiveLoadMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadMfp.Image")));
            this.rbMassiveLoadMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadMfp.LargeImage")));
            this.rbMassiveLoadMfp.Name = "rbMassiveLoadMfp";
            this.rbMassiveLoadMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbMassiveLoadMfp.SmallImage")));
            resources.ApplyResources(this.rbMassiveLoadMfp, "rbMassiveLoadMfp");
            this.rbMassiveLoadMfp.Click += new System.EventHandler(this.rbMassiveLoadMfp_Click);
            // 
            // ribbonSeparator18
            // 
            this.ribbonSeparator18.Name = "ribbonSeparator18";
            // 
            // rbExportMfp
            // 
            this.rbExportMfp.Image = ((System.Drawing.Image)(resources.GetObject("rbExportMfp.Image")));
            this.rbExportMfp.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbExportMfp.LargeImage")));
            this.rbExportMfp.Name = "rbExportMfp";
            this.rbExportMfp.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbExportMfp.SmallImage")));
            resources.ApplyResources(this.rbExportMfp, "rbExportMfp");
            this.rbExportMfp.Click += new System.EventHandler(this.rbExportMfp_Click);
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ButtonMoreEnabled = false;
            this.ribbonPanel2.ButtonMoreVisible = false;
            this.ribbonPanel2.Items.Add(this.ribbonButton3);
            this.ribbonPanel2.Name = "ribbonPanel2";
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            // 
            // ribbonButton3
            // 
            this.ribbonButton3.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.Image")));
            this.ribbonButton3.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.LargeImage")));
            this.ribbonButton3.Name = "ribbonButton3";
            this.ribbonButton3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.SmallImage")));
            this.ribbonButton3.Click += new System.EventHandler(this.ribbonButton3_Click);
            // 
            // tabGeneralParameters
            // 
            this.tabGeneralParameters.Name = "tabGeneralParameters";
            this.tabGeneralParameters.Panels.Add(this.pnlGeneralParameters);
            this.tabGeneralParameters.Panels.Add(this.ribbonPanel3);
            resources.ApplyResources(this.tabGeneralParameters, "tabGeneralParameters");
            this.tabGeneralParameters.ActiveChanged += new System.EventHandler(this.tabGeneralParameters_ActiveChanged);
            // 
            // pnlGeneralParameters
            // 
            this.pnlGeneralParameters.ButtonMoreEnabled = false;
            this.pnlGeneralParameters.ButtonMoreVisible = false;
            this.pnlGeneralParameters.Items.Add(this.rbRefreshParameters);
            this.pnlGeneralParameters.Items.Add(this.ribbonSeparator19);
            this.pnlGeneralParameters.Items.Add(this.rbSaveParameters);
            this.pnlGeneralParameters.Name = "pnlGeneralParameters";
            resources.ApplyResources(this.pnlGeneralParameters, "pnlGeneralParameters");
            // 
            // rbRefreshParameters
            // 
            this.rbRefreshParameters.Image = ((System.Drawing.Image)(resources.GetObject("rbRefreshParameters.Image")));
            this.rbRefreshParameters.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshParameters.LargeImage")));
            this.rbRefreshParameters.Name = "rbRefreshParameters";
            this.rbRefreshParameters.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbRefreshParameters.SmallImage")));
            resources.ApplyResources(this.rbRefreshParameters, "rbRefreshParameters");
            this.rbRefreshParameters.Click += new System.EventHandler(this.rbRefreshParameters_Click);
            // 
            // ribbonSeparator19
            // 
            this.ribbonSeparator19.Name = "ribbonSeparator19";
            // 
            // rbSaveParameters
            // 
            this.rbSaveParameters.Image = ((System.Drawing.Image)(resources.GetObject("rbSaveParameters.Image")));
            this.rbSaveParameters.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSaveParameters.LargeImage")));
            this.rbSaveParameters.Name = "rbSaveParameters";
            this.rbSaveParameters.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSaveParameters.SmallImage")));
            resources.ApplyResources(this.rbSaveParameters, "rbSaveParameters");
            this.rbSaveParameters.Click += new System.EventHandler(this.rbSaveParameters_Click);
            // 
            // ribbonPanel3
            // 
            this.ribbonPanel3.ButtonMoreEnabled = false;
            this.ribbonPanel3.ButtonMoreVisible = false;
            this.ribbonPanel3.Items.Add(this.ribbonButton3);
            this.ribbonPanel3.Name = "ribbonPanel3";
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            // 
            // tabReports
            // 
            this.tabReports.Name = "tabReports";
            this.tabReports.Panels.Add(this.pnlReports);
            this.tabReports.Panels.Add(this.ribbonPanel4);
            resources.ApplyResources(this.tabReports, "tabReports");
            this.tabReports.ActiveChanged += new System.EventHandler(this.tabReports_ActiveChanged);
            // 
            // pnlReports
            // 
            this.pnlReports.ButtonMoreEnabled = false;
            this.pnlReports.ButtonMoreVisible = false;
            this.pnlReports.Items.Add(this.rbSearch);
            this.pnlReports.Items.Add(this.ribbonSeparator20);
            this.pnlReports.Items.Add(this.rbExport);
            this.pnlReports.Items.Add(this.ribbonSeparator22);
            this.pnlReports.Items.Add(this.rbReport);
            this.pnlReports.Name = "pnlReports";
            resources.ApplyResources(this.pnlReports, "pnlReports");
            // 
            // rbSearch
            // 
            this.rbSearch.DropDownItems.Add(this.ribbonItemGroup1);
            this.rbSearch.Image = ((System.Drawing.Image)(resources.GetObject("rbSearch.Image")));
            this.rbSearch.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSearch.LargeImage")));
            this.rbSearch.Name = "rbSearch";
            this.rbSearch.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSearch.SmallImage")));
            resources.ApplyResources(this.rbSearch, "rbSearch");
            this.rbSearch.Click += new System.EventHandler(this.rbSearch_Click);
            // 
            // ribbonItemGroup1
            // 
            this.ribbonItemGroup1.Name = "ribbonItemGroup1";
            resources.ApplyResources(this.ribbonItemGroup1, "ribbonItemGroup1");
            // 
            // ribbonSeparator20
            // 
            this.ribbonSeparator20.Name = "ribbonSeparator20";
            // 
            // rbExport
            // 
            this.rbExport.Image = ((System.Drawing.Image)(resources.GetObject("rbExport.Image")));
            this.rbExport.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbExport.LargeImage")));
            this.rbExport.Name = "rbExport";
            this.rbExport.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbExport.SmallImage")));
            resources.ApplyResources(this.rbExport, "rbExport");
            this.rbExport.Click += new System.EventHandler(this.rbExport_Click);
            // 
            // ribbonSeparator22
            // 
            this.ribbonSeparator22.Name = "ribbonSeparator22";
            // 
            // rbReport
            // 
            this.rbReport.CheckOnClick = true;
            this.rbReport.Image = ((System.Drawing.Image)(resources.GetObject("rbReport.Image")));
            this.rbReport.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbReport.LargeImage")));
            this.rbReport.Name = "rbReport";
            this.rbReport.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbReport.SmallImage")));
            resources.ApplyResources(this.rbReport, "rbReport");
            this.rbReport.Visible = false;
            this.rbReport.Click += new System.EventHandler(this.rbReport_Click);
            // 
            // ribbonPanel4
            // 
            this.ribbonPanel4.ButtonMoreEnabled = false;
            this.ribbonPanel4.ButtonMoreVisible = false;
            this.ribbonPanel4.Items.Add(this.ribbonButton5);
            this.ribbonPanel4.Name = "ribbonPanel4";
            resources.ApplyResources(this.ribbonPanel4, "ribbonPanel4");
            // 
            // ribbonButton5
            // 
            this.ribbonButton5.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.Image")));
            this.ribbonButton5.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.LargeImage")));
            this.ribbonButton5.Name = "ribbonButton5";
            this.ribbonButton5.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.SmallImage")));
            this.ribbonButton5.Click += new System.EventHandler(this.ribbonButton5_Click);
            // 
            // ribbonTab1
            // 
            this.ribbonTab1.Name = "ribbonTab1";
            this.ribbonTab1.Panels.Add(this.pnlExit);
            resources.ApplyResources(this.ribbonTab1, "ribbonTab1");
            this.ribbonTab1.ActiveChanged += new System.EventHandler(this.ribbonTab1_ActiveChanged);
            // 
            // pnlExit
            // 
            this.pnlExit.Items.Add(this.rbQuit);
            this.pnlExit.Name = "pnlExit";
            resources.ApplyResources(this.pnlExit, "pnlExit");
            // 
            // rbQuit
            // 
            this.rbQuit.Image = ((System.Drawing.Image)(resources.GetObject("rbQuit.Image")));
            this.rbQuit.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbQuit.LargeImage")));
            this.rbQuit.Name = "rbQuit";
            this.rbQuit.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbQuit.SmallImage")));
            this.rbQuit.Click += new System.EventHandler(this.rbQuit_Click);
            // 
            // ribbonButtonExit
            // 
            this.ribbonButtonExit.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExit.Image")));
            this.ribbonButtonExit.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExit.LargeImage")));
            this.ribbonButtonExit.Name = "ribbonButtonExit";
            this.ribbonButtonExit.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExit.SmallImage")));
            this.ribbonButtonExit.Click += new System.EventHandler(this.ribbonButton5_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.BackColor = System.Drawing.Color.DimGray;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // gbDetail
            // 
            this.gbDetail.BackColor = System.Drawing.Color.GhostWhite;
            resources.ApplyResources(this.gbDetail, "gbDetail");
            this.gbDetail.Name = "gbDetail";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.BackColor = System.Drawing.Color.LimeGreen;
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.DoubleClick += new System.EventHandler(this.rMain_DoubleClick);
            // 
            // frmConfigurator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.gbDetail);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.rMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmConfigurator";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmConfigurator_Load);
            this.Shown += new System.EventHandler(this.frmConfigurator_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmConfigurator_Paint);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmConfigurator_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmConfigurator_MouseMove);
            this.Resize += new System.EventHandler(this.frmConfigurator_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Ribbon rMain;
        private System.Windows.Forms.RibbonTab tabGroups;
        private System.Windows.Forms.RibbonPanel pnlGroups;
        private System.Windows.Forms.RibbonTab tabUsers;
        private System.Windows.Forms.RibbonTab tabMultifunctional;
        private System.Windows.Forms.RibbonTab tabGeneralParameters;
        private System.Windows.Forms.RibbonTab tabReports;
        private System.Windows.Forms.RibbonButton rbNewGroup;
        private System.Windows.Forms.RibbonButton rbRefreshGroup;
        private System.Windows.Forms.RibbonButton rbDeleteGroup;
        private System.Windows.Forms.RibbonButton rbSaveGroup;
        private System.Windows.Forms.RibbonButton rbCancelGroup;
        private System.Windows.Forms.RibbonButton rbMassiveLoadGroup;
        private System.Windows.Forms.RibbonButton rbExportGroup;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator1;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator2;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator3;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator4;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator5;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator6;
        private System.Windows.Forms.RibbonPanel pnlUsers;
        private System.Windows.Forms.RibbonButton rbNewUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator7;
        private System.Windows.Forms.RibbonButton rbRefreshUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator8;
        private System.Windows.Forms.RibbonButton rbDeleteUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator9;
        private System.Windows.Forms.RibbonButton rbSaveUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator10;
        private System.Windows.Forms.RibbonButton rbCancelUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator11;
        private System.Windows.Forms.RibbonButton rbMassiveLoadUser;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator12;
        private System.Windows.Forms.RibbonButton rbExportUser;
        private System.Windows.Forms.RibbonPanel pnlMfp;
        private System.Windows.Forms.RibbonButton rbNewMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator13;
        private System.Windows.Forms.RibbonButton rbRefreshMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator14;
        private System.Windows.Forms.RibbonButton rbDeleteMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator15;
        private System.Windows.Forms.RibbonButton rbSaveMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator16;
        private System.Windows.Forms.RibbonButton rbCancelMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator17;
        private System.Windows.Forms.RibbonButton rbMassiveLoadMfp;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator18;
        private System.Windows.Forms.RibbonButton rbExportMfp;
        private System.Windows.Forms.RibbonPanel pnlGeneralParameters;
        private System.Windows.Forms.RibbonButton rbRefreshParameters;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator19;
        private System.Windows.Forms.RibbonButton rbSaveParameters;
        private System.Windows.Forms.RibbonPanel pnlReports;
        private System.Windows.Forms.RibbonButton rbSearch;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator20;
        private System.Windows.Forms.RibbonButton rbExport;
        private System.Windows.Forms.RibbonOrbOptionButton rbExit;
        private System.Windows.Forms.RibbonOrbMenuItem mnuGroup;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.RibbonOrbMenuItem mnuUser;
        private System.Windows.Forms.RibbonOrbMenuItem mnuMFP;
        private System.Windows.Forms.RibbonOrbMenuItem MnuParameters;
        private System.Windows.Forms.RibbonOrbMenuItem mnuReports;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator21;
        private System.Windows.Forms.RibbonOrbMenuItem mnuAbout;
        private System.Windows.Forms.Panel gbDetail;
        private System.Windows.Forms.RibbonPanel pnlAbout;
        private System.Windows.Forms.RibbonButton ribbonButton1;
        private System.Windows.Forms.RibbonPanel ribbonPanel1;
        private System.Windows.Forms.RibbonButton ribbonButton2;
        private System.Windows.Forms.RibbonPanel ribbonPanel2;
        private System.Windows.Forms.RibbonButton ribbonButton3;
        private System.Windows.Forms.RibbonPanel ribbonPanel3;
        private System.Windows.Forms.RibbonButton rbQuit;
        private System.Windows.Forms.RibbonPanel ribbonPanel4;
        private System.Windows.Forms.RibbonButton ribbonButton5;
        private System.Windows.Forms.RibbonButton ribbonButtonExit;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator22;
        private System.Windows.Forms.RibbonButton rbReport;
        private System.Windows.Forms.RibbonTab ribbonTab1;
        private System.Windows.Forms.RibbonPanel pnlExit;
        private System.Windows.Forms.RibbonPanel pnlUpdatePermission;
        private System.Windows.Forms.RibbonButton rbUpdatePermission;
        private System.Windows.Forms.RibbonItemGroup ribbonItemGroup1;
    }
}
