using System;
using System.Windows.Forms;

namespace PCN874ReportingAssistanceTool
{
	/// <summary>
	/// Holds the program's entry point.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Start the program. The main form shows the tool chooser from its constructor, and
		/// closes itself on Exit or on the expired validation tool, so it is run only when it
		/// is still there.
		/// </summary>
		[STAThread]
		static void Main()
		{
			MainForm mf = new MainForm();
			if ( ! mf.IsDisposed )
			{
				Application.Run( mf );
			}
		}
	}
}
