namespace Brivotix.VTSuite.AppConfig
{
    partial class pnlParameterMFP
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pnlParameterMFP));
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lstRecords = new System.Windows.Forms.ListBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.txtLastFunction = new System.Windows.Forms.TextBox();
            this.txtLastAccess = new System.Windows.Forms.TextBox();
            this.txtDiskSize = new System.Windows.Forms.TextBox();
            this.txtModel = new System.Windows.Forms.TextBox();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.txtUpdateDate = new System.Windows.Forms.TextBox();
            this.txtCreateDate = new System.Windows.Forms.TextBox();
            this.txtUpdateUser = new System.Windows.Forms.TextBox();
            this.txtCreateUser = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtMFPId = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.chkColor = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.chkFlagPinAuthentication = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFramework = new System.Windows.Forms.ComboBox();
            this.chkFlagCardAuthentication = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtFaxTotal = new System.Windows.Forms.TextBox();
            this.Total = new System.Windows.Forms.Label();
            this.txtScanTotal = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtPrintTotal = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtPickedPage = new System.Windows.Forms.TextBox();
            this.txtFaxMono = new System.Windows.Forms.TextBox();
            this.txtFaxColor = new System.Windows.Forms.TextBox();
            this.txtFaxBlank = new System.Windows.Forms.TextBox();
            this.txtScanMono = new System.Windows.Forms.TextBox();
            this.txtScanColor = new System.Windows.Forms.TextBox();
            this.txtScanBlank = new System.Windows.Forms.TextBox();
            this.txtPrintMono = new System.Windows.Forms.TextBox();
            this.txtPrintColor = new System.Windows.Forms.TextBox();
            this.txtPrintBlank = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.chkAutomatic = new System.Windows.Forms.CheckBox();
            this.txtFilterMfp = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.chkCsv = new System.Windows.Forms.CheckBox();
            this.dlFile = new System.Windows.Forms.OpenFileDialog();
            this.dlFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.tableLayoutPanel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.pnlMain, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel5_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lstRecords);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lstRecords
            // 
            resources.ApplyResources(this.lstRecords, "lstRecords");
            this.lstRecords.ForeColor = System.Drawing.Color.LightSlateGray;
            this.lstRecords.FormattingEnabled = true;
            this.lstRecords.Name = "lstRecords";
            this.lstRecords.SelectedIndexChanged += new System.EventHandler(this.lstDiskGroups_SelectedIndexChanged);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.GhostWhite;
            this.pnlMain.Controls.Add(this.tabControl1);
            this.pnlMain.Controls.Add(this.dataGridView);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.txtIP);
            this.tabPage1.Controls.Add(this.txtLastFunction);
            this.tabPage1.Controls.Add(this.txtLastAccess);
            this.tabPage1.Controls.Add(this.txtDiskSize);
            this.tabPage1.Controls.Add(this.txtModel);
            this.tabPage1.Controls.Add(this.txtSerial);
            this.tabPage1.Controls.Add(this.txtMacAddress);
            this.tabPage1.Controls.Add(this.txtUpdateDate);
            this.tabPage1.Controls.Add(this.txtCreateDate);
            this.tabPage1.Controls.Add(this.txtUpdateUser);
            this.tabPage1.Controls.Add(this.txtCreateUser);
            this.tabPage1.Controls.Add(this.txtDescription);
            this.tabPage1.Controls.Add(this.txtMFPId);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.chkColor);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.chkFlagPinAuthentication);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cbFramework);
            this.tabPage1.Controls.Add(this.chkFlagCardAuthentication);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.chkStatus);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Name = "label15";
            // 
            // txtIP
            // 
            this.txtIP.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtIP, "txtIP");
            this.txtIP.Name = "txtIP";
            this.txtIP.ReadOnly = true;
            // 
            // txtLastFunction
            // 
            this.txtLastFunction.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtLastFunction, "txtLastFunction");
            this.txtLastFunction.Name = "txtLastFunction";
            this.txtLastFunction.ReadOnly = true;
            // 
            // txtLastAccess
            // 
            this.txtLastAccess.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtLastAccess, "txtLastAccess");
            this.txtLastAccess.Name = "txtLastAccess";
            this.txtLastAccess.ReadOnly = true;
            // 
            // txtDiskSize
            // 
            this.txtDiskSize.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtDiskSize, "txtDiskSize");
            this.txtDiskSize.Name = "txtDiskSize";
            // 
            // txtModel
            // 
            this.txtModel.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtModel, "txtModel");
            this.txtModel.Name = "txtModel";
            // 
            // txtSerial
            // 
            this.txtSerial.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtSerial, "txtSerial");
            this.txtSerial.Name = "txtSerial";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtMacAddress, "txtMacAddress");
            this.txtMacAddress.Name = "txtMacAddress";
            // 
            // txtUpdateDate
            // 
            this.txtUpdateDate.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUpdateDate, "txtUpdateDate");
            this.txtUpdateDate.Name = "txtUpdateDate";
            // 
            // txtCreateDate
            // 
            this.txtCreateDate.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCreateDate, "txtCreateDate");
            this.txtCreateDate.Name = "txtCreateDate";
            // 
            // txtUpdateUser
            // 
            this.txtUpdateUser.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUpdateUser, "txtUpdateUser");
            this.txtUpdateUser.Name = "txtUpdateUser";
            // 
            // txtCreateUser
            // 
            this.txtCreateUser.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCreateUser, "txtCreateUser");
            this.txtCreateUser.Name = "txtCreateUser";
            // 
            // txtDescription
            // 
            this.txtDescription.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // txtMFPId
            // 
            this.txtMFPId.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtMFPId, "txtMFPId");
            this.txtMFPId.Name = "txtMFPId";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.DimGray;
            this.label13.Name = "label13";
            // 
            // chkColor
            // 
            resources.ApplyResources(this.chkColor, "chkColor");
            this.chkColor.BackColor = System.Drawing.Color.Transparent;
            this.chkColor.ForeColor = System.Drawing.Color.DimGray;
            this.chkColor.Name = "chkColor";
            this.chkColor.UseVisualStyleBackColor = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.DimGray;
            this.label12.Name = "label12";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.DimGray;
            this.label8.Name = "label8";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Name = "label5";
            // 
            // chkFlagPinAuthentication
            // 
            resources.ApplyResources(this.chkFlagPinAuthentication, "chkFlagPinAuthentication");
            this.chkFlagPinAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.chkFlagPinAuthentication.ForeColor = System.Drawing.Color.DimGray;
            this.chkFlagPinAuthentication.Name = "chkFlagPinAuthentication";
            this.chkFlagPinAuthentication.UseVisualStyleBackColor = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // cbFramework
            // 
            this.cbFramework.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbFramework, "cbFramework");
            this.cbFramework.ForeColor = System.Drawing.Color.LightSlateGray;
            this.cbFramework.FormattingEnabled = true;
            this.cbFramework.Name = "cbFramework";
            // 
            // chkFlagCardAuthentication
            // 
            resources.ApplyResources(this.chkFlagCardAuthentication, "chkFlagCardAuthentication");
            this.chkFlagCardAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.chkFlagCardAuthentication.ForeColor = System.Drawing.Color.DimGray;
            this.chkFlagCardAuthentication.Name = "chkFlagCardAuthentication";
            this.chkFlagCardAuthentication.UseVisualStyleBackColor = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.Name = "label4";
            // 
            // chkStatus
            // 
            resources.ApplyResources(this.chkStatus, "chkStatus");
            this.chkStatus.BackColor = System.Drawing.Color.Transparent;
            this.chkStatus.ForeColor = System.Drawing.Color.DimGray;
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.UseVisualStyleBackColor = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.DimGray;
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.DimGray;
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Name = "label7";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.txtPickedPage);
            this.tabPage2.Controls.Add(this.txtFaxMono);
            this.tabPage2.Controls.Add(this.txtFaxColor);
            this.tabPage2.Controls.Add(this.txtFaxBlank);
            this.tabPage2.Controls.Add(this.txtScanMono);
            this.tabPage2.Controls.Add(this.txtScanColor);
            this.tabPage2.Controls.Add(this.txtScanBlank);
            this.tabPage2.Controls.Add(this.txtPrintMono);
            this.tabPage2.Controls.Add(this.txtPrintColor);
            this.tabPage2.Controls.Add(this.txtPrintBlank);
            this.tabPage2.Controls.Add(this.label25);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.label21);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.label16);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtFaxTotal);
            this.panel1.Controls.Add(this.Total);
            this.panel1.Controls.Add(this.txtScanTotal);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.txtPrintTotal);
            this.panel1.Controls.Add(this.label28);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // txtFaxTotal
            // 
            resources.ApplyResources(this.txtFaxTotal, "txtFaxTotal");
            this.txtFaxTotal.Name = "txtFaxTotal";
            this.txtFaxTotal.ReadOnly = true;
            // 
            // Total
            // 
            resources.ApplyResources(this.Total, "Total");
            this.Total.Name = "Total";
            // 
            // txtScanTotal
            // 
            resources.ApplyResources(this.txtScanTotal, "txtScanTotal");
            this.txtScanTotal.Name = "txtScanTotal";
            this.txtScanTotal.ReadOnly = true;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // txtPrintTotal
            // 
            resources.ApplyResources(this.txtPrintTotal, "txtPrintTotal");
            this.txtPrintTotal.Name = "txtPrintTotal";
            this.txtPrintTotal.ReadOnly = true;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // txtPickedPage
            // 
            resources.ApplyResources(this.txtPickedPage, "txtPickedPage");
            this.txtPickedPage.Name = "txtPickedPage";
            this.txtPickedPage.ReadOnly = true;
            // 
            // txtFaxMono
            // 
            resources.ApplyResources(this.txtFaxMono, "txtFaxMono");
            this.txtFaxMono.Name = "txtFaxMono";
            this.txtFaxMono.ReadOnly = true;
            // 
            // txtFaxColor
            // 
            resources.ApplyResources(this.txtFaxColor, "txtFaxColor");
            this.txtFaxColor.Name = "txtFaxColor";
            this.txtFaxColor.ReadOnly = true;
            // 
            // txtFaxBlank
            // 
            resources.ApplyResources(this.txtFaxBlank, "txtFaxBlank");
            this.txtFaxBlank.Name = "txtFaxBlank";
            this.txtFaxBlank.ReadOnly = true;
            // 
            // txtScanMono
            // 
            resources.ApplyResources(this.txtScanMono, "txtScanMono");
            this.txtScanMono.Name = "txtScanMono";
            this.txtScanMono.ReadOnly = true;
            // 
            // txtScanColor
            // 
            resources.ApplyResources(this.txtScanColor, "txtScanColor");
            this.txtScanColor.Name = "txtScanColor";
            this.txtScanColor.ReadOnly = true;
            // 
            // txtScanBlank
            // 
            resources.ApplyResources(this.txtScanBlank, "txtScanBlank");
            this.txtScanBlank.Name = "txtScanBlank";
            this.txtScanBlank.ReadOnly = true;
            // 
            // txtPrintMono
            // 
            resources.ApplyResources(this.txtPrintMono, "txtPrintMono");
            this.txtPrintMono.Name = "txtPrintMono";
            this.txtPrintMono.ReadOnly = true;
            // 
            // txtPrintColor
            // 
            resources.ApplyResources(this.txtPrintColor, "txtPrintColor");
            this.txtPrintColor.Name = "txtPrintColor";
            this.txtPrintColor.ReadOnly = true;
            // 
            // txtPrintBlank
            // 
            resources.ApplyResources(this.txtPrintBlank, "txtPrintBlank");
            this.txtPrintBlank.Name = "txtPrintBlank";
            this.txtPrintBlank.ReadOnly = true;
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // dataGridView
            // 
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnFilter);
            this.groupBox1.Controls.Add(this.chkAutomatic);
            this.groupBox1.Controls.Add(this.txtFilterMfp);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // chkAutomatic
            // 
            resources.ApplyResources(this.chkAutomatic, "chkAutomatic");
            this.chkAutomatic.ForeColor = System.Drawing.Color.DimGray;
            this.chkAutomatic.Name = "chkAutomatic";
            this.chkAutomatic.UseVisualStyleBackColor = true;
            this.chkAutomatic.CheckedChanged += new System.EventHandler(this.chkAutomatic_CheckedChanged);
            // 
            // txtFilterMfp
            // 
            this.txtFilterMfp.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtFilterMfp, "txtFilterMfp");
            this.txtFilterMfp.Name = "txtFilterMfp";
            this.txtFilterMfp.TextChanged += new System.EventHandler(this.txtFilterMfp_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkUpdate);
            this.groupBox2.Controls.Add(this.chkCsv);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkUpdate
            // 
            resources.ApplyResources(this.chkUpdate, "chkUpdate");
            this.chkUpdate.ForeColor = System.Drawing.Color.DimGray;
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.UseVisualStyleBackColor = true;
            // 
            // chkCsv
            // 
            resources.ApplyResources(this.chkCsv, "chkCsv");
            this.chkCsv.ForeColor = System.Drawing.Color.DimGray;
            this.chkCsv.Name = "chkCsv";
            this.chkCsv.UseVisualStyleBackColor = true;
            // 
            // pnlParameterMFP
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.Controls.Add(this.tableLayoutPanel5);
            this.Name = "pnlParameterMFP";
            this.Load += new System.EventHandler(this.pnlParameterDiskGroup_Load);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListBox lstRecords;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtPickedPage;
        private System.Windows.Forms.TextBox txtFaxMono;
        private System.Windows.Forms.TextBox txtFaxColor;
        private System.Windows.Forms.TextBox txtFaxBlank;
        private System.Windows.Forms.TextBox txtScanMono;
        private System.Windows.Forms.TextBox txtScanColor;
        private System.Windows.Forms.TextBox txtScanBlank;
        private System.Windows.Forms.TextBox txtPrintMono;
        private System.Windows.Forms.TextBox txtPrintColor;
        private System.Windows.Forms.TextBox txtPrintBlank;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtFaxTotal;
        private System.Windows.Forms.Label Total;
        private System.Windows.Forms.TextBox txtScanTotal;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtPrintTotal;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.TextBox txtLastFunction;
        private System.Windows.Forms.TextBox txtLastAccess;
        private System.Windows.Forms.TextBox txtDiskSize;
        private System.Windows.Forms.TextBox txtModel;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.TextBox txtUpdateDate;
        private System.Windows.Forms.TextBox txtCreateDate;
        private System.Windows.Forms.TextBox txtUpdateUser;
        private System.Windows.Forms.TextBox txtCreateUser;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtMFPId;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkColor;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkFlagPinAuthentication;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbFramework;
        private System.Windows.Forms.CheckBox chkFlagCardAuthentication;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog dlFile;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkAutomatic;
        private System.Windows.Forms.TextBox txtFilterMfp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.FolderBrowserDialog dlFolder;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkCsv;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox chkUpdate;
    }
}
