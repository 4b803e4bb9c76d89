/*
 * Drives two forms through their controls by name: the tool chooser, whose buttons close it and
 * leave the chosen tool in its result, and the summary of a merged report, whose text is checked
 * under the invariant culture and under Hebrew. The forms are really shown, so these tests need a
 * desktop session.
 */
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PCN874ReportingAssistanceTool.Tests
{
	/// <summary>
	/// The tool chooser and the summary; these need a display.
	/// </summary>
	public class FormTests
	{
		[Theory]
		[InlineData( "m_btnMergeTool", AssistanceToolDialogResult.MergeTool )]
		[InlineData( "m_btnValidationTool", AssistanceToolDialogResult.ValidationTool )]
		[InlineData( "m_btnExit", AssistanceToolDialogResult.None )]
		public void Chooser_ButtonSetsResult( string strButton,
			AssistanceToolDialogResult atdrExpected )
		{
			AssistanceToolForm atf = new AssistanceToolForm( new SettingsXMLFile() );
			// Shown modelessly so that the close on a click also disposes the form, which the
			// first assertion relies on; a form opened with ShowDialog is only hidden when it
			// closes.
			atf.Show();

			( (Button)atf.Controls[ strButton ] ).PerformClick();

			Assert.True( atf.IsDisposed );
			Assert.Equal( atdrExpected, atf.DialogResult );
		}

		[Theory]
		[InlineData( "", "Submission Month", "Sales Total" )]
		[InlineData( "he-IL", "חודש דיווח", "סך מכירות" )]
		public void Summary_ShowsMonthTaxIDAndTotalsInTheLanguage( string strCulture,
			string strMonthLabel, string strSalesLabel )
		{
			// The program sets both cultures when the language is chosen.
			CultureInfo ciPrevious = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
				new CultureInfo( strCulture );
			try
			{
				// Sales totals of 1000 and 2000 give 3000, and the fixed header VAT of 160 in each
				// file gives 320.
				PCN874File pcn874f = PCN874File.Merge( new ArrayList {
					PCN874File.Parse( SampleReport.WriteSound( "111111111", "+00000001000",
						"+000000050" ) ),
					PCN874File.Parse( SampleReport.WriteSound( "555555555", "+00000002000",
						"+000000050" ) ) }, "merged.874", "123456789" );

				using ( SummaryForm sf = new SummaryForm( pcn874f ) )
				{
					sf.Show();
					string strText = sf.Controls[ "m_tbOutput" ].Text;

					Assert.Contains( strMonthLabel + ": 12/2009", strText );
					Assert.Contains( ": 123456789", strText );
					Assert.Contains( strSalesLabel + ": 3000", strText );
					Assert.Contains( ": 320", strText );
					Assert.Contains( ": 200", strText );
					// The added line break lets the last line match, and keeps ": 20" from
					// matching the ": 200" line; 20 is the two headers' +10 amounts added.
					Assert.Contains( ": 20\r\n", strText + "\r\n" );
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
					ciPrevious;
			}
		}
	}
}
