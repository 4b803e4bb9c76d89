/*
 * Stores the tool's user settings, including a list of CompanyInfo entries, as an XML document
 * through XmlSerializer. Read turns an existing file into an instance and then calls Invalidate on
 * each loaded company. Write replaces the file with the instance's serialized form.
 * HebrewResourcesPresent is left out of the XML, so it exists only for the current run.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.IO;

namespace PCN874ReportingAssistanceTool
{
    [XmlRoot("Settings")]
    public class SettingsXMLFile
    {
        private string m_strFilePath;
        private string m_strLastUnifiedCompanyName;
        private long m_lLastUnifiedFederalTaxID;
        private ArrayList m_alCompanies = new ArrayList();
        private bool m_bHebrewResourcesPresent = false;
        private string m_strLayoutCulture;
        private string m_strLastOpenSaveDirectory;

        [XmlElement("OutputFilePath")]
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

        [XmlElement("LastUnifiedCompanyName")]
        public string LastUnifiedCompanyName
        {
            get
            {
                return m_strLastUnifiedCompanyName;
            }
            set
            {
                m_strLastUnifiedCompanyName = value;
            }
        }

        [XmlElement("LastUnifiedFederalTaxID")]
        public long LastUnifiedFederalTaxID
        {
            get
            {
                return m_lLastUnifiedFederalTaxID;
            }
            set
            {
                m_lLastUnifiedFederalTaxID = value;
            }
        }

        /// <summary>
        /// The property has no setter. XmlSerializer fills the existing list by adding each Company
        /// element to it, which is why the field starts as an empty list rather than null.
        /// </summary>
        [XmlArrayItem("Company", typeof(CompanyInfo))]
        public ArrayList Companies
        {
            get
            {
                return m_alCompanies;
            }
        }

        /// <summary>
        /// Neither written to nor read from XML, so after Read it stays false until the program
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public bool HebrewResourcesPresent
        {
            get
            {
                return m_bHebrewResourcesPresent;
            }
            set
            {
                m_bHebrewResourcesPresent = value;
            }
        }

        [XmlElement("Culture")]
        public string LayoutCulture
        {
            get
            {
                return m_strLayoutCulture;
            }
            set
            {
                m_strLayoutCulture = value;
            }
        }

        [XmlElement("LastOpenSaveDirectory")]
        public string LastOpenSaveDirectory
        {
            get
            {
                return m_strLastOpenSaveDirectory;
            }
            set
            {
                m_strLastOpenSaveDirectory = value;
            }
        }

        /// <summary>
        /// Returns null, not default settings, when the file does not exist. Each loaded company
        /// has Invalidate called before the instance is returned, so callers get companies that
        /// have been through that step.
        /// </summary>
        public static SettingsXMLFile Read(string strFilePath)
        {
            if (File.Exists(strFilePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SettingsXMLFile));
                SettingsXMLFile settingsXmlFile;

                using (XmlTextReader xtr = new XmlTextReader(strFilePath))
                {
                    settingsXmlFile = xmlSerializer.Deserialize(xtr) as SettingsXMLFile;
                }

                foreach (CompanyInfo ci in settingsXmlFile.Companies)
                {
                    ci.Invalidate();
                }

                return settingsXmlFile;
            }
            
            return null;
        }

        public void Write(string strFilePath)
        {
            if (string.IsNullOrEmpty(strFilePath))
            {
                throw new ArgumentNullException("File path not initialized!");
            }

            // An existing file is deleted before writing, and the new one is written as UTF-8 with
            // two-space indentation.
            if (File.Exists(strFilePath))
            {
                File.Delete(strFilePath);
            }
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(SettingsXMLFile));
            using (XmlTextWriter xtw = new XmlTextWriter(strFilePath, Encoding.UTF8))
            {
                xtw.Indentation = 2;
                xtw.Formatting = Formatting.Indented;
                xmlSerializer.Serialize(xtw, this);
            }
        }
    }
}
