using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using combit.ListLabel21;
using PrineNex.GarraTo.Data.BusinessObjects;
using System.Linq;
using DevExpress.XtraRichEdit;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Utils;
using System.Collections;
using System.Text;

namespace PrineNex.GarraTo.Data.Reporting
{
    /// <summary>
    /// Provides basic functionality for exporting notifications using the given reports
    /// </summary>
    public class NotificationUtils : ReportingBase, IDisposable
    {
        // file extensions
        private const string INLOOXREPORT_FILEEXTENSION = ".inlooxnotification";
        /// <summary>
        /// Suffix added to the temp template name to form the export file that is read back and
        /// deleted after printing.
        /// </summary>
        private const string INLOOXREPORTRESULT_FILEEXTENSION = ".result";
        private const string INLOOXMAIL_FILEEXTENSION = ".inlooxmail";

        // resource key prefixes
        private const string RESOURCES_REPORTING_PREFIX = "Reporting.";
        /// <summary>
        /// These prefixes are kept with the other reporting resource keys; nothing in this class
        /// reads them directly.
        /// </summary>
        private const string RESOURCES_REPORTING_LABEL_PREFIX = "Reporting.Label.";
        private const string RESOURCES_REPORTING_FIELD_PREFIX = "Reporting.Label.Field.";

        /// <summary>
        /// Fixed at construction; RootType, the designer and printing all work on this one
        /// template.
        /// </summary>
        private IReportTemplate _template;
        /// <summary>
        /// Created lazily by Usedfields, so callers never get null even when no field was recorded.
        /// </summary>
        private List<string> _usedFields;

        #region Overrides
        /// <summary>
        /// Gets the type of the report instance.
        /// </summary>
        protected override Type RootType
        {
            // The runtime type of the template, not the interface, so each template class exposes
            // its own members to the report engine.
            get { return Template.GetType(); }
        }

