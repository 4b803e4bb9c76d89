/*
 * Checks the report file model against small fixed-width files built by SampleReport: parsing each
 * row type, merging several companies into one report, and finding and correcting wrong record
 * counts and R rows. Most tests save and parse real temporary files, so writing and reading are
 * exercised together. The assembly attribute turns off parallel runs for the whole test project,
 * as tests change the thread's culture and write a settings file beside the program.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using static PCN874ReportingAssistanceTool.PCN874File;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace PCN874ReportingAssistanceTool.Tests
{
	/// <summary>
	/// Reading, merging and checking report files.
	/// </summary>
	public class PCN874FileTests
	{
		#region Parse

		[Fact]
		public void Parse_ReadsHeaderRowsInOrderAndClosing()
		{
			PCN874File pcn874f = PCN874File.Parse( SampleReport.WriteSound( "111111111",
				"+00000001000", "+000000050" ) );

			Assert.Equal( 111111111, pcn874f.Header.VATTaxpayerIdentificationNumber );
			Assert.Equal( new DateTime( 2009, 12, 1 ), pcn874f.Header.SubmittedMonth );
			Assert.Equal( 1, pcn874f.Header.ReportType );
			Assert.Equal( "+00000001000", pcn874f.Header.TotalTaxableSales.ToString() );
			Assert.Equal( 2, pcn874f.Header.SalesRecordsCount );
			Assert.Equal( 1, pcn874f.Header.OtherAndEquipmentInputRecordsCount );

			Assert.Equal( 3, pcn874f.Transactions.Count );
			// Index 2 is the T row; rows keep file order, so index 0 is the first S row checked
			// below.
			PCN874Transaction pcn874t = (PCN874Transaction)pcn874f.Transactions[ 2 ];
			Assert.Equal( PCN874EntryTypeEnum.T, pcn874t.EntryType );
			Assert.Equal( 444444444, pcn874t.VATIdentificationNumber );
			Assert.Equal( 3, pcn874t.ReferenceNumber );
			// The row text 000000080+0000000500 yields VAT 80, a plus sign and a total without VAT
			// of 500.
			Assert.Equal( 80, pcn874t.TotalInvoiceVAT );
			Assert.Equal( SignEnum.Plus, pcn874t.CreditOrSummaryInvoiceSign );
			Assert.Equal( 500, pcn874t.InvoiceTotalWithoutVAT );
			Assert.Equal( 222222222,
				( (PCN874Transaction)pcn874f.Transactions[ 0 ] ).VATIdentificationNumber );

			Assert.Equal( PCN874EntryTypeEnum.X, pcn874f.Closing.EntryType );
			Assert.Equal( 111111111, pcn874f.Closing.VATTaxpayerIdentificationNumber );
		}

		[Fact]
		public void Parse_FailsOnUnknownRowAndMissingFile()
		{
			// The header's counts of one sales row and no inputs match the S row, so the Q row is
			// the only fault in this file.
			string strPath = SampleReport.Write(
				SampleReport.Header( "111111111", "200912", "+00000001000", "+000000050", 1, 0 ),
				SampleReport.Row( 'S', "222222222", "000000001" ),
				"Q this row is not part of a report", "X111111111" );
			Assert.Throws<NotSupportedException>( () => PCN874File.Parse( strPath ) );

			Assert.Throws<FileNotFoundException>( () => PCN874File.Parse(
				Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".874" ) ) );
		}

		#endregion	// Parse

		#region Merge

		[Fact]
		public void Merge_SumsFilesKeepsAllRowsAndSavesWhatReadsBack()
		{
			PCN874File pcn874fFirst = PCN874File.Parse( SampleReport.WriteSound( "111111111",
				"+00000001000", "+000000050" ) );
			PCN874File pcn874fSecond = PCN874File.Parse( SampleReport.WriteSound( "555555555",
				"+00000002000", "-000000200" ) );
			// A folder that does not exist yet; Save below is expected to create it.
			string strOutput = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString(),
				"merged.874" );

			PCN874File pcn874f = PCN874File.Merge(
				new ArrayList { pcn874fFirst, pcn874fSecond }, strOutput, "123456789" );

			// Amounts are summed field by field: sales 1000 + 2000 = 3000, header VAT 160 + 160 =
			// 320, other inputs 50 + -200 = -150, and counts 2 + 2 and 1 + 1.
			Assert.Equal( "+00000003000", pcn874f.Header.TotalTaxableSales.ToString() );
			Assert.Equal( "+000000320", pcn874f.Header.TotalTaxableSalesVAT.ToString() );
			Assert.Equal( "-000000150", pcn874f.Header.OtherInputsTotalVAT.ToString() );
			Assert.Equal( "+00000000200", pcn874f.Header.PayOrReceiveTotalVAT.ToString() );
			Assert.Equal( 4, pcn874f.Header.SalesRecordsCount );
			Assert.Equal( 2, pcn874f.Header.OtherAndEquipmentInputRecordsCount );
			// The tax ID argument replaces the one in header and closing, while month and report
			// type come from the first file.
			Assert.Equal( 123456789, pcn874f.Header.VATTaxpayerIdentificationNumber );
			Assert.Equal( 123456789, pcn874f.Closing.VATTaxpayerIdentificationNumber );
			Assert.Equal( pcn874fFirst.Header.SubmittedMonth, pcn874f.Header.SubmittedMonth );
			Assert.Equal( pcn874fFirst.Header.ReportType, pcn874f.Header.ReportType );
			Assert.Equal( 6, pcn874f.Transactions.Count );
			// The merged list holds the same row objects, the second file's rows following the
			// first file's three.
			Assert.Same( pcn874fSecond.Transactions[ 0 ], pcn874f.Transactions[ 3 ] );

			pcn874f.Save();
			PCN874File pcn874fRead = PCN874File.Parse( strOutput );
			Assert.Equal( pcn874f.Header.ToString(), pcn874fRead.Header.ToString() );
			Assert.Equal( pcn874f.Transactions[ 5 ].ToString(),
				pcn874fRead.Transactions[ 5 ].ToString() );
			Assert.Equal( "X123456789", pcn874fRead.Closing.ToString() );
			Assert.True( pcn874fRead.IsValid() );
		}

		[Fact]
		public void Merge_RejectsBadArguments()
		{
			PCN874File pcn874f = PCN874File.Parse( SampleReport.WriteSound( "111111111",
				"+00000001000", "+000000050" ) );
			ArrayList alFiles = new ArrayList { pcn874f };
			string strOutput = Path.GetTempFileName();

			// An empty output path, a tax ID with a letter, and an empty list are each refused.
			Assert.Throws<ArgumentNullException>( () => PCN874File.Merge( alFiles, "", "123" ) );
			Assert.Throws<ArgumentException>( () => PCN874File.Merge( alFiles, strOutput, "12a" ) );
			Assert.Throws<ArgumentNullException>( () => PCN874File.Merge( new ArrayList(),
				strOutput, "123" ) );

			PCN874File pcn874fNarrow = PCN874File.Parse( SampleReport.WriteSound( "555555555",
				"+00000002000", "+000000050" ) );
			// An 8-digit sales total beside the other file's 11 digits, which Merge is expected to
			// refuse.
			pcn874fNarrow.Header.TotalTaxableSales = new AmountInfo( SignEnum.Plus, 5, 8 );
			Assert.Throws<ArgumentException>( () => PCN874File.Merge(
				new ArrayList { pcn874f, pcn874fNarrow }, strOutput, "123" ) );
		}

		#endregion	// Merge

		#region Validation

		[Fact]
		public void NeedsFixing_ForWrongCountsAndRRowsOnly()
		{
			CompanyInfo ci = new CompanyInfo();
			ci.CompanyFilePath = SampleReport.WriteSound( "111111111", "+00000001000",
				"+000000050" );
			// Invalidate is called after each path change so File and NeedsFixing reflect the file
			// now at that path.
			ci.Invalidate();
			Assert.False( ci.NeedsFixing );

			ci.CompanyFilePath = SampleReport.Write(
				SampleReport.Header( "111111111", "200912", "+00000001000", "+000000050", 3, 0 ),
				SampleReport.Row( 'S', "222222222", "000000001" ), "X111111111" );
			ci.Invalidate();
			Assert.True( ci.NeedsFixing );

			// Counts of zero sales and one input fit the single R row, yet that row alone makes
			// the file need fixing.
			ci.CompanyFilePath = SampleReport.Write(
				SampleReport.Header( "111111111", "200912", "+00000001000", "+000000050", 0, 1 ),
				SampleReport.Row( 'R', "777777777", "000000005" ), "X111111111" );
			ci.Invalidate();
			Assert.True( ci.NeedsFixing );

			// A path with no file behind it leaves File null and is not reported as needing
			// fixing.
			ci.CompanyFilePath = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".874" );
			ci.Invalidate();
			Assert.Null( ci.File );
			Assert.False( ci.NeedsFixing );
		}

		[Fact]
		public void Validation_CorrectsCountsAndRRowsAndWritesTheFileBack()
		{
			CompanyInfo ci = new CompanyInfo();
			ci.CompanyFilePath = SampleReport.Write(
				SampleReport.Header( "111111111", "200912", "+00000001000", "+000000050", 5, 0 ),
				SampleReport.Row( 'S', "222222222", "000000001" ),
				SampleReport.Row( 'R', "777777777", "000000005" ), "X111111111" );
			ci.Invalidate();

			// As the validation tool's button does for each file.
			if ( ci.NeedsFixing )
			{
				ci.File.CorrectCounts();
				ci.File.CorrectRTransactions();
				ci.File.Save();
			}

			// Rereading from disk shows the corrections were saved, not only made in memory.
			ci.Invalidate();
			Assert.True( ci.File.CountsAreValid() );
			Assert.Equal( 1, ci.File.Header.SalesRecordsCount );
			Assert.Equal( 1, ci.File.Header.OtherAndEquipmentInputRecordsCount );
			PCN874Transaction pcn874t = (PCN874Transaction)ci.File.Transactions[ 1 ];
			// In the R row the VAT number and reference number trade places, 777777777 and 5; the
			// S row keeps its VAT number.
			Assert.Equal( 5, pcn874t.VATIdentificationNumber );
			Assert.Equal( 777777777, pcn874t.ReferenceNumber );
			Assert.Equal( 222222222,
				( (PCN874Transaction)ci.File.Transactions[ 0 ] ).VATIdentificationNumber );
		}

		[Fact]
		public void IsValid_HeaderRuleAndWholeFile()
		{
			PCN874File pcn874f = PCN874File.Parse( SampleReport.WriteSound( "111111111",
				"+00000001000", "+000000050" ) );
			Assert.True( PCN874Header.IsValid( pcn874f.Header ) );
			Assert.True( PCN874File.IsValid( pcn874f ) );
			Assert.False( PCN874File.IsValid( null ) );

			// The sample header's different-rate amounts are zero; each step below breaks one
			// header rule, checks it and restores it before the next.
			pcn874f.Header.DifferentRateTotalTaxableSales = new AmountInfo( SignEnum.Minus, 0, 11 );
			Assert.False( PCN874Header.IsValid( pcn874f.Header ) );
			pcn874f.Header.DifferentRateTotalTaxableSales = new AmountInfo( SignEnum.Plus, 0, 11 );
			pcn874f.Header.DifferentRateTotalTaxableSalesVAT = new AmountInfo( SignEnum.Plus, 1, 9 );
			Assert.False( PCN874Header.IsValid( pcn874f.Header ) );
			pcn874f.Header.DifferentRateTotalTaxableSalesVAT = new AmountInfo( SignEnum.Plus, 0, 9 );
			pcn874f.Header.ReportType = 2;
			Assert.False( PCN874Header.IsValid( pcn874f.Header ) );
			pcn874f.Header.ReportType = 1;
			pcn874f.Header.EntryType = PCN874EntryTypeEnum.X;
			Assert.False( PCN874Header.IsValid( pcn874f.Header ) );
			pcn874f.Header.EntryType = PCN874EntryTypeEnum.O;
			Assert.True( pcn874f.IsValid() );

			pcn874f.Header.SalesRecordsCount = 7;
			Assert.False( pcn874f.IsValid() );
			( (PCN874Transaction)pcn874f.Transactions[ 0 ] ).EntryType = PCN874EntryTypeEnum.A;
			pcn874f.CorrectCounts();
			Assert.False( pcn874f.IsValid() );
			( (PCN874Transaction)pcn874f.Transactions[ 0 ] ).EntryType = PCN874EntryTypeEnum.S;
			pcn874f.CorrectCounts();
			Assert.True( pcn874f.IsValid() );
			pcn874f.Closing = null;
			Assert.False( pcn874f.IsValid() );
		}

		#endregion	// Validation
	}
}
