/*
 * Runs the main form end to end against a settings file written where the program reads it. A
 * timer drives the chooser and the output file prompt, the test edits the company grid, then it
 * closes the form and reads the settings back. The timer is needed because the chooser and the
 * prompt each run a modal loop that blocks the test thread until something clicks them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PCN874ReportingAssistanceTool.Tests
{
	/// <summary>
	/// The main form as the program starts it: settings beside the program, then the chooser.
	/// </summary>
	public class MainFormTests
	{
		[Fact]
		public void MergeTab_RemoveRenameAndOutputFile_AreSavedOnClose()
		{
			string strSettings = String.Format( "{0}\\Settings.xml", Application.StartupPath );
			SettingsXMLFile sxmlf = new SettingsXMLFile();
			foreach ( string strName in new string[] { "Alpha", "Beta", "Delta" } )
			{
				sxmlf.Companies.Add( new CompanyInfo { CompanyName = strName,
					CompanyFilePath = SampleReport.WriteSound( "111111111", "+00000001000",
						"+000000050" ) } );
			}
			sxmlf.Write( strSettings );
			// The chooser runs its own loop inside the main form's constructor.
			Timer tmr = new Timer { Interval = 100 };
			// The tick fires inside the chooser's loop during the MainForm constructor and clicks
			// the merge tool; it stops the timer first so it clicks only once.
			tmr.Tick += delegate
			{
				foreach ( Form frm in Application.OpenForms )
				{
					if ( frm is AssistanceToolForm )
					{
						tmr.Stop();
						( (Button)frm.Controls[ "m_btnMergeTool" ] ).PerformClick();
						return;
					}
				}
			};
			tmr.Start();
			try
			{
				MainForm mf = new MainForm();
				mf.Show();
				DataGridView dgv = (DataGridView)mf.Controls.Find( "m_dgvCompanies", true )[ 0 ];

				dgv.ClearSelection();
				// Removing row 1 leaves Alpha and Delta, so the edit of row 1 below renames Delta
				// to Gamma.
				dgv.Rows[ 1 ].Selected = true;
				( (Button)mf.Controls.Find( "m_btnRemoveCompany", true )[ 0 ] ).PerformClick();
				dgv.CurrentCell = dgv[ 0, 1 ];
				dgv.BeginEdit( true );
				dgv.EditingControl.Text = "Gamma";
				dgv.EndEdit();
				// An output file in a folder that is not there yet; the folder is made on Generate.
				string strOutput = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName(),
					"merged.874" );
				// Added to the same timer, so the first handler still runs on each tick but finds
				// no chooser; the prompt is taken to be the first open form with an editable combo
				// box among its direct controls.
				tmr.Tick += delegate
				{
					foreach ( Form frm in Application.OpenForms )
					{
						foreach ( Control ctrl in frm.Controls )
						{
							ComboBox cb = ctrl as ComboBox;
							if ( cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown )
							{
								tmr.Stop();
								cb.Text = strOutput;
								frm.AcceptButton.PerformClick();
								return;
							}
						}
					}
				};
				tmr.Start();
				( (Button)mf.Controls.Find( "m_btnOutputFile", true )[ 0 ] ).PerformClick();
				mf.Close();

				SettingsXMLFile sxmlfSaved = SettingsXMLFile.Read( strSettings );
				Assert.Equal( 2, sxmlfSaved.Companies.Count );
				Assert.Equal( "Alpha", ( (CompanyInfo)sxmlfSaved.Companies[ 0 ] ).CompanyName );
				Assert.Equal( "Gamma", ( (CompanyInfo)sxmlfSaved.Companies[ 1 ] ).CompanyName );
				Assert.Equal( strOutput, sxmlfSaved.FilePath );
			}
			finally
			{
				tmr.Dispose();
				File.Delete( strSettings );
			}
		}
	}
}