        /// <summary>
        /// Gets a value indicating whether [silent export].
        /// </summary>
        public override bool SilentExport
        {
            // Always true: notifications are rendered in the background without dialogs.
            get { return true; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the template.
        /// </summary>
        protected IReportTemplate Template
        {
            get { return _template; }
        }

        /// <summary>
        /// Gets a list of the used fields in a template
        /// </summary>
        public List<string> Usedfields
        {
            get
            {
                if (_usedFields == null)
                {
                    _usedFields = new List<string>();
                }
                return _usedFields;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the NotificationUtils class
        /// </summary>
        /// <param name="template">the template to use</param>
        public NotificationUtils(IReportTemplate template) : base(ReportEngines.ListAndLabel, false)
        {
            // Data is assigned before the template is stored, so UncompressedData is ready for the
            // designer and for printing.
            template.AssignData();
            _template = template;
        }

        #endregion

        /// <summary>
        /// Displays the designer for the Notification.
        /// </summary>
        public bool DesignLLNotification()
        {
            bool result = false;
            // A local copy is needed because a property cannot be passed by ref; the result is
            // written back only when the designer reports success.
            var tmp = Template.UncompressedData;
            if (DesignLLReport(ref tmp, LlProject.Card))
            {
                Template.UncompressedData = tmp;
                // Only NotModified is raised to Modified, so a New or already Modified state is
                // left as it is and a new template still gets inserted rather than updated.
                if (Template.ObjectState == BusinessObjectState.NotModified)
                {
                    Template.ObjectState = BusinessObjectState.Modified;
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Workaround to prevent the default extensions
        /// </summary>
        /// <param name="projectType">Type of the project.</param>
        protected override void SetFileExtension(LlProject projectType)
        {
            // Notification templates and mail templates get different extensions, so a file made
            // for one kind is not offered when designing the other.
            string fileExtension = Template is Notification ? INLOOXREPORT_FILEEXTENSION : INLOOXMAIL_FILEEXTENSION;
            // The engine takes the extension without its leading dot, for example ".inlooxmail"
            // becomes "inlooxmail".
            fileExtension = fileExtension.Replace(".", string.Empty);
            // Card and List projects both get the extension, so the designer uses it whichever
            // project type is opened.
            LL.Core.LlSetFileExtensions(LlProject.Card, fileExtension, string.Empty, string.Empty);
            LL.Core.LlSetFileExtensions(LlProject.List, fileExtension, string.Empty, string.Empty);
        }

        /// <summary>
        /// Sets the prohibited actions.
        /// </summary>
        protected override void SetProhibitedActions()
        {
            // Wizards, object types and editor actions that a notification template does not
            // support are removed from the designer.
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.WzdNewDetachedTable);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.WzdNewGroupHeader);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.WzdNewFrame);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangeTableObject);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangePictureObject);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangeCrossTabObject);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangeObjectBarcode);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.DatabaseImportDemoXml);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.WzdNewChart);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangeChart);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.CreateChart);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.FileImportListLabel5);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.SelectInvalidTextMarker);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectEditTitleBarText);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectEditMenuText);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectEditStatusBarText);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectAddToolbox);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectAssignProperties);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectInsertFile);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectInsertTable);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ObjectDistribute);
            // ChangeChart was already added above; the same action appears twice in the list.
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ChangeChart);
            LL.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.PrintEditor);
            // Prevent (Win7 only) the taskdialog about an unknown printer.
            LL.Core.LlSetOption(LlOption.TaskDialog, 0);
            // We want to use selection in preview to copy text
            LL.Core.LlSetOption(LlOption.DesignIsEnabled, 1);
            // Disable printerselection before printing, only hidden button
            LL.Core.LlSetOption(LlOption.Showprinterdialog, 0);
            // Predefined engine variables are hidden and the rest are sorted, so the variable list
            // shows only the template fields, in order.
            LL.Core.LlSetOption(LlOption.ShowPredefVars, 0);
            LL.Core.LlSetOption(LlOption.SortVariables, 1);

            //We need this variables for easy use in set templates and in PIN
            LL.ProjectParameters.NewParameter("LL.MAIL.To", "");
            // Declared empty so templates can set the mail and fax parameters themselves, and the
            // keys exist even when a template leaves them unset.
            LL.ProjectParameters.NewParameter("LL.MAIL.CC", "");
            LL.ProjectParameters.NewParameter("LL.MAIL.BCC", "");
            LL.ProjectParameters.NewParameter("LL.MAIL.From", "");
            LL.ProjectParameters.NewParameter("LL.MAIL.ReplyTo", "");
            LL.ProjectParameters.NewParameter("LL.MAIL.Subject", "");

            LL.ProjectParameters.NewParameter("LL.FAX.Queue", "");
            LL.ProjectParameters.NewParameter("LL.FAX.RecipNumber", "");
            LL.ProjectParameters.NewParameter("LL.FAX.RecipName", "");
            LL.ProjectParameters.NewParameter("LL.FAX.SenderName", "");
            LL.ProjectParameters.NewParameter("LL.FAX.SenderCompany", "");
            LL.ProjectParameters.NewParameter("LL.FAX.SenderDepartment", "");
            LL.ProjectParameters.NewParameter("LL.FAX.SenderBillingCode", "");
        }

        /// <summary>
        /// Gets the notfication text, sets the text encoding to UTF-8.
        /// </summary>
        /// <param name="resultTextFormat">text format</param>
        /// <returns>returns the rendered text </returns>
        public string GetNotficationText(ResultTextFormat resultTextFormat)
        {
            // A fresh temp path with the result suffix for each call, so parallel renders never
            // share an output file.
            string sNotificationFileName = GetTemplateFileName() + INLOOXREPORTRESULT_FILEEXTENSION;
            try
            {
                //Lock List & Label instance to make it thread safe
                lock (LL)
                {
                    // Data is built inside the lock because variables are defined on the shared
                    // engine instance.
                    DataSet ds = GetReportData(Template);

                    // Options from an earlier export are cleared first so a previous target or
                    // path cannot carry over.
                    LL.ExportOptions.Clear();
                    switch(resultTextFormat)
                    {
                        // Plain text is exported as HTML and turned into text after reading,
                        // because the export has no plain text target.
                        case ResultTextFormat.Text:
                            LL.ExportOptions.Add(LlExportOption.Target, "HTML");
                            break;

                        case ResultTextFormat.RTF:
                            LL.ExportOptions.Add(LlExportOption.Target, "RTF");
                            break;

                        case ResultTextFormat.HTML:
                            LL.ExportOptions.Add(LlExportOption.Target, "HTML");
                            break;
                    }
                    
                    LL.ExportOptions.Add(LlExportOption.Filename, Path.GetFileName(sNotificationFileName));
                    LL.ExportOptions.Add(LlExportOption.DestinationPath, Path.GetDirectoryName(sNotificationFileName));
                    // The target directory is the shared temp folder, so it is not cleared before
                    // export.
                    LL.ExportOptions.Add(LlExportOption.ClearExportDir, "0");
                    using (var mem = new MemoryStream(Template.UncompressedData))
                    {
                        LL.DataSource = ds;
                        // Prints the Card project from the in-memory template; the engine writes
                        // its result to the file path set above.
                        LL.Print(LlProject.Card, mem);
                    }
                }
            }
            catch (LL_User_Aborted_Exception)
            {
            }
            catch (Exception ex)
            {
                // throw ex resets the stack trace to this line; a user abort, by contrast, is
                // swallowed, and the method then returns whatever file exists or an empty string.
                throw ex;
            }

            // No result file, for example after an abort, gives an empty string instead of an
            // exception.
            var fileInfo = new FileInfo(sNotificationFileName);
            if (fileInfo.Exists)
            {
                try
                {
                    string notificationResult = GetFileAsString(sNotificationFileName);
                    if (resultTextFormat == ResultTextFormat.Text)
                    {
                        notificationResult = TextConverter.HTMLToPlainText(notificationResult);
                    }
                    // NUL characters are removed from the result read back from the export.
                    return notificationResult.Replace("\0", string.Empty);
                }
                finally
                {
                    // Runs even when reading or converting throws, so the temp result never stays
                    // on disk.
                    File.Delete(sNotificationFileName);
                }
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Defines all variables gathered in this class and its base classes
        /// </summary>
        protected override void DefineVariables()
        {
            // Base variables are defined first; the template's own properties follow, and a name
            // already defined is skipped rather than overwritten.
            base.DefineVariables();
            DefineVariables(Template as BusinessObject, string.Empty);
        }

        /// <summary>
        /// Adding Variables to DataSource
        /// </summary>
        /// <param name="businessObject">The business object whose properties are added.</param>
        /// <param name="prefix">The prefix of the variable names.</param>
        private void DefineVariables(BusinessObject businessObject, string prefix)
        {
            // A null template or a null Contact property adds nothing.
            if (businessObject == null) { return; }
            foreach (PropertyInfo info in new BusinessObjectMetaData(businessObject.GetType()).PropertyInfos)
            {
                if (Visiblity.Both == MemberVisibilityAttribute.IsVisibleMember(info, Section.ReportFields))
                {
                    // Nested business objects are skipped, except Contact, which is flattened
                    // below under the property name as prefix.
                    if (!BusinessObjectMetaData.IsGenericBusinessObjectType(info.PropertyType) && info.PropertyType != typeof(Contact))
                    {
                        string propertyName = info.Name;
                        object value = info.GetValue(businessObject, null);
                        // Workaround to make filters work with a nullable value which is null
                        // .. Cast to the correct type which is nullable, so List & Label can determinate the type
                        if (value == null)
                        {
                            if (info.PropertyType.IsGenericType && info.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                            {
                                // A null Nullable<T> becomes default(T), for example 0 for int?,
                                // so the engine still sees a typed value.
                                value = Activator.CreateInstance(Nullable.GetUnderlyingType(info.PropertyType));
                            }
                            else
                            {
                                //Use NULL because PIN likes this instead of empty
                                value = "(NULL)";
                            }
                        }

                        // The translation is added even when the variable name already exists and
                        // the add is skipped.
                        AddFieldTranslation(propertyName);
                        string definedName = string.Empty;
                        // A prefix of only spaces counts as no prefix.
                        if (prefix.Trim() != string.Empty)
                        {
                            // Nested names are built as prefix.property, for example a Contact
                            // property named Owner gives "Owner.Name".
                            definedName = prefix + ".";
                        }

                        // Adding objects to data source
                        if (!LLDictionary.Variables.Contains(definedName + propertyName))
                        {
                            LLDictionary.Variables.Add(definedName + propertyName, value);
                        }
                    }
                    else if (info.PropertyType == typeof(Contact))
                    {
                        BusinessObject subLevel = info.GetValue(businessObject, null) as BusinessObject;
                        string prefixAppend = info.Name;
                        // Only one level is flattened here: the recursive call starts with the
                        // property name alone, so a Contact inside a Contact gets that inner name
                        // as its prefix, not a two-part one.
                        DefineVariables(subLevel, prefixAppend);
                    }
                }
            }

        }

        /// <summary>
        /// Reads a file and returns the content as string.
        /// </summary>
        /// <param name="notificationFileName">Name of the template file.</param>
        /// <returns>The file content, or an empty string if the file does not exist.</returns>
        private string GetFileAsString(string notificationFileName)
        {
            var templateInfo = new FileInfo(notificationFileName);
            if (templateInfo.Exists)
            {
                // Read as UTF-8 to match the encoding of the exported file.
                return File.ReadAllText(notificationFileName, System.Text.Encoding.UTF8);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the a unique template file.
        /// </summary>
        private string GetTemplateFileName()
        {
            string sNotificationFileName = string.Empty;
            do
            {
                // GetTempFileName creates an empty file; it is deleted at once so only the name is
                // kept, with ".tmp" swapped for the template extension.
                sNotificationFileName = Path.GetTempFileName();
                File.Delete(sNotificationFileName);
                // Replace removes every ".tmp" in the path, not only the final extension.
                sNotificationFileName = sNotificationFileName.Replace(".tmp", "") + INLOOXREPORT_FILEEXTENSION;
            } while (new FileInfo(sNotificationFileName).Exists);
            return sNotificationFileName;
        }
    }
}
