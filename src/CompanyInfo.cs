using System;
using System.IO;
using System.Xml.Serialization;

namespace PCN874ReportingAssistanceTool
{
	/// <summary>
	/// Represents a single company's input file.
	/// </summary>
	[XmlRootAttribute( "Company" )]
	public class CompanyInfo
	{
		#region Construction and Destruction

		/// <summary>
		/// Create a new instance of a company info object.
		/// </summary>
		public CompanyInfo()
		{
		}

		/// <summary>
		/// Create a new instance of a company info object.
		/// </summary>
		public CompanyInfo( CompanyInfo ci )
		{
			// Only the name and the path are copied; the parsed file is read again from disk
			// below, not shared with the source object.
			CompanyName = ci.CompanyName;
			CompanyFilePath = ci.CompanyFilePath;

			Invalidate();
		}

		#endregion	// Construction and Destruction

		#region Data Members

		/// <summary>
		/// Holds the company name.
		/// </summary>
		private string m_strCompanyName;

		/// <summary>
		/// Holds the path to the company file.
		/// </summary>
		private string m_strCompanyFilePath;

		/// <summary>
		/// Holds a value for the parsed PCN874 file.
		/// </summary>
		private PCN874File m_pcn874fFile;

		#endregion	// Data Members

		#region Methods

		/// <summary>
		/// Reload the file specified by the file path.
		/// </summary>
		public void Invalidate()
		{
			// A path that is null, empty or missing leaves File null, and NeedsFixing then reports
			// false.
			if ( System.IO.File.Exists( CompanyFilePath ) )
			{
				m_pcn874fFile = PCN874File.Parse( CompanyFilePath );
			}
			else
			{
				m_pcn874fFile = null;
			}
		}
		#endregion	// Methods

		#region Properties

		/// <summary>
		/// Get or set the name of the company.
		/// </summary>
		[XmlElement( "Name" )]
		public string CompanyName
		{
			get
			{
				return m_strCompanyName;
			}
			set
			{
				m_strCompanyName = value;
			}
		}

		/// <summary>
		/// Get or set the file path of the company.
		/// </summary>
		[XmlElement( "Path" )]
		public string CompanyFilePath
		{
			get
			{
				return m_strCompanyFilePath;
			}
			set
			{
				m_strCompanyFilePath = value;
			}
		}

		/// <summary>
		/// Get or set the company file.
		/// </summary>
		[XmlIgnore]
		public PCN874File File
		{
			get
			{
				return m_pcn874fFile;
			}
			set
			{
				m_pcn874fFile = value;
			}
		}

		/// <summary>
		/// Get whether this company's file needs fixing.
		/// </summary>
		[XmlIgnore]
		public bool NeedsFixing
		{
			get
			{
				// A missing file never needs fixing; a loaded file needs fixing when its counts
				// fail validation or it holds an R transaction.
				return File != null && ( ! File.CountsAreValid()
					|| File.ContainsRTransaction() );
			}
		}

		#endregion	// Properties

		#region Object Overrides

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override String ToString()
		{
			// An empty or null name falls back to the file path, so an unnamed entry still shows
			// something in lists.
			return string.Format( "{0}",
				string.IsNullOrEmpty( CompanyName )
				? CompanyFilePath : CompanyName );
		}
		#endregion	// Object Overrides
	}
}
