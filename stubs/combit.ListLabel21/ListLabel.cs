// Stands in for combit List & Label 21 (not available): the ListLabel component and its Core. The
// real renderer and designer can't be had; Print writes the registered variables and the data
// source's tables to the export file, and Design opens nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using StandIns.Shared;

namespace combit.ListLabel21
{
    public class ListLabel : Component
    {
        public ListLabel(LlLanguage language)
        {
            Core = new LlCore();
            Variables = new VariableCollection();
            Dictionary = new ListLabelDictionary();
            ExportOptions = new ExportOptionCollection();
            ProjectParameters = new ProjectParameterCollection();
            DesignerWorkspace = new DesignerWorkspace();
        }

        /// <summary>
        /// Raised for each field "Table.Column" of the data source while printing; a suppressed
        /// field is left out of the output.
        /// </summary>
        public event EventHandler<AutoDefineElementEventArgs> AutoDefineField;

        /// <summary>
        /// The licensing text the application gives; the stand-in unlocks nothing with it.
        /// </summary>
        public string LicensingInfo { get; set; }

        public LlCore Core { get; private set; }

        public VariableCollection Variables { get; private set; }

        public ListLabelDictionary Dictionary { get; private set; }

        public ExportOptionCollection ExportOptions { get; private set; }

        public ProjectParameterCollection ProjectParameters { get; private set; }

        public DesignerWorkspace DesignerWorkspace { get; private set; }

        /// <summary>
        /// The data to print: a DataSet or a DataTable.
        /// </summary>
        public object DataSource { get; set; }

        public bool NoNoTableCheck { get; set; }

        public bool NoParameterCheck { get; set; }

        public bool EnableCallbacks { get; set; }

        public bool AutoShowSelectFile { get; set; }

        public bool AutoShowPrintOptions { get; set; }

        public bool AutoFileAlsoNew { get; set; }

        public string AutoDialogTitle { get; set; }

        public LlPrintMode AutoDestination { get; set; }

        public LlProject AutoProjectType { get; set; }

        public LlBoxType AutoBoxType { get; set; }

        public LlDebug Debug { get; set; }

        public string DebugLogFilePath { get; set; }

        /// <summary>
        /// The stand-in has no designer: nothing is opened and the project stays as it is.
        /// </summary>
        public void Design(LlProject projectType, Stream project)
        {
            ThrowIfDisposed();
            WriteDebugLog("Design " + projectType + ": no designer is available");
            throw new ListLabelException("The List & Label designer is not available.");
        }

        /// <summary>
        /// Prints the project to the export set in ExportOptions ("Export.Target" HTML, RTF or any
        /// other target as plain text; "Export.Path" and "Export.File"): the variables, then every
        /// table of the data source with its rows. Without an export file there is no printer to
        /// print on.
        /// </summary>
        public void Print(LlProject projectType, Stream project)
        {
            ThrowIfDisposed();
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }
            if (NoNoTableCheck == false && GetTables().Count == 0)
            {
                throw new LL_BadDatabaseStructure_Exception("The data source holds no table.");
            }

            var fileName = ExportOptions[ExportOptionCollection.FileName];
            if (string.IsNullOrEmpty(fileName))
            {
                throw new LL_No_Printer_Exception("No export file is set and no printer is available.");
            }
            var directory = ExportOptions[ExportOptionCollection.PathName];
            var target = GetTargetFile(directory, fileName);
            var format = (ExportOptions[ExportOptionCollection.TargetName] ?? "HTML").ToUpperInvariant();

            var document = BuildDocument(projectType);
            try
            {
                // Clearing the export directory removes only the file about to be written; other
                // files in the directory (often the temp directory) are left alone.
                if (ExportOptions[ExportOptionCollection.ClearDirectoryName] == "1" && File.Exists(target))
                {
                    File.Delete(target);
                }
                var folder = Path.GetDirectoryName(target);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(target, ExportWriter.Write(document, format), new UTF8Encoding(false));
            }
            catch (IOException ex)
            {
                throw new LL_Exporting_Exception("The export to '" + target + "' failed: " + ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new LL_Exporting_Exception("The export to '" + target + "' failed: " + ex.Message, ex);
            }
            WriteDebugLog("Print " + projectType + " as " + format + " to " + target + ": " + document.Variables.Count
                          + " variables, " + document.Tables.Sum(t => t.Rows.Count) + " rows");
        }

