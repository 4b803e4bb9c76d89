using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;


namespace PCN874ReportingAssistanceTool
{
	/// <summary>
	/// The main form with which the user interacts.
	/// </summary>
	public class AssistanceToolForm : Form
	{
		#region Construction and Destruction

		/// <summary>
		/// Create a new instance of the assistance tool.
		/// </summary>
		public AssistanceToolForm( SettingsXMLFile sxmlf )
		{
			Settings = sxmlf;
			LoadInterface();
		}

		/// <summary>
		/// Load the current interface.
		/// </summary>
		protected void LoadInterface()
		{
			// Hebrew is used only when the Hebrew resources are present and the stored layout
			// culture is "he"; any other value, including an empty one, falls back to English.
			bool bHebrew = Settings.HebrewResourcesPresent
				&& Settings.LayoutCulture == "he";

			if ( bHebrew )
			{
				// Both the formatting culture and the UI culture are set so that the resource
				// manager in InitializeComponent picks the matching localized strings and layout.
				Thread.CurrentThread.CurrentCulture =
					Thread.CurrentThread.CurrentUICulture =
					new CultureInfo( "he-IL" );
			}
			else // English
			{
				// The invariant culture is used here, so the neutral English resources are loaded.
				Thread.CurrentThread.CurrentCulture =
					Thread.CurrentThread.CurrentUICulture =
					new CultureInfo( string.Empty );
			}

			// The old controls are cleared and disposed before the form is rebuilt; otherwise a
			// language switch would stack a second set of controls on top of the first, and the
			// old ones would keep their window handles.
			Control[] actrlOld = new Control[ Controls.Count ];
			Controls.CopyTo( actrlOld, 0 );
			Controls.Clear();
			foreach ( Control ctrl in actrlOld )
			{
				ctrl.Dispose();
			}
			InitializeComponent();

			// The Hebrew option starts out however the resources define it and is only switched on
			// here, so it stays unavailable when no Hebrew resources exist.
			if ( m_sxmlf.HebrewResourcesPresent )
			{
				m_rbtnHebrew.Enabled = true;
			}

			if ( bHebrew )
			{
				// This runs after InitializeComponent has checked the English option by default,
				// so the Hebrew choice must be restored here. Its CheckedChanged handler sees the
				// layout culture already set to "he" and does not rebuild the form again.
				m_rbtnHebrew.Checked = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion	// Construction and Destruction

		#region Data Members

		/// <summary>
		/// Holds the result of the last <see>ShowDialog</see> call.
		/// </summary>
		private AssistanceToolDialogResult m_atdrResult =
			AssistanceToolDialogResult.None;

		/// <summary>
		/// Holds the application settings.
		/// </summary>
		private SettingsXMLFile m_sxmlf;		

		/// <summary>
		/// Holds the designer components.
		/// </summary>
		private IContainer components;

		private Label m_lblChooseTool;
		private Button m_btnValidationTool;
		private Button m_btnMergeTool;
		private Button m_btnExit;
		private RadioButton m_rbtnDefault;
		private RadioButton m_rbtnHebrew;

		#endregion	// Data Members

		#region Properties

		/// <summary>
		/// Get or set the dialog result.
		/// </summary>
		public new AssistanceToolDialogResult DialogResult
		{
			get
			{
				return m_atdrResult;
			}
			set
			{
				m_atdrResult = value;
			}
		}

		/// <summary>
		/// Get or set the application settings.
		/// </summary>
		protected SettingsXMLFile Settings
		{
			get
			{
				return m_sxmlf;
			}
			private set
			{
				m_sxmlf = value;
			}
		}

		#endregion	// Properties

		#region Methods

		/// <summary>
		/// Displays the form as a modal dialog box with no owner window.
		/// </summary>
		/// <returns>
		/// One of the <see>AssistanceToolDialogResult</see> values.
		/// </returns>
		public new AssistanceToolDialogResult ShowDialog()
		{
			// The base Form result is ignored; the value returned is whatever a button handler
			// stored before closing, or None if the form was closed any other way.
			base.ShowDialog();

			return this.DialogResult;
		}

		/// <summary>
		/// Create and lay out the form's controls.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager crmResources =
				new ComponentResourceManager( typeof( AssistanceToolForm ) );
			m_lblChooseTool = new Label();
			m_btnValidationTool = new Button();
			m_btnMergeTool = new Button();
			m_btnExit = new Button();
			m_rbtnDefault = new RadioButton();
			m_rbtnHebrew = new RadioButton();
			SuspendLayout();

			// m_lblChooseTool
			crmResources.ApplyResources( m_lblChooseTool, "m_lblChooseTool" );
			m_lblChooseTool.Name = "m_lblChooseTool";

			// m_btnValidationTool
			crmResources.ApplyResources( m_btnValidationTool,
				"m_btnValidationTool" );
			m_btnValidationTool.Name = "m_btnValidationTool";
			m_btnValidationTool.UseVisualStyleBackColor = true;
			m_btnValidationTool.Click +=
				new EventHandler( m_btnValidationTool_Click );

			// m_btnMergeTool
			crmResources.ApplyResources( m_btnMergeTool, "m_btnMergeTool" );
			m_btnMergeTool.Name = "m_btnMergeTool";
			m_btnMergeTool.UseVisualStyleBackColor = true;
			m_btnMergeTool.Click += new EventHandler( m_btnMergeTool_Click );

			// m_btnExit
			crmResources.ApplyResources( m_btnExit, "m_btnExit" );
			m_btnExit.Name = "m_btnExit";
			m_btnExit.UseVisualStyleBackColor = true;
			m_btnExit.Click += new EventHandler( m_btnExit_Click );

			// m_rbtnDefault
			crmResources.ApplyResources( m_rbtnDefault, "m_rbtnDefault" );
			m_rbtnDefault.Checked = true;
			m_rbtnDefault.Image = Properties.Resources.us;
			m_rbtnDefault.Name = "m_rbtnDefault";
			m_rbtnDefault.TabStop = true;
			m_rbtnDefault.UseVisualStyleBackColor = true;
			m_rbtnDefault.CheckedChanged +=
				new EventHandler( m_rbtnDefault_CheckedChanged );

			// m_rbtnHebrew
			crmResources.ApplyResources( m_rbtnHebrew, "m_rbtnHebrew" );
			m_rbtnHebrew.Image = Properties.Resources.il;
			m_rbtnHebrew.Name = "m_rbtnHebrew";
			m_rbtnHebrew.UseVisualStyleBackColor = true;
			m_rbtnHebrew.CheckedChanged +=
				new EventHandler( m_rbtnHebrew_CheckedChanged );

			// AssistanceToolForm
			crmResources.ApplyResources( this, "$this" );
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add( m_rbtnDefault );
			Controls.Add( m_rbtnHebrew );
			Controls.Add( m_btnExit );
			Controls.Add( m_btnMergeTool );
			Controls.Add( m_btnValidationTool );
			Controls.Add( m_lblChooseTool );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			Name = "AssistanceToolForm";
			ResumeLayout( false );
			PerformLayout();
		}

		#endregion	// Methods

		#region Event Handlers

		/// <summary>
		/// Fires when the validation tool button has been pressed.
		/// </summary>
		private void m_btnValidationTool_Click(
			object objSender, EventArgs ea )
		{
			DialogResult = AssistanceToolDialogResult.ValidationTool;
			Close();
		}

		/// <summary>
		/// Fires when the merge tool button has been pressed.
		/// </summary>
		private void m_btnMergeTool_Click( object objSender,
			EventArgs ea )
		{
			DialogResult = AssistanceToolDialogResult.MergeTool;
			Close();
		}

		/// <summary>
		/// Fires when the exit button has been pressed.
		/// </summary>
		private void m_btnExit_Click( object objSender,
			EventArgs ea )
		{
			// Exit leaves the result unchanged, so the caller receives None unless it was set
			// earlier.
			Close();
		}

		/// <summary>
		/// Fires when the Hebrew radio button has been pressed.
		/// </summary>
		private void m_rbtnHebrew_CheckedChanged( object objSender,
			EventArgs ea )
		{
			// The culture check stops a loop, because LoadInterface checks this button again and
			// raises this event once more.
			if ( m_rbtnHebrew.Checked
				&& m_sxmlf.LayoutCulture != "he" )
			{
				m_sxmlf.LayoutCulture = "he";
				// This rebuilds every control while it is still handling an event from one of
				// them.
				LoadInterface();
			}
		}

		/// <summary>
		/// Fires when the English radio button has been pressed.
		/// </summary>
		private void m_rbtnDefault_CheckedChanged( object objSender,
			EventArgs ea )
		{
			if ( m_rbtnDefault.Checked
				&& m_sxmlf.LayoutCulture != string.Empty )
			{
				// The empty layout culture stands for English in LoadInterface.
				m_sxmlf.LayoutCulture = string.Empty;
				LoadInterface();
			}
		}
		#endregion	// Event Handlers
	}

	#region AssistanceToolDialogResult

	/// <summary>
	/// Enumerates the possible dialog result values.
	/// </summary>
	public enum AssistanceToolDialogResult
	{
		/// <summary>
		/// This is the result if the user cancels the dialog box.
		/// </summary>
		None,
		
		/// <summary>
		/// This is the result if the user selects the validation tool.
		/// </summary>
		ValidationTool,
		
		/// <summary>
		/// This is the result if the user selects the merge tool.
		/// </summary>
		MergeTool,
	}

	#endregion // AssistanceToolDialogResult
}
