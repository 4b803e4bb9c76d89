/*
 * Reads, merges, checks and writes PCN874 text files made of fixed-width rows: one 'O' header, the
 * transaction rows and one 'X' closing. Parse reads the file line by line and sends each row, by
 * its first character, to the nested Header, Transaction or Closing Parse. Each of those walks a
 * running offset through the row's fixed field widths, and their ToString overrides write the same
 * widths back. Save writes the header, then the transactions, then the closing. Signed amounts are
 * held as AmountInfo, which keeps the field's digit width so that sums and output keep the file's
 * layout. Merge builds one file from several parsed ones, and the IsValid, count and correction
 * members check or repair a parsed file before it is saved.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Xml.Serialization;

/* This file defines the behavior of a PCN874 Gov file containing 3 types of entries: Header entry, Transactions entries and Closing entry.
 * Each one of these entry types defines a set of properties/actions for handling and defining data it contains.
 * 
 * Header entry: 'O' type entry (131 Byte, fixed length) - defines a set of totals relating to all Transactions entries present in the PCN874 file
 * 
 * Transactions entries: (length 60 Byte, fixed length) - these entries can be of: 'C','H','I','K','L','M','P','R','S','T' or 'Y' types
 * 
 * Closing entry: 1 'X' type entry (10 Byte, fixed length)
 * 
 * Any other entry type besides these presented above will be rejected/ignored during the PCN874 parsing/generating process.
 * 
 */

namespace PCN874ReportingAssistanceTool
{
    /// <summary>
    /// Holds one file's path and its parsed rows. Header and Closing stay null until Parse or Merge
    /// sets them, while Transactions starts as an empty list.
    /// </summary>
    public class PCN874File
    {
        private string m_strFilePath = string.Empty;
        private ArrayList m_alTransactions = new ArrayList();
        private PCN874Header m_pcn874hHeader;
        private PCN874Closing m_pcn874cClosing;

        /// <summary>
        /// Each member's value is its letter's character code, so Parse can switch on (int)line[0].
        /// Each name is that same single letter, so Enum.Parse reads a one-letter field and enum
        /// formatting writes the same letter back.
        /// </summary>
        public enum PCN874EntryTypeEnum
        {
            /// <summary>
            /// Unknown (-1) matches no character code, so no row's first character selects it.
            /// </summary>
            Unknown = -1,
            O = (int)'O',   // Header entry
            S = (int)'S',   // Sales entry
            L = (int)'L',
            M = (int)'M',
            Y = (int)'Y',
            I = (int)'I',
            T = (int)'T',
            K = (int)'K',
            R = (int)'R',
            P = (int)'P',
            H = (int)'H',
            C = (int)'C',
            X = (int)'X',   // Closing entry
            A = (int)'A',   // not applicable for this file, we have it here just for completeness of the implementation, we are not using it anyway because Invoices are not subject of this assistance tool operations
            Z = (int)'Z'    // not applicable for this file, we have it here just for completeness of the implementation, we are not using it anyway because Invoices are not subject of this assistance tool operations
        }

        /// <summary>
        /// Unknown is the value a fresh field starts with. AmountInfo.ToString and
        /// PCN874Transaction.ToString both refuse to write it, so a sign must be parsed or set
        /// first.
        /// </summary>
        public enum SignEnum
        {
            Unknown = 0,
            Plus = 1,
            Minus = 2
        }

        /// <summary>
        /// A signed whole amount together with the number of digits its field holds, not counting
        /// the sign. The width keeps a value the same length when it is written back.
        /// </summary>
        public class AmountInfo
        {
            private SignEnum m_seSign;
            private long m_lAmount;
            private int m_nAmountFormattingLength;

            /// <summary>
            /// Leaves the sign Unknown and the width 0, so ToString throws for such an instance
            /// until its sign is set.
            /// </summary>
            public AmountInfo()
                : this(SignEnum.Unknown, 0, 0)
            {

            }

