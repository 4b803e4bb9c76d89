/*
 * A Windows Forms main window that lets the user either merge several PCN874 company files into
 * one output file or correct a list of such files in place. The constructor first loads the
 * settings object, then detects Hebrew resources and runs a chooser form. It then builds the
 * controls and removes the tab that was not chosen. The settings object m_sxmlf is shared
 * throughout: it holds the merge company list, the unified name, tax ID and output path, the
 * layout culture and the last directory, is data-bound to the controls, and is written back on
 * close. Switching language drops and rebuilds every control, rebinding them to the same settings
 * object and the same session-only validation list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PCN874ReportingAssistanceTool.Properties;

namespace PCN874ReportingAssistanceTool
{
	/// <summary>
	/// Main window hosting a merge tab and a validation tab, only one of which stays after the
	/// chooser runs.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Which tool the chooser selected; None means the chooser closed without a pick.
		/// </summary>
		public enum ToolType
		{
			Validation,
			Merge,
			None
		}
		
		/// <summary>
		/// Order matters: settings must exist before ValidateHebrewLocalization writes to them and
		/// before LoadInterface reads them. The validation flag must be set before
		/// ValidateInterface removes tabs.
		/// </summary>
		public MainForm()
		{
			m_rm = new ResourceManager("PCN874ReportingAssistanceTool.Properties.Strings", Assembly.GetExecutingAssembly());

			LoadSettings();
			ValidateHebrewLocalization();
            ShowAssistanceTool();
			LoadInterface();
            
			// Validation is enabled only while the current local time is on or before a fixed
			// cutoff.
			m_bSaICValidationEnabled = DateTime.Now <= new DateTime(2010,6,30);	
			ValidateInterface();
			
			// In this case ValidateInterface has removed both tabs: validation because it is
			// disabled, merge because validation was chosen. The user is told and the form closes.
			if (!m_bSaICValidationEnabled && m_ttEnabled == ToolType.Validation)
			{
				MessageBox.Show(m_rm.GetString("Info_ValidationExpired"),m_rm.GetString("Info_ValidationExpiredTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
			}
		}
		
		/// <summary>
		/// Application.Run blocks in the chooser's own message loop until it closes, before this
		/// form is shown. Its result picks m_ttEnabled, which otherwise stays None.
		/// </summary>
		protected void ShowAssistanceTool()
		{
			AssistanceToolForm atf = new AssistanceToolForm(m_sxmlf);
			Application.Run(atf);
			switch (atf.DialogResult)
			{
				case AssistanceToolDialogResult.MergeTool :
					m_ttEnabled = ToolType.Merge;
					break;
				case AssistanceToolDialogResult.ValidationTool :
					m_ttEnabled = ToolType.Validation;
					break;
				default :
					OnFormClosing(new FormClosingEventArgs(CloseReason.UserClosing, false)); // We need to save the directory before we close.
					Close();
					break;
			}
		}
		
		/// <summary>
		/// Reads StartupPath\Settings.xml. A read exception is reported and handled like a missing
		/// file, giving fresh settings whose layout culture is "he".
		/// </summary>
		protected void LoadSettings()
		{
			try
			{
				m_sxmlf = SettingsXMLFile.Read(String.Format("{0}\\{1}", Application.StartupPath, ms_strSettingsFile));
			}        
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_sxmlf = null;
			}
			
			if (m_sxmlf == null)
			{
				m_sxmlf = new SettingsXMLFile();
				m_sxmlf.LayoutCulture = "he";
			}
			else
			{
				// The saved directory becomes the current directory only if it still exists, so
				// the open and save dialogs start there.
				if (Directory.Exists(m_sxmlf.LastOpenSaveDirectory))
				{
					Environment.CurrentDirectory = m_sxmlf.LastOpenSaveDirectory;
				}
			}
		}
		
		/// <summary>
		/// Builds or rebuilds the whole UI in the culture chosen by the settings. Hebrew is used
		/// only when the satellite assembly exists and the layout is "he". Culture is set first
		/// because ApplyResources in InitializeComponent and m_rm.GetString both read
		/// CurrentUICulture.
		/// </summary>
		protected void LoadInterface()
		{
			// Note: We deal with .NET culture on our own. No shortcuts.
			bool bHebrew = m_sxmlf.HebrewResourcesPresent && m_sxmlf.LayoutCulture == "he";
			if (bHebrew)
			{
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("he-IL");
			}
			else
			{
				// An empty culture name gives the invariant culture, so the neutral resources are
				// used.
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(string.Empty);
			}
			// The old controls are dropped and disposed so the whole form can be rebuilt in the new
			// language. The new controls need fresh data bindings, which is why the bindings below
			// are added on every call.
			Control[] actrlOld = new Control[Controls.Count];
			Controls.CopyTo(actrlOld, 0);
			Controls.Clear();
			foreach (Control ctrl in actrlOld)
			{
				ctrl.Dispose();
			}
			InitializeComponent(); // InitializeComponent() forgets the RTL (RightToLeft.Inherit is on by default for controls)
			
			if (m_sxmlf.HebrewResourcesPresent)
			{
				m_rbtnHebrew.Enabled = true;
			}
			
			// Checking Hebrew fires m_rbtnHebrew_CheckedChanged, which returns at once because
			// LayoutCulture is already "he", so the rebuild does not recurse.
			if (bHebrew)
			{
				m_rbtnHebrew.Checked = true;
			}
			
			Binding bndg = m_tbUnifiedCompanyName.DataBindings.Add("Text", m_sxmlf, "LastUnifiedCompanyName");
			bndg.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			bndg.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
			bndg = m_tbUnifiedFederalTaxID.DataBindings.Add("Text", m_sxmlf, "LastUnifiedFederalTaxID");
			// Text that is not a number, such as an emptied box, is not a long; with formatting
			// enabled the binding keeps the last number instead of throwing, and the Validating
			// handler tells the user.
			bndg.FormattingEnabled = true;
			bndg.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			bndg.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
			bndg = m_tbPath.DataBindings.Add("Text", m_sxmlf, "FilePath");
			bndg.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			bndg.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
			
			m_dgvCompanies.AutoGenerateColumns = false;
			// The grid edits the settings' own Companies list, so added, removed or edited
			// companies are what gets saved.
			m_dgvCompanies.DataSource = m_bsCompanies = new BindingSource(m_sxmlf.Companies, null);
			m_dgvcCompanyName.DataPropertyName = "CompanyName";
			m_dgvcCompanyFile.DataPropertyName = "CompanyFilePath";
			// The grid cannot resolve dotted paths itself; m_dgv_CellFormatting walks them by
			// reflection.
			m_dgvcFederalTaxID.DataPropertyName = "File.Header.VATTaxpayerIdentificationNumber";
			m_dgvcSubmittedMonth.DataPropertyName = "File.Header.SubmittedMonth";
			
			m_dgvFiles.AutoGenerateColumns = false;
			// m_alFiles is not part of the settings, so the validation list survives a language
			// switch but not a restart.
			m_dgvFiles.DataSource = m_bsFiles = new BindingSource(m_alFiles, null);
			m_dgvcCompanyFile2.DataPropertyName = "CompanyFilePath";
		}
		
		/// <summary>
		/// Re-run after each rebuild, because InitializeComponent puts both tab pages back.
		/// </summary>
		protected void ValidateInterface()
		{
			if (m_ttEnabled == ToolType.Merge || !m_bSaICValidationEnabled)
			{
				m_tctrl.TabPages.Remove(m_tpValidationTool);
			}
			
			if (m_ttEnabled == ToolType.Validation)
			{
				m_tctrl.TabPages.Remove(m_tpMergeTool);
			}
			
			ValidateGenerateOutputAndValidateCompaniesButtons();
			ValidateClearTableButtons();
		}
		
		/// <summary>
		/// On first display, when validation is enabled, every saved company file has its counts
		/// checked and corrected in memory.
		/// </summary>
		protected override void OnShown(EventArgs ea)
		{
			base.OnShown(ea);
			
			if (m_bSaICValidationEnabled)
			{
				foreach (CompanyInfo ci in m_sxmlf.Companies)
				{
					ValidateInputsAndSalesCounts(ci);
				}
			}
			ValidateGenerateOutputAndValidateCompaniesButtons();
			ValidateClearTableButtons();
		}
		
		/// <summary>
		/// Skipped when another handler already cancelled the close. Otherwise it stores the
		/// current directory and writes the settings beside the executable. ShowAssistanceTool also
		/// calls it directly.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs fcea)
		{
			if (!fcea.Cancel)
			{
				m_sxmlf.LastOpenSaveDirectory = Environment.CurrentDirectory;
				m_sxmlf.Write(String.Format("{0}\\{1}", Application.StartupPath, ms_strSettingsFile));
			}
			base.OnFormClosing(fcea);
		}
		
		protected void ValidateGenerateOutputAndValidateCompaniesButtons()
		{
			// Rows.Count > 1 means at least two companies, since the grid has no new-row
			// placeholder (AllowUserToAddRows is false). With one company the button stays off.
			m_btnGenerateOutput.Enabled = m_dgvCompanies.Rows.Count > 1 &&
			                              !string.IsNullOrEmpty(m_tbUnifiedCompanyName.Text) &&
			                              !string.IsNullOrEmpty(m_tbUnifiedFederalTaxID.Text) &&
			                              !string.IsNullOrEmpty(m_tbPath.Text);
			
			m_btnValidateCompanies.Enabled = m_alFiles.Count > 0;
		}
		
		protected void ValidateClearTableButtons()
		{
			m_btnClearTable.Enabled = m_sxmlf.Companies.Count > 0;
			m_btnClearTable2.Enabled = m_alFiles.Count > 0;
		}
			
		/// <summary>
		/// The first company with a loaded file sets the reference month; any company with no
		/// loaded file, or a different month, stops with an error. Example: months 03, 03, 04 fail
		/// on the third. An empty list returns true.
		/// </summary>
		protected bool CompaniesAreValid()
		{
			bool bIsFirst = true;
			DateTime dt = DateTime.Now;
			
			// Foreach company, validate it exists and that all have the same reporting month
			foreach (CompanyInfo ci in m_sxmlf.Companies)
			{
				if (ci.File == null)
				{
					MessageBox.Show(String.Format(m_rm.GetString("Error_InvalidPath"),ci), m_rm.GetString("Error_InvalidPathTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				else if (bIsFirst)
				{
					bIsFirst = false;
					dt = ci.File.Header.SubmittedMonth;
				}
				else if (dt != ci.File.Header.SubmittedMonth)
				{
					MessageBox.Show(String.Format(m_rm.GetString("Error_MonthDiffer"), ci), m_rm.GetString("Error_MonthDifferTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			return true;
		}
		
		protected bool OverwriteOutputFile()
		{
			// Short-circuits, so the user is asked only when the output file already exists.
			return !File.Exists(m_tbPath.Text) || MessageBox.Show(m_rm.GetString("OverwriteOutputFile"), m_rm.GetString("OverwriteOutputFileTitle"),
			                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
		
		/// <summary>
		/// Only marks Hebrew available when the he satellite assembly sits beside the executable.
		/// </summary>
		protected void ValidateHebrewLocalization()
		{
			// The ".vshost" suffix is stripped so that, under the debugging host, the name still
			// matches the satellite assembly in the he folder.
			if (File.Exists(String.Format("{0}\\he\\{1}.resources.dll", Application.StartupPath, Process.GetCurrentProcess().ProcessName.Replace(".vshost", string.Empty))))
			{
				m_sxmlf.HebrewResourcesPresent = true;
			}
		}
		
		/// <summary>
		/// Null-tolerant. Corrects counts only when they are invalid, and does not save, so the fix
		/// lives in memory until a merge or save.
		/// </summary>
		protected void ValidateInputsAndSalesCounts(CompanyInfo ci)
		{
			if (ci != null && ci.File != null && !ci.File.CountsAreValid())
			{
				ci.File.CorrectCounts();
			}
		}
		
		/// <summary>
		/// Exact, case-sensitive string comparison against the chosen list, so the same file under
		/// different casing counts as new.
		/// </summary>
		protected bool IsCompanyUnique(string strCompanyInputFilePath, bool bValidationTool)
		{
			ArrayList alCompanies = bValidationTool ? m_alFiles : m_sxmlf.Companies;
			foreach(CompanyInfo ci in alCompanies)
			{
				if (ci.CompanyFilePath == strCompanyInputFilePath)
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Returns null on cancel, otherwise every selected name. The current directory follows
		/// FileName, the first selection.
		/// </summary>
		protected ArrayList GetCompaniesPath(string strTitle, bool bMultiselect)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.AddExtension = true;
				ofd.DefaultExt = "txt";
				ofd.Filter = m_rm.GetString("FileFilter");
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;
				ofd.InitialDirectory = Environment.CurrentDirectory;
				ofd.Multiselect = bMultiselect;
				// Picking a file moves Environment.CurrentDirectory to its folder (set below, as
				// not every dialog moves it). That directory is saved as LastOpenSaveDirectory on
				// close.
				ofd.RestoreDirectory = false;
				ofd.ShowReadOnly = false;
				ofd.SupportMultiDottedExtensions = true;
				ofd.Title = strTitle;
				ofd.ValidateNames = true;
				if (ofd.ShowDialog() == DialogResult.OK)
				{
					Environment.CurrentDirectory = Path.GetDirectoryName(ofd.FileName);
					return new ArrayList(ofd.FileNames);
				}
				else
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Shows the merged file's header summary modally and disposes the form afterwards.
		/// </summary>
		protected void ShowHeaderSummary(PCN874File pcn874f)
		{
			using (SummaryForm sf = new SummaryForm(pcn874f))
			{
				sf.ShowDialog();
			}
		}
		
		/// <summary>
		/// A maximized window is returned to normal before the rebuild, and its earlier normal size
		/// is kept. The tab index is saved because the rebuild resets it. Pair with
		/// RestoreFormState after LoadInterface and ValidateInterface.
		/// </summary>
		protected void StoreFormState()
		{
			if (WindowState == FormWindowState.Maximized)
			{
				m_bMaximized = true;
				WindowState = FormWindowState.Normal;
			}
			else
			{
				m_bMaximized = false;
				m_szSize = Size;
			}
			m_nActiveTabIndex = m_tctrl.SelectedIndex;
		}
		
		protected void RestoreFormState()
		{
			if (m_bMaximized)
			{
				WindowState = FormWindowState.Maximized;
			}
			else
			{
				Size = m_szSize;
			}
			m_tctrl.SelectedIndex = m_nActiveTabIndex;
		}
		
		#region Event Handlers
		
		/// <summary>
		/// Cancelling keeps focus in the box. Rejects trimmed length over 9, text that is not a
		/// long, and negatives. Examples: "123456789" passes, "1234567890" fails on length, "-5"
		/// fails as negative, and empty text fails to parse.
		/// </summary>
		private void m_tbUnifiedFederalTaxID_Validating(object objSender, CancelEventArgs cea)
		{
			long l;
			if (m_tbUnifiedFederalTaxID.Text.Trim().Length > 9 || !(long.TryParse(m_tbUnifiedFederalTaxID.Text, out l)) || l < 0)
			{
				cea.Cancel = true;
				MessageBox.Show(m_rm.GetString("Error_InvalidTaxID"), m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Overwrite is not asked here because OverwriteOutputFile asks when the output is
		/// generated; CheckFileExists is off so a new name is allowed.
		/// </summary>
		private void m_btnOutputFile_Click(object objSender, EventArgs ea)
		{
			using(SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.AddExtension = true;
				sfd.CreatePrompt = false;
				sfd.DefaultExt = "txt";
				sfd.Filter = m_rm.GetString("FileFilter");
				sfd.CheckFileExists = false;
				sfd.CheckPathExists = true;
				sfd.InitialDirectory = Environment.CurrentDirectory;
				sfd.OverwritePrompt = false;
				sfd.RestoreDirectory = false;
				sfd.SupportMultiDottedExtensions = true;
				sfd.Title = m_rm.GetString("SelectOutputFileTitle");
				sfd.ValidateNames = true;
				if (sfd.ShowDialog() == DialogResult.OK)
				{
					// Not every dialog checks that the folder exists; a new folder is made only when
					// the merged file is saved, so the current directory moves to a folder that is there.
					string strFolder = Path.GetDirectoryName(sfd.FileName);
					if (Directory.Exists(strFolder))
					{
						Environment.CurrentDirectory = strFolder;
					}
					// The binding pushes this straight into the settings' FilePath.
					m_tbPath.Text = sfd.FileName;
					ValidateGenerateOutputAndValidateCompaniesButtons();
				}
			}
		}
		
		/// <summary>
		/// Remove needs one or more rows; edit needs exactly one, which m_btnEditPath_Click relies
		/// on when it reads SelectedRows[0].
		/// </summary>
		private void m_dgv_SelectionChanged(object objSender, EventArgs ea)
		{
			DataGridView dgv = objSender as DataGridView;
			if (dgv == m_dgvCompanies)
			{
				m_btnRemoveCompany.Enabled = dgv.SelectedRows.Count > 0;
				m_btnEditPath.Enabled = dgv.SelectedRows.Count == 1;
			}
			else if (dgv == m_dgvFiles)
			{
				m_btnRemoveFile.Enabled = dgv.SelectedRows.Count > 0;
			}
		}
	
		/// <summary>
		/// Shared by both Add buttons; the sender picks the target list and grid. Duplicates are
		/// warned about and skipped. A failure on one file is shown and the loop moves on. Binding
		/// is suspended during the adds and reset once at the end so the grid reloads a single
		/// time.
		/// </summary>
		private void m_btnAddCompany_Click(object objSender, EventArgs ea)
		{
			ArrayList alCompanies = GetCompaniesPath(m_rm.GetString("AddCompanyTitle"), true);

			if (alCompanies != null)
			{
				// If we won't do this, the dialog will sometimes leave its image on the form until we actually do something (calling a function does the trick as well)
				Refresh();
				
				Button btn = objSender as Button;
				if (btn != null)
				{
					DataGridView dgv;
					bool bValidationTool;
					if (btn == m_btnAddCompany)
					{
						bValidationTool = false;
						dgv = m_dgvCompanies;
					}
					else if (btn == m_btnAddFile)
					{
						bValidationTool = true;
						dgv = m_dgvFiles;
					}
					else
					{
						return;
					}
						
					Cursor = Cursors.WaitCursor;
					
					(dgv.DataSource as BindingSource).SuspendBinding();
					foreach(string strCompanyPath in alCompanies)
					{
						try
						{
							if (IsCompanyUnique(strCompanyPath, bValidationTool))
							{
								CompanyInfo ci = new CompanyInfo();
								ci.CompanyFilePath = strCompanyPath;
								ci.Invalidate();
								if (btn == m_btnAddCompany)
								{
									m_sxmlf.Companies.Add(ci);
									// Counts are corrected on add only for the merge list;
									// validation files are fixed later by the Validate button.
									if (m_bSaICValidationEnabled)
									{
										ValidateInputsAndSalesCounts(ci);
									}
								}
								else
								{
									m_alFiles.Add(ci);
								}
							}
							else
							{
								MessageBox.Show(String.Format(m_rm.GetString("Warning_CompanyAlreadyIncluded"), strCompanyPath),
								                m_rm.GetString("Warning_CompanyAlreadyIncludedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						catch(Exception e)
						{
							MessageBox.Show(e.Message, m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					(dgv.DataSource as BindingSource).ResumeBinding();
					(dgv.DataSource as BindingSource).ResetBindings(false);
					
					ValidateGenerateOutputAndValidateCompaniesButtons();
					ValidateClearTableButtons();
										
					Cursor = Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Shared by both Remove buttons, told apart by the sender.
		/// </summary>
		private void m_btnRemoveCompany_Click(object objSender, EventArgs ea)
		{
			Button btn = objSender as Button;
			
			if (btn != null)
			{
				DataGridView dgv;
				BindingSource bsComp;
				if (btn == m_btnRemoveCompany)
				{
					dgv = m_dgvCompanies;
					bsComp = m_bsCompanies;
				}
				else if (btn == m_btnRemoveFile)
				{
					dgv = m_dgvFiles;
					bsComp = m_bsFiles;
				}
				else
				{
					return;
				}
				
				bsComp.SuspendBinding();
				foreach(DataGridViewRow dgvr in dgv.SelectedRows)
				{
					// Removing the bound item through the BindingSource takes its CompanyInfo out
					// of the underlying ArrayList and its row out of the grid.
					bsComp.Remove(dgvr.DataBoundItem);
				}
				bsComp.ResumeBinding();
				ValidateGenerateOutputAndValidateCompaniesButtons();
				ValidateClearTableButtons();
			}
		}
		
		/// <summary>
		/// Replaces the file path of the single selected company and reloads it, correcting counts
		/// when validation is enabled.
		/// </summary>
		private void m_btnEditPath_Click(object objSender, EventArgs ea)
		{
			ArrayList alCompanies = GetCompaniesPath(m_rm.GetString("ChangeCompanyTitle"), false);
			
			if (alCompanies != null)
			{
				// If we won't do this, the dialog will sometimes leave its image on the form until we actually do something (calling a function does the trick as well)
				Refresh();
				Cursor = Cursors.WaitCursor;
				
				// Editing is enabled only when exactly one row is selected
				CompanyInfo ci = m_dgvCompanies.SelectedRows[0].DataBoundItem as CompanyInfo;
				
				m_bsCompanies.SuspendBinding();
				try
				{
					string strCompanyPath = alCompanies[0] as string;
					// Another company's file is refused, as on add; the row's own file may be
					// picked again to reload it.
					if (strCompanyPath != ci.CompanyFilePath && !IsCompanyUnique(strCompanyPath, false))
					{
						MessageBox.Show(String.Format(m_rm.GetString("Warning_CompanyAlreadyIncluded"), strCompanyPath),
						                m_rm.GetString("Warning_CompanyAlreadyIncludedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						ci.CompanyFilePath = strCompanyPath;
						// Invalidate follows the path change so the company reflects the new file.
						ci.Invalidate();
						if (m_bSaICValidationEnabled)
						{
							ValidateInputsAndSalesCounts(ci);
						}
					}
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message, m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				m_bsCompanies.ResumeBinding();
				m_bsCompanies.ResetBindings(false);
				
				Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Shared by both Clear buttons. It clears the underlying ArrayList directly, bypassing the
		/// BindingSource, so ResetBindings is needed to refresh the grid. For the merge tab this
		/// empties the saved company list.
		/// </summary>
		private void m_btnClearTable_Click(object objSender, EventArgs ea)
		{
			Button btn = objSender as Button;
			if (btn != null)
			{
				BindingSource bs;
				if (btn == m_btnClearTable)
				{
					bs = m_bsCompanies;
				}
				else if (btn == m_btnClearTable2)
				{
					bs = m_bsFiles;
				}
				else
				{
					return;
				}
					
				Cursor = Cursors.WaitCursor;
				
				bs.SuspendBinding();
				(bs.DataSource as ArrayList).Clear();
				bs.ResumeBinding();
				bs.ResetBindings(false);
				
				ValidateGenerateOutputAndValidateCompaniesButtons();
				ValidateClearTableButtons();
				
				Cursor = Cursors.Default;
			}
		}
	
		private void m_btnGenerateOutput_Click(object objSender, EventArgs ea)
		{	
			Cursor = Cursors.WaitCursor;
			
			// A false result from either check ends in the "stopped" message, even after
			// CompaniesAreValid has shown its own error.
			if (CompaniesAreValid() && OverwriteOutputFile())
			{	
				try
				{
					PCN874File pcn874;
					ArrayList alFiles = new ArrayList();
					// Files are merged in grid order under the unified tax ID text. A null result
					// is reported as a failed merge; otherwise the file is saved and summarized.
					foreach(CompanyInfo ci in m_sxmlf.Companies)
					{
						alFiles.Add(ci.File);
					}

					pcn874 = PCN874File.Merge(alFiles, m_tbPath.Text, m_tbUnifiedFederalTaxID.Text);
					if (pcn874 != null)
					{
						pcn874.Save();
						ShowHeaderSummary(pcn874);
					}
					else
					{
						MessageBox.Show(m_rm.GetString("Error_MergeFailed"), m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message, m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show(m_rm.GetString("Info_MergeStoppedByUser"), m_rm.GetString("Info_MergeStoppedByUserTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Resolves each segment of the column's dotted path on the bound item by reflection,
		/// trying a public property, then a public field, and stopping at the first null. Example:
		/// File.Header.SubmittedMonth goes CompanyInfo → File → Header → DateTime. The cast to
		/// CompanyInfo relies on both lists only ever receiving CompanyInfo objects in this form.
		/// </summary>
		private void m_dgv_CellFormatting(object objSender, DataGridViewCellFormattingEventArgs dgvcfea)
		{
			DataGridView dgv = objSender as DataGridView;
			if (dgv != null)
			{
				// DGV Source
				object oCurr = dgv.Rows[dgvcfea.RowIndex].DataBoundItem;
				if (oCurr != null)
				{
					CompanyInfo ci = oCurr as CompanyInfo;
					DataGridViewColumn dgvcol = dgv.Columns[dgvcfea.ColumnIndex];
					
					// Break DataPropertyName down in order to support inner properties' representation
					string[] strAllPropertyNames = dgvcol.DataPropertyName.Split(new char[]{'.'});
					foreach(string strPropertyName in strAllPropertyNames)
					{
						// Property or field
						PropertyInfo pi = oCurr.GetType().GetProperty(strPropertyName);
						if (pi != null)
						{
							oCurr = pi.GetValue(oCurr, null);
						}
						else
						{
							FieldInfo fi = oCurr.GetType().GetField(strPropertyName);
							if (fi != null)
							{
								oCurr = fi.GetValue(oCurr);
							}
							else
							{
								oCurr = null;
							}
						}
						
						if (oCurr == null)
						{
							break;
						}
					}
	
					// The escaped slash is literal, so the month shows as two-digit month, "/",
					// four-digit year whatever the culture's date separator.
					if (dgvcol == m_dgvcSubmittedMonth && oCurr != null && oCurr.GetType() == typeof(DateTime))
					{
						dgvcfea.Value = ((DateTime)oCurr).ToString(@"MM\/yyyy");
					}
					else
					{
						dgvcfea.Value = oCurr == null ? string.Empty : oCurr.ToString();
					}
					dgvcfea.FormattingApplied = true;
					
					// Mark files that could not be loaded
					DataGridViewCell dgvc = dgv[dgvcfea.ColumnIndex, dgvcfea.RowIndex];
					// File-path cells of rows whose file failed to load turn red, also when
					// selected.
					if ((dgvcol == m_dgvcCompanyFile || dgvcol == m_dgvcCompanyFile2) && ci.File == null)
					{
						dgvc.Style.SelectionBackColor = dgvc.Style.BackColor = Color.Red;
					}
					else
					{
						dgvc.Style.SelectionBackColor = dgvc.Style.BackColor = Color.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Walks all but the last path segment, then assigns the edited value to the last property
		/// or field. Example: "CompanyName" skips the loop and sets CompanyName on the CompanyInfo
		/// itself.
		/// </summary>
		private void m_dgv_CellParsing(object objSender, DataGridViewCellParsingEventArgs dgvcpea)
		{
			DataGridView dgv = objSender as DataGridView;
			if (dgv != null)
			{
				// DGV Source
				object oCurr = dgv.Rows[dgvcpea.RowIndex].DataBoundItem;
				if (oCurr != null)
				{
					// Break DataPropertyName down in order to support inner properties' representation
					string[] strAllPropertyNames = dgv.Columns[dgvcpea.ColumnIndex].DataPropertyName.Split(new char[]{'.'});
					string strPropertyName;
					PropertyInfo pi;
					FieldInfo fi;
					for(int nIndex = 0; nIndex < strAllPropertyNames.Length - 1; nIndex++)
					{
						strPropertyName = strAllPropertyNames[nIndex];
						// Property or field
						pi = oCurr.GetType().GetProperty(strPropertyName);
						if (pi != null)
						{
							oCurr = pi.GetValue(oCurr, null);
						}
						else
						{
							fi = oCurr.GetType().GetField(strPropertyName);
							if (fi != null)
							{
								oCurr = fi.GetValue(oCurr);
							}
							else
							{
								oCurr = null;
							}
						}
						
						if (oCurr == null)
						{
							break;
						}
					}

					if (oCurr != null)
					{
						// Set last property or field
						strPropertyName = strAllPropertyNames[strAllPropertyNames.Length - 1];
						pi = oCurr.GetType().GetProperty(strPropertyName);
						if (pi != null)
						{
							pi.SetValue(oCurr, dgvcpea.Value, null);
						}
						else
						{
							fi = oCurr.GetType().GetField(strPropertyName);
							if (fi != null)
							{
								fi.SetValue(oCurr, dgvcpea.Value);
							}
						}
					}
				}
			}
		}
		
		private void m_dgvCompanies_CellEndEdit(object objSender, DataGridViewCellEventArgs dgvcea)
		{
			// Not every grid raises CellParsing when an edit is committed, so the committed value
			// is handed on to m_dgv_CellParsing here as well.
			DataGridViewCell dgvc = m_dgvCompanies[dgvcea.ColumnIndex, dgvcea.RowIndex];
			// The arguments carry the cell's current value and type, so the setter path matches a
			// normal parse.
			m_dgv_CellParsing(m_dgvCompanies, new DataGridViewCellParsingEventArgs(dgvcea.RowIndex, dgvcea.ColumnIndex, dgvc.Value, dgvc.ValueType, dgvc.InheritedStyle));
		}
		
		/// <summary>
		/// The culture check stops a rebuild when Hebrew is already active. The steps save the
		/// window state, set the culture, rebuild, reapply tab removal, then restore the window
		/// state.
		/// </summary>
		private void m_rbtnHebrew_CheckedChanged(object objSender, EventArgs ea)
		{
			if (m_rbtnHebrew.Checked && m_sxmlf.LayoutCulture != "he")
			{
				StoreFormState();
				m_sxmlf.LayoutCulture = "he";
				LoadInterface();
				ValidateInterface();
				RestoreFormState();
				
				// Needed only here, since only here we have a change in the string's size
				m_dgvCompanies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
				// Turning auto-size off and on forces the columns to remeasure.
				m_dgvCompanies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			}
		}
		
		private void m_rbtnDefault_CheckedChanged(object objSender, EventArgs ea)
		{
			// InitializeComponent checks this button before attaching this handler, so a rebuild
			// raises no switch. Unchecking it when Hebrew is set also lands here and returns.
			if (m_rbtnDefault.Checked && m_sxmlf.LayoutCulture != string.Empty)
			{
				StoreFormState();
				m_sxmlf.LayoutCulture = string.Empty;
				LoadInterface();
				ValidateInterface();
				RestoreFormState();

				// Needed only here, since only here we have a change in the string's size
				m_dgvCompanies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
				m_dgvCompanies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			}
		}

		/// <summary>
		/// Each file flagged NeedsFixing gets its counts and R transactions corrected and is saved
		/// over itself. Errors are shown per file, and the completion message appears regardless.
		/// </summary>
		private void m_btnValidateCompanies_Click(object objSender, EventArgs ea)
		{
			Cursor = Cursors.WaitCursor;
			m_bsFiles.SuspendBinding();
			
			foreach(CompanyInfo ci in m_alFiles)
			{
				try
				{
					if (ci.NeedsFixing)
					{
						ci.File.CorrectCounts();
						ci.File.CorrectRTransactions();
						ci.File.Save();
					}
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message, m_rm.GetString("Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			m_bsFiles.ResumeBinding();
			m_bsFiles.ResetBindings(false);
			
			MessageBox.Show(m_rm.GetString("Info_CompaniesValidated"), m_rm.GetString("Info_CompaniesValidatedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Button states are refreshed whenever the visible tab changes.
		/// </summary>
		private void m_tctrl_SelectedIndexChanged(object objSender, EventArgs ea)
		{
			ValidateGenerateOutputAndValidateCompaniesButtons();
			ValidateClearTableButtons();
		}
		
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the components container; the base call disposes the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every control, applies its text and layout from resources for the current UI
		/// culture, and wires the handlers. Both Add, both Remove and both Clear buttons share one
		/// handler per pair.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			m_rbtnHebrew = new RadioButton();
			m_rbtnDefault = new RadioButton();
			m_tctrl = new TabControl();
			m_tpMergeTool = new TabPage();
			m_btnClearTable = new Button();
			m_btnEditPath = new Button();
			m_btnRemoveCompany = new Button();
			m_btnOutputFile = new Button();
			m_btnGenerateOutput = new Button();
			m_btnAddCompany = new Button();
			m_lblCompanies = new Label();
			m_dgvCompanies = new DataGridView();
			m_dgvcCompanyName = new DataGridViewTextBoxColumn();
			m_dgvcFederalTaxID = new DataGridViewTextBoxColumn();
			m_dgvcSubmittedMonth = new DataGridViewTextBoxColumn();
			m_dgvcCompanyFile = new DataGridViewTextBoxColumn();
			m_tbPath = new TextBox();
			m_lblPath = new Label();
			m_tbUnifiedFederalTaxID = new TextBox();
			m_lblUnifiedFederalTaxID = new Label();
			m_tbUnifiedCompanyName = new TextBox();
			m_lblUnifiedCompanyName = new Label();
			m_tpValidationTool = new TabPage();
			m_btnClearTable2 = new Button();
			m_btnValidateCompanies = new Button();
			m_btnRemoveFile = new Button();
			m_btnAddFile = new Button();
			m_lblCompaniesToValidate = new Label();
			m_dgvFiles = new DataGridView();
			m_dgvcCompanyFile2 = new DataGridViewTextBoxColumn();
			m_tctrl.SuspendLayout();
			m_tpMergeTool.SuspendLayout();
			((ISupportInitialize)m_dgvCompanies).BeginInit();
			m_tpValidationTool.SuspendLayout();
			((ISupportInitialize)m_dgvFiles).BeginInit();
			SuspendLayout();
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
			dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			// 
			// m_rbtnHebrew
			// 
			resources.ApplyResources(m_rbtnHebrew, "m_rbtnHebrew");
			m_rbtnHebrew.Image = Resources.il;
			m_rbtnHebrew.Name = "m_rbtnHebrew";
			m_rbtnHebrew.UseVisualStyleBackColor = true;
			m_rbtnHebrew.CheckedChanged += new EventHandler(m_rbtnHebrew_CheckedChanged);
			// 
			// m_rbtnDefault
			// 
			resources.ApplyResources(m_rbtnDefault, "m_rbtnDefault");
			m_rbtnDefault.Checked = true;
			m_rbtnDefault.Image = Resources.us;
			m_rbtnDefault.Name = "m_rbtnDefault";
			m_rbtnDefault.TabStop = true;
			m_rbtnDefault.UseVisualStyleBackColor = true;
			m_rbtnDefault.CheckedChanged += new EventHandler(m_rbtnDefault_CheckedChanged);
			// 
			// m_tctrl
			// 
			resources.ApplyResources(m_tctrl, "m_tctrl");
			m_tctrl.Controls.Add(m_tpMergeTool);
			m_tctrl.Controls.Add(m_tpValidationTool);
			m_tctrl.Name = "m_tctrl";
			m_tctrl.SelectedIndex = 0;
			m_tctrl.SelectedIndexChanged += new EventHandler(m_tctrl_SelectedIndexChanged);
			// 
			// m_tpMergeTool
			// 
			m_tpMergeTool.Controls.Add(m_btnClearTable);
			m_tpMergeTool.Controls.Add(m_btnEditPath);
			m_tpMergeTool.Controls.Add(m_btnRemoveCompany);
			m_tpMergeTool.Controls.Add(m_btnOutputFile);
			m_tpMergeTool.Controls.Add(m_btnGenerateOutput);
			m_tpMergeTool.Controls.Add(m_btnAddCompany);
			m_tpMergeTool.Controls.Add(m_lblCompanies);
			m_tpMergeTool.Controls.Add(m_dgvCompanies);
			m_tpMergeTool.Controls.Add(m_tbPath);
			m_tpMergeTool.Controls.Add(m_lblPath);
			m_tpMergeTool.Controls.Add(m_tbUnifiedFederalTaxID);
			m_tpMergeTool.Controls.Add(m_lblUnifiedFederalTaxID);
			m_tpMergeTool.Controls.Add(m_tbUnifiedCompanyName);
			m_tpMergeTool.Controls.Add(m_lblUnifiedCompanyName);
			resources.ApplyResources(m_tpMergeTool, "m_tpMergeTool");
			m_tpMergeTool.Name = "m_tpMergeTool";
			m_tpMergeTool.UseVisualStyleBackColor = true;
			// 
			// m_btnClearTable
			// 
			resources.ApplyResources(m_btnClearTable, "m_btnClearTable");
			m_btnClearTable.Name = "m_btnClearTable";
			m_btnClearTable.UseVisualStyleBackColor = true;
			m_btnClearTable.Click += new EventHandler(m_btnClearTable_Click);
			// 
			// m_btnEditPath
			// 
			resources.ApplyResources(m_btnEditPath, "m_btnEditPath");
			m_btnEditPath.Name = "m_btnEditPath";
			m_btnEditPath.UseVisualStyleBackColor = true;
			m_btnEditPath.Click += new EventHandler(m_btnEditPath_Click);
			// 
			// m_btnRemoveCompany
			// 
			resources.ApplyResources(m_btnRemoveCompany, "m_btnRemoveCompany");
			m_btnRemoveCompany.Name = "m_btnRemoveCompany";
			m_btnRemoveCompany.UseVisualStyleBackColor = true;
			m_btnRemoveCompany.Click += new EventHandler(m_btnRemoveCompany_Click);
			// 
			// m_btnOutputFile
			// 
			resources.ApplyResources(m_btnOutputFile, "m_btnOutputFile");
			m_btnOutputFile.Name = "m_btnOutputFile";
			m_btnOutputFile.UseVisualStyleBackColor = true;
			m_btnOutputFile.Click += new EventHandler(m_btnOutputFile_Click);
			// 
			// m_btnGenerateOutput
			// 
			resources.ApplyResources(m_btnGenerateOutput, "m_btnGenerateOutput");
			m_btnGenerateOutput.Name = "m_btnGenerateOutput";
			m_btnGenerateOutput.UseVisualStyleBackColor = true;
			m_btnGenerateOutput.Click += new EventHandler(m_btnGenerateOutput_Click);
			// 
			// m_btnAddCompany
			// 
			resources.ApplyResources(m_btnAddCompany, "m_btnAddCompany");
			m_btnAddCompany.Name = "m_btnAddCompany";
			m_btnAddCompany.UseVisualStyleBackColor = true;
			m_btnAddCompany.Click += new EventHandler(m_btnAddCompany_Click);
			// 
			// m_lblCompanies
			// 
			resources.ApplyResources(m_lblCompanies, "m_lblCompanies");
			m_lblCompanies.Name = "m_lblCompanies";
			// 
			// m_dgvCompanies
			// 
			m_dgvCompanies.AllowUserToAddRows = false;
			resources.ApplyResources(m_dgvCompanies, "m_dgvCompanies");
			m_dgvCompanies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			m_dgvCompanies.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			m_dgvCompanies.Columns.AddRange(new DataGridViewColumn[] {
				m_dgvcCompanyName,
				m_dgvcFederalTaxID,
				m_dgvcSubmittedMonth,
				m_dgvcCompanyFile});
			m_dgvCompanies.Name = "m_dgvCompanies";
			m_dgvCompanies.RowHeadersVisible = false;
			m_dgvCompanies.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			m_dgvCompanies.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_dgvCompanies.CellParsing += new DataGridViewCellParsingEventHandler(m_dgv_CellParsing);
			m_dgvCompanies.CellEndEdit += new DataGridViewCellEventHandler(m_dgvCompanies_CellEndEdit);
			m_dgvCompanies.CellFormatting += new DataGridViewCellFormattingEventHandler(m_dgv_CellFormatting);
			m_dgvCompanies.SelectionChanged += new EventHandler(m_dgv_SelectionChanged);
			// 
			// m_dgvcCompanyName
			// 
			resources.ApplyResources(m_dgvcCompanyName, "m_dgvcCompanyName");
			m_dgvcCompanyName.Name = "m_dgvcCompanyName";
			// 
			// m_dgvcFederalTaxID
			// 
			resources.ApplyResources(m_dgvcFederalTaxID, "m_dgvcFederalTaxID");
			m_dgvcFederalTaxID.Name = "m_dgvcFederalTaxID";
			m_dgvcFederalTaxID.ReadOnly = true;
			// 
			// m_dgvcSubmittedMonth
			// 
			resources.ApplyResources(m_dgvcSubmittedMonth, "m_dgvcSubmittedMonth");
			m_dgvcSubmittedMonth.Name = "m_dgvcSubmittedMonth";
			m_dgvcSubmittedMonth.ReadOnly = true;
			// 
			// m_dgvcCompanyFile
			// 
			resources.ApplyResources(m_dgvcCompanyFile, "m_dgvcCompanyFile");
			m_dgvcCompanyFile.Name = "m_dgvcCompanyFile";
			// 
			// m_tbPath
			// 
			resources.ApplyResources(m_tbPath, "m_tbPath");
			m_tbPath.Name = "m_tbPath";
			m_tbPath.ReadOnly = true;
			m_tbPath.TabStop = false;
			// 
			// m_lblPath
			// 
			resources.ApplyResources(m_lblPath, "m_lblPath");
			m_lblPath.Name = "m_lblPath";
			// 
			// m_tbUnifiedFederalTaxID
			// 
			resources.ApplyResources(m_tbUnifiedFederalTaxID, "m_tbUnifiedFederalTaxID");
			m_tbUnifiedFederalTaxID.Name = "m_tbUnifiedFederalTaxID";
			m_tbUnifiedFederalTaxID.Validating += new CancelEventHandler(m_tbUnifiedFederalTaxID_Validating);
			// 
			// m_lblUnifiedFederalTaxID
			// 
			resources.ApplyResources(m_lblUnifiedFederalTaxID, "m_lblUnifiedFederalTaxID");
			m_lblUnifiedFederalTaxID.Name = "m_lblUnifiedFederalTaxID";
			// 
			// m_tbUnifiedCompanyName
			// 
			resources.ApplyResources(m_tbUnifiedCompanyName, "m_tbUnifiedCompanyName");
			m_tbUnifiedCompanyName.Name = "m_tbUnifiedCompanyName";
			// 
			// m_lblUnifiedCompanyName
			// 
			resources.ApplyResources(m_lblUnifiedCompanyName, "m_lblUnifiedCompanyName");
			m_lblUnifiedCompanyName.Name = "m_lblUnifiedCompanyName";
			// 
			// m_tpValidationTool
			// 
			m_tpValidationTool.Controls.Add(m_btnClearTable2);
			m_tpValidationTool.Controls.Add(m_btnValidateCompanies);
			m_tpValidationTool.Controls.Add(m_btnRemoveFile);
			m_tpValidationTool.Controls.Add(m_btnAddFile);
			m_tpValidationTool.Controls.Add(m_lblCompaniesToValidate);
			m_tpValidationTool.Controls.Add(m_dgvFiles);
			resources.ApplyResources(m_tpValidationTool, "m_tpValidationTool");
			m_tpValidationTool.Name = "m_tpValidationTool";
			m_tpValidationTool.UseVisualStyleBackColor = true;
			// 
			// m_btnClearTable2
			// 
			resources.ApplyResources(m_btnClearTable2, "m_btnClearTable2");
			m_btnClearTable2.Name = "m_btnClearTable2";
			m_btnClearTable2.UseVisualStyleBackColor = true;
			m_btnClearTable2.Click += new EventHandler(m_btnClearTable_Click);
			// 
			// m_btnValidateCompanies
			// 
			resources.ApplyResources(m_btnValidateCompanies, "m_btnValidateCompanies");
			m_btnValidateCompanies.Name = "m_btnValidateCompanies";
			m_btnValidateCompanies.UseVisualStyleBackColor = true;
			m_btnValidateCompanies.Click += new EventHandler(m_btnValidateCompanies_Click);
			// 
			// m_btnRemoveFile
			// 
			resources.ApplyResources(m_btnRemoveFile, "m_btnRemoveFile");
			m_btnRemoveFile.Name = "m_btnRemoveFile";
			m_btnRemoveFile.UseVisualStyleBackColor = true;
			m_btnRemoveFile.Click += new EventHandler(m_btnRemoveCompany_Click);
			// 
			// m_btnAddFile
			// 
			resources.ApplyResources(m_btnAddFile, "m_btnAddFile");
			m_btnAddFile.Name = "m_btnAddFile";
			m_btnAddFile.UseVisualStyleBackColor = true;
			m_btnAddFile.Click += new EventHandler(m_btnAddCompany_Click);
			// 
			// m_lblCompaniesToValidate
			// 
			resources.ApplyResources(m_lblCompaniesToValidate, "m_lblCompaniesToValidate");
			m_lblCompaniesToValidate.Name = "m_lblCompaniesToValidate";
			// 
			// m_dgvFiles
			// 
			m_dgvFiles.AllowUserToAddRows = false;
			resources.ApplyResources(m_dgvFiles, "m_dgvFiles");
			m_dgvFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			m_dgvFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			m_dgvFiles.Columns.AddRange(new DataGridViewColumn[] {
				m_dgvcCompanyFile2});
			m_dgvFiles.Name = "m_dgvFiles";
			m_dgvFiles.RowHeadersVisible = false;
			m_dgvFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			m_dgvFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_dgvFiles.CellParsing += new DataGridViewCellParsingEventHandler(m_dgv_CellParsing);
			m_dgvFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(m_dgv_CellFormatting);
			m_dgvFiles.SelectionChanged += new EventHandler(m_dgv_SelectionChanged);
			// 
			// m_dgvcCompanyFile2
			// 
			resources.ApplyResources(m_dgvcCompanyFile2, "m_dgvcCompanyFile2");
			m_dgvcCompanyFile2.Name = "m_dgvcCompanyFile2";
			m_dgvcCompanyFile2.ReadOnly = true;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_tctrl);
			Controls.Add(m_rbtnDefault);
			Controls.Add(m_rbtnHebrew);
			Name = "MainForm";
			m_tctrl.ResumeLayout(false);
			m_tpMergeTool.ResumeLayout(false);
			m_tpMergeTool.PerformLayout();
			((ISupportInitialize)m_dgvCompanies).EndInit();
			m_tpValidationTool.ResumeLayout(false);
			m_tpValidationTool.PerformLayout();
			((ISupportInitialize)m_dgvFiles).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		/// <summary>
		/// Recreated on every LoadInterface over the settings' Companies list.
		/// </summary>
		private BindingSource m_bsCompanies;
		/// <summary>
		/// Session-only validation list, kept across language switches.
		/// </summary>
		private ArrayList m_alFiles = new ArrayList();
		/// <summary>
		/// Settings object bound to the controls and written on close.
		/// </summary>
		private SettingsXMLFile m_sxmlf;
		/// <summary>
		/// String lookups use CurrentUICulture at each call, so they follow language switches.
		/// </summary>
		private ResourceManager m_rm;
		/// <summary>
		/// Set by StoreFormState and read by RestoreFormState across a rebuild.
		/// </summary>
		private bool m_bMaximized;
		private Size m_szSize;
		/// <summary>
		/// Stays None until the chooser returns a tool.
		/// </summary>
		private ToolType m_ttEnabled = ToolType.None;
		/// <summary>
		/// Set in the constructor after LoadInterface and before ValidateInterface.
		/// </summary>
		private bool m_bSaICValidationEnabled;
		/// <summary>
		/// Resolved against Application.StartupPath for both read and write.
		/// </summary>
		private const string ms_strSettingsFile = "Settings.xml";
		private int m_nActiveTabIndex;
		private BindingSource m_bsFiles;

		private IContainer components = null;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private RadioButton m_rbtnHebrew;
		private RadioButton m_rbtnDefault;
		private TabControl m_tctrl;
		private TabPage m_tpMergeTool;
		private TabPage m_tpValidationTool;
		private DataGridView m_dgvFiles;
		private Button m_btnClearTable2;
		private Button m_btnValidateCompanies;
		private Button m_btnRemoveFile;
		private Button m_btnAddFile;
		private Label m_lblCompaniesToValidate;
		private Button m_btnClearTable;
		private Button m_btnEditPath;
		private Button m_btnRemoveCompany;
		private Button m_btnOutputFile;
		private Button m_btnGenerateOutput;
		private Button m_btnAddCompany;
		private Label m_lblCompanies;
		private DataGridView m_dgvCompanies;
		private TextBox m_tbPath;
		private Label m_lblPath;
		private TextBox m_tbUnifiedFederalTaxID;
		private Label m_lblUnifiedFederalTaxID;
		private TextBox m_tbUnifiedCompanyName;
		private Label m_lblUnifiedCompanyName;
		private DataGridViewTextBoxColumn m_dgvcCompanyName;
		private DataGridViewTextBoxColumn m_dgvcFederalTaxID;
		private DataGridViewTextBoxColumn m_dgvcSubmittedMonth;
		private DataGridViewTextBoxColumn m_dgvcCompanyFile;
		private DataGridViewTextBoxColumn m_dgvcCompanyFile2;
	}
}
