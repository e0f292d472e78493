/*
 * A WinForms user control for maintaining MFP records: listing, filtering, editing, creating,
 * deleting, bulk loading from a text file and exporting to CSV or Excel. The list box is bound to
 * an MFPs collection that UpdateData(string) loads from the store. Selecting an item loads it into
 * currentmfp, and ShowData copies its fields and usage counters into the form. UpdateData(MFP)
 * copies the form back into currentmfp before SaveMethod calls Create or Update, and flagNew
 * decides which of the two is used. The mode methods enable and disable the ribbon buttons and the
 * edit panel from the current selection and flagNew.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Brivotix.VTSuite.Core;
using Brivotix.General.ExcelXmlWriter;
using Brivotix.General.Core.PoolManager;
using Brivotix.General.Core;

namespace Brivotix.VTSuite.AppConfig
{
	public partial class pnlParameterMFP : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The record being shown or edited. Selection, NewMethod and the bulk loaders all replace
		/// or overwrite it, and ShowData and UpdateData(MFP) read and write this field rather than
		/// their parameter.
		/// </summary>
		private Brivotix.VTSuite.Core.MFP currentmfp;
		/// <summary>
		/// The full list from the last reload. Filtering narrows a copy of it, and export binds to
		/// it, so export ignores the text filter.
		/// </summary>
		private Brivotix.VTSuite.Core.MFPs mfps;
		/// <summary>
		/// True from NewMethod until a save or cancel. While it is set, Save creates instead of
		/// updating, Delete stays disabled and the edit panel stays enabled with nothing selected.
		/// </summary>
		private bool flagNew;
		/// <summary>
		/// Passed to every MFP, MFPs and MFPStats this control creates.
		/// </summary>
		private PoolManager connections;

        /// <summary>
        /// Supplies the message and dialog texts looked up by key in the delete, validation,
        /// bulk-load and export dialogs.
        /// </summary>
        private System.Resources.ResourceManager rm;

		Logger logger;

		#region Controles

		/// <summary>
		/// These ribbon controls are not created here; the constructor takes them from the panel it
		/// is given.
		/// </summary>
		private System.Windows.Forms.RibbonPanel panelButtons;
		private System.Windows.Forms.RibbonButton btnNewButton;
		private System.Windows.Forms.RibbonButton btnRefreshButton;
		private System.Windows.Forms.RibbonButton btnDeleteButton;
		private System.Windows.Forms.RibbonButton btnSaveButton;
		private System.Windows.Forms.RibbonButton btnCancelButton;
		private System.Windows.Forms.RibbonButton btnMassiveButton;
		private System.Windows.Forms.RibbonButton btnExportButton;
		
		#endregion

		/// <summary>
		/// The order matters: the designer controls must exist first, and the ribbon buttons must
		/// be assigned before MakeModeInit sets their Enabled state.
		/// </summary>
		public pnlParameterMFP(PoolManager connections,Logger logger,RibbonPanel panelButtons)
		{
			InitializeComponent();
			
			this.logger = logger;

			this.panelButtons = panelButtons;

			// Only the even positions 0 to 12 are read, so the panel must hold a RibbonButton at
			// each of them or the cast throws.
			btnNewButton = ((RibbonButton)panelButtons.Items[0]);
			btnRefreshButton = ((RibbonButton)panelButtons.Items[2]);
			btnDeleteButton = ((RibbonButton)panelButtons.Items[4]);
			btnSaveButton = ((RibbonButton)panelButtons.Items[6]);
			btnCancelButton = ((RibbonButton)panelButtons.Items[8]);
			btnMassiveButton = ((RibbonButton)panelButtons.Items[10]);
			btnExportButton = ((RibbonButton)panelButtons.Items[12]);

            rm = new System.Resources.ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.pnlParameterMFPStrings", typeof(pnlParameterMFP).Assembly);

            this.connections = connections;

			MakeModeInit();

			flagNew = false;

			// A placeholder with id -1, so that the Load handler has a record to show before
			// anything is selected.
			currentmfp = new MFP(-1,this.connections);			

			// ShowData and UpdateData(MFP) convert directly between SelectedIndex and the enum's
			// integer value, so that conversion relies on the position of each item added here.
			cbFramework.Items.Add(FrameworkVersion.V1_0.ToString());
			cbFramework.Items.Add(FrameworkVersion.V1_1.ToString());
			cbFramework.Items.Add(FrameworkVersion.V1_2.ToString());
			cbFramework.Items.Add(FrameworkVersion.V1_3.ToString());
			cbFramework.Items.Add(FrameworkVersion.V1_4.ToString());
			cbFramework.Items.Add(FrameworkVersion.V1_5.ToString());
			cbFramework.Items.Add(FrameworkVersion.Null.ToString());

			// An empty list until the first refresh, so filtering finds nothing to narrow.
			mfps = new MFPs(connections);

			// With nothing selected and flagNew false, this leaves the edit panel, Delete and Save
			// disabled.
			modeNone();
		}
		
		/// <summary>
		/// Derives enablement from the selection and flagNew. For example, with index 2 selected
		/// and flagNew false, the panel, Delete and Save are all on; while creating with no
		/// selection, the panel and Save are on and Delete is off.
		/// </summary>
		private void modeNone()
		{
			this.pnlMain.Enabled = this.lstRecords.SelectedIndex >= 0 || this.flagNew;
			this.btnDeleteButton.Enabled = this.lstRecords.SelectedIndex >= 0 && !this.flagNew;
			this.btnSaveButton.Enabled   = this.lstRecords.SelectedIndex >= 0 || this.flagNew;
		}

		/// <summary>
		/// The browsing state. Callers usually follow it with modeNone, which narrows Delete and
		/// Save to what the selection allows.
		/// </summary>
		protected void MakeModeInit()
		{
			this.btnNewButton.Enabled    = true;
			this.btnRefreshButton.Enabled    = true;
			this.btnSaveButton.Enabled   = true;
			this.btnCancelButton.Enabled = false;
			this.btnDeleteButton.Enabled = true;

		}

		/// <summary>
		/// Locks the list so that a selection change cannot replace the record being created.
		/// </summary>
		protected void MakeModeNew()
		{
			this.cbFramework.Enabled = true;
			this.chkFlagCardAuthentication.Enabled = true;
			this.txtDescription.Enabled = true;
			this.txtMacAddress.Enabled = true;
			this.txtSerial.Enabled = true;
			this.chkStatus.Enabled = true;

			this.btnNewButton.Enabled    = false;
			this.btnRefreshButton.Enabled    = false;
			this.btnDeleteButton.Enabled = false;
			this.btnSaveButton.Enabled   = true;
			this.btnCancelButton.Enabled = true;
			this.lstRecords.Enabled      = false;
		}

		/// <summary>
		/// A fully read-only state in which only New stays available.
		/// </summary>
		protected void MakeModeNone()
		{
			this.btnNewButton.Enabled    = true;
			this.btnRefreshButton.Enabled    = false;
			this.btnDeleteButton.Enabled = false;
			this.btnSaveButton.Enabled   = false;
			this.btnCancelButton.Enabled = false;
			this.cbFramework.Enabled = false;
			this.chkFlagCardAuthentication.Enabled = false;
			this.txtMFPId.Enabled = false;
			this.txtDescription.Enabled = false;
			this.txtMacAddress.Enabled = false;
			this.txtSerial.Enabled = false;
			this.chkStatus.Enabled = false;
			this.txtCreateDate.Enabled = false;
			this.txtUpdateDate.Enabled = false;
			this.txtCreateUser.Enabled = false;
			this.txtUpdateUser.Enabled = false;
		}

		/// <summary>
		/// Reloads from the store with the given filter and rebinds the list, trying to keep the
		/// old position. For example, if index 5 was selected and only 3 records come back, index 2
		/// is selected; an old index of -1 stays -1. An empty result unbinds the list.
		/// </summary>
		public void UpdateData(string ls_filter)
		{
			int li_index = this.lstRecords.SelectedIndex;

			// A new collection replaces the old one, so filtering and export see the reloaded
			// data.
			this.mfps = new MFPs(connections);
			this.mfps.LoadAll(ls_filter);

			if (this.mfps.Count == 0)
			{
				this.lstRecords.DataSource = null;
			}
			else
			{
				this.lstRecords.DataSource = this.mfps;
				this.lstRecords.SelectedIndex = (mfps.Count > li_index)?(li_index):(mfps.Count - 1);
			}
		}

		/// <summary>
		/// Builds an unsaved record with defaults and shows it. Because ShowData also loads
		/// counters, they are fetched for id -1. modeNone runs last so that flagNew enables the
		/// panel and disables Delete.
		/// </summary>
		public void NewMethod()
		{
			this.flagNew = true;
			this.MakeModeNew();
			this.currentmfp = new MFP(-1, this.connections);
			this.currentmfp.Status = Status.Active;
			this.currentmfp.MacAddress = "";
			this.currentmfp.FlagAuthenticationCard = false;
			this.currentmfp.FlagAuthenticationPin = false;
			this.currentmfp.FrameworkVersion = FrameworkVersion.V1_0;
			this.currentmfp.Model = "";
			this.ShowData(currentmfp);
			this.modeNone();
		}
		
		private void btnNew_Click(object sender, System.EventArgs e)
		{									
			NewMethod();
		}

		/// <summary>
		/// A non-blank filter is passed trimmed; otherwise the text is passed as it is, and it is
		/// blank or whitespace in that case.
		/// </summary>
		public void RefreshMethod()
		{			
			this.MakeModeInit();
			if(txtFilterMfp.Text != null && txtFilterMfp.Text.Trim() != "")
			{
				this.UpdateData(txtFilterMfp.Text.Trim());										
			}
			else
			{
				this.UpdateData(txtFilterMfp.Text);										
			}
			this.modeNone();
		}

		private void btnUpdateGrid_Click(object sender, System.EventArgs e)
		{			
			RefreshMethod();
		}

		/// <summary>
		/// Callers must set currentmfp before calling. Besides the record fields, this loads the
		/// usage counters fresh each time and computes each total by summing them, for example
		/// blank 2, color 10 and mono 30 give a print total of 42.
		/// </summary>
		private void ShowData(MFP diskmfp)
		{
			txtMFPId.Text = currentmfp.MFPId.ToString();
			this.txtMFPId.Enabled = false;
			txtDescription.Text  = currentmfp.Description;
			// The enum's integer value is used as the combo position, matching the order in which
			// the constructor added the items.
			this.cbFramework.SelectedIndex = (int)currentmfp.FrameworkVersion;
			this.chkFlagCardAuthentication.Checked  = currentmfp.FlagAuthenticationCard;
			this.chkFlagPinAuthentication.Checked = currentmfp.FlagAuthenticationPin;
			this.chkStatus.Checked = currentmfp.Status == Status.Active;
			txtMacAddress.Text  = currentmfp.MacAddress;
			txtSerial.Text   = currentmfp.SerialNumber;
			txtModel.Text    = currentmfp.Model;
			txtLastAccess.Text   = currentmfp.LastAccess.ToString();
			txtLastFunction.Text = currentmfp.LastFunction;
			txtIP.Text   = currentmfp.IPHost;
			chkColor.Checked = currentmfp.IsColor;
			txtDiskSize.Text = currentmfp.DiskSize;

			txtCreateUser.Text = currentmfp.CreateUser;
			txtCreateUser.Enabled = false;
			txtCreateDate.Text = currentmfp.CreateDate.ToString();
			txtCreateDate.Enabled = false;
			txtUpdateUser.Text = currentmfp.UpdateUser;
			txtUpdateUser.Enabled = false;
			txtUpdateDate.Text = currentmfp.UpdateDate.ToString();
			txtUpdateDate.Enabled = false;

			MFPStats mfpstats = new MFPStats(currentmfp.MFPId, "", connections, logger);
			mfpstats.Load();

			txtPrintBlank.Text = mfpstats.PrintBlank.ToString();
			txtPrintColor.Text = mfpstats.PrintColor.ToString();
			txtPrintMono.Text = mfpstats.PrintMono.ToString();
			txtPrintTotal.Text = (mfpstats.PrintBlank + mfpstats.PrintColor + mfpstats.PrintMono).ToString();

			txtScanBlank.Text = mfpstats.ScanBlank.ToString();
			txtScanColor.Text = mfpstats.ScanColor.ToString();
			txtScanMono.Text = mfpstats.ScanMono.ToString();
			txtScanTotal.Text = (mfpstats.ScanBlank + mfpstats.ScanColor + mfpstats.ScanMono).ToString();

			txtFaxBlank.Text = mfpstats.FaxBlank.ToString();
			txtFaxColor.Text = mfpstats.FaxColor.ToString();
			txtFaxMono.Text = mfpstats.FaxMono.ToString();
			txtFaxTotal.Text = (mfpstats.FaxBlank + mfpstats.FaxColor + mfpstats.FaxMono).ToString();

			txtPickedPage.Text = mfpstats.PickedPage.ToString();

        }

        //Lee del controlador de pantalla y actualiza la instancia
        private void UpdateData(MFP diskmfp)
		{		
			// Only these editable fields go back into the record. Audit users and dates, IP
			// address, last access and last function are left as loaded.
			currentmfp.Description =  txtDescription.Text;
			currentmfp.MacAddress  =  txtMacAddress.Text;
			
			currentmfp.SerialNumber =  txtSerial.Text;
			currentmfp.FlagAuthenticationCard =  this.chkFlagCardAuthentication.Checked;
			currentmfp.FlagAuthenticationPin=  this.chkFlagPinAuthentication.Checked;
			// This is the reverse of ShowData's conversion: the combo position becomes the enum
			// value.
			currentmfp.FrameworkVersion = (FrameworkVersion) this.cbFramework.SelectedIndex;
			currentmfp.Status = this.chkStatus.Checked?Status.Active:Status.Inactive;
			
			currentmfp.SerialNumber = txtSerial.Text;
			currentmfp.Model = txtModel.Text;
			currentmfp.DiskSize = txtDiskSize.Text;

			// The color flag moves from the record to the check box here, so IsColor is never
			// taken from the form.
			this.chkColor.Checked = currentmfp.IsColor;
		}
		
		public void DeleteMethod() 
		{
			// Two Yes/No prompts must both be answered Yes before the delete runs, and each
			// defaults to No.
			DialogResult result = MessageBox.Show(rm.GetString("Delete.Message"),rm.GetString("Delete.Message.Title"),MessageBoxButtons.YesNo,MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);

			if(result == DialogResult.Yes)
			{
				result = MessageBox.Show(rm.GetString("Delete.Message.Confirm"),rm.GetString("Delete.Message.Title"),MessageBoxButtons.YesNo,MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);

				if(result == DialogResult.Yes)
				{
					currentmfp.Delete();
					// Reloads with an empty filter whatever the filter box holds, and the list
					// then reselects the same position or the last one.
					UpdateData("");
				}
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DeleteMethod();
		}

		public void SaveMethod() 
		{
			// Nothing is copied or written unless every required field passes validation.
			if(validar())
			{
				lstRecords.Enabled = true;
				UpdateData(currentmfp);
				if(flagNew)
				{
					currentmfp.Create();
					// flagNew is cleared only after a create, so the next save of this record is
					// an update.
					flagNew = false;
				}
				else
				{
					currentmfp.Update();
				}
				UpdateData("");
				MakeModeInit();
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveMethod();
		}

		public void CancelMethod()
		{
			flagNew = false;
			lstRecords.Enabled = true;
			MakeModeInit();
			// Edits are dropped because the reload and the resulting selection replace currentmfp
			// with a record read from the store.
			UpdateData("");
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			CancelMethod();
		}

		private void pnlParameterDiskGroup_Load(object sender, System.EventArgs e)
		{
            // At load time this shows the id -1 placeholder set up by the constructor.
            ShowData(currentmfp);

        }

		/// <summary>
		/// This also fires when UpdateData or findfilter rebind the list. The record is reloaded
		/// from the store before it is shown, so the form reflects stored values rather than cached
		/// ones.
		/// </summary>
		private void lstDiskGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lstRecords.SelectedIndex >= 0)
			{
                currentmfp = (MFP)lstRecords.SelectedItem;
                currentmfp.Load();
				ShowData(currentmfp);
			}
			modeNone();
		}

		/// <summary>
		/// Checks the fields in order and stops at the first empty one, focusing it and showing its
		/// message. Only exact empty strings fail, so whitespace passes.
		/// </summary>
		private bool validar()
		{
			bool ls_retorno = true;
			try
			{
                if(cbFramework.SelectedIndex == -1)
        		{
        			cbFramework.Focus();
        			throw(new Exception(rm.GetString("Validate.Framework")));
        		}
				if( txtDescription.Text == "")
				{
					txtDescription.Focus();
					throw(new Exception(rm.GetString("Validate.Description")));
				}
				if( txtMacAddress.Text == "")
				{
					txtMacAddress.Focus();
					throw(new Exception(rm.GetString("Validate.MacAddress")));
				}
				if( txtSerial.Text == "")
				{
					txtSerial.Focus();
					throw(new Exception(rm.GetString("Validate.Serial")));
				}

			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message.ToString(),rm.GetString("Validate.Obligatory"),
					MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
				ls_retorno = false;
			}

			return ls_retorno;
		}

		/// <summary>
		/// chkUpdate selects both the prompt and the mode: when checked, each line updates an
		/// existing record; otherwise each line creates one. Cancelling either the prompt or the
		/// file dialog ends the method without changes.
		/// </summary>
		public void MassiveLoadMethod()
		{
			if(chkUpdate.Checked)
			{							
				if(MessageBox.Show(rm.GetString("Massive.Description1"),rm.GetString("Massive.Title"),
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.No) 
					return;
			}
			else
			{
				if(MessageBox.Show(rm.GetString("Massive.Description"),rm.GetString("Massive.Title"),
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.No) 
					return;
			}

			if(dlFile.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			string[] ls_ChainFile = File.ReadAllLines(dlFile.FileName);

			if(chkUpdate.Checked)
			{				
				LoadUpdate(ls_ChainFile,false);
			}
			else
			{
                LoadUpdate(ls_ChainFile, true);
			}

		}


		private void btnMassiveLoad_Click(object sender, System.EventArgs e)
		{
			MassiveLoadMethod();
		}

		/// <summary>
		/// Expects four comma-separated columns: id, description, MAC address and status, where
		/// only the exact text Active gives an active status. For example, 12,Lobby,00-11,Active
		/// creates record 12. Lines starting with # are skipped.
		/// </summary>
		private void LoadInsert(string[] ls_ChainFile)
		{			
			string ls_error = "";

			for(int i=0; i<ls_ChainFile.Length ; i++)
			{
				String ls_line = ls_ChainFile[i];

				if(ls_line.StartsWith("#"))
					continue;

                try
				{
					String[] ls_Data = ls_line.Split(new Char[] {','});														
					
					currentmfp.MFPId = int.Parse(ls_Data[0].ToString());
					currentmfp.Description = ls_Data[1].Trim();
					currentmfp.MacAddress = ls_Data[2].Trim();
					currentmfp.Status = (ls_Data[3].ToString().Trim().Equals("Active"))?Status.Active:Status.Inactive;
				}
				catch(Exception)
				{
					// A line that fails to parse is collected and shown in one message after the
					// whole file is processed, and the loop goes on.
					ls_error = ls_error + ls_line + "\n";
					continue;
				}

				if(! currentmfp.Create())
					ls_error = ls_error + ls_line + "\n";
			}

			UpdateData("");

			if(!ls_error.Equals(""))
				MessageBox.Show("Error:\n" + ls_error,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		/// <summary>
		/// Each line needs at least 20 comma-separated columns; columns 10 and 13 are not read. A
		/// short line throws on indexing and is reported like a parse failure. currentmfp is
		/// overwritten line by line, so whatever record was on screen is lost.
		/// </summary>
		private void LoadUpdate(string[] ls_ChainFile, bool makeNew)
		{			
			string ls_error = "";
			
			for(int i=0; i<ls_ChainFile.Length ; i++)
			{
				String ls_line = ls_ChainFile[i];

				if(ls_line.StartsWith("#"))
					continue;

				try
				{
					String[] ls_Data = ls_line.Split(new Char[] {','});														
									
					currentmfp.MFPId = int.Parse(ls_Data[0].ToString());
					currentmfp.Description = ls_Data[1].Trim();
					currentmfp.MacAddress = ls_Data[2].Trim();
					currentmfp.SerialNumber = ls_Data[3].Trim();
					// Only the exact text True, after trimming, sets a flag; anything else clears
					// it.
					currentmfp.FlagAuthenticationCard = ls_Data[4].Trim().Equals("True");
					currentmfp.FlagAuthenticationPin = ls_Data[5].Trim().Equals("True");
					// An empty column gives FrameworkVersion.Null. Otherwise the last character is
					// parsed as a digit and taken as the enum value, for example a value ending
					// in 4 (V1_4) gives enum value 4.
					currentmfp.FrameworkVersion = (ls_Data[6].Trim().Equals(""))?FrameworkVersion.Null:((FrameworkVersion)(int.Parse(ls_Data[6].Substring(ls_Data[6].Trim().Length - 1))));
					currentmfp.Status = (ls_Data[7].ToString().Trim().Equals("Active"))?Status.Active:Status.Inactive;					
					currentmfp.CreateUserId = int.Parse(ls_Data[8].Trim());
					currentmfp.CreateUser = ls_Data[9].Trim();
					currentmfp.UpdateUserId = int.Parse(ls_Data[11].Trim());
					currentmfp.UpdateUser = ls_Data[12].Trim();
					currentmfp.Model = ls_Data[14].Trim();
					currentmfp.IsColor = ls_Data[15].Trim().Equals("True");					
					currentmfp.DiskSize = ls_Data[16].Trim();
					// DateTime.Parse reads the date using the current culture's format.
					currentmfp.LastAccess = DateTime.Parse(ls_Data[17].Trim());
					currentmfp.LastFunction = ls_Data[18].Trim();
					currentmfp.IPHost = ls_Data[19].Trim();

				}
				catch(Exception)
				{					
					ls_error = ls_error + ls_line + "\n";
					continue;
				}
				
                if(makeNew)
                {
                    if (!currentmfp.Create())
                        ls_error = ls_error + ls_line + "\n";
                }
                else
                {
                    if (!currentmfp.Update())
                        ls_error = ls_error + ls_line + "\n";
                }
			}

            // Unlike delete and save, this reload keeps the current filter text.
            UpdateData(this.txtFilterMfp.Text);

			if(!ls_error.Equals(""))
				MessageBox.Show("Error:\n" + ls_error,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void tableLayoutPanel5_Paint(object sender, PaintEventArgs e)
		{
		
		}

		private void chkAutomatic_CheckedChanged(object sender, EventArgs e)
		{
			// With automatic filtering on, typing filters the list, so the button is turned off.
			btnFilter.Enabled = !chkAutomatic.Checked;
		}

		private void btnFilter_Click(object sender, EventArgs e)
		{
			findfilter();
			modeNone();
		}

		/// <summary>
		/// Filters in memory without querying the store: a case-insensitive substring match on
		/// Description. For example, lob matches Lobby 2. The result is bound as a new collection
		/// and mfps is left whole. An empty list returns at once, and a blank filter rebinds the
		/// full list.
		/// </summary>
		private void findfilter()
		{
			if(mfps.Count == 0)
				return;
			if(txtFilterMfp.Text.Trim().Equals(""))
			{
				this.lstRecords.DataSource = mfps;
				return;
			}
			string ls_filter = txtFilterMfp.Text.ToUpper().Trim();

			ArrayList al_mfps = (ArrayList) mfps.Clone();
			MFPs lm_mfps = new MFPs(connections);

			foreach(MFP mfp in al_mfps)
			{
				if(mfp.Description.ToUpper().IndexOf(ls_filter) >=0 )
				{
					lm_mfps.Add(mfp);
				}
			}
			this.lstRecords.DataSource = lm_mfps;
		}

		private void txtFilterMfp_TextChanged(object sender, EventArgs e)
		{
			if(!chkAutomatic.Checked)
				return;

			findfilter();
		}

		public void ExportMethod()
		{
			// Binding the full list means the export includes records hidden by the current
			// filter. If the grid has no rows, nothing is written and no dialog opens.
			this.dataGridView.DataSource = this.mfps;
			if(this.chkCsv.Checked)
			{
				if(this.dataGridView.Rows.Count > 0)
				{
					using(SaveFileDialog sf = GetSaveFileDialog(".csv", "Comma Separated Values(*.csv)|*.csv"))
					{
						if(sf.ShowDialog(this) == DialogResult.OK)
						{
							string fileCsv = sf.FileName;
							try
							{
								if (!exportToCSV(fileCsv, this.dataGridView))
								{
									MessageBox.Show(rm.GetString("Error.Export.CSV"), "Error", MessageBoxButtons.OK);
								}
							}
							catch(Exception)
							{
								MessageBox.Show(rm.GetString("Error.Export.CSV"), "Error", MessageBoxButtons.OK);
							}							
						}
					}
				}
			}
			else
			{
				if(this.dataGridView.Rows.Count > 0)
				{
					using(SaveFileDialog sf = GetSaveFileDialog(".xls", "Microsoft Excel Workbook (*.xls)|*.xls"))
					{
						if(sf.ShowDialog(this) == DialogResult.OK)
						{
							string fileExcel = sf.FileName;
							try
							{
                                // The workbook is built from the grid's contents, saved, and then
                                // opened with whatever application the system associates with the
                                // file.
                                Workbook book = ExcelGenerator.Generate(this.dataGridView);
                                
								book.Save(fileExcel);
								System.Diagnostics.Process.Start(fileExcel);
							}
							catch(Exception)
							{
								MessageBox.Show(rm.GetString("Error.Export.Excel"), "Error", MessageBoxButtons.OK);
							}							
						}
					}
				}
			}
        }

		private void button1_Click(object sender, System.EventArgs e)
		{
			ExportMethod();
		}

        private SaveFileDialog GetSaveFileDialog(string extension, string filter)
		{
			// The dialog starts on the Desktop and adds the given extension. The caller disposes
			// it through its using block.
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.CheckPathExists = true;
			sfd.AddExtension = true;
			sfd.ValidateNames = true;
			sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			sfd.DefaultExt = extension;
			sfd.Filter = filter;
			return sfd;
		}

		/// <summary>
		/// Returns true whenever no exception occurs, so write failures reach the caller's catch
		/// rather than the return value.
		/// </summary>
		public bool exportToCSV(string filename, DataGridView dataGridView)
		{
			TextWriter writer = new StreamWriter(filename, false);
			// The header line begins with #, which both bulk loaders skip, so an exported file can
			// be loaded back without removing it.
			string line = "#";
			foreach (DataGridViewColumn c in dataGridView.Columns)
			{
				line = line + c.HeaderText + ",";
			}
			writer.WriteLine(line);
			for (int r = 0; r < dataGridView.RowCount; r++)
			{
				line = "";
				for (int c = 0; c < dataGridView.ColumnCount; c++)
				{
					DataGridViewCell cell = dataGridView[c, r];
					// Each cell is written as its formatted text with no quoting, and every line,
					// the header included, ends with a trailing comma.
					line = line + cell.FormattedValue.ToString() + ",";
				}
				writer.WriteLine(line);
			}

			writer.Close();

			return true;
		}
	}
}