            public AmountInfo(SignEnum seSign, long lAmount, int nAmountFormattingLength)
            {
                this.Sign = seSign;
                this.Amount = lAmount;
                this.AmountFormattingLength = nAmountFormattingLength;
            }

            /// <summary>
            /// Takes the first character as the sign and the rest as digits: '+' gives Plus and any
            /// other character gives Minus. For example, "-00000012345" (12 characters) gives
            /// Minus, 12345 and width 11. A string that holds only a sign fails in long.Parse.
            /// </summary>
            public static AmountInfo Parse(string strData)
            {
                if (string.IsNullOrEmpty(strData))
                {
                    throw new ArgumentNullException("strData", "Data not initialized!");
                }

                return new AmountInfo(strData.Substring(0, 1) == "+" ? SignEnum.Plus : SignEnum.Minus, long.Parse(strData.Substring(1)), strData.Length - 1);
            }

            /// <summary>
            /// Adds two amounts of the same width. A null side returns the other operand object
            /// itself, which lets Merge start from null header totals. Widths that differ throw
            /// ArgumentException.
            /// </summary>
            public static AmountInfo operator +(AmountInfo ai1, AmountInfo ai2)
            {
                if (ai1 == null)
                {
                    return ai2;
                }
                if (ai2 == null)
                {
                    return ai1;
                }
                if (ai1.AmountFormattingLength != ai2.AmountFormattingLength)
                {
                    throw new ArgumentException("Incompatible formatting length!");
                }

                // Each side is turned into its signed text form and parsed back as a long. For
                // example, "+0000000100" plus "-0000000250" gives -150, which is stored as Minus
                // with 150. The text is the file's format, so it is parsed with the invariant
                // culture: not every culture's plus sign is a plain '+'.
                long lResult = long.Parse(ai1.ToString(), CultureInfo.InvariantCulture) + long.Parse(ai2.ToString(), CultureInfo.InvariantCulture);
                // A zero sum comes out as Plus, the same form that the header's IsValid expects
                // for the zero different-rate totals.
                return new AmountInfo(lResult < 0 ? SignEnum.Minus : SignEnum.Plus, Math.Abs(lResult), ai1.AmountFormattingLength);

            }

            /// <summary>
            /// Writes the sign, then the amount padded with zeros to the stored width; for example,
            /// Plus, 12345 and width 11 give "+00000012345". An amount with more digits than the
            /// width is written in full and widens the row.
            /// </summary>
            public override string ToString()
            {
                if (this.Sign == SignEnum.Unknown)
                {
                    throw new NotSupportedException("Sign not initilized!");
                }
                return string.Format("{0}{1:" + new string('0', this.AmountFormattingLength) + "}", Sign == SignEnum.Plus ? "+" : "-", this.Amount);
            }

            public SignEnum Sign
            {
                get
                {
                    return m_seSign;
                }
                set
                {
                    m_seSign = value;
                }
            }

            public long Amount
            {
                get
                {
                    return m_lAmount;
                }
                set
                {
                    m_lAmount = value;
                }
            }

            public int AmountFormattingLength
            {
                get
                {
                    return m_nAmountFormattingLength;
                }
                set
                {
                    m_nAmountFormattingLength = value;
                }
            }
        }

        /// <summary>
        /// One 'O' row: totals over the file's transactions, plus the taxpayer number, month and
        /// report type.
        /// </summary>
        public class PCN874Header
        {
            public PCN874EntryTypeEnum EntryType = PCN874EntryTypeEnum.O;
            public long VATTaxpayerIdentificationNumber;
            public DateTime SubmittedMonth;
            public short ReportType;
            public DateTime FileGenerationDate;
            public AmountInfo TotalTaxableSales;
            public AmountInfo TotalTaxableSalesVAT;
            public AmountInfo DifferentRateTotalTaxableSales;
            public AmountInfo DifferentRateTotalTaxableSalesVAT;
            public long SalesRecordsCount;
            public AmountInfo ZeroValueOrExemptSalesTotal;
            public AmountInfo OtherInputsTotalVAT;
            public AmountInfo EquipmentInputsTotalVAT;
            public long OtherAndEquipmentInputRecordsCount;
            public AmountInfo PayOrReceiveTotalVAT;

