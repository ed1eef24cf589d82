using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Settings are stored as Configuration entries keyed by fixed Guids; each pair of methods
    /// reads or writes one entry's string Value.
    /// </summary>
    [Serializable]
    public class DocumentConfiguration : ConfigurationBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentConfiguration" /> class
        /// </summary>
        public DocumentConfiguration()
            : base()
        {
        }

        #region Automatisch aktualisieren

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob die Dateiaktualiserung akutell aktiviert ist
        /// </summary>
        private static Guid Document_AutomaticallyUpdate = new Guid("E65CC224-64BA-4FAC-819C-3D7E0951C4BC");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetAutomaticallyUpdateIsEnabled()
        {
            // The getter tolerates a missing entry, but the setter below indexes without a null
            // check, so the entry must exist before writing.
            Configuration configuration = Configurations[Document_AutomaticallyUpdate];

            int intValue;
            // Null, empty or non-numeric values all read as disabled; any non-zero integer, such
            // as "2" or "-1", reads as enabled.
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetAutomaticallyUpdateIsEnabled(bool value)
        {
            // Stored as "1" or "0" so that the integer parse in the getter round-trips the flag.
            Configurations[Document_AutomaticallyUpdate].Value = value ? "1" : "0";
        }
        #endregion

        #region Dateiserver verwenden
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob ein Dateiserver-Verzeichnis verwendet wird
        /// </summary>
        private static Guid Document_FileServer = new Guid("84D23B39-3312-4C87-A45F-06233F08E64D");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetFileServerIsEnabled()
        {
            Configuration configuration = Configurations[Document_FileServer];

            int intValue;
            // Same rule as the other flags: only a parsable, non-zero integer enables the file
            // server.
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetFileServerIsEnabled(bool value)
        {
            // Writes without a null check, unlike the getter, so the entry must already be loaded.
            Configurations[Document_FileServer].Value = value ? "1" : "0";
        }
        #endregion

        #region Dateiserver Verzeichnis
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, das Dateiserver-Verzeichnis
        /// </summary>
        public static Guid Document_FileServerPath = new Guid("2043c2ef-cefc-4b5d-a680-31e55d6468d9");

        /// <summary>
        /// Legt das Dateiserver-Verzeichnis fest
        /// </summary>
        /// <param name="value"></param>
        public void SetFileServerPath(string value)
        {
            Configurations[Document_FileServerPath].Value = value;
        }

        /// <summary>
        /// Ermittelt das Dateiserver-Verzeichnis
        /// </summary>
        /// <returns></returns>
        public string GetFileServerPath()
        {
            Configuration configuration = Configurations[Document_FileServerPath];
            // Returns the stored value as is, which may itself be null or empty; null also stands
            // for a missing entry.
            if (configuration != null) return configuration.Value;

            return null;
        }
        #endregion

        #region SharePoint Dokumentenbibliothek verwenden
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob eine SharePoint-Verzeichnis verwendet wird
        /// </summary>
        private static Guid Document_SharePoint = new Guid("61B2683B-DAAF-4C56-81B2-3DE6DB2C0D2A");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetSharePointIsEnabled()
        {
            Configuration configuration = Configurations[Document_SharePoint];

            int intValue;
            // Same rule as the other flags: only a parsable, non-zero integer enables the document
            // library.
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetSharePointIsEnabled(bool value)
        {
            Configurations[Document_SharePoint].Value = value ? "1" : "0";
        }
        #endregion

        #region SharePoint Adresse
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, die SharePoint URL
        /// </summary>
        private static Guid Document_SharePointPath = new Guid("646E4A76-5FF8-48C7-A880-121BDBC7FFC4");

        /// <summary>
        /// Die zu verwendende Dokumenten-Bibliothek wird festgelegt
        /// </summary>
        /// <param name="value"></param>
        public void SetSharePointPath(string value)
        {
            Configurations[Document_SharePointPath].Value = value;
        }

        /// <summary>
        /// Die zu verwendende Dokumenten-Bibliothek wird ermittelt
        /// </summary>
        /// <returns></returns>
        public string GetSharePointPath()
        {
            Configuration configuration = Configurations[Document_SharePointPath];
            if (configuration != null) return configuration.Value;

            return null;
        }
        #endregion

        #region Dokumentenbibliothek
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, die zu verwendende Dokumenten-Bibliothek
        /// im Element ist der Name der Bibliothek bzw. der Wert aus der Preview.Dokumenten-Regelsatz
        /// zu finden.
        /// </summary>
        private static Guid Document_LibraryRule = new Guid("E8566026-FD9E-455C-913E-4A7DDEA766B3");

        /// <summary>
        /// Legt die zu verwendende Dokumenten-Bibliothek fest
        /// </summary>
        /// <param name="value"></param>
        public void SetLibraryRule(string value)
        {
            Configurations[Document_LibraryRule].Value = value;
        }

        /// <summary>
        /// Ruft die zu verwendende Dokumenten-Bibliothek ab
        /// </summary>
        /// <returns></returns>
        public string GetLibraryRule()
        {
            // Returns null both for a missing entry and for an entry without a value, so callers
            // cannot tell the two apart.
            Configuration configuration = Configurations[Document_LibraryRule];
            if (configuration != null) return configuration.Value;

            return null;
        }
        #endregion

        #region Unterordner
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, für den zu verwendenden Unterordner der Dokumenten-Bibliothek
        /// im Element ist der Name des Ordners bzw. der Wert aus der Preview.Ordner-Regelsatz
        /// zu finden.
        /// </summary>
        private static Guid Document_SubfolderRule = new Guid("EE67868C-DB1F-49D3-8C66-98D793962DEB");

        /// <summary>
        /// Legt den Unterordner für die Dokumenten-Bibliothek fest
        /// </summary>
        /// <param name="value"></param>
        public void SetSubfolderRule(string value)
        {
            Configurations[Document_SubfolderRule].Value = value;
        }

        /// <summary>
        /// Ruft den Unterordner der Dokumenten-Bibliothek ab
        /// </summary>
        /// <returns></returns>
        public string GetSubfolderRule()
        {
            Configuration configuration = Configurations[Document_SubfolderRule];
            if (configuration != null) return configuration.Value;

            return null;
        }
        #endregion

        #region Ordnerstruktur im Netzlaufwerk
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, für Ordnerstruktur im Netzlaufwerk / Dateiserver
        /// im Element ist der Name des Ordners bzw. die Regeln aus der Preview.Ordner-Regelsatz
        /// zu finden.
        /// </summary>
        public static Guid Document_FolderPathRule = new Guid("13168420-661e-4147-a445-fa7e783a3452");

        /// <summary>
        /// Legt die Regel für die Ordnerstruktur fest
        /// </summary>
        /// <param name="value"></param>
        public void SetFolderPathRule(string value)
        {
            Configurations[Document_FolderPathRule].Value = value;
        }

        /// <summary>
        /// Ruft die Regel für die Ordnerstruktur ab
        /// </summary>
        /// <returns></returns>
        public string GetFolderPathRule()
        {
            Configuration configuration = Configurations[Document_FolderPathRule];
            if (configuration != null) return configuration.Value;

            return null;
        }
        #endregion

        #region Ordnerstruktur im Netzlaufwerk bzw. Dateiserver
        /// <summary>
        /// Ermittelt die aktuelle Ordnerstruktur aus den DB-Konfigurationen
        /// </summary>
        /// <returns></returns>
        public BusinessObjectList<Configuration> GetFolderStructure()
        {
            // Collects every entry whose Key matches, so several folder structure rows can exist;
            // the result is empty when none match.
            BusinessObjectList<Configuration> configurations = new BusinessObjectList<Configuration>();
            foreach (Configuration configuration in Configurations)
            {
                // Matching is by the Key string, not by Guid, and is exact and case-sensitive.
                if (configuration.Key == "Document_FolderStructure")
                {
                    configurations.Add(configuration);
                }
            }

            return configurations;
        }
        #endregion
    }
}
