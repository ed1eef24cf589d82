/*
 * Decides where a project's documents are stored, places files there, and manages the project's
 * mind maps. AddDocument fills a Document's store fields for one of four operations, copies files
 * through the document service, SharePoint or a file share as needed, and adds the document to
 * Documents. CreateDefaultStore builds the store location from the configured rules via
 * ReplaceProjectTags and SetDefaultFileStore or SetDefaultSPSStore. It then creates the library or
 * directory, the root folder object and the configured subfolders. DocumentFolder,
 * IsSPSDocumentStore and the SPS fields are written by the setters and read by the copy and folder
 * methods, so a store must be set before files are copied. Mind maps load lazily on first access
 * to MindMaps, and UpdateMindmaps and LockMindMaps act only on a list that is already loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.SharePoint;
using PrineNex.Common.Utils;
using PrineNex.Common.Web.Azure;
using PrineNex.Common.Windows;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.Web.Clients;
using Document = PrineNex.GarraTo.Data.BusinessObjects.Document;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// BusinessObject for Project
    /// </summary>
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region public

        /// <summary>
        /// Either copies the file to the store and then adds it.
        /// Or just adds it as hyperlink.
        /// </summary>
        /// <param name="document">this maybe null</param>
        /// <param name="documentFolder">This is not allowed to be null. Will throw an exception if it is.</param>
        private Document AddDocument(Document document, string sourceFile, DocumentFileOperation documentFileOperation, DocumentFolder documentFolder, ref CopyToStoreResult result)
        {
            // With no document given, a new Document bound to this project is filled in and
            // returned.
            if (document == null)
                document = new Document(this);

            // For the root folder subFolder stays empty, so files land directly in the store path;
            // other folders give a path relative to the store.
            string subFolder = string.Empty;
            if (!documentFolder.IsRootFolder())
            {
                string folderPath = documentFolder.FolderPath;
                string refFolderPath = this.DocumentFolder;
                // The store path gets a trailing separator matching the store kind ("/" for
                // SharePoint, "\" for files) so the relative part has no leading separator.
                // Example: store "D:\Store\P1", folder path "D:\Store\P1\Plans\A" gives
                // refFolderPath "D:\Store\P1\" and subFolder "Plans\A".
                refFolderPath = refFolderPath.EndsWith((this.IsSPSDocumentStore == true) ? "/" : "\\") ? refFolderPath : refFolderPath + ((this.IsSPSDocumentStore == true) ? "/" : "\\");
                subFolder = folderPath.Replace(refFolderPath, string.Empty);
            }

            switch (documentFileOperation)
            {
                #region Copy a local file into the store and add a version to it later
                // Copies a local file into the project store; on failure the method returns null
                // and result carries the copy outcome back to the caller.
                case DocumentFileOperation.FileToStore:
                    FileInfo localFile = new FileInfo(sourceFile);
                    // The source is checked before any field of the document is changed.
                    if (!localFile.Exists)
                        throw new Exception("Source file doesn't exist!");

                    document.ProjectId = this.ProjectId;
                    document.DocumentFolder = documentFolder;
                    document.DocumentFolderId = documentFolder.DocumentFolderId;

                    // Link and SharePoint fields are cleared so a reused document does not keep
                    // values from an earlier link.
                    document.IsInternetLink = false;
                    document.IsSPSDocument = false;
                    document.SPSSite = string.Empty;
                    document.SPSSubfolders = string.Empty;
                    document.SPSDocumentLibrary = string.Empty;

                    document.SubFolder = subFolder;

                    // Document service or cloud role: FullName is set to the source path before
                    // VersionateDocument, so versioning works on the local file.
                    if (UseDocumentServiceApi || RoleEnvironment.IsAvailable)
                    {
                        document.FullName = sourceFile;
                        VersionateDocument(document);

                        // Outside the cloud role the file is uploaded through the service client,
                        // and any result other than Copied aborts with null. File.Copy without an
                        // overwrite flag throws IOException if TempFolderPath already exists.
                        if (!RoleEnvironment.IsAvailable)
                        {
                            result = DocumentServiceClient.Current.Upload(document);
                            if (result != CopyToStoreResult.Copied)
                                return null;
                            File.Copy(document.FullName, document.TempFolderPath);
                        }

                        document.UpdateFileInfo();
                    }
                    else
                    {
                        // The destination is chosen by CopyFileToProjectStore from
                        // IsSPSDocumentStore; the returned path becomes the document's FullName.
                        string destFile = CopyFileToProjectStore(sourceFile, subFolder, ref result);

                        // SharePoint success is read from result, which CopyFileToSPSStore sets.
                        // The file store branch does not assign result, so success there is judged
                        // by a non-empty destination path.
                        if (IsSPSDocumentStore == true)
                        {
                            if (result != CopyToStoreResult.Copied)
                                return null;

                            document.IsSPSDocument = true;
                            document.SPSSite = this.SPSSite;
                            document.SPSSubfolders = this.SPSSubfolders;
                            document.SPSDocumentLibrary = this.SPSDocumentLibrary;
                        }
                        else if (String.IsNullOrEmpty(destFile))
                        {
                            return null;
                        }

                        document.IsStandardFile = true;
                        document.FullName = destFile;
                        document.UpdateFileInfo();
                    }
                    break;
                #endregion

                #region Just add the file as link to a local file
                // The document points at the source file in place; nothing is copied and no
                // subfolder is recorded.
                case DocumentFileOperation.FileAsLink:
                    document.IsInternetLink = false;
                    document.IsStandardFile = true;
                    document.IsFileLink = true;
                    document.FullName = sourceFile;
                    document.DocumentFolder = documentFolder;
                    document.DocumentFolderId = documentFolder.DocumentFolderId;
                    document.ProjectId = this.ProjectId;

                    document.UpdateFileInfo();
                    break;
                #endregion

                #region Just add the file as internet link
                // sourceFile is not used here: FullName and the link fields already on the
                // document are kept, and UpdateFileInfo runs before project and folder are
                // assigned.
                case DocumentFileOperation.InternetLink:
                    document.UpdateFileInfo();
                    document.ProjectId = this.ProjectId;
                    document.DocumentFolder = documentFolder;
                    document.DocumentFolderId = documentFolder.DocumentFolderId;
                    document.IsFileLink = false;
                    break;
                #endregion

                #region Just add the file as SharePoint link
                // Records a file that already lives in SharePoint, taking site, library and
                // subfolders from this project's store settings. The parent is set before
                // UpdateFileInfo runs.
                case DocumentFileOperation.SPSLink:
                    document.IsInternetLink = false;
                    document.DocumentFolder = documentFolder;
                    document.DocumentFolderId = documentFolder.DocumentFolderId;
                    document.IsStandardFile = true;
                    document.IsSPSDocument = true;
                    document.SPSSite = this.SPSSite;
                    document.SPSSubfolders = this.SPSSubfolders;
                    document.SPSDocumentLibrary = this.SPSDocumentLibrary;
                    document.FullName = sourceFile;
                    document.ProjectId = this.ProjectId;

                    document.SetParentBusinessObject(this);
                    document.UpdateFileInfo();
                    break;
                    #endregion
            }

            // The Documents list object itself is the lock, so concurrent callers cannot add the
            // same document twice. Contains blocks duplicates, and SkipInsert lets a caller get a
            // filled document without it being listed.
            var documentsLock = (object) this.Documents;
            lock (documentsLock)
            {
                if (!document.SkipInsert && !Documents.Contains(document))
                    Documents.Add(document);
            }


            return document;
        }

        /// <summary>
        /// Registers (and where possible creates) an empty folder given relative to the store.
        /// result is set to NotCopied at the start and no branch below changes it. An empty
        /// subfolder does nothing.
        /// </summary>
        public void AddEmptyFolders(string sourcePath, string subfolder, ref CopyToStoreResult result)
        {
            result = CopyToStoreResult.NotCopied;

            if (String.IsNullOrEmpty(subfolder))
            {
                return;
            }

            if (IsSPSDocumentStore == true)
            {
                // SharePoint: the relative path is converted to URI form and appended to
                // SPSSubfolders, and the whole chain is created in the project's library.
                var explorer = new SharePointExplorer();
                string templateSPSDocLibSite = FileUtils.BuildSPSDocumentLibraryUrl(SPSSite, SPSDocumentLibrary);
                subfolder = FileUtils.ConvertPathToUri(subfolder);
                string templateSPSSubfolders = FileUtils.BuildSPSSubFolders(SPSSubfolders, subfolder);

                explorer.CreateSubFolders(new Uri(SPSSite), new Uri(templateSPSDocLibSite), templateSPSSubfolders);
            }
            else
            {
                if (this.UseDocumentServiceApi)
                {
                    // Document service: folders exist only as folder objects, so an existing node
                    // path (compared lower-cased) ends the call; otherwise the folder and any
                    // missing parents are added to DocumentFolders.
                    if (this.DocumentFolders.Any(d => d.GetNodePath().ToLower() == subfolder.ToLower()))
                        return;

                    PrineNex.GarraTo.Data.BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder(
                        new DirectoryInfo(this.DocumentFolder + subfolder).FullName, this.ProjectId, this.DocumentFolders,
                        this.DocumentFolder, false);
                }
                else
                {
                    // File store: the directory is created only when the source folder exists and
                    // the target is missing. The folder object is registered in both cases.
                    var sourceFolder = new DirectoryInfo(sourcePath);
                    var destFolder = new DirectoryInfo(this.DocumentFolder + subfolder);
                    if (sourceFolder.Exists && !destFolder.Exists)
                    {
                        destFolder.Create();
                    }

                    PrineNex.GarraTo.Data.BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder(destFolder.FullName, this.ProjectId, this.DocumentFolders,
                        this.DocumentFolder, false);
                }
            }
        }


        /// <summary>
        /// Returns folderName passed through FileUtils.ReplaceInvalidCharacters with an empty first
        /// argument, not a yes/no answer.
        /// </summary>
        private string IsFolderNameValid(string folderName)
        {
            Path.GetInvalidPathChars();

            return FileUtils.ReplaceInvalidCharacters("", folderName, false);
        }

        /// <summary>
        /// Copies and versions a file into the project's SharePoint library and returns the stored
        /// path. It returns an empty string on a reported error and null on access or not-found
        /// failures.
        /// </summary>
        internal string CopyFileToSPSStore(string sourceFile, string subFolder, ref CopyToStoreResult result)
        {
            string destFile = "";
            string returnString = "";

            try
            {
                returnString = FileUtils.CopyVersionateFileToSPSStore(sourceFile, SPSSite, SPSDocumentLibrary, SPSSubfolders, subFolder, ref result);
                destFile = returnString;

                // An "Error:" prefix marks a failure reported as text: Substring(6) drops the
                // six-character prefix before the message is shown, and the call reports NotCopied
                // with an empty path.
                if (returnString.StartsWith("Error:"))
                {
                    MessageBox.Show(returnString.Substring(6), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    destFile = "";
                    result = CopyToStoreResult.NotCopied;
                }
            }
            catch (Exception ex)
            {
                // Under the business logic test configuration exceptions propagate instead of
                // opening dialogs.
                if (AppConfig.Application == AppKeys.BusinessLogicTest)
                {
                    throw (ex);
                }
                // Access-denied and not-found failures are shown to the user and turned into a
                // null path; any other exception is rethrown.
                if (ex is System.UnauthorizedAccessException)
                {
                    string titleText = ResourceManager.GetString("DOCUMENTFOLDER_ACCESS_DENY");
                    MessageBox.Show(ex.Message, titleText, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return null;
                }
                if (ex is DirectoryNotFoundException || ex is DriveNotFoundException)
                {
                    string titleText = ResourceManager.GetString("DOCUMENTFOLDER_NOTFOUND");
                    MessageBox.Show(ex.Message, titleText, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return null;
                }

                throw ex;
            }

            return destFile;
        }

        /// <summary>
        /// Copies and versions a file into the store folder on disk and returns the new path.
        /// result is passed in but not assigned here.
        /// </summary>
        private string CopyFileToFileStore(string sourceFile, string subFolder, ref CopyToStoreResult result)
        {
            string destFile = "";

            try
            {
                // Path.Combine returns subFolder alone if it is rooted; with an empty subFolder
                // the file goes straight into DocumentFolder.
                string storeFolder = Path.Combine(this.DocumentFolder, subFolder);
                destFile = FileUtils.CopyVersionateFileToFileStore(sourceFile, storeFolder);
            }
            catch (Exception ex)
            {
                if (AppConfig.Application == AppKeys.BusinessLogicTest)
                    throw;

                if (ex is System.UnauthorizedAccessException)
                {
                    string titleText = ResourceManager.GetString("DOCUMENTFOLDER_ACCESS_DENY");
                    MessageBox.Show(ex.Message, titleText, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return null;
                }
                // DirectoryNotFoundException and DriveNotFoundException derive from IOException,
                // so this test also catches locked or otherwise failed copies. The message appends
                // the target folder so the user sees where the copy failed.
                if (ex is DirectoryNotFoundException || ex is DriveNotFoundException || ex is IOException)
                {
                    string titleText = ResourceManager.GetString("DOCUMENTFOLDER_NOTFOUND");
                    string folder = Path.Combine(this.DocumentFolder, subFolder);
                    MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + folder, titleText, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return null;
                }

                throw;
            }

            return destFile;
        }
        /// <summary>
        /// Any IsSPSDocumentStore value other than true routes the copy to the file store.
        /// </summary>
        private string CopyFileToProjectStore(string sourceFile, string subFolder, ref CopyToStoreResult result)
        {
            if (IsSPSDocumentStore == true)
            {
                return CopyFileToSPSStore(sourceFile, subFolder, ref result);
            }

            return CopyFileToFileStore(sourceFile, subFolder, ref result);
        }

        /// <summary>
        /// Normalises the SharePoint template, fills project tags, stores the result as this
        /// project's SharePoint store and returns the combined path. Example: site "S", library
        /// "Docs/", subfolders "Proj/&lt;PROJECT_NUMBER&gt;" with Number "P1" give "S/", "Docs" and
        /// "/Proj/P1", so the path is "S/Docs/Proj/P1".
        /// </summary>
        public string SetDefaultSPSStore(string templateSite, string templateDocumentLibrary, string templateSubfolders)
        {
            string path = "";
            templateSite = templateSite.Trim();
            if (!templateSite.EndsWith("/")) { templateSite = templateSite + "/"; }
            // Every "/" is removed from the library name, because a library is a single level.
            templateDocumentLibrary = templateDocumentLibrary.Replace("/", "").Trim();
            templateSubfolders = templateSubfolders.Trim();
            if (!templateSubfolders.StartsWith("/")) { templateSubfolders = "/" + templateSubfolders; }
            if (!templateSubfolders.EndsWith("/")) { templateSubfolders = templateSubfolders + "/"; }

            // With isSharePoint true, "/" inside tag values becomes "_", so a project value cannot
            // add extra folder levels.
            templateDocumentLibrary = this.ReplaceProjectTags(templateDocumentLibrary, true);
            templateDocumentLibrary = SharePointExplorer.WashInvalidSharepointCharacters(templateDocumentLibrary);

            templateSubfolders = this.ReplaceProjectTags(templateSubfolders, true);
            templateSubfolders = SharePointExplorer.WashInvalidSharepointCharacters(templateSubfolders);
            // SPSSubfolders is kept with a leading slash and without a trailing one, so later
            // joins add their own separator.
            if (templateSubfolders.EndsWith("/"))
            {
                templateSubfolders = templateSubfolders.Substring(0, templateSubfolders.LastIndexOf("/"));
            }

            IsSPSDocumentStore = true;
            SPSSite = templateSite;
            SPSDocumentLibrary = templateDocumentLibrary;
            SPSSubfolders = templateSubfolders;

            path = templateSite + templateDocumentLibrary + templateSubfolders;

            DocumentFolder = path;
            return path;
        }

        /// <summary>
        /// Builds the file store path as basePath plus the tag-filled template and makes it the
        /// project's store, switching IsSPSDocumentStore off. On an Azure connection basePath is
        /// used as is and the template is ignored.
        /// </summary>
        public string SetDefaultFileStore(string basePath, string templateString)
        {
            string path = "";

            // Outside Azure an empty or blank template is rejected before any state is changed.
            if (!GarraToPMModelConnection.Current.IsAzure && string.IsNullOrEmpty(templateString.Trim()))
            {
                throw new ArgumentNullException("documentFolder");
            }

            if (!GarraToPMModelConnection.Current.IsAzure)
            {
                templateString = templateString.Trim();

                if (!templateString.EndsWith("\\"))
                {
                    templateString += "\\";
                }
                templateString = ReplaceProjectTags(templateString, false);
                templateString = FileUtils.CleanFileName(templateString, "_");

                // One trailing backslash is cut from basePath and one leading backslash from the
                // template so they join with a single separator. Example: "D:\Store\" and "\P1\"
                // give "D:\Store\P1\".
                if (basePath.EndsWith("\\"))
                    basePath = basePath.Remove(basePath.Length - 1, 1);

                if (templateString.StartsWith("\\"))
                    templateString = templateString.Remove(0, 1);

                path = basePath + "\\" + templateString;
            }
            else
            {
                path = basePath; //don't use the rule for the azure cloud
            }

            DocumentFolder = path;
            IsSPSDocumentStore = false;

            return path;
        }

        /// <summary>
        /// Fills the tags &lt;PROJECT_NAME&gt;, &lt;PROJECT_NUMBER&gt;, &lt;COMPANY_NAME&gt;,
        /// &lt;COMPANY_NUMBER&gt;, &lt;CURRENT_YEAR&gt; and &lt;DIVISION&gt; in a template. Null
        /// project values count as empty, and a null template yields an empty string. Matching is
        /// case-sensitive, so "&lt;project_name&gt;" is left unchanged.
        /// </summary>
        private string ReplaceProjectTags(string templateString, bool isSharePoint)
        {
            var projectName = (this.Name != null ? this.Name : string.Empty);
            var projectNumber = (this.Number != null ? this.Number : string.Empty);
            var companyName = (this.ClientName != null ? this.ClientName : string.Empty);
            var companyNumber = (this.ClientNumber != null ? this.ClientNumber : string.Empty);
            var division = (this.DivisionName != null ? this.DivisionName : string.Empty);

            // The character replaced in values depends on the target: "/" for SharePoint paths,
            // ":" for file paths. Example: Number "A/7:2" becomes "A_7:2" for SharePoint and
            // "A/7_2" for files.
            if (isSharePoint)
            {
                projectName = projectName.Replace("/", "_");
                projectNumber = projectNumber.Replace("/", "_");
                companyName = companyName.Replace("/", "_");
                companyNumber = companyNumber.Replace("/", "_");
                division = division.Replace("/", "_");
            }
            else
            {
                projectName = projectName.Replace(":", "_");
                projectNumber = projectNumber.Replace(":", "_");
                companyName = companyName.Replace(":", "_");
                companyNumber = companyNumber.Replace(":", "_");
                division = division.Replace(":", "_");
            }

            // <CURRENT_YEAR> comes from the local clock at the moment of the call.
            return (templateString != null ? templateString.Replace("<PROJECT_NAME>", projectName) : string.Empty)
                .Replace("<PROJECT_NUMBER>", projectNumber)
                .Replace("<COMPANY_NAME>", companyName)
                .Replace("<COMPANY_NUMBER>", companyNumber)
                .Replace("<CURRENT_YEAR>", DateTime.Now.Year.ToString())
                .Replace("<DIVISION>", division);
        }


        /// <summary>
        /// Lists each tag present in the template whose project value is null or empty, so a caller
        /// can refuse to build a path with blank segments. &lt;CURRENT_YEAR&gt; is not checked
        /// because it is filled from the clock.
        /// </summary>
        public List<string> DetectEmptyTagFields(string templateString)
        {
            var emptyTags = new List<string>();

            if (templateString.Contains("<PROJECT_NAME>"))
            {
                if (String.IsNullOrEmpty(this.Name))
                    emptyTags.Add("<PROJECT_NAME>");
            }

            if (templateString.Contains("<PROJECT_NUMBER>"))
            {
                if (String.IsNullOrEmpty(this.Number))
                    emptyTags.Add("<PROJECT_NUMBER>");
            }

            if (templateString.Contains("<COMPANY_NAME>"))
            {
                if (String.IsNullOrEmpty(this.ClientName))
                    emptyTags.Add("<COMPANY_NAME>");
            }

            if (templateString.Contains("<COMPANY_NUMBER>"))
            {
                if (String.IsNullOrEmpty(this.ClientNumber))
                    emptyTags.Add("<COMPANY_NUMBER>");
            }

            if (templateString.Contains("<DIVISION>"))
            {
                if (String.IsNullOrEmpty(this.DivisionName))
                    emptyTags.Add("<DIVISION>");
            }

            return emptyTags;
        }


        /// <summary>
        /// Uses the project's own UseDocumentServiceApi setting to choose the mode.
        /// </summary>
        public ProjectStoreCreateResult CreateDefaultStore()
        {
            return CreateDefaultStore(this.UseDocumentServiceApi);
        }

        /// <summary>
        /// Creates the project store from the configured rules and reports success, a lock holder,
        /// empty tags, an unknown failure or an exception. The previous store settings are captured
        /// first so the finally block can put them back.
        /// </summary>
        public ProjectStoreCreateResult CreateDefaultStore(bool webServiceApi)
        {
            var createdSubfolders = false;

            bool isDocumentsFolderEmpty = String.IsNullOrEmpty(this.DocumentFolder);
            string previousDocumentFolder = this.DocumentFolder;
            var previousIsSPSDocumentStore = this.IsSPSDocumentStore;
            var previousSPSSite = this.SPSSite;
            var previousSPSDocumentLibrary = this.SPSDocumentLibrary;
            var previousSPSSubfolders = this.SPSSubfolders;
            string storeFolder = string.Empty;

            // A locked project returns the lock holder; nothing has been changed yet, so the
            // finally block restores the same values.
            if (this.IsLocked)
            {
                return new ProjectStoreCreateResult(this.LockedBySid);
            }
            string templateString = string.Empty;
            // The folder path rule and its empty-tag check apply only without the web service API;
            // in that mode templateString stays empty.
            if (!webServiceApi)
            {
                templateString = this.DocumentOption.GetFolderPathRule();
                List<string> emptyTags = this.DetectEmptyTagFields(templateString);
                if (emptyTags.Count > 0)
                {
                    return new ProjectStoreCreateResult(emptyTags);
                }
            }

            try
            {
                // File server branch: the path from SetDefaultFileStore is created on disk unless
                // the web service API is used, where folders exist only as records.
                // Directory.CreateDirectory also succeeds when the directory already exists, and
                // FullName normalises the stored path.
                if (this.DocumentOption.GetFileServerIsEnabled())
                {
                    #region Handle project store on FileServer
                    string fileServerPath = this.DocumentOption.GetFileServerPath();
                    storeFolder = this.SetDefaultFileStore(fileServerPath, templateString);

                    // directory on file system will not be created for the azure model
                    if (webServiceApi)
                        createdSubfolders = true;
                    else
                    {
                        DirectoryInfo storeFolderInfo = Directory.CreateDirectory(storeFolder);
                        createdSubfolders = storeFolderInfo.Exists;
                        storeFolder = storeFolderInfo.FullName;
                    }
                    #endregion
                }
                else
                {
                    #region handle project store on Sharepoint
                    // SharePoint branch: SetDefaultSPSStore must run first because CreateSPSDocLib
                    // and CreateSPSProjectFolder read the SPS fields it sets. storeFolder is then
                    // replaced by the path CreateSPSProjectFolder returns.
                    string sPSite = this.DocumentOption.GetSharePointPath();
                    string templateDocLib = this.DocumentOption.GetLibraryRule();
                    string templateSubfolders = this.DocumentOption.GetSubfolderRule();
                    storeFolder = this.SetDefaultSPSStore(sPSite, templateDocLib, templateSubfolders);


                    // create document library
                    if (!CreateSPSDocLib())
                    {
                        return new ProjectStoreCreateResult(StoreCreateResults.Unkown);
                    }

                    // create subfolders
                    storeFolder = this.CreateSPSProjectFolder();
                    if (String.IsNullOrEmpty(storeFolder))
                    {
                        return new ProjectStoreCreateResult(StoreCreateResults.Unkown);
                    }
                    createdSubfolders = true;
                    #endregion
                }

                // A root folder object is added only when none of type ProjectRootFolder exists;
                // an existing one keeps its FolderPath. Success then depends on creating every
                // configured subfolder.
                if (createdSubfolders)
                {
                    // insert new folder-business-object for rootfolder
                    var projectFolder = DocumentFolders.FirstOrDefault(f => f.DocumentFolderType == DocumentFolderType.ProjectRootFolder);
                    if (projectFolder == null)
                    {
                        projectFolder = new DocumentFolder { FolderName = "Projectfolder", ProjectId = this.ProjectId, FolderPath = storeFolder };
                        DocumentFolders.Add(projectFolder);
                    }

                    if (projectFolder.Project == null) projectFolder.Project = this;

                    createdSubfolders = CreateSubFolders(storeFolder, DocumentOption.GetFolderStructure());

                }

                if (createdSubfolders)
                    return new ProjectStoreCreateResult(StoreCreateResults.Success);

                return new ProjectStoreCreateResult(StoreCreateResults.Unkown);

            }
            catch (Exception exception)
            {
                // Exceptions are logged and returned as a result instead of being thrown to the
                // caller.
                PrineNex.Common.Telemetry.EventLogger.WriteEntry(exception);
                return new ProjectStoreCreateResult(exception);
            }
            finally
            {
                // On success the created path is kept; on failure DocumentFolder is cleared if
                // it was empty before and otherwise restored with the previous store settings, so
                // a set store path is never overwritten by a failed attempt. This runs on every
                // return, including the early ones.
                if (createdSubfolders)
                    this.DocumentFolder = storeFolder;
                else
                {
                    if (isDocumentsFolderEmpty)
                        this.DocumentFolder = string.Empty;
                    else
                    {
                        this.IsSPSDocumentStore = previousIsSPSDocumentStore;
                        this.SPSSite = previousSPSSite;
                        this.SPSDocumentLibrary = previousSPSDocumentLibrary;
                        this.SPSSubfolders = previousSPSSubfolders;
                        this.DocumentFolder = previousDocumentFolder;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the configured subfolder chain in the project library and returns the library
        /// URL joined with the subfolders, or an empty string when folder names are rejected or
        /// creation returns nothing. With no subfolders the library path is returned without
        /// contacting the site.
        /// </summary>
        public string CreateSPSProjectFolder()
        {
            var explorer = new SharePointExplorer();
            string site = SPSSite;
            string documentLibrary = SharePointExplorer.CheckDocumentLibraryExists(site, SPSDocumentLibrary);
            string subfolders = SharePointExplorer.RemoveStartingEndingSlash(SPSSubfolders);
            string path = documentLibrary + subfolders;
            if (!string.IsNullOrEmpty(subfolders))
            {
                if (SharePointExplorer.CheckFolderNames(subfolders))
                {
                    if (!String.IsNullOrEmpty(documentLibrary))
                    {
                        string returnString = explorer.CreateSubFolders(new Uri(site), new Uri(documentLibrary), subfolders);
                        if (!String.IsNullOrEmpty(returnString))
                        {
                            return path;
                        }
                    }
                    else
                    {
                        // A library that cannot be found is reported as
                        // UnauthorizedAccessException; CreateDefaultStore turns this into an
                        // exception result.
                        throw new UnauthorizedAccessException();
                    }
                }
            }
            else
            {
                return path;
            }
            return string.Empty;
        }

        /// <summary>
        /// Succeeds when the library already exists or its creation returns a non-empty value; the
        /// || short-circuit creates the library only when the existence check returns nothing.
        /// </summary>
        private bool CreateSPSDocLib()
        {
            string sPSite = this.SPSSite.Trim();
            string documentLibrary = this.SPSDocumentLibrary.Trim();

            return !String.IsNullOrEmpty(SharePointExplorer.CheckDocumentLibraryExists(sPSite, documentLibrary)) ||
                   !String.IsNullOrEmpty(SharePointExplorer.CreateDocumentLibrary(sPSite, documentLibrary));
        }

        /// <summary>
        /// Inside a cloud role the store is handled as Azure whatever UseDocumentServiceApi says.
        /// </summary>
        public bool CreateSubFolders(string folderPath, BusinessObjectList<Configuration> folderStructure)
        {
            if (RoleEnvironment.IsAvailable)
                return CreateSubFolders(folderPath, folderStructure, true);

            return CreateSubFolders(folderPath, folderStructure, UseDocumentServiceApi);
        }

        /// <summary>
        /// Creates one folder for each configured entry under folderPath and registers matching
        /// folder objects, with the method chosen by store kind. It returns false for an empty
        /// folderPath or a failed SharePoint creation. It returns true once the loop ends,
        /// including for an empty structure.
        /// </summary>
        public bool CreateSubFolders(string folderPath, BusinessObjectList<Configuration> folderStructure, bool isAzure)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return false;
            }

            if (IsSPSDocumentStore == true)
            {
                SharePointExplorer sharePointExplorer = new SharePointExplorer();
                string spsSite = this.SPSSite;
                string spsDocumentLibrary = SharePointExplorer.CheckDocumentLibraryExists(spsSite, this.SPSDocumentLibrary);

                foreach (Configuration configBox in folderStructure)
                {
                    // Example: SPSSubfolders "/Projects/P1" and value "\Plans\Drawings" give
                    // "Plans/Drawings" and then "Projects/P1/Plans/Drawings" before washing.
                    string destSubfolderString = configBox.Value.Replace(@"\", "/");
                    if (destSubfolderString.StartsWith("/")) { destSubfolderString = destSubfolderString.Substring(1); }
                    string currentSPSSubfolder = this.SPSSubfolders;
                    if (currentSPSSubfolder.EndsWith("/")) { currentSPSSubfolder = currentSPSSubfolder.Substring(0, currentSPSSubfolder.Length - 1); }
                    string subFoldersToCreate = SharePointExplorer.RemoveStartingEndingSlash(currentSPSSubfolder + "/" + destSubfolderString);
                    subFoldersToCreate = SharePointExplorer.WashInvalidSharepointCharacters(subFoldersToCreate);

                    if (!String.IsNullOrEmpty(subFoldersToCreate))
                    {
                        if (!SharePointExplorer.CheckFolderNames(subFoldersToCreate))
                        {
                            throw new UnauthorizedAccessException();
                        }

                        if (!String.IsNullOrEmpty(spsDocumentLibrary))
                        {
                            string returnString = sharePointExplorer.CreateSubFolders(new Uri(spsSite), new Uri(spsDocumentLibrary), subFoldersToCreate);
                            // The first failed creation returns false; folders created for earlier
                            // entries stay in place.
                            if (String.IsNullOrEmpty(returnString))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            throw new UnauthorizedAccessException();
                        }
                    }

                    // The folder object path is the store path plus the entry with slashes trimmed
                    // from both ends, and the last argument marks it as SharePoint.
                    var projectFolder = PrineNex.GarraTo.Data.BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder((this.DocumentFolder + @"/" + destSubfolderString).Trim(new[] { '/', '\\' }), this.ProjectId, this.DocumentFolders, this.DocumentFolder, true);
                    if (projectFolder != null && projectFolder.Project == null)
                    {
#pragma warning disable 693
                        projectFolder.Project = this;
#pragma warning restore 693
                    }
                }
            }
            else if (isAzure)
            {
                // Azure: only folder objects are created; no directories are touched.
                foreach (Configuration configBox in folderStructure)
                {
                    var projectFolder = PrineNex.GarraTo.Data.BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder(FileUtils.GetUniversalName(FileUtils.CleanFileName(folderPath + @"\" + configBox.Value, "_")), this.ProjectId, this.DocumentFolders, this.DocumentFolder, false);
                    if (projectFolder != null && projectFolder.Project == null)
                    {
#pragma warning disable 693
                        projectFolder.Project = this;
#pragma warning restore 693 
                    }
                }
            }
            else
            {
                foreach (Configuration configBox in folderStructure)
                {
                    // The entry is joined to folderPath, cleaned with "_" as replacement and
                    // converted by GetUniversalName. The same string creates the directory and the
                    // folder object, so both refer to the same location.
                    string subfolderName = FileUtils.GetUniversalName(FileUtils.CleanFileName(folderPath + @"\" + configBox.Value, "_"));
                    DirectoryInfo subfolder = new DirectoryInfo(subfolderName);

                    FileUtils.EnsureDirectory(subfolder);

                    var projectFolder = PrineNex.GarraTo.Data.BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder(subfolderName, this.ProjectId, this.DocumentFolders, this.DocumentFolder, false);
                    if (projectFolder != null && projectFolder.Project == null)
                    {
#pragma warning disable 693
                        projectFolder.Project = this;
#pragma warning restore 693
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a child folder object under parentNode with a name unique among its children;
        /// nothing is created in the store here. A null parent returns null.
        /// </summary>
        public DocumentFolder CreateNewDocumentFolder(DocumentFolder parentNode)
        {
            if (parentNode == null) { return null; }

            bool foundNode = true;
            string newFolderName = ResourceManager.GetString("ProjectForm.rib_btnNewDocumentFolder");
            int foundCopyCounter = 0;
            // The scan repeats until a full pass finds no equal name (ordinal, case-sensitive).
            // Example: children "New folder" and "New folder(1)" in that order turn the name into
            // "New folder(1)" and then "New folder(2)" in one pass; the next pass finds no match
            // and "New folder(2)" is kept.
            while (foundNode == true)
            {

                foundNode = false;
                foreach (DocumentFolder childNode in parentNode.ChildDocumentFolder)
                {
                    if (string.Equals(childNode.FolderName, newFolderName))
                    {
                        foundNode = true;
                        newFolderName = ResourceManager.GetString("ProjectForm.rib_btnNewDocumentFolder") + "(" + (foundCopyCounter + 1).ToString() + ")";
                        foundCopyCounter++;
                    }
                }
            }


            DocumentFolder newFolder = new DocumentFolder(this);
            newFolder.FolderName = newFolderName;
            newFolder.ProjectId = ProjectId;
            // SharePoint and document service stores pass true to FileUtils.AppendPath; only plain
            // file stores pass false.
            var isSPS = (IsSPSDocumentStore == true) || UseDocumentServiceApi;
            newFolder.FolderPath = FileUtils.AppendPath(parentNode.FolderPath, newFolderName, isSPS);
            newFolder.ParentDocumentFolder = parentNode;
            newFolder.ParentDocumentFolderId = parentNode.DocumentFolderId;
            DocumentFolders.Add(newFolder);

            return newFolder;
        }

        /// <summary>
        /// Returns a new list each call without the ProjectFavorites and AllDocuments folder types,
        /// sorted by NodePath.
        /// </summary>
        public BusinessObjectList<DocumentFolder> GetSubfolders()
        {
            return new BusinessObjectList<DocumentFolder>(
                            DocumentFolders
                                .Where(f => (f.DocumentFolderType != DocumentFolderType.ProjectFavorites && f.DocumentFolderType != DocumentFolderType.AllDocuments))
                                .OrderBy(f => f.NodePath)
                            );
        }

        #endregion

        #region MindMap

        /// <summary>
        /// Number of mindmaps shown in project reports
        /// </summary>
        [MemberVisibility(Section.NotReportable)]
        public int MindmapCount
        {
            // Counts ReportMindMaps rather than MindMaps.
            get { return ReportMindMaps.Count; }
        }

        /// <summary>
        /// Gets whether the mindmaps have been loaded
        /// </summary>
        public bool MindMapsInitialized
        {
            // Checks the cached field directly, so reading it never triggers a load.
            get { return this._mindMaps != null; }
        }

        /// <summary>
        /// Get mindmaps
        /// </summary>
        public BusinessObjectList<MindMap> MindMaps
        {
            // Loads and caches on first access; later calls return the same list. A newly created
            // project or a user without MindMapReadAllowed gets an empty list, which is also
            // cached, so permission changes are not picked up later.
            get
            {
                if (this._mindMaps != null)
                    return this._mindMaps;

                this._mindMaps = new BusinessObjectList<MindMap>();

                if (!this.IsCreated && this.Permission.MindMapReadAllowed)
                {
                    // The query runs under a lock on DataModel, and the maps come back in
                    // OrdinalPosition order.
                    lock (DataModel)
                    {
                        IQueryable<MindMap> mindmaps = DataModel.GetQueryable<MindMap>();
                        mindmaps = mindmaps.Where(mindmap => mindmap.ProjectId == this.ProjectId).OrderBy(mindmap => mindmap.OrdinalPosition);

                        this._mindMaps = new BusinessObjectList<MindMap>(mindmaps, this);
                    }
                }

                // The handlers are attached once, to whichever list is cached, because later calls
                // return before this point.
                _mindMaps.Inserted += MindMap_Inserted;
                _mindMaps.Removed += MindMap_Removed;

                return this._mindMaps;
            }
        }

        /// <summary>
        /// Refreshes the loaded mindmaps and their nodes.
        /// A flag prevents parallel updates.
        /// </summary>
        public void UpdateMindmaps()
        {
            // Does nothing for a newly created project or when maps have not been loaded. It
            // refreshes the map list first and then the nodes of each map.
            try
            {
                if (this.IsCreated || !this.MindMapsInitialized || _isMindMapUpdating)
                    return;

                _isMindMapUpdating = true;

                DataModel.Refresh<MindMap>(this.MindMaps);

                foreach (MindMap mindMap in MindMaps)
                {
                    DataModel.Refresh<MindMapNode>(mindMap.Nodes);
                }
            }
            finally
            {
                _isMindMapUpdating = false;
            }
        }
        /// <summary>
        /// Locks every loaded map in the Open state. With no loaded list it returns at once instead
        /// of loading maps just to lock them.
        /// </summary>
        public void LockMindMaps()
        {
            if (_mindMaps != null)
            {
                foreach (MindMap mindMap in this.MindMaps)
                {
                    if (mindMap.State == MindMapState.Open)
                        mindMap.Lock();
                }
            }
        }

        #endregion

    }
}