            /// <summary>
            /// Reads a header row at fixed offsets, advancing n by each field's width: 1 for the
            /// type, 9 for the taxpayer number, 6 for the month (yyyyMM), 1 for the report type and
            /// 8 for the generation date (yyyyMMdd). Then come amounts of 12, 10, 12 and 10, a
            /// 9-digit sales count, amounts of 12, 10 and 10, a 9-digit inputs count and a
            /// 12-character amount. That is 131 characters: a shorter line throws from Substring,
            /// and anything past 131 is ignored.
            /// </summary>
            public static PCN874Header Parse(string strHeaderData)
            {
                if (string.IsNullOrEmpty(strHeaderData))
                {
                    throw new ArgumentNullException("strHeaderData", "Header entry data not initialized!");
                }

                int n = 0;
                PCN874Header pcn874Header = new PCN874Header();
                pcn874Header.EntryType = (PCN874EntryTypeEnum)Enum.Parse(typeof(PCN874EntryTypeEnum), strHeaderData.Substring(n, 1));
                n++;
                pcn874Header.VATTaxpayerIdentificationNumber = long.Parse(strHeaderData.Substring(n, 9));
                n += 9;
                // The month is parsed as the first day of that month; only the year and month are
                // written back.
                pcn874Header.SubmittedMonth = DateTime.ParseExact(strHeaderData.Substring(n, 6), "yyyyMM", null);
                n += 6;
                pcn874Header.ReportType = short.Parse(strHeaderData.Substring(n, 1));
                n++;
                pcn874Header.FileGenerationDate = DateTime.ParseExact(strHeaderData.Substring(n, 8), "yyyyMMdd", null);
                n += 8;
                pcn874Header.TotalTaxableSales = AmountInfo.Parse(strHeaderData.Substring(n, 12));
                n += 12;
                pcn874Header.TotalTaxableSalesVAT = AmountInfo.Parse(strHeaderData.Substring(n, 10));
                n += 10;
                pcn874Header.DifferentRateTotalTaxableSales = AmountInfo.Parse(strHeaderData.Substring(n, 12));
                n += 12;
                pcn874Header.DifferentRateTotalTaxableSalesVAT = AmountInfo.Parse(strHeaderData.Substring(n, 10));
                n += 10;
                pcn874Header.SalesRecordsCount = long.Parse(strHeaderData.Substring(n, 9));
                n += 9;
                pcn874Header.ZeroValueOrExemptSalesTotal = AmountInfo.Parse(strHeaderData.Substring(n, 12));
                n += 12;
                pcn874Header.OtherInputsTotalVAT = AmountInfo.Parse(strHeaderData.Substring(n, 10));
                n += 10;
                pcn874Header.EquipmentInputsTotalVAT = AmountInfo.Parse(strHeaderData.Substring(n, 10));
                n += 10;
                pcn874Header.OtherAndEquipmentInputRecordsCount = long.Parse(strHeaderData.Substring(n, 9));
                n += 9;
                pcn874Header.PayOrReceiveTotalVAT = AmountInfo.Parse(strHeaderData.Substring(n, 12));
                // n now stands at 131, the full header width.
                n += 12;

                return pcn874Header;
            }

            /// <summary>
            /// Rebuilds the row in the same order and widths as Parse. The counts and the taxpayer
            /// number are padded to nine digits, the dates use the same patterns, and each
            /// AmountInfo supplies its own sign and padding. An amount whose sign is Unknown throws
            /// from AmountInfo.ToString.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}{1:000000000}{2}{3}{4}{5}{6}{7}{8}{9:000000000}{10}{11}{12}{13:000000000}{14}", this.EntryType, this.VATTaxpayerIdentificationNumber, this.SubmittedMonth.ToString("yyyyMM"), this.ReportType, this.FileGenerationDate.ToString("yyyyMMdd"), this.TotalTaxableSales, this.TotalTaxableSalesVAT, this.DifferentRateTotalTaxableSales, this.DifferentRateTotalTaxableSalesVAT, this.SalesRecordsCount, this.ZeroValueOrExemptSalesTotal, this.OtherInputsTotalVAT, this.EquipmentInputsTotalVAT, this.OtherAndEquipmentInputRecordsCount, this.PayOrReceiveTotalVAT);
            }

