/*
 * Builds report data from business objects and drives two report engines, List & Label and
 * DevExpress XtraReports, to design, preview and silently export project reports. CreateStructure
 * walks RootType's report-visible properties by reflection and adds one DataTable per property
 * path (Project, Project_Tasks and so on), joined by "<Type>Id" to ForeignId relations.
 * LoadDataSetContent then fills rows recursively along the same paths. For List & Label,
 * GetDataSetStructure also registers localized table, field, relation and sort-order names in the
 * lazily created engine's dictionary. ExportProjects and ExportProjectsSilentListLabel put used
 * table names on each project's ReportFields, bind the data and run the engine, then clear
 * ReportFields and call Dispose, which drops the cached ListLabel so the next LL access builds a
 * new one.
 */
using combit.ListLabel21;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using PrineNex.Common;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.MetaData;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.Common.Web.Azure;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace PrineNex.GarraTo.Data.Reporting
{
    public partial class ReportingBase : IDisposable
    {
        /// <summary>
        /// Set by the constructor and returned by SilentExport; when true, GetListLabel configures
        /// the engine to export without file, option or progress dialogs.
        /// </summary>
        bool _forceSilent = false;
        /// <summary>
        /// Used as the suffix of temporary report files and, with its dot removed, as the project
        /// extension registered in the List &amp; Label designer.
        /// </summary>
        const string INLOOXREPORT_FILEEXTENSION = ".inlooxreport";
        const string RESOURCES_REPORTING_PREFIX = "Reporting.";
        /// <summary>
        /// The prefixes compose into resource keys: a field "Name" is looked up as
        /// "Reporting.Label.Field.Name", a table token "Tasks" as "Reporting.Label.Table.Tasks".
        /// </summary>
        const string RESOURCES_REPORTING_LABEL_PREFIX = RESOURCES_REPORTING_PREFIX + "Label.";
        const string RESOURCES_REPORTING_TABLE_PREFIX = RESOURCES_REPORTING_LABEL_PREFIX + "Table.";
        const string RESOURCES_REPORTING_FIELD_PREFIX = RESOURCES_REPORTING_LABEL_PREFIX + "Field.";

        /// <summary>
        /// Running total of items handed to LoadDataSetContent, accumulated across recursive calls
        /// and sent as the progress value; it is not reset between calls within the shown code.
        /// </summary>
        int recordcount;
        /// <summary>
        /// Cached engine, created on first LL access and set back to null by _ll_Disposed.
        /// </summary>
        ListLabel _ll;
        protected IQResourceManager _resourceManager;
        List<string> _usedFields;
        IResourceWriter _resourceWriter;
        /// <summary>
        /// Wrapper around the engine's dictionary; it is cleared together with _ll, so it never
        /// outlives the engine it was built on.
        /// </summary>
        ReportingDictionary _llDictionary;
        Contact _currentContact;
        IntPtr pwHandle = IntPtr.Zero;

        /// <summary>
        /// Chooses whether structure building registers List &amp; Label dictionary entries and
        /// whether Dispose tears down LL; ExportProjects overwrites it with the engine of the
        /// report being printed.
        /// </summary>
        ReportEngines _reportEngine;

        public ReportingBase(ReportEngines reportEngines, bool forceSilent = false)
        {
            _forceSilent = forceSilent;
            _reportEngine = reportEngines;
        }

        public event EventHandler<ReportProgressEventArgs> ProgressChanged;
                
        /// <summary>
        /// Creates the engine on first use with the current UI language and silent setting. The
        /// Disposed subscription lets disposal reset the cache, so a later access builds a fresh
        /// engine instead of returning a disposed one.
        /// </summary>
        protected virtual ListLabel LL
        {
            get
            {
                if (_ll == null)
                {
                    _ll = GetListLabel(GetLanguage(), SilentExport);
                    _ll.Disposed += _ll_Disposed;
                }
                return _ll;
            }
        }

        /// <summary>
        /// Creates a configured engine: writes a registry value first, then turns off the no-table
        /// and parameter checks and callbacks and enables barcode support. In silent mode it also
        /// sets the automatic destination to silent export of a FormWithList project, with no
        /// select-file, print-option or progress dialogs.
        /// </summary>
        private static ListLabel GetListLabel(LlLanguage lang, bool silent)
        {
            SetCombitRegistryValues();

            ListLabel ll = new ListLabel(lang);
            ll.LicensingInfo = "YOUR_LICENSING_INFO";
            ll.NoNoTableCheck = true;
            ll.EnableCallbacks = false;
            ll.NoParameterCheck = true;

            ll.Core.LlSetOption(LlOption.EnableBarCodeSupport, 1);

            // Only silent mode pins the destination; otherwise the engine keeps its interactive
            // defaults.
            if (silent)
            {
                ll.AutoShowSelectFile = false;
                ll.AutoShowPrintOptions = false;
                ll.AutoDestination = LlPrintMode.Export | LlPrintMode.Silent;
                ll.AutoProjectType = LlProject.FormWithList;
                ll.AutoBoxType = LlBoxType.None;

                ll.ExportOptions.Add(LlExportOption.NoDialogs, "1");

            }
            return ll;
        }

        /// <summary>
        /// Top of the object graph: CreateStructure and GetReportData start here, and the table
        /// name from its metadata becomes the root table path. Overriding this changes the whole
        /// data model.
        /// </summary>
        protected virtual Type RootType
        {
            get
            {
                return typeof(Project);
            }
        }

        /// <summary>
        ///     Should no dialog be shown while exporting
        /// </summary>
        public virtual bool SilentExport
        {
            get { return _forceSilent; }
        }

        /// <summary>
        /// Reading this property forces LL to be created, because the wrapper is built around the
        /// live engine.
        /// </summary>
        protected ReportingDictionary LLDictionary
        {
            get
            {
                if (_llDictionary == null)
                {
                    _llDictionary = new ReportingDictionary(LL);
                }
                return _llDictionary;
            }
        }

        /// <summary>
        /// Picks the first enum member whose name occurs in the current culture's English name. For
        /// example, a culture named "German (Germany)" matches a member named German if the enum
        /// has one. When several members match, enum order decides; when none match, DEFAULT is
        /// used.
        /// </summary>
        private LlLanguage GetLanguage()
        {
            foreach (object culture in Enum.GetValues(typeof(LlLanguage)))
            {
                if (IQResourceManager.CurrentCulture.EnglishName.Contains(culture.ToString()))
                {
                    return (LlLanguage)culture;
                }
            }
            return LlLanguage.DEFAULT;
        }

        /// <summary>
        /// Falls back to the shared string resources on first access unless a derived class has
        /// already assigned _resourceManager.
        /// </summary>
        public IQResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = IQResourceManager.StringResources;
                }

                return _resourceManager;
            }            
        }

        public string CurrencySymbol
        {
            get
            {
                return IQResourceManager.CurrencySymbol;
            }
        }

        /// <summary>
        /// Each read loads the contact again by its id, so callers that read this in a loop, as
        /// DefineVariables does, trigger one load per read. Without a current contact, an empty
        /// Contact with initialized skills is returned.
        /// </summary>
        public Contact CurrentContact
        {
            get
            {
                var current = Contact.CurrentContact;
                if(current == null)
                {
                    _currentContact = new Contact();
                    _currentContact.InitSkills();
                }
                else
                {
                    _currentContact = Contact.GetLoader().LoadSingle(current.ContactId);
                }

                return _currentContact;
            }
        }

        /// <summary>
        /// Opens, on first access, a new file in the resource directory named "_reporting_" plus
        /// the current tick count plus ".xml", and wraps it in an XML resource writer that is kept
        /// for the life of this instance.
        /// </summary>
        public IResourceWriter ResourceWriter
        {
            get
            {
                if (_resourceWriter == null)
                {
                    FileStream stream = new FileStream(ResourceManager.ResourceDirectory + "\\_reporting_" + DateTime.Now.Ticks.ToString() + ".xml", FileMode.OpenOrCreate);
                    _resourceWriter = new XmlResourceWriter(stream);
                }
                return _resourceWriter;
            }
        }


        /// <summary>
        /// Created empty on first access and then reused.
        /// </summary>
        public List<string> Usedfields
        {
            get
            {
                if(_usedFields == null)
                {
                    _usedFields = new List<string>();
                }
                return _usedFields;
            }
        }

        BindingContact _ContactDataSource;

        /// <summary>
        /// Built once per instance and bound to the contact current at that moment; FillDataSource
        /// puts this same object into each DevExpress report it fills.
        /// </summary>
        public BindingContact ContactDataSource
        {
            get
            {
                if (_ContactDataSource == null)
                {
                    _ContactDataSource = new BindingContact()
                    {
                        DataSource = Contact.CurrentContact
                    };                                                 
                }
                return _ContactDataSource;
            }
        }

        /// <summary>
        /// Cache for GarraToModel; once set, later calls return it whatever list they pass.
        /// </summary>
        DataSet _GarraToModel;
        private const string DataSetName = "GarraTo PM Model";

        /// <summary>
        /// With no list, returns designer placeholder data (one sample row per table) in a
        /// GarraToDataSet so DevExpress gets display names. With a list, returns the real data for
        /// those objects. Both cases are renamed to DataSetName and cached.
        /// </summary>
        public DataSet GarraToModel(IList bolp = null)
        {
            if (_GarraToModel == null)
            {
                DataSet dataSet = null;
                if (bolp == null)
                {
                    dataSet = GetDesignerData<GarraToDataSet>() as GarraToDataSet;

                }
                else
                {
                    dataSet = GetReportData(bolp);
                }

                if (dataSet != null)
                {
                    dataSet.DataSetName = DataSetName;
                }

                _GarraToModel = dataSet;                
            }
            return _GarraToModel;
        }

        /// <summary>
        /// Returns the text after the last dot, e.g. "Project_Tasks.Name" gives "Name"; a value
        /// without a dot comes back unchanged.
        /// </summary>
        private string GetLastSegment(string value)
        {
            string retVal = value;
            if (value.Contains("."))
            {
                string[] parts = value.Split('.');
                retVal = parts[parts.Length - 1];
            }
            return retVal;


        }

        /// <summary>
        /// Registers the currency symbol and every report-visible property of the current contact
        /// except State as List &amp; Label variables named "CurrentUser.&lt;Property&gt;". A null
        /// value is stored as the text "(NULL)". A key already present as a variable or sort order
        /// is skipped.
        /// </summary>
        protected virtual void DefineVariables()
        {
            if (!LLDictionary.Variables.Contains("CurencySymbol"))
            {
                AddFieldTranslation("CurencySymbol");

                LLDictionary.Variables.Add("CurrencySymbol", CurrencySymbol);

                AddTableTranslation("CurrentUser");

                // The metadata comes from the runtime type of the loaded contact, so a derived
                // contact type contributes its extra properties.
                var bofor = new BusinessObjectMetaData(CurrentContact.GetType()) as ObjectMetaData;
                foreach (var item in bofor.PropertyInfos)
                {
                    if (IsReportProperty(item))
                    {
                        if (item.Name != "State")
                        {
                            // The value is read before the duplicate check, which also reloads the
                            // contact through CurrentContact for each property.
                            object val = item.GetValue(CurrentContact, null);

                            var key = "CurrentUser." + item.Name;
                            if (!LLDictionary.Variables.Contains(key) && !LLDictionary.SortOrders.Contains(key))
                            {
                                this.AddFieldTranslation(item.Name);

                                if (val != null)
                                {
                                    LLDictionary.Variables.Add("CurrentUser." + item.Name, val);
                                }
                                else
                                {
                                    LLDictionary.Variables.Add("CurrentUser." + item.Name, "(NULL)");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the designer on the template's bytes and writes the result back only when the
        /// designer returns success. An empty result is stored as a single zero byte so the
        /// template always holds data. Only an Unchanged template is switched to Changed, so a new
        /// object keeps its state.
        /// </summary>
        public bool DesignReport(EmailTemplate emailTemplate)
        {
            bool retVal = false;

            byte[] data = emailTemplate.UncompressedData;
            if (DesignLLReport(ref data))
            {
                if (data == null || data.Length == 0)
                {
                    data = new byte[1];
                }
                emailTemplate.UncompressedData = data;
                if(emailTemplate.IsUnchanged)
                    emailTemplate.ObjectState = Common.Data.BusinessObjects.BusinessObjectState.Changed;
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Same flow as the email template overload: a single zero byte replaces empty data, and
        /// only an Unchanged report is switched to Changed. It returns false on cancel or error.
        /// </summary>
        public bool DesignReport(Report report)
        {
            bool retVal = false;

            byte[] data = report.UncompressedData;
            if (DesignLLReport(ref data))
            {
                if (data == null || data.Length == 0)
                {
                    data = new byte[1];
                }
                report.UncompressedData = data;
                if (report.IsUnchanged)
                    report.ObjectState = Common.Data.BusinessObjects.BusinessObjectState.Changed;

                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Dispatches on the report's own engine, not on _reportEngine. List &amp; Label gets its
        /// output file set on the engine before export; DevExpress writes straight to targetFile.
        /// Any other engine throws. The shown branches always return an empty string.
        /// </summary>
        protected virtual string ExportProjectsSilent(BusinessObjectList<Project> bopl, Report report, ReportType exportType, string targetFile)
        {
            switch (report.Engine)
            {
                case ReportEngines.ListAndLabel:
                    SetListLabelOutput(LL, exportType, targetFile);
                    ExportProjectsSilentListLabel(bopl, report, exportType);
                    break;
                case ReportEngines.DevExpress:
                    ExportProjectsSilentDevExpress(bopl, report, exportType, targetFile);
                    break;
                default:
                    throw new Exception("Report Engine with id:" + report.ReportEngine + "is not supported");
            }

            return String.Empty;
        }

        /// <summary>
        /// Splits the target path into folder and file name. For example, "C:\out\r.pdf" gives
        /// Export.Path "C:\out\" and Export.File "r.pdf". In the Cloud and Development Azure
        /// environments, debug logging goes to "lldebug-r.pdf.log" in the same folder.
        /// </summary>
        private static void SetListLabelOutput(ListLabel ll, ReportType reportType, string targetFile)
        {
            FileInfo outputfileInfo = new FileInfo(targetFile);
            
            string targePath = outputfileInfo.Directory.ToString();
            string logfileName = "lldebug-" + outputfileInfo.Name + ".log";
            string targeLogfile = Path.Combine(targePath, logfileName);

            if (AppConfig.AzureTargetEnvironment == AzureTargetEnvironments.Cloud || AppConfig.AzureTargetEnvironment == AzureTargetEnvironments.Development)
            {
                ll.Debug = LlDebug.Enabled | LlDebug.LogToFile;
                ll.DebugLogFilePath = targeLogfile;
            }

            ll.ExportOptions.Add("Export.File", outputfileInfo.Name);
            ll.ExportOptions.Add("Export.Path", targePath + "\\");
            ll.ExportOptions.Add("Export.Quiet", "1");
        }


        /// <summary>
        /// Tells each project which tables the report uses, builds the data, sets the export target
        /// to the enum name of exportType and prints from the stored layout bytes. The finally
        /// block disposes the engine and clears ReportFields even when printing throws.
        /// </summary>
        protected string ExportProjectsSilentListLabel(BusinessObjectList<Project> bopl, Report report, ReportType exportType)
        {
            try
            {
                var fields = GetUsedFields(report);
                foreach (var item in bopl)
                {
                    item.ReportFields.AddRange(fields);
                }

                using (var ds = GetReportData(bopl))
                {
                    LL.ExportOptions.Add("Export.Target", exportType.ToString());

                    // A read-only stream over the stored bytes is enough here because printing
                    // does not write the layout back.
                    using (var stream = new MemoryStream(report.UncompressedData))
                    {
                        stream.Position = 0;
                        LL.DataSource = ds;
                        LL.Print(LlProject.FormWithList, stream);
                    }
                }
                return string.Empty;
            }
            finally
            {
                // Dispose acts only when ReportEngine is ListAndLabel, and that value comes from
                // the constructor here, not from report.Engine.
                Dispose();
                foreach (var item in bopl)
                {
                    item.ReportFields.Clear();
                }
            }
        }

        /// <summary>
        /// Loads the stored DevExpress layout, tells each project which tables are used, binds data
        /// and contact sources through FillDataSource and writes the file. Because GarraToModel
        /// caches, a second call on the same instance reuses the first call's data.
        /// </summary>
        private void ExportProjectsSilentDevExpress(BusinessObjectList<Project> bopl, Report report, ReportType exportType, string targetFile)
        {
            XtraReport xtraReport = XtraReport.FromStream(new MemoryStream(report.UncompressedData), true);
            var fields = GetUsedFields(report);
            foreach (var item in bopl)
            {
                item.ReportFields.AddRange(fields);
            }            
            FillDataSource(xtraReport, bopl);
            ExportDevExpressToFile(xtraReport, exportType, targetFile);
        }

        /// <summary>
        /// Maps the report type to a DevExpress export call. BMP and JPEG share ExportToImage, so
        /// the image format is not chosen from the report type here. Types not listed in the switch
        /// write no file.
        /// </summary>
        private static void ExportDevExpressToFile(XtraReport report, ReportType exportType, string targetFile)
        {
            switch (exportType)
            {
                case ReportType.PDF:
                    report.ExportToPdf(targetFile);
                    break;
                case ReportType.HTML:
                    report.ExportToHtml(targetFile);
                    break;
                case ReportType.PICTURE_BMP:
                case ReportType.PICTURE_JPEG:
                    report.ExportToImage(targetFile);
                    break;
                case ReportType.RTF:
                    report.ExportToRtf(targetFile);
                    break;
                case ReportType.XLS:
                    report.ExportToXls(targetFile);
                    break;
                case ReportType.DOCX:
                    ExportToDoc(report, targetFile);
                    break;
            } 
        }

        /// <summary>
        /// Converts to DOCX by round-tripping through HTML: it writes single-file HTML with
        /// embedded images to targetFile, loads that file into a rich-edit server and overwrites
        /// the same path as OpenXml. For a moment the target path holds HTML.
        /// </summary>
        private static void ExportToDoc(XtraReport report, string targetFile)
        {            
            using (var richEditDocumentServer = new RichEditDocumentServer())
            {
                report.ExportToHtml(targetFile, new HtmlExportOptions() { ExportMode = HtmlExportMode.SingleFile, EmbedImagesInHTML = true});
                
                richEditDocumentServer.LoadDocument(targetFile, DocumentFormat.Html);
                richEditDocumentServer.SaveDocument(targetFile, DocumentFormat.OpenXml);
            }
        }

        /// <summary>
        /// Interactive print or preview. It reports progress, builds data for the used tables and
        /// then prints through List &amp; Label or opens a DevExpress ribbon preview, both through
        /// IQAppDomain.Invoke. Cancellation and printing errors from List &amp; Label are ignored,
        /// known errors show an information box, and other exceptions propagate after the finally
        /// block runs.
        /// </summary>
        public virtual void ExportProjects(BusinessObjectList<Project> bopl, Report report)
        {
            try
            {
                OnProgressChanged(50, ResourceManager.GetString("EXPORT_BUILD_STRUCTURE"));
                // Must be set before GetReportData, because GetDataSetStructure and
                // CreateStructure read it to decide whether to register List & Label dictionary
                // entries, and Dispose reads it later.
                _reportEngine = report.Engine;
                var fields = GetUsedFields(report);
                foreach (var item in bopl)
                {
                    item.ReportFields.AddRange(fields);
                }

                // Only the List & Label branch binds reportData; the DevExpress branch binds
                // through FillDataSource and GarraToModel instead.
                using (var reportData = GetReportData(bopl))
                {
                    OnProgressChanged(-1, string.Empty);
                    switch (report.Engine)
                    {
                        case ReportEngines.ListAndLabel:
                            using (var reportStream = report.GetMemoryStream())
                            {
                                LL.DataSource = reportData;
                                IQAppDomain.Invoke(() =>  LL.Print(LlProject.FormWithList, reportStream));
                            }
                            break;
                        case ReportEngines.DevExpress:                            
                            // FillDataSource with bopl builds real data through GarraToModel
                            // unless this instance already cached a model.
                            XtraReport xtraReport = XtraReport.FromStream(new MemoryStream(report.UncompressedData), true);
                            FillDataSource(xtraReport, bopl);
                            using (var printTool = new ReportPrintTool(xtraReport))
                            {
                                xtraReport.CreateDocument(false);
                                OnProgressChanged(-1, string.Empty);
                                IQAppDomain.Invoke(() => printTool.ShowRibbonPreviewDialog());
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Printing job errors, user cancellation and a missing configuration end the call
                // quietly, with no message.
                if (ex is LL_Printing_Job_Exception || ex is LL_User_Aborted_Exception || ex is LL_Printing_Exception || ex is LL_CfgNotFound_Exception)
                {
                    // do nothing
                }
                else if (ex is LL_No_Object_Exception)
                {
                    MessageBox.Show(ResourceManager.GetString("REPORTING_NO_OBJECT_EXCEPTION"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ex is LL_No_Printer_Exception || ex is LL_Bad_Printer_Exception)
                {
                    MessageBox.Show(ResourceManager.GetString("REPORTING_NO_PRINTER_EXCEPTION"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ex is LL_Expression_Exception || ex is LL_Exporting_Exception || ex is LLSTG_Read_Exception)
                {
                    MessageBox.Show(ResourceManager.GetString("REPORTING_EXPRESSION_EXCEPTION"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ex is LL_CannotCreateTempFile_Exception)
                {
                    MessageBox.Show(ResourceManager.GetString("REPORTING_TEMPFILE_EXCEPTION"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ex is LL_BadDatabaseStructure_Exception)
                {
                    MessageBox.Show(ResourceManager.GetString("REPORTING_BADSTRUCTURE_EXCEPTION"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ex is AccessViolationException)
                {
                    MessageBox.Show(ex.Message, ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Any exception not matched above leaves the method; the finally block still
                    // runs first.
                    throw ex;
                }
            }
            finally
            {
                // Runs on every path: it resets progress, tears down the engine and clears
                // ReportFields so later loads of these projects are not limited to this report's
                // tables.
                OnProgressChanged(-1, string.Empty);
                Dispose();
                foreach (var item in bopl)
                {
                    item.ReportFields.Clear();
                }
            }
        }

        /// <summary>
        /// Serializes the data set as nested XML: a root element, one element per table, one
        /// "&lt;Table&gt;_Entry" per row and one child per column holding the value's text. For
        /// example, a Project table gives
        /// &lt;Project&gt;&lt;Project_Entry&gt;&lt;Name&gt;…&lt;/Name&gt;&lt;/Project_Entry&gt;&lt;/Project&gt;.
        /// The output is indented and has no XML declaration.
        /// </summary>
        private string ToXml(DataSet reportData)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("root");
            doc.AppendChild(root);

            XmlElement rows;
            XmlElement row;
            XmlElement column;

            foreach (DataTable table in reportData.Tables)
            {
                rows = doc.CreateElement(table.TableName);
                root.AppendChild(rows);

                foreach (DataRow r in table.Rows)
                {
                    row = doc.CreateElement(table.TableName + "_Entry");
                    rows.AppendChild(row);

                    foreach (DataColumn col in table.Columns)
                    {
                        object cont = r[col];
                        column = doc.CreateElement(col.ColumnName);
                        // The column element is created for every value but appended only for
                        // values that are not images, so image columns leave no element.
                        if (!(cont is System.Drawing.Image))
                        {
                            column.InnerText = r[col].ToString();
                            row.AppendChild(column);
                        }
                    }
                }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    doc.WriteTo(writer);
                    writer.Flush();

                    // The text is read inside the writer's using block, after Flush, so all
                    // buffered output is already in the StringWriter.
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Raises ProgressChanged only when a handler is attached.
        /// </summary>
        private void OnProgressChanged(int progress, string text)
        {
            if (ProgressChanged != null)
            {
                ReportProgressEventArgs eArgs = new ReportProgressEventArgs(progress, text);
                this.ProgressChanged(this, eArgs);
            }
        }

        /// <summary>
        /// Designs a FormWithList project; see the protected overload for the full flow.
        /// </summary>
        public bool DesignLLReport(ref byte[] data)
        {
            return DesignLLReport(ref data, LlProject.FormWithList);
        }

        /// <summary>
        /// Configures the designer (blocked actions, file extension, no file dialog, no user
        /// project), adds the currency variable, binds placeholder data and opens the designer on
        /// an in-memory copy of data. Afterwards data receives the stream's bytes. The result is
        /// true only when those bytes are non-empty; any exception is logged and gives false.
        /// Finally unhooks the handler and disposes the engine.
        /// </summary>
        protected bool DesignLLReport(ref byte[] data, LlProject projectType)
        {
            // Despite its name, true means success: it is returned as the method's result.
            bool cancel = true;

            SetProhibitedActions();
            SetFileExtension(projectType);
            LL.AutoShowSelectFile = false;
            LL.AutoFileAlsoNew = true;

            LL.AutoProjectType = projectType | LlProject.DisableUserProject;

            LL.Variables.Add("CurrencySymbol", CurrencySymbol);

            LL.AutoDialogTitle = ResourceManager.GetString("REPORT_DESIGNER_TITLE");

            try
            {
                // Designer data has one placeholder row per table, so fields show sample values
                // while designing.
                using (var ds = GetDesignerData<DataSet>())
                {
                    using (var stream = GetMemoryStream(data))
                    {
                        // The handler is attached before the data source is assigned so that
                        // fields defined from ds pass through LL_AutoDefineField.
                        LL.AutoDefineField += LL_AutoDefineField;
                        LL.DataSource = ds;
                        LL.Design(projectType, stream);
                        stream.Flush();
                        // Rewinding is not needed for ToArray, which copies the whole buffer
                        // whatever the position.
                        stream.Position = 0;
                        data = stream.ToArray();
                        cancel = data.Length != 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Telemetry.EventLogger.WriteEntry(ex);
                cancel = false;
            }
            finally
            {
                LL.AutoDefineField -= LL_AutoDefineField;
                Dispose();
            }
            return cancel;
        }

        /// <summary>
        /// Registers "inlooxreport" as the extension for this project type, with the other two
        /// extensions left empty.
        /// </summary>
        protected virtual void SetFileExtension(LlProject projectType)
        {
            LL.Core.LlSetFileExtensions(projectType, INLOOXREPORT_FILEEXTENSION.Replace(".", string.Empty), string.Empty, string.Empty);
        }

        /// <summary>
        /// Blocks Save As, new designs and defining fields or variables in the designer, so users
        /// can only edit the one project that is passed in.
        /// </summary>
        protected virtual void SetProhibitedActions()
        {
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.SaveAs);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.NewDesign);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.CtlDefineFields);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.CtlDefineVariables);
        }

        /// <summary>
        /// Hides fields from the designer. Names containing "@" are always suppressed. Otherwise
        /// the last segment after '.' or ':' must be a registered identifier. For example,
        /// "Project_Tasks.Name" stays only if Identifiers contains "Name". Identifiers are added
        /// only for fields that have a translation resource, so untranslated fields stay hidden.
        /// </summary>
        private void LL_AutoDefineField(object sender, AutoDefineElementEventArgs e)
        {
            if (e.Name.Contains("@"))
            {
                e.Suppress = true;
                return;
            }

            char[] delimiterChars = { '.', ':' };
            string[] parts = e.Name.Split(delimiterChars);

            if (!LL.Dictionary.Identifiers.Contains(parts[parts.Length - 1]))
            {
                e.Suppress = true;
            }
        }

        /// <summary>
        /// Copies the bytes into an expandable MemoryStream rather than wrapping the array, because
        /// a stream built over a byte array cannot grow and the designer writes the edited project
        /// back into it. Null data gives an empty stream. The BinaryWriter is left undisposed so
        /// the stream stays open.
        /// </summary>
        private MemoryStream GetMemoryStream(byte[] data)
        {
            MemoryStream ms = new MemoryStream();

            if (data != null)
            {
                new BinaryWriter(ms).Write(data);
            }

            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Builds the table layout recursively. A table is named by its property path and gets a
        /// Guid "&lt;Type&gt;Id" column, and a ForeignId column when it has a parent. Custom expand
        /// columns are added on non-server clients. Each report property then becomes a scalar
        /// column, a key/value CustomEntries table, or a child table at
        /// "&lt;path&gt;_&lt;Property&gt;" linked by the relation "&lt;path&gt;2&lt;Property&gt;".
        /// For example, a Project with Tasks gives Project, Project_Tasks and Project2Tasks.
        /// </summary>
        protected void CreateStructure(string currentPath, Type parentType, Type currentType, DataSet dataSet)
        {
            var dataTable = dataSet.Tables[currentPath];
            // An existing table at this path is reused, so the id column is added only when the
            // table is first created.
            if (dataTable == null)
            {
                dataTable = dataSet.Tables.Add(currentPath);
                if (!dataTable.Columns.Contains(currentType.Name + "Id"))
                {
                    dataTable.Columns.Add(currentType.Name + "Id", typeof(Guid));
                }
            }

            if (parentType != null && !dataTable.Columns.Contains("ForeignId"))
            {
                dataTable.Columns.Add("ForeignId", typeof(Guid));
            }

            BusinessObjectExpandMetaData boep = new BusinessObjectExpandMetaData(currentType);
            // The server application never adds custom expand columns.
            if (AppConfig.Application != AppKeys.Server && boep.ExpandTableType != null)
            {
                foreach (CustomExpandDefault ced in boep.DefaultCustomExpands)
                {
                    var columnType = ced.CLRType;
                    // DataColumn does not accept Nullable<T>, so the underlying type is used and
                    // missing values are stored as DBNull.
                    if (columnType.IsGenericType && columnType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                        columnType = Nullable.GetUnderlyingType(columnType);

                    // The prefix marks these columns so AddDataToRow reads them from custom
                    // expands instead of properties.
                    string columnName = CUSTOMEXPAND_PREFIX + ced.DisplayName;
                    if (!dataTable.Columns.Contains(columnName))
                    {
                        dataTable.Columns.Add(columnName, columnType);
                        if (_reportEngine == ReportEngines.ListAndLabel)
                        {
                            this.AddLLFieldTranslation(columnName, ced.DisplayName);
                        }
                    }
                }
            }
            
            foreach (var propertyInfo in boep.PropertyInfos)
            {
                // IsReportProperty drops names ending in "id", so the key column exists only
                // through the explicit "<Type>Id" column added above.
                if (!IsReportProperty(propertyInfo))
                    continue;
                // Binary properties are not turned into columns.
                if (propertyInfo.PropertyType == typeof(byte[]))
                    continue;

                if (propertyInfo.Name == "CustomEntries")
                {
                    // Create a new Table and link it with the datatype ForeignId
                    var customEntryTable = dataSet.Tables.Add(currentPath + "_CustomEntries");
                    customEntryTable.Columns.Add("ForeignId", typeof(Guid));
                    customEntryTable.Columns.Add("Key", typeof(string));
                    customEntryTable.Columns.Add("Value", typeof(string));

                    // CustomEntries rows are linked to their owner through the owner's "<Type>Id"
                    // column and the relation "<path>2CustomEntries".
                    var dc = dataSet.Tables[currentPath].Columns[currentType.Name + "Id"];
                    var relChild = customEntryTable.Columns["ForeignId"];
                    dataSet.Relations.Add(currentPath + "2CustomEntries", dc, relChild);
                }
                else if (BusinessObjectMetaData.IsGenericBusinessObjectType(propertyInfo.PropertyType) | propertyInfo.PropertyType == typeof(Contact))
                {
                    // For a collection property this is the element type; for a Contact property
                    // it is Contact itself.
                    var gType = GetGernericType(propertyInfo);

                    // new Current path is the path of the parent path with appended the name of the property
                    string newCurrentPath = propertyInfo.Name;
                    newCurrentPath = currentPath + "_" + newCurrentPath;

                    // Create a structure of the child tables first
                    CreateStructure(newCurrentPath, currentType, gType, dataSet);

                    // Add a relation between this tables
                    var relParent = dataSet.Tables[currentPath].Columns[currentType.Name + "Id"];
                    var relChild = dataSet.Tables[newCurrentPath].Columns["ForeignId"];

                    // The relation is added only when both key columns exist, so a child type
                    // without a matching id column stays unlinked.
                    if (relParent != null && relChild != null)
                    {
                        dataSet.Relations.Add(currentPath + "2" + propertyInfo.Name, relParent, relChild);
                    }

                    // Planned Hours are building a tree. So we have to build a relation on itself so that the planning could have child plnannings. This can not be created by the upper step.
                    if (gType == typeof(Planning))
                    {
                        // planning tree is a selfreferencing relation.
                        DataTable table = dataSet.Tables[newCurrentPath];
                        DataColumn col = table.Columns["PlanningId"];
                        var relChild2 = table.Columns["ParentPlanningId"];
                        if (relChild2 == null)
                        {
                            relChild2 = table.Columns.Add("ParentPlanningId", typeof(Guid));
                        }

                        // Passing false creates no constraints, so a ParentPlanningId that matches
                        // no PlanningId row does not fail when rows are added.
                        dataSet.Relations.Add(newCurrentPath + "2" + newCurrentPath, col, relChild2, false);
                    }
                }
                else
                {
                    var dataType = propertyInfo.PropertyType;

                    if (dataType.IsGenericType && dataType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                        dataType = Nullable.GetUnderlyingType(dataType);
                    // Only readable properties become columns, because values are later read by
                    // reflection.
                    if (propertyInfo.CanRead)
                    {
                        var column = dataSet.Tables[currentPath];
                        if (!column.Columns.Contains(propertyInfo.Name))
                        {                            
                            column.Columns.Add(propertyInfo.Name, dataType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a property takes part in reports. Hidden is excluded, and Explicitly
        /// requires a ColumnInfoAttribute. Names ending in "_propertyname" or "id" are excluded
        /// regardless of case, e.g. "ContactId". CustomEntries counts only when the reflected type
        /// carries an ExpandTableNameAttribute.
        /// </summary>
        private bool IsReportProperty(PropertyInfo property)
        {
            Visiblity visiblity = MemberVisibilityAttribute.IsVisibleMember(property, Section.Report);

            switch (visiblity)
            {
                case Visiblity.Hidden:
                    return false;
                case Visiblity.Explicitly:
                    var attribute = Attribute.GetCustomAttribute(property, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
                    if (attribute == null)
                        return false;
                    break;
            }

            var propertyName = property.Name.ToLower();
            if (propertyName.EndsWith("_propertyname") || propertyName.EndsWith("id"))
                return false;

            if (propertyName == "customentries")
            {
                var at = Attribute.GetCustomAttribute(property.ReflectedType, typeof(ExpandTableNameAttribute)) as ExpandTableNameAttribute;
                if (at == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the first generic argument or the type itself. For example, a List&lt;Task&gt;
        /// property gives Task and a Contact property gives Contact.
        /// </summary>
        public Type GetGernericType(PropertyInfo pInfo)
        {
            Type[] genericArguments = pInfo.PropertyType.GetGenericArguments();
            if (genericArguments.Length == 0)
            {
                return pInfo.PropertyType;
            }
            else
            {
                return genericArguments[0];
            }
        }

        /// <summary>
        /// Builds the structure and adds one sample row per table. String columns get the
        /// translated label of their column name, value types get their default (0, false,
        /// Guid.Empty) and other types get DBNull.
        /// </summary>
        public DataSet GetDesignerData<T>()
            where T : DataSet
        {
            var dataSet = GetDataSetStructure<T>();
            foreach (DataTable table in dataSet.Tables)
            {
                var row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    if (column.DataType == typeof(string))
                    {
                        row[column] = ResourceManager.GetString(RESOURCES_REPORTING_FIELD_PREFIX + column.ColumnName);
                    }
                    else if (column.DataType.IsValueType)
                    {
                        // Creating an instance of a value type yields its default value, which
                        // keeps non-null columns valid in the sample row.
                        row[column] = Activator.CreateInstance(column.DataType);
                    }
                    else
                    {
                        row[column] = DBNull.Value;
                    }
                }
                table.Rows.Add(row);
            }



            return dataSet;
        }

        /// <summary>
        /// Wraps a single object in a one-item list so both overloads share the same loading path.
        /// </summary>
        public DataSet GetReportData(object rootObjects)
        {
            IList list = new List<object>();
            list.Add(rootObjects);
            return GetReportData(list);
        }

        /// <summary>
        /// Creates an empty structure, clears each project's report objects and then loads rows
        /// starting at the root table. The root table has no ForeignId column, so the Guid.Empty
        /// passed as parent id is not written anywhere.
        /// </summary>
        public DataSet GetReportData(IList rootObjects)
        {
            DataSet dataSet = GetDataSetStructure<DataSet>();

            foreach (var rootObject in rootObjects)
            {
                if (rootObject is Project)
                {
                    ((Project)rootObject).ClearReportObjects();
                }
            }

            BusinessObjectMetaData bom = new BusinessObjectMetaData(RootType);

            LoadDataSetContent(rootObjects, dataSet, bom.TableName, Guid.Empty);

            return dataSet;
        }

        /// <summary>
        /// Creates the data set type, builds tables from RootType and, for List &amp; Label only,
        /// registers variables and localized names; that step creates the engine if it does not
        /// exist yet.
        /// </summary>
        protected virtual DataSet GetDataSetStructure<T>() where T : DataSet
        {
            T dataSet = Activator.CreateInstance<T>();
            BusinessObjectMetaData bomd = new BusinessObjectMetaData(RootType);
            CreateStructure(bomd.TableName, null, RootType, (DataSet)dataSet);
            if (_reportEngine == ReportEngines.ListAndLabel)
            {
                DefineVariables();
                Localize(dataSet);
            }

            return dataSet;
        }

        /// <summary>
        /// Adds a row per item to the table at parentPath and descends into properties that carry a
        /// visibility or column attribute. Business object collections and CustomEntries are read
        /// through their reflected Count and int indexer; a non-null Contact is loaded as a
        /// one-item list. Children get the item's primary key as ForeignId. When no table exists at
        /// a path, no row is added but the recursion still descends.
        /// </summary>
        protected void LoadDataSetContent(IList list, DataSet ds, string parentPath, Guid parentId)
        {
            recordcount += list.Count;
            OnProgressChanged(recordcount, ResourceManager.GetString("EXPORT_ROWS_PROCESSED"));

            foreach (var item in list)
            {
                DataTable dt = ds.Tables[parentPath];
                AddDataToRow(dt, item, parentId);

                BusinessObjectMetaData bomd = new BusinessObjectMetaData(item.GetType());
                foreach (System.Reflection.PropertyInfo pInfo in bomd.PropertyInfos)
                {
                    // Only the first matching attribute is acted on; the break below stops the
                    // scan for this property.
                    foreach (var attri in pInfo.GetCustomAttributes(false))
                        if (attri is MemberVisibilityAttribute || attri is ColumnInfoAttribute)
                        {
                            if (BusinessObjectMetaData.IsGenericBusinessObjectType(pInfo.PropertyType) | pInfo.Name == "CustomEntries")
                            {
                                var collection = pInfo.GetValue(item, null);
                                var genericCollectionType = collection.GetType();
                                var propInfo = genericCollectionType.GetProperty("Count");
                                var count = (int)(propInfo.GetValue(collection, null));

                                List<object> subItems = new List<object>();

                                // Elements are fetched through the reflected Item(int) indexer, so
                                // any collection type with Count and such an indexer works.
                                for (int i = 0; i < count; i++)
                                {
                                    object subItem =
                                        genericCollectionType.GetProperty("Item", new Type[] { typeof(int) }).
                                        GetValue(collection, new object[] { i });

                                    subItems.Add(subItem);
                                }

                                // Items that are not business objects give children the empty Guid
                                // as parent id.
                                Guid parentObjectTypeId = item is BusinessObject ? ((BusinessObject)item).PrimaryKeyValue : Guid.Empty;

                                LoadDataSetContent(subItems, ds, parentPath + "_" + pInfo.Name, parentObjectTypeId);
                            }
                            else if (pInfo.PropertyType == typeof(Contact))
                            {
                                var collection = pInfo.GetValue(item, null);
                                if (collection != null)
                                {
                                    List<object> subItems = new List<object>();

                                    subItems.Add(collection);

                                    Guid parentObjectTypeId = item is BusinessObject ? ((BusinessObject)item).PrimaryKeyValue : Guid.Empty;

                                    LoadDataSetContent(subItems, ds, parentPath + "_" + pInfo.Name, parentObjectTypeId);
                                }
                            }
                            // One matching attribute is enough; the collection is loaded once.
                            break;
                        }
                }
            }
        }

        
        /// <summary>
        /// Fills one row: ForeignId gets parentId; custom expand columns take the expand matched by
        /// display name, with currency reduced to its value, lists to their selected item and dates
        /// to their date part. Other columns read the property of the same name. Null becomes
        /// DBNull. A row that breaks a constraint is dropped and loading continues.
        /// </summary>
        private void AddDataToRow(DataTable dataTable, object obj, Guid parentId)
        {
            // Returns without a row when the path has no table.
            if (dataTable == null) return;

            DataRow row = dataTable.NewRow();

            foreach (DataColumn col in dataTable.Columns)
            {
                if (col.ColumnName.Equals("ForeignId"))
                {
                    row[col] = parentId;
                    continue;
                }

                object value = null;
                if (col.ColumnName.StartsWith(CUSTOMEXPAND_PREFIX))
                {
                    BusinessObject bo = obj as BusinessObject;
                    if (bo == null)
                        continue;

                    // The column name minus the prefix is the display name, e.g.
                    // "__customfield__Budget" looks for the expand named "Budget".
                    CustomExpand expand = bo.CustomExpands.Find(expandObj => expandObj.DisplayName == col.ColumnName.Replace(CUSTOMEXPAND_PREFIX, String.Empty));
                    if (expand != null)
                    {
                        object expandValue = expand.GetValue();
                        expandValue = expandValue is IQCurrency ? ((IQCurrency)expandValue).Value : expandValue;
                        expandValue = expandValue is IQList ? ((IQList)expandValue).SelectedItem : expandValue;
                        expandValue = expandValue is DateTime ? ((DateTime)expandValue).Date : expandValue;
                        expandValue = expandValue is DateTimeOffset ? ((DateTimeOffset)expandValue).Date : expandValue;
                        value = expandValue;
                    }
                }
                else
                {
                    PropertyInfo pInfo = null;
                    try
                    {
                        pInfo = obj.GetType().GetProperty(col.ColumnName);
                        value = pInfo.GetValue(obj, null);
                    }
                    catch
                    {
                        pInfo = obj.GetType().GetProperty(col.ColumnName, col.DataType);
                        if (pInfo != null)
                        {
                            value = pInfo.GetValue(obj, null);
                        }
                    }
                }                

                if (value == null) value = DBNull.Value;

                row[col] = value;
            }

            
            try
            {
                dataTable.Rows.Add(row);
            }
            catch(System.Data.ConstraintException)
            {
                // multiple planning for one resource, dataset does not allow this, because resource is constraint
            }
        }

        /// <summary>
        /// Registers a label for every table, column and relation. Table names are split on '_' and
        /// each token is translated with the table prefix; tokens are joined by '.', except that
        /// ChangedBy, CreatedBy, Resource and Recipient are preceded by ':'. For example,
        /// "Project_Tasks_Resource" gives T(Project).T(Tasks):T(Resource). Relation names are split
        /// on '_' and '2', so "Project2Tasks" gives T(Project).T(Tasks).
        /// </summary>
        protected void Localize(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                string[] tableTokens = table.TableName.Split(new char[] { '_' });

                string Label = string.Empty;
                string delmiter = string.Empty;
                foreach (string token in tableTokens)
                {
                    // The separator is chosen per token before it is appended and then reset to
                    // '.', so only the named tokens get ':'.
                    if (token == "ChangedBy" || token == "CreatedBy" || token == "Resource" || token == "Recipient") delmiter = ":";
                    Label += delmiter + ResourceManager.GetString(RESOURCES_REPORTING_TABLE_PREFIX + token);
                    delmiter = ".";
                }

                // Existing entries are kept, so the first label registered for a name wins.
                if (!LLDictionary.Tables.Contains(table.TableName))
                {
                    LLDictionary.Tables.Add(table.TableName, Label);
                }
                
                foreach (DataColumn column in table.Columns)
                {
                    AddFieldTranslation(column.ColumnName);
                }
            }
            foreach (DataRelation relation in dataSet.Relations)
            {
                string[] relationTokens = relation.RelationName.Split(new char[] { '_', '2' });
                string Label = string.Empty;
                string delimiter = string.Empty;

                foreach (string token in relationTokens)
                {
                    Label += delimiter + ResourceManager.GetString(RESOURCES_REPORTING_TABLE_PREFIX + token);
                    delimiter = ".";
                }

                if (!LLDictionary.Relations.Contains(relation.RelationName))
                {
                    LLDictionary.Relations.Add(relation.RelationName, Label);
                }
            }
        }

        /// <summary>
        /// Builds the table label from the field prefix, not the table prefix, and adds it only for
        /// tables not yet in the dictionary.
        /// </summary>
        protected void AddTableTranslation(string tableName)
        {
            if (!LLDictionary.Tables.Contains(tableName))
            {
                string resourceKey = RESOURCES_REPORTING_FIELD_PREFIX + tableName;
                if (!ResourceManager.Contains(RESOURCES_REPORTING_FIELD_PREFIX + tableName))
                {
                    string fieldName = ResourceManager.GetString(resourceKey);
                    LLDictionary.Tables.Add(tableName, fieldName);
                }
            }
        }

        /// <summary>
        /// Only fields with a translation resource are registered, which is what lets
        /// LL_AutoDefineField hide untranslated fields.
        /// </summary>
        protected void AddFieldTranslation(string fieldName)
        {
            string resourceKey = RESOURCES_REPORTING_FIELD_PREFIX + fieldName;
            if (ResourceManager.Contains(resourceKey))
            {
                string val = ResourceManager.GetString(resourceKey);
                AddLLFieldTranslation(fieldName, val);
            }
        }

        /// <summary>
        /// Registers the identifier and two sort orders. For example, field "Name" with label
        /// "Title" gives "Name ASC" shown as "Title [+]" and "Name DESC" shown as "Title [-]".
        /// Nothing is added when the identifier already exists.
        /// </summary>
        protected void AddLLFieldTranslation(string fieldName, string value)
        {
            if (!LLDictionary.Identifiers.Contains(fieldName))
            {
                LLDictionary.Identifiers.Add(fieldName, value);
                string sortAsc = value + " [+]";
                string ascVal = fieldName + " ASC";
                if (!LLDictionary.SortOrders.Contains(ascVal))
                {
                    LLDictionary.SortOrders.Add(ascVal, sortAsc);
                }

                string sortDesc = value + " [-]";
                string descVal = fieldName + " DESC";
                if (!LLDictionary.SortOrders.Contains(descVal))
                {
                    LLDictionary.SortOrders.Add(descVal, sortDesc);
                }
            }
        }

        /// <summary>
        /// Reduces the report's used identifiers to distinct lowercased table names taken before
        /// the first dot. For example, "Project.Name" and "Project_Tasks.Title" give "project" and
        /// "project_tasks". The array follows HashSet enumeration order.
        /// </summary>
        protected string[] GetUsedFields(Report report)
        {
            HashSet<string> tables = new HashSet<string>();
            string file = string.Empty;

            try
            {
                foreach (var item in GetUsedFieldsFromReport(report))
                {
                    var field = item.Split('.')[0].ToLower();
                    if (!tables.Contains(field))
                    {
                        tables.Add(field);
                    }
                }
            }
            finally
            {
                // cleanup: delete the temporary report file
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }

            string[] fields = new string[tables.Count];
            tables.CopyTo(fields);

            return fields;
        }
                
        /// <summary>
        /// Any engine other than List &amp; Label is read as a DevExpress layout.
        /// </summary>
        private List<string> GetUsedFieldsFromReport(Report report)
        {
            switch (report.Engine)
            {
                case ReportEngines.ListAndLabel:
                    return GetUsedFieldsFromListLabelReport(report);                    
                default:
                    return GetUsedFieldsFromDevExpressReport(report);                    
            }
        }

        /// <summary>
        /// Loads the stored bytes as a DevExpress report and reads the fields from its layout.
        /// </summary>
        private List<string>GetUsedFieldsFromDevExpressReport(Report report)
        {            
            var xtraReport = XtraReport.FromStream(new MemoryStream(report.UncompressedData), true);
            return GetUsedFieldsFromDevExpressReport(xtraReport);
        }

        /// <summary>
        /// Reads the fields a DevExpress report uses from its layout: the data members its bands
        /// and controls are bound to and the fields named in its expressions ([Project.Name]).
        /// </summary>
        private List<string> GetUsedFieldsFromDevExpressReport(XtraReport xtraReport)
        {
            // The first pattern takes bracketed names with at least two dotted segments, so
            // "[Project.Name]" matches and "[Name]" does not. The second takes DataMember="…"
            // values. Names starting with "Parameters." are skipped, and duplicates are kept once
            // in order of first appearance.
            var fields = new List<string>();
            var layout = xtraReport.Layout ?? string.Empty;
            var references = System.Text.RegularExpressions.Regex.Matches(layout, "\\[([A-Za-z_]\\w*(?:\\.[A-Za-z_]\\w*)+)\\]")
                .Cast<System.Text.RegularExpressions.Match>()
                .Concat(System.Text.RegularExpressions.Regex.Matches(layout, "\\bDataMember\\s*=\\s*\"([^\"]+)\"")
                .Cast<System.Text.RegularExpressions.Match>());
            foreach (var reference in references)
            {
                var field = reference.Groups[1].Value;
                if (!field.StartsWith("Parameters.") && !fields.Contains(field))
                    fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// List &amp; Label reads used identifiers from a project file, so the report is first
        /// written to a temporary file.
        /// </summary>
        private List<string>GetUsedFieldsFromListLabelReport(Report report)
        {            
            var path =  GetReportFile(report);
            return LL.Core.LlGetUsedIdentifiers(path);
        }

        /// <summary>
        /// Builds a temp path from the sanitized report name and a timestamp formatted
        /// yyyyMMddhhmmss, with the 12-hour hh, plus ".inlooxreport", and repeats while such a file
        /// exists. Empty or missing report data throws ArgumentNullException before anything is
        /// saved.
        /// </summary>
        private string GetReportFile(Report report)
        {
            string tempFile = string.Empty;
            do
            {
                tempFile = Path.GetTempPath();
                tempFile += FileUtils.ReplaceInvalidCharacters("", report.Name, true);
                tempFile += string.Format("{0:yyyyMMddhhmmss}", DateTime.Now);
                File.Delete(tempFile);
                // Any ".tmp" in the path is removed before the report extension is appended.
                tempFile = tempFile.Replace(".tmp", "") + INLOOXREPORT_FILEEXTENSION;
            }
            while (new FileInfo(tempFile).Exists);

            if (report.UncompressedData == null || report.UncompressedData.Length == 0)
            {
                throw new ArgumentNullException("data");
            }

            report.SaveToFile(tempFile);

            return tempFile;
        }

        /// <summary>
        /// Writes the string value WizardNewProject under the List &amp; Label key in
        /// HKEY_CURRENT_USER before each engine is created. Argument, access, security and I/O
        /// failures are swallowed so engine creation goes on without the value; other exceptions
        /// propagate.
        /// </summary>
        private static void SetCombitRegistryValues()
        {
            //http://www.list-and-label.de/forum/friendlybb.php?file=viewtopic&t=366
            try
            {
                RegistryKey registryKey = Registry.CurrentUser;
                RegistryKey registryPath = registryKey.CreateSubKey("SOFTWARE\\combit\\CMBTLL\\OUTLOOK\\");
                registryPath.SetValue("WizardNewProject", "F", RegistryValueKind.String);

                registryPath.Flush();
                registryPath.Close();
                registryKey.Close();
            }
            catch (Exception ex)
            {
                if (ex is ArgumentException ||
                   ex is ArgumentNullException ||
                   ex is ObjectDisposedException ||
                   ex is UnauthorizedAccessException ||
                   ex is SecurityException ||
                   ex is IOException)
                {
                }
                else
                {
                    throw;
                }
            }
        }

        public ReportEngines ReportEngine
        {
            get 
            {
                return _reportEngine;
            }
        }

        

        /// <summary>
        /// Only for the List &amp; Label engine: disposes the bound data source if it is
        /// disposable, then the core and the engine. Disposing raises Disposed, which clears the
        /// caches. Because it goes through LL, a call with no cached engine creates one first and
        /// then disposes it.
        /// </summary>
        public void Dispose()
        {
            if (ReportEngine == ReportEngines.ListAndLabel)
            {
                if (LL.DataSource is IDisposable)
                    (LL.DataSource as IDisposable).Dispose();
            }

            if (ReportEngine == ReportEngines.ListAndLabel)
            {
                LL.Core.Dispose();
                LL.Dispose();
            }
            
        }

        /// <summary>
        /// Marks custom expand columns; TranslateField checks the same literal to recognize them.
        /// </summary>
        private static string CUSTOMEXPAND_PREFIX = @"__customfield__";


        /// <summary>
        /// Clears both caches so the next access to LL or LLDictionary builds new objects.
        /// </summary>
        private void _ll_Disposed(object sender, EventArgs e)
        {
            _llDictionary = null;
            _ll = null;
        }

        /// <summary>
        /// Binds GarraToModel as the report's data source. Any ObjectDataSource whose DataSource is
        /// the Contact type is replaced by the shared ContactDataSource under the original name, so
        /// bindings that use that name still resolve. The contact source is added only when the
        /// storage is empty; a non-empty storage without a Contact source gets nothing added.
        /// </summary>
        public void FillDataSource(XtraReport report, PrineNex.Common.Data.BusinessObjects.BusinessObjectList<PrineNex.GarraTo.Data.BusinessObjects.Project> bopl = null)
        {
            DataSet ili = GarraToModel(bopl);
            report.DataSource = ili;
            
            if (report.ComponentStorage.Count > 0)
            {
                for (int i = 0; i < report.ComponentStorage.Count; i++)
                {
                    var objectDataSource = report.ComponentStorage[i] as ObjectDataSource;
                    // Matches sources declared with the Contact type itself, not with a Contact
                    // instance.
                    if (objectDataSource != null && objectDataSource.DataSource as Type == typeof(Contact))
                    {
                        objectDataSource.DataSource = ContactDataSource.DataSource;
                        ContactDataSource.Name = objectDataSource.Name;
                        report.ComponentStorage[i] = ContactDataSource;
                    }
                }
            }
            else
            {
                report.ComponentStorage.Add(ContactDataSource);
            }
        }

        /// <summary>
        /// Data set that supplies DevExpress display names: the constant model name for the source
        /// and TranslateField for fields.
        /// </summary>
        public class GarraToDataSet : DataSet, DevExpress.Data.IDisplayNameProvider
        {
            private IQResourceManager ResourceManager
            {
                get
                {
                    return IQResourceManager.StringResources;
                }
            }

            public string GetDataSourceDisplayName()
            {
                return ReportingBase.DataSetName;
            }

            public string GetFieldDisplayName(string[] fieldAccessors)
            {
                return ReportingBase.TranslateField(fieldAccessors, ResourceManager);
            }
        }

        /// <summary>
        /// Contact object source shown under the translated "CURRENT_USER" name, with field names
        /// translated the same way as the model's.
        /// </summary>
        public class BindingContact : ObjectDataSource, DevExpress.Data.IDisplayNameProvider
        {
            private IQResourceManager ResourceManager
            {
                get
                {
                    return IQResourceManager.StringResources;
                }
            }

            public string GetDataSourceDisplayName()
            {
                return ResourceManager.GetString("CURRENT_USER");
            }

            public string GetFieldDisplayName(string[] fieldAccessors)
            {
                return ReportingBase.TranslateField(fieldAccessors, ResourceManager);
            }
        }

        /// <summary>
        /// Turns a DevExpress field path into a label or null. Parent, GanttModel and Reservations
        /// give null. The last accessor is split on '2' unless it ends in digits. Null is returned
        /// when the last part ends in Id or CustomEntries or occurs more than once. Parts are
        /// translated and joined by ':'. For example, "Project2Tasks" gives the table label for
        /// Tasks, because Project is skipped when there are several parts.
        /// </summary>
        public static string TranslateField(string[] fieldAccessors, IQResourceManager resourceManager)
        {
            string fieldName = fieldAccessors.Last();
            if (fieldName == "Parent" || fieldName == "GanttModel" || fieldName == "Reservations")
                return null;

            string[] parts = null;
            // Names ending in digits are kept whole, so "Text12" is not split into "Text1" and an
            // empty part.
            if (!System.Text.RegularExpressions.Regex.Match(fieldName, @"(\d+)$").Success)
            {
                parts = fieldAccessors.Last().Split('2');
            }
            else
            {
                parts = new[] { fieldName };
            }

            if (parts.Last().EndsWith("Id")
               || parts.Last().EndsWith("CustomEntries")
               || parts.Count(p => p == parts.Last()) > 1)
            {
                return null;
            }

            StringBuilder composedString = new StringBuilder();
            foreach (var item in parts)
            {
                if (parts.Length > 1 && item == "Project")
                    continue;

                // A custom field shows its display name without the prefix and ends the loop, so
                // later parts are ignored.
                if (item.Contains("__customfield__"))
                {
                    composedString.Append(item.Substring("__customfield__".Length));
                    composedString.Append(":");
                    break;
                }
                else
                {
                    // Names that contain '_' translate each token with the table prefix and rejoin
                    // them with '_'; a plain name prefers a field resource and falls back to the
                    // table resource.
                    var subParts = item.Split('_');
                    if (subParts.Length > 1)
                    {
                        foreach (var subPart in subParts)
                        {
                            composedString.Append(resourceManager.GetString(RESOURCES_REPORTING_TABLE_PREFIX + subPart)).Append("_");
                        }
                        composedString.Remove(composedString.Length - 1, 1);
                    }
                    else if (resourceManager.Contains(RESOURCES_REPORTING_FIELD_PREFIX + item))
                    {
                        composedString.Append(resourceManager.GetString(RESOURCES_REPORTING_FIELD_PREFIX + item));
                    }
                    else
                    {
                        composedString.Append(resourceManager.GetString(RESOURCES_REPORTING_TABLE_PREFIX + item));
                    }
                    composedString.Append(":");
                }
            }
            // Drops the trailing ':' left after the last part.
            composedString.Remove(composedString.Length - 1, 1);

            var retVal = composedString.ToString();

            // Any label containing "undefined" gives null instead of being shown.
            if (retVal.Contains("undefined"))
                return null;

            return retVal;
        }
    }    
}
