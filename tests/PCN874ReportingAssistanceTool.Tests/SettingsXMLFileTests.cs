/*
 * Writes a settings object with one company and the last-used values to a temporary file, reads it
 * back and compares each value. Reading also parses each company's report file, so File is already
 * filled in after Read.
 */
using System;
using System.IO;
using Xunit;

namespace PCN874ReportingAssistanceTool.Tests
{
	/// <summary>
	/// The settings file kept beside the program.
	/// </summary>
	public class SettingsXMLFileTests
	{
		[Fact]
		public void WriteThenRead_KeepsSettingsAndParsesCompanyFiles()
		{
			string strCompanyFile = SampleReport.WriteSound( "111111111", "+00000001000",
				"+000000050" );
			SettingsXMLFile sxmlf = new SettingsXMLFile();
			sxmlf.Companies.Add( new CompanyInfo { CompanyName = "First",
				CompanyFilePath = strCompanyFile } );
			sxmlf.LastUnifiedCompanyName = "Unified";
			sxmlf.LastUnifiedFederalTaxID = 123456789;
			sxmlf.FilePath = "merged.874";
			sxmlf.LayoutCulture = "he";
			sxmlf.LastOpenSaveDirectory = Path.GetTempPath();
			string strSettings = Path.GetTempFileName();

			sxmlf.Write( strSettings );
			SettingsXMLFile sxmlfRead = SettingsXMLFile.Read( strSettings );

			CompanyInfo ci = (CompanyInfo)Assert.Single( sxmlfRead.Companies );
			Assert.Equal( "First", ci.CompanyName );
			Assert.Equal( strCompanyFile, ci.CompanyFilePath );
			Assert.Equal( 111111111, ci.File.Header.VATTaxpayerIdentificationNumber );
			Assert.Equal( "Unified", sxmlfRead.LastUnifiedCompanyName );
			Assert.Equal( 123456789, sxmlfRead.LastUnifiedFederalTaxID );
			Assert.Equal( "merged.874", sxmlfRead.FilePath );
			Assert.Equal( "he", sxmlfRead.LayoutCulture );
			Assert.Equal( Path.GetTempPath(), sxmlfRead.LastOpenSaveDirectory );

			// A settings path with no file behind it reads as null rather than throwing.
			Assert.Null( SettingsXMLFile.Read( Path.Combine( Path.GetTempPath(),
				Guid.NewGuid() + ".xml" ) ) );
		}
	}
}