            /// <summary>
            /// Accepts only an 'O' header with report type 1 whose two different-rate totals are
            /// both Plus zero. A null header gives false.
            /// </summary>
            public static bool IsValid(PCN874Header pcn874h)
            {
                return (pcn874h != null && pcn874h.EntryType == PCN874EntryTypeEnum.O && pcn874h.ReportType == 1 && pcn874h.DifferentRateTotalTaxableSales.Sign == SignEnum.Plus && pcn874h.DifferentRateTotalTaxableSales.Amount == 0 && pcn874h.DifferentRateTotalTaxableSalesVAT.Sign == SignEnum.Plus && pcn874h.DifferentRateTotalTaxableSalesVAT.Amount == 0);
            }
        }

        /// <summary>
        /// One 60-character transaction row.
        /// </summary>
        public class PCN874Transaction
        {
            public PCN874EntryTypeEnum EntryType;
            public long VATIdentificationNumber;
            public DateTime InvoiceDate;
            public string ReferenceGroup;
            public long ReferenceNumber;
            public long TotalInvoiceVAT;
            public SignEnum CreditOrSummaryInvoiceSign;
            public long InvoiceTotalWithoutVAT;
            public long FutureData;

            /// <summary>
            /// Reads a row at fixed offsets: 1 for the type, 9 for the VAT number, 8 for the
            /// invoice date (yyyyMMdd), 4 for the reference group (kept as text), 9 for the
            /// reference number, 9 for the VAT total, 1 for the sign, 10 for the total without VAT
            /// and 9 for future data. A '+' in the sign column gives Plus and any other character
            /// gives Minus. The type is parsed by letter, so letters such as A, O or X also parse
            /// here; IsValid is what rejects them.
            /// </summary>
            public static PCN874Transaction Parse(string strTransactionData)
            {
                if (string.IsNullOrEmpty(strTransactionData))
                {
                    throw new ArgumentNullException("strTransactionData", "Transaction entry data not initialized!");
                }

                int n = 0;
                PCN874Transaction pcn874Transaction = new PCN874Transaction();
                pcn874Transaction.EntryType = (PCN874EntryTypeEnum)Enum.Parse(typeof(PCN874EntryTypeEnum), strTransactionData.Substring(n, 1));
                n++;
                pcn874Transaction.VATIdentificationNumber = long.Parse(strTransactionData.Substring(n, 9));
                n += 9;
                pcn874Transaction.InvoiceDate = DateTime.ParseExact(strTransactionData.Substring(n, 8), "yyyyMMdd", null);
                n += 8;
                pcn874Transaction.ReferenceGroup = strTransactionData.Substring(n, 4);
                n += 4;
                pcn874Transaction.ReferenceNumber = long.Parse(strTransactionData.Substring(n, 9));
                n += 9;
                pcn874Transaction.TotalInvoiceVAT = long.Parse(strTransactionData.Substring(n, 9));
                n += 9;
                pcn874Transaction.CreditOrSummaryInvoiceSign = strTransactionData[n] == '+' ? SignEnum.Plus : SignEnum.Minus;
                n++;
                pcn874Transaction.InvoiceTotalWithoutVAT = long.Parse(strTransactionData.Substring(n, 10));
                n += 10;
                pcn874Transaction.FutureData = long.Parse(strTransactionData.Substring(n, 9));
                n += 9;

                return pcn874Transaction;
            }

