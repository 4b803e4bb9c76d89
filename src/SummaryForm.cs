/*
 * Shows a read-only summary of a PCN874File's header and lets the user print or preview it. The
 * constructor builds the summary lines once from localized resource strings. OnLoad puts those
 * lines into the text box and wires the print document to both dialogs. The print handler draws
 * the same lines, so the screen and the paper show the same text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PCN874ReportingAssistanceTool
{
	public class SummaryForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Summary text, one string per row, built in the constructor and read by both OnLoad and
		/// the print handler.
		/// </summary>
		private ArrayList m_alLines;
		private System.Resources.ResourceManager m_rm;

		private System.ComponentModel.IContainer components;

		private System.Drawing.Printing.PrintDocument m_pd;
		private System.Windows.Forms.PrintPreviewDialog m_ppdlg;
		private System.Windows.Forms.PrintDialog m_pdlg;
		private System.Windows.Forms.TextBox m_tbOutput;
		private System.Windows.Forms.MenuStrip m_msMenu;
		private System.Windows.Forms.ToolStripMenuItem m_tsmiFile;
		private System.Windows.Forms.ToolStripMenuItem m_tsmiPrint;
		private System.Windows.Forms.ToolStripMenuItem m_tsmiPrintPreview;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem m_tsmiExit;

		public SummaryForm(PCN874File pcn874fInput)
		{
			InitializeComponent();

			// This must be created before CreateLines runs, because every line is formatted from a
			// resource string.
			m_rm = new System.Resources.ResourceManager("PCN874ReportingAssistanceTool.Properties.Strings", System.Reflection.Assembly.GetExecutingAssembly());

			CreateLines(pcn874fInput);
		}


		protected void CreateLines(PCN874File pcn874fInput)
		{
			m_alLines = new ArrayList();

			// The escaped slash prints a literal '/' whatever the culture's date separator is,
			// giving a two-digit month and a four-digit year.
			m_alLines.Add(string.Format(m_rm.GetString("Summary_For"), pcn874fInput.Header.SubmittedMonth.ToString("MM\\/yyyy")));
			// Two empty entries become two blank rows between the heading and the figures, both on
			// screen and on paper.
			m_alLines.Add(string.Empty);
			m_alLines.Add(string.Empty);
			m_alLines.Add(string.Format(m_rm.GetString("Summary_FTID"), pcn874fInput.Header.VATTaxpayerIdentificationNumber));
			// Each total is round-tripped through ToString and long.Parse, so a value whose text
			// is not a whole number within long range throws here and the form is never built. The
			// text is the file's format, so it is parsed with the invariant culture.
			m_alLines.Add(string.Format(m_rm.GetString("Summary_LT"), long.Parse(pcn874fInput.Header.TotalTaxableSales.ToString(), System.Globalization.CultureInfo.InvariantCulture)));
			m_alLines.Add(string.Format(m_rm.GetString("Summary_ToT"), long.Parse(pcn874fInput.Header.TotalTaxableSalesVAT.ToString(), System.Globalization.CultureInfo.InvariantCulture)));
			m_alLines.Add(string.Format(m_rm.GetString("Summary_ET"), long.Parse(pcn874fInput.Header.ZeroValueOrExemptSalesTotal.ToString(), System.Globalization.CultureInfo.InvariantCulture)));
			m_alLines.Add(string.Format(m_rm.GetString("Summary_ToFAI"), long.Parse(pcn874fInput.Header.EquipmentInputsTotalVAT.ToString(), System.Globalization.CultureInfo.InvariantCulture)));
		}


		protected override void OnLoad(System.EventArgs ea)
		{
			base.OnLoad(ea);

			// ToArray(typeof(string)) gives a string[] that Join accepts, and CRLF is what a
			// multiline TextBox breaks lines on.
			m_tbOutput.Text = string.Join("\r\n", (string[])m_alLines.ToArray(typeof(string)));

			// Clears the selection so the text is not shown highlighted when the form opens.
			m_tbOutput.SelectionStart = 0;
			m_tbOutput.SelectionLength = 0;

			// Printing is wired here, so Print and Print Preview only work once the form has
			// loaded.
			m_pd.PrintPage += new PrintPageEventHandler(this.m_pd_PrintPage);

			m_pdlg.Document = m_pd;
			m_ppdlg.Document = m_pd;
		}


		private void m_pd_PrintPage(object objSender, PrintPageEventArgs ppea)
		{
			float fLeftMargin, fTopMargin, fLineHeight;

			fLeftMargin = ppea.MarginBounds.Left;
			fTopMargin = ppea.MarginBounds.Top;
			// Line spacing is the form's font height measured on the printer's Graphics.
			fLineHeight = this.Font.GetHeight(ppea.Graphics);

			foreach (string strLineToPrint in m_alLines)
			{
				ppea.Graphics.DrawString(strLineToPrint, this.Font, Brushes.Black, fLeftMargin, fTopMargin);

				fTopMargin += fLineHeight;
			}

			// Every line is drawn on one page and nothing checks the bottom margin, so a longer
			// list would run off the page.
			ppea.HasMorePages = false;
		}
		
		private void m_tsmiPrint_Click(object sender, System.EventArgs e)
		{
			if (m_pdlg.ShowDialog() == DialogResult.OK)
			{
				m_pd.Print();
			}
		}


		private void m_tsmiPrintPreview_Click(object sender, System.EventArgs e)
		{
			// Mono's preview leaves its own print controller on the document, and a later Print
			// would then go to the preview again, so the document's controller is put back.
			PrintController pcPrevious = m_pd.PrintController;
			m_ppdlg.ShowDialog();
			m_pd.PrintController = pcPrevious;
		}


		private void m_tsmiExit_Click(object sender, System.EventArgs e)
		{
			// Lets a caller of ShowDialog get OK back when the form is closed from the menu.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryForm));
			this.m_pd = new System.Drawing.Printing.PrintDocument();
			this.m_ppdlg = new System.Windows.Forms.PrintPreviewDialog();
			this.m_pdlg = new System.Windows.Forms.PrintDialog();
			this.m_tbOutput = new System.Windows.Forms.TextBox();
			this.m_msMenu = new System.Windows.Forms.MenuStrip();
			this.m_tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
			this.m_tsmiPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.m_tsmiPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_msMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pd
			// 
			this.m_pd.DocumentName = "Summary Info";
			// 
			// m_ppdlg
			// 
			this.m_ppdlg.AccessibleDescription = null;
			this.m_ppdlg.AccessibleName = null;
			resources.ApplyResources(this.m_ppdlg, "m_ppdlg");
			this.m_ppdlg.BackgroundImage = null;
			this.m_ppdlg.Font = null;
			this.m_ppdlg.Name = "m_ppdlg";
			// 
			// m_pdlg
			// 
			this.m_pdlg.UseEXDialog = true;
			// 
			// m_tbOutput
			// 
			this.m_tbOutput.AccessibleDescription = null;
			this.m_tbOutput.AccessibleName = null;
			resources.ApplyResources(this.m_tbOutput, "m_tbOutput");
			this.m_tbOutput.BackgroundImage = null;
			this.m_tbOutput.Font = null;
			this.m_tbOutput.Name = "m_tbOutput";
			this.m_tbOutput.ReadOnly = true;
			// 
			// m_msMenu
			// 
			this.m_msMenu.AccessibleDescription = null;
			this.m_msMenu.AccessibleName = null;
			resources.ApplyResources(this.m_msMenu, "m_msMenu");
			this.m_msMenu.BackgroundImage = null;
			this.m_msMenu.Font = null;
			this.m_msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsmiFile});
			this.m_msMenu.Name = "m_msMenu";
			// 
			// m_tsmiFile
			// 
			this.m_tsmiFile.AccessibleDescription = null;
			this.m_tsmiFile.AccessibleName = null;
			resources.ApplyResources(this.m_tsmiFile, "m_tsmiFile");
			this.m_tsmiFile.BackgroundImage = null;
			this.m_tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsmiPrint,
            this.m_tsmiPrintPreview,
            this.toolStripMenuItem1,
            this.m_tsmiExit});
			this.m_tsmiFile.Name = "m_tsmiFile";
			this.m_tsmiFile.ShortcutKeyDisplayString = null;
			// 
			// m_tsmiPrint
			// 
			this.m_tsmiPrint.AccessibleDescription = null;
			this.m_tsmiPrint.AccessibleName = null;
			resources.ApplyResources(this.m_tsmiPrint, "m_tsmiPrint");
			this.m_tsmiPrint.BackgroundImage = null;
			this.m_tsmiPrint.Name = "m_tsmiPrint";
			this.m_tsmiPrint.ShortcutKeyDisplayString = null;
			this.m_tsmiPrint.Click += new System.EventHandler(this.m_tsmiPrint_Click);
			// 
			// m_tsmiPrintPreview
			// 
			this.m_tsmiPrintPreview.AccessibleDescription = null;
			this.m_tsmiPrintPreview.AccessibleName = null;
			resources.ApplyResources(this.m_tsmiPrintPreview, "m_tsmiPrintPreview");
			this.m_tsmiPrintPreview.BackgroundImage = null;
			this.m_tsmiPrintPreview.Name = "m_tsmiPrintPreview";
			this.m_tsmiPrintPreview.ShortcutKeyDisplayString = null;
			this.m_tsmiPrintPreview.Click += new System.EventHandler(this.m_tsmiPrintPreview_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.AccessibleDescription = null;
			this.toolStripMenuItem1.AccessibleName = null;
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			// 
			// m_tsmiExit
			// 
			this.m_tsmiExit.AccessibleDescription = null;
			this.m_tsmiExit.AccessibleName = null;
			resources.ApplyResources(this.m_tsmiExit, "m_tsmiExit");
			this.m_tsmiExit.BackgroundImage = null;
			this.m_tsmiExit.Name = "m_tsmiExit";
			this.m_tsmiExit.ShortcutKeyDisplayString = null;
			this.m_tsmiExit.Click += new System.EventHandler(this.m_tsmiExit_Click);
			// 
			// SummaryForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.m_tbOutput);
			this.Controls.Add(this.m_msMenu);
			this.Font = null;
			this.Icon = null;
			this.MainMenuStrip = this.m_msMenu;
			this.Name = "SummaryForm";
			this.m_msMenu.ResumeLayout(false);
			this.m_msMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