        private static string GetTargetFile(string directory, string fileName)
        {
            if (string.IsNullOrEmpty(directory))
            {
                return Path.GetFullPath(fileName);
            }
            // The product ends the path with a backslash; on other systems that is no separator.
            var trimmed = directory.TrimEnd('\\', '/');
            if (trimmed.Length == 0 || trimmed.EndsWith(":"))
            {
                trimmed = directory;
            }
            return Path.Combine(trimmed, fileName);
        }

        private ExportDocument BuildDocument(LlProject projectType)
        {
            var document = new ExportDocument { Title = (projectType & ~LlProject.DisableUserProject).ToString() };
            foreach (var variable in Variables)
            {
                document.Variables.Add(new KeyValuePair<string, string>(variable.Key, PlainExport.Format(variable.Value)));
            }
            foreach (var table in GetTables())
            {
                var columns = new List<DataColumn>();
                foreach (DataColumn column in table.Columns)
                {
                    if (PlainExport.IsPrintable(column.DataType) && !IsSuppressed(table.TableName + "." + column.ColumnName, null))
                    {
                        columns.Add(column);
                    }
                }
                var exportTable = new ExportTable
                {
                    Name = table.TableName,
                    DisplayName = Dictionary.Tables.GetDisplayText(table.TableName),
                    Columns = columns.Select(c => c.ColumnName).ToList()
                };
                foreach (DataRow row in table.Rows)
                {
                    exportTable.Rows.Add(columns.Select(c => PlainExport.Format(row[c])).ToList());
                }
                document.Tables.Add(exportTable);
            }
            return document;
        }

        private List<DataTable> GetTables()
        {
            var dataSet = DataSource as DataSet;
            if (dataSet != null)
            {
                return dataSet.Tables.Cast<DataTable>().ToList();
            }
            var table = DataSource as DataTable;
            return table != null ? new List<DataTable> { table } : new List<DataTable>();
        }

        private bool IsSuppressed(string name, object value)
        {
            var handler = AutoDefineField;
            if (handler == null)
            {
                return false;
            }
            var e = new AutoDefineElementEventArgs(name, value);
            handler(this, e);
            return e.Suppress;
        }

        private void WriteDebugLog(string line)
        {
            if ((Debug & LlDebug.Enabled) == 0 || (Debug & LlDebug.LogToFile) == 0 || string.IsNullOrEmpty(DebugLogFilePath))
            {
                return;
            }
            File.AppendAllText(DebugLogFilePath, DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + " " + line + Environment.NewLine);
        }

        private bool _disposed;

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(ListLabel));
            }
        }

        protected override void Dispose(bool disposing)
        {
            _disposed = true;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The engine's lower level functions.
    /// </summary>
    public class LlCore : IDisposable
    {
        private static readonly Regex IdentifierPattern = new Regex(@"(?<![\w.@])[A-Za-z_][A-Za-z0-9_]*(?:[.:][A-Za-z_][A-Za-z0-9_]*)+", RegexOptions.Compiled);

        public void LlSetOption(LlOption option, int value)
        {
        }

        /// <summary>
        /// Sets the extension of project files of a kind (without dot); the print and sketch
        /// extensions may be empty. The stand-in opens no file dialog, so it keeps none of them.
        /// </summary>
        public void LlSetFileExtensions(LlProject projectType, string projectExtension, string printerConfigExtension, string sketchExtension)
        {
        }

        /// <summary>
        /// Returns the distinct identifiers a project file names, such as "Project.Name" or
        /// "Project_Tasks.Subject": every dotted name in the project text.
        /// </summary>
        public List<string> LlGetUsedIdentifiers(string projectFile)
        {
            if (!File.Exists(projectFile))
            {
                throw new LL_CfgNotFound_Exception("The project file '" + projectFile + "' does not exist.");
            }
            var text = File.ReadAllText(projectFile, Encoding.UTF8);
            return IdentifierPattern.Matches(text).Cast<Match>().Select(m => m.Value).Distinct().ToList();
        }

        public void Dispose()
        {
        }
    }
}