            /// <summary>
            /// Writes the fields back in Parse's order and widths. ReferenceGroup is written as
            /// stored, so it must hold four characters for the row to stay 60 long. An Unknown sign
            /// throws instead of writing a sign character.
            /// </summary>
            public override string ToString()
            {
                if (this.CreditOrSummaryInvoiceSign == SignEnum.Unknown)
                {
                    throw new NotSupportedException("Credit/Summary Invoice sign not initialized!");
                }
                return string.Format("{0}{1:000000000}{2}{3}{4:000000000}{5:000000000}{6}{7:0000000000}{8:000000000}", this.EntryType, this.VATIdentificationNumber, this.InvoiceDate.ToString("yyyyMMdd"), this.ReferenceGroup, this.ReferenceNumber, this.TotalInvoiceVAT, this.CreditOrSummaryInvoiceSign == SignEnum.Plus ? "+" : "-", this.InvoiceTotalWithoutVAT, this.FutureData);
            }

            /// <summary>
            /// True only for the eleven transaction letters C, H, I, K, L, M, P, R, S, T and Y;
            /// null and every other type give false.
            /// </summary>
            public static bool IsValid(PCN874Transaction pcn874t)
            {
                if (pcn874t == null)
                {
                    return false;
                }

                switch (pcn874t.EntryType)
                {
                    case PCN874EntryTypeEnum.C:
                    case PCN874EntryTypeEnum.H:
                    case PCN874EntryTypeEnum.I:
                    case PCN874EntryTypeEnum.K:
                    case PCN874EntryTypeEnum.L:
                    case PCN874EntryTypeEnum.M:
                    case PCN874EntryTypeEnum.P:
                    case PCN874EntryTypeEnum.R:
                    case PCN874EntryTypeEnum.S:
                    case PCN874EntryTypeEnum.T:
                    case PCN874EntryTypeEnum.Y:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The 'X' row that ends the file: the type letter and a 9-digit taxpayer number, 10
        /// characters in all.
        /// </summary>
        public class PCN874Closing
        {
            public PCN874EntryTypeEnum EntryType = PCN874EntryTypeEnum.X;
            public long VATTaxpayerIdentificationNumber;

            /// <summary>
            /// Reads the type letter and the nine-digit number; characters after the tenth are
            /// ignored.
            /// </summary>
            public static PCN874Closing Parse(string strClosingData)
            {
                if (string.IsNullOrEmpty(strClosingData))
                {
                    throw new ArgumentNullException("strClosingData", "Closing entry data not initialized!");
                }

                int n = 0;
                PCN874Closing pcn874Closing = new PCN874Closing();
                pcn874Closing.EntryType = (PCN874EntryTypeEnum)Enum.Parse(typeof(PCN874EntryTypeEnum), strClosingData.Substring(n, 1));
                n++;
                pcn874Closing.VATTaxpayerIdentificationNumber = long.Parse(strClosingData.Substring(n, 9));
                n += 9;

                return pcn874Closing;
            }

            public override string ToString()
            {
                return string.Format("{0}{1:000000000}", this.EntryType, this.VATTaxpayerIdentificationNumber);
            }

            /// <summary>
            /// A closing is valid when present and of type X; its number is not compared with the
            /// header's.
            /// </summary>
            public static bool IsValid(PCN874Closing pcn874c)
            {
                return (pcn874c != null && pcn874c.EntryType == PCN874EntryTypeEnum.X);
            }
        }

        /// <summary>
        /// Sets the path on a new instance and runs the instance Parse, which throws for an empty
        /// path, a missing file or an unknown row type.
        /// </summary>
        public static PCN874File Parse(string strFilePath)
        {
            PCN874File pcn874f = new PCN874File();
            pcn874f.FilePath = strFilePath;
            pcn874f.Parse();
            return pcn874f;
        }

        /// <summary>
        /// Reads the file at FilePath line by line and routes each row by its first character. A
        /// later 'O' or 'X' row replaces an earlier one. Transaction rows are appended to the
        /// existing list, so a second Parse on the same instance adds to what is already there. Any
        /// other leading character, A and Z included, stops the parse with NotSupportedException,
        /// and rows read before it stay on the instance.
        /// </summary>
        public void Parse()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                throw new ArgumentNullException("FilePath", "File path not initialized!");
            }

            if (File.Exists(FilePath))
            {
                string strEntry;

                using (StreamReader sr = new StreamReader(FilePath))
                {
                    while (!sr.EndOfStream)
                    {
                        strEntry = sr.ReadLine();

                        // A blank line holds no row and is skipped.
                        if (strEntry.Length == 0)
                        {
                            continue;
                        }

                        switch ((int)strEntry[0])
                        {
                            case (int)PCN874EntryTypeEnum.O:
                                this.Header = PCN874Header.Parse(strEntry);
                                break;
                            case (int)PCN874EntryTypeEnum.C:
                            case (int)PCN874EntryTypeEnum.S:
                            case (int)PCN874EntryTypeEnum.H:
                            case (int)PCN874EntryTypeEnum.I:
                            case (int)PCN874EntryTypeEnum.K:
                            case (int)PCN874EntryTypeEnum.L:
                            case (int)PCN874EntryTypeEnum.M:
                            case (int)PCN874EntryTypeEnum.P:
                            case (int)PCN874EntryTypeEnum.R:
                            case (int)PCN874EntryTypeEnum.T:
                            case (int)PCN874EntryTypeEnum.Y:
                                this.Transactions.Add(PCN874Transaction.Parse(strEntry));
                                break;
                            case (int)PCN874EntryTypeEnum.X:
                                this.Closing = PCN874Closing.Parse(strEntry);
                                break;
                            default:
                                throw new NotSupportedException("Invalid file format!");
                        }
                    }
                }
            }
            else
            {
                throw new FileNotFoundException("File not found", this.FilePath);
            }
        }

