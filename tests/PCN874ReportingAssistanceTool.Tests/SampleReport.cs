using System.IO;

namespace PCN874ReportingAssistanceTool.Tests
{
	/// <summary>
	/// Builds the fixed-width rows of small report files for the tests.
	/// </summary>
	internal static class SampleReport
	{
		/// <summary>
		/// A header of report type 1 with zero different-rate totals; the other amounts are fixed
		/// apart from the sales total and the other inputs VAT.
		/// </summary>
		public static string Header( string strTaxID, string strMonth, string strSales,
			string strOtherInputs, int nSalesCount, int nInputsCount )
		{
			return "O" + strTaxID + strMonth + "1" + "20100115" + strSales + "+000000160"
				+ "+00000000000" + "+000000000" + nSalesCount.ToString( "000000000" )
				+ "+00000000100" + strOtherInputs + "+000000010"
				+ nInputsCount.ToString( "000000000" ) + "+00000000100";
		}

		/// <summary>
		/// A transaction row of the given letter, VAT number and reference number.
		/// </summary>
		public static string Row( char cType, string strVATID, string strReference )
		{
			return cType + strVATID + "20091215" + "0000" + strReference + "000000080+"
				+ "0000000500" + "000000000";
		}

		/// <summary>
		/// Write the lines to a new temporary file and return its path.
		/// </summary>
		public static string Write( params string[] astrLines )
		{
			string strPath = Path.GetTempFileName();
			File.WriteAllLines( strPath, astrLines );
			return strPath;
		}

		/// <summary>
		/// A sound file of one company: two sales rows and one input row.
		/// </summary>
		public static string WriteSound( string strTaxID, string strSales, string strOtherInputs )
		{
			return Write( Header( strTaxID, "200912", strSales, strOtherInputs, 2, 1 ),
				Row( 'S', "222222222", "000000001" ), Row( 'S', "333333333", "000000002" ),
				Row( 'T', "444444444", "000000003" ), "X" + strTaxID );
		}
	}
}