        /// <summary>
        /// Merges multiple PCN874 files data into one PCN874 file. All the source files data is summarized into the output one after successful validation tests.
        /// The information contained in the Header of this file relate strictly to information contained in the first file from the list. Please 
        /// use standard validation methods on the output file after the merging process completion.
        /// </summary>
        /// <param name="alPCN874FilesToMerge">A List of files to be merged</param>
        /// <param name="strFilePath">Output file path</param>
        /// <param name="strUnifiedFederalTaxID">A unified Federal Tax Number (Usually the merging company own Tax Number instead of those contained in the source files)</param>
        /// <returns></returns>
        public static PCN874File Merge(ArrayList alPCN874FilesToMerge, string strFilePath, string strUnifiedFederalTaxID)
        {
            if (string.IsNullOrEmpty(strFilePath))
            {
                throw new ArgumentNullException("strFilePath", "Invalid path!");
            }

            // The unified number must parse as a long; it replaces the taxpayer number in both the
            // merged header and the merged closing.
            long lUnifiedFederalTaxID;
            if ((string.IsNullOrEmpty(strUnifiedFederalTaxID)) ||
                (!long.TryParse(strUnifiedFederalTaxID, out lUnifiedFederalTaxID)))
            {
                throw new ArgumentException("Invalid Federal tax ID!", "strUnifiedFederalTaxID");
            }

            if ((alPCN874FilesToMerge == null) ||
                (alPCN874FilesToMerge.Count == 0))
            {
                throw new ArgumentNullException("alPCN874FilesToMerge", "Invalid files-to-merge list!");
            }

            PCN874File pcn874fMerged;

            // The first list item is the template for the month, the report type and the two
            // different-rate totals, so its header must be set.
            PCN874File pcn874fTemplateFile = alPCN874FilesToMerge[0] as PCN874File;

            pcn874fMerged = new PCN874File();
            pcn874fMerged.FilePath = strFilePath;
            // A fresh header is type O from its field initializer. Its amount totals start null,
            // so the first += below takes the first file's amount through AmountInfo's null rule.
            pcn874fMerged.Header = new PCN874Header();
            pcn874fMerged.Header.VATTaxpayerIdentificationNumber = lUnifiedFederalTaxID;
            pcn874fMerged.Header.SubmittedMonth = pcn874fTemplateFile.Header.SubmittedMonth;
            pcn874fMerged.Header.ReportType = pcn874fTemplateFile.Header.ReportType;
            // These two amounts are the template's own objects, not sums over all files, so the
            // merged header keeps the first file's different-rate values.
            pcn874fMerged.Header.DifferentRateTotalTaxableSales = pcn874fTemplateFile.Header.DifferentRateTotalTaxableSales;
            pcn874fMerged.Header.DifferentRateTotalTaxableSalesVAT = pcn874fTemplateFile.Header.DifferentRateTotalTaxableSalesVAT;
            // The generation date is the time of the merge, not the date of any source file.
            pcn874fMerged.Header.FileGenerationDate = DateTime.Now;
            pcn874fMerged.Transactions = new ArrayList();
            // The new closing is type X from its field initializer.
            pcn874fMerged.Closing = new PCN874Closing();
            pcn874fMerged.Closing.VATTaxpayerIdentificationNumber = lUnifiedFederalTaxID;

            // For each file, the template included, header totals and counts are added and its
            // transactions are appended in list order. Every file's amounts must share widths, or
            // AmountInfo's + throws. With a single file, the merged totals are that file's own
            // AmountInfo objects. foreach casts each item to PCN874File, so an item of any other
            // type throws InvalidCastException.
            foreach (PCN874File pcn874fCurrentFile in alPCN874FilesToMerge)
            {
                pcn874fMerged.Header.TotalTaxableSales += pcn874fCurrentFile.Header.TotalTaxableSales;
                pcn874fMerged.Header.TotalTaxableSalesVAT += pcn874fCurrentFile.Header.TotalTaxableSalesVAT;
                pcn874fMerged.Header.SalesRecordsCount += pcn874fCurrentFile.Header.SalesRecordsCount;
                pcn874fMerged.Header.ZeroValueOrExemptSalesTotal += pcn874fCurrentFile.Header.ZeroValueOrExemptSalesTotal;
                pcn874fMerged.Header.OtherInputsTotalVAT += pcn874fCurrentFile.Header.OtherInputsTotalVAT;
                pcn874fMerged.Header.EquipmentInputsTotalVAT += pcn874fCurrentFile.Header.EquipmentInputsTotalVAT;
                pcn874fMerged.Header.OtherAndEquipmentInputRecordsCount += pcn874fCurrentFile.Header.OtherAndEquipmentInputRecordsCount;
                pcn874fMerged.Header.PayOrReceiveTotalVAT += pcn874fCurrentFile.Header.PayOrReceiveTotalVAT;
                // AddRange copies references, so the merged list shares transaction objects with
                // the source files. Correcting R rows on the merged file therefore changes them in
                // the sources too.
                pcn874fMerged.Transactions.AddRange(pcn874fCurrentFile.Transactions);
            }

            // Nothing is checked or written here; the caller runs IsValid, CorrectCounts or Save
            // as needed.
            return pcn874fMerged;
        }

        /// <summary>
        /// Writes the header, each transaction and the closing, one per line, through their
        /// ToString overrides, and overwrites any existing file. The folder is created first if it
        /// is missing. A sign left Unknown in any row throws from ToString during the write.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                throw new Exception("Incorrect file path!");
            }

            // FileInfo.Directory gives the parent folder of the path, which may not exist yet.
            string strFileFolder = new FileInfo(FilePath).Directory.ToString();

            if (!Directory.Exists(strFileFolder))
            {
                    Directory.CreateDirectory(strFileFolder);
            }

            using (StreamWriter sw = new StreamWriter(FilePath, false))
            {
                sw.WriteLine(this.Header);
                foreach (PCN874Transaction pcn874t in this.Transactions)
                {
                    sw.WriteLine(pcn874t);
                }
                sw.WriteLine(this.Closing);
            }
        }

        public string FilePath
        {
            get
            {
                return m_strFilePath;
            }
            set
            {
                m_strFilePath = value;
            }
        }

        public PCN874Header Header
        {
            get
            {
                return m_pcn874hHeader;
            }
            set
            {
                m_pcn874hHeader = value;
            }
        }

        public ArrayList Transactions
        {
            get
            {
                return m_alTransactions;
            }
            set
            {
                m_alTransactions = value;
            }
        }

        public PCN874Closing Closing
        {
            get
            {
                return m_pcn874cClosing;
            }
            set
            {
                m_pcn874cClosing = value;
            }
        }

        /// <summary>
        /// Static form that also gives false for a null file.
        /// </summary>
        public static bool IsValid(PCN874File pcn874f)
        {
            return (pcn874f != null && pcn874f.IsValid());
        }

        public bool IsValid()
        {
            // The header check runs before CountsAreValid, which reads Header's counts. A missing
            // or invalid header therefore returns false without reaching it.
            return (this.TransactionsAreValid() && this.IsHeaderValid() && this.CountsAreValid() && PCN874Closing.IsValid(m_pcn874cClosing));
        }

        public bool IsHeaderValid()
        {
            return (PCN874Header.IsValid(m_pcn874hHeader));
        }

        /// <summary>
        /// Compares the header's two stored counts with the numbers of sales rows and input rows
        /// actually in Transactions; Header must be set.
        /// </summary>
        public bool CountsAreValid()
        {
            return ((this.Header.SalesRecordsCount == this.SalesCount) && (this.Header.OtherAndEquipmentInputRecordsCount == this.InputsCount));
        }

        /// <summary>
        /// Tells whether any row is of type R, the only rows that CorrectRTransactions changes.
        /// </summary>
        public bool ContainsRTransaction()
        {
            foreach (PCN874Transaction pcn874t in this.Transactions)
            {
                if (pcn874t.EntryType == PCN874EntryTypeEnum.R)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites the header's two counts with the counted rows, after which CountsAreValid
        /// holds as long as the list stays unchanged.
        /// </summary>
        public void CorrectCounts()
        {
            this.Header.SalesRecordsCount = this.SalesCount;
            this.Header.OtherAndEquipmentInputRecordsCount = this.InputsCount;
        }

        /// <summary>
        /// For each R row, swaps the reference number and the VAT number; running it twice restores
        /// the original values. The header is left unchanged.
        /// </summary>
        public void CorrectRTransactions()
        {
            long lTemp;

            foreach (PCN874Transaction pcn874t in this.Transactions)
            {
                if (pcn874t.EntryType == PCN874EntryTypeEnum.R)
                {
                    lTemp = pcn874t.ReferenceNumber;
                    pcn874t.ReferenceNumber = pcn874t.VATIdentificationNumber;
                    pcn874t.VATIdentificationNumber = lTemp;
                }
            }
        }

        public long SalesCount
        {
            get
            {
                long lCount = 0;
                foreach (PCN874Transaction pcn874t in m_alTransactions)
                {
                    switch (pcn874t.EntryType)
                    {
                        case PCN874EntryTypeEnum.S:
                        case PCN874EntryTypeEnum.L:
                        case PCN874EntryTypeEnum.M:
                        case PCN874EntryTypeEnum.Y:
                        case PCN874EntryTypeEnum.I:
                            lCount++;
                            break;
                    }
                }
                return lCount;
            }
        }

        public long InputsCount
        {
            get
            {
                long lCount = 0;
                foreach (PCN874Transaction pcn874t in m_alTransactions)
                {
                    switch (pcn874t.EntryType)
                    {
                        case PCN874EntryTypeEnum.C:
                        case PCN874EntryTypeEnum.T:
                        case PCN874EntryTypeEnum.K:
                        case PCN874EntryTypeEnum.P:
                        case PCN874EntryTypeEnum.R:
                        case PCN874EntryTypeEnum.H:
                            lCount++;
                            break;
                    }
                }
                return lCount;
            }
        }

        /// <summary>
        /// True for an empty list; otherwise false at the first row that PCN874Transaction.IsValid
        /// rejects.
        /// </summary>
        public bool TransactionsAreValid()
        {
            foreach (PCN874Transaction pcn874t in m_alTransactions)
            {
                if (!PCN874Transaction.IsValid(pcn874t))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
