/*
 * Extension methods that open a document in its default program or save Web API documents to disk.
 * OpenDocument picks a route from the document's flags and the current connection type. Internet
 * links and SPS documents go to OpenUrl. Non-file-link documents on a Web API connection are
 * downloaded into their temp path and launched from there. All other documents are launched from
 * their local full name. DownloadFromWebApi saves each document under a name that does not
 * collide, then selects the last one in Explorer. Errors are shown as message boxes posted through
 * IQAppDomain.BeginInvoke, and no exception is rethrown.
 */
using PrineNex.Common.Data.SQL;
using static PrineNex.Common.Resources.IQResourceManager;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Threading;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Web.Clients;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public static class DocumentExtension
    {
        public static class KnownFolder
        {
            /// <summary>
            /// Identifier of the Windows Downloads known folder, passed to SHGetKnownFolderPath
            /// when choosing the default save location.
            /// </summary>
            public static readonly Guid Downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
        }

        /// <summary>
        /// Returns an HRESULT that the caller does not check; if the call fails the out path can be
        /// null, and Directory.Exists(null) is false, so the folder dialog is shown instead.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath(
        [MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out string pszPath);

        public static void Open(this Document document)
        {
            OpenDocument(document);
        }

        public static void Open(this DocumentView document)
        {
            OpenDocument(document);
        }

        private static void OpenDocument(IDocumentContractor document)
        {
            // The flags are compared with == true, so a null flag counts as false. Links and SPS
            // documents are tested first, so they open as URLs even on a Web API connection.
            if ((document.IsInternetLink == true) || (document.IsSPSDocument == true))
            {
                OpenUrl(document);
            }
            else if ((document.IsFileLink != true) && (GarraToPMModelConnection.Current.DbType == DBMSType.WebApi))
            {
                OpenWebApiFile(document);
            }
            else
            {
                OpenFile(document);
            }
        }

        private static void OpenFile(IDocumentContractor document)
        {
            // Only when there is neither a path nor a loaded folder is the folder fetched by
            // DocumentFolderId; a missing folder ends the method with an error message.
            if (string.IsNullOrEmpty(document.FullName) && document.DocumentFolder == null)
            {
                using (var db = new GarraToPMModel())
                {
                    document.DocumentFolder =
                        db.GetQueryable<DocumentFolder>()
                            .FirstOrDefault(d => d.DocumentFolderId == document.DocumentFolderId);
                    if (document.DocumentFolder == null)
                    {
                        IQAppDomain.BeginInvoke(new System.Action(() =>
                        {
                            MessageBox.Show(StringResources.GetString("FOLDER_DOESNT_EXIST"), StringResources.GetString("GARRATO_APP_TITLE"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                        return;
                    }
                }
            }

            // File.Exists is false for a null or empty path, so a document without a full name
            // also gets FILE_DOESNT_EXIST.
            if (!File.Exists(document.FullName))
            {
                IQAppDomain.BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show(StringResources.GetString("FILE_DOESNT_EXIST"), StringResources.GetString("GARRATO_APP_TITLE"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
                return;
            }

            try
            {
                // Starting a file path launches the program associated with its extension; a
                // Win32Exception, for example for a missing association, is shown with its own
                // message.
                Process.Start(document.FullName);
            }
            catch (Win32Exception exception)
            {
                IQAppDomain.BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show(exception.Message, StringResources.GetString("GARRATO_APP_TITLE"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        private static void OpenWebApiFile(IDocumentContractor document)
        {
            // A copy already in the temp folder is reused, so reopening a document does not
            // download it again.
            if (!document.IsInTempFolder)
            {
                try
                {
                    DocumentServiceClient.Current.Download(document.DocumentId, document.TempFolderPath);
                }
                catch
                {
                    IQAppDomain.BeginInvoke(new System.Action(() =>
                    {
                        MessageBox.Show(StringResources.GetString("WEB_API_DOCUMENT_NOT_FOUND"),
                            StringResources.GetString("GARRATO_APP_TITLE"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                    return;
                }
            }

            try
            {
                Process.Start(document.TempFolderPath);
            }
            catch (Win32Exception e)
            {
                IQAppDomain.BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show(e.Message, StringResources.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        private static void OpenUrl(IDocumentContractor document)
        {
            try
            {
                // UriBuilder adds the http scheme when FullName has none, so a bare host name
                // still opens as a web address.
                var uriBuilder = new UriBuilder(document.FullName);
                Process.Start(uriBuilder.Uri.AbsoluteUri);
            }
            catch (Exception)
            {
                IQAppDomain.BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show(StringResources.GetString("WEBSITE_NOT_OPEN"), StringResources.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        /// <summary>
        /// Downloads the specified <paramref name="documents"/> from Webportal to local disk using file dialog box.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="documents">The documents.</param>
        public static void DownloadFromWebApi<T>(IEnumerable<T> documents) where T : IDocumentContractor
        {
            // Default download location.
            string selectedPath;
            SHGetKnownFolderPath(KnownFolder.Downloads, 0u, IntPtr.Zero, out selectedPath);

            // Default downlaod directory does not exists!
            if (!Directory.Exists(selectedPath))
            {
                // Select a folder to save.
                var fbd = new FolderBrowserDialog();
                fbd.Description = StringResources.GetString("SelectFolderToSaveFile");

                // Cancelling the dialog returns before anything is downloaded.
                if (DialogResult.OK != fbd.ShowDialog())
                    return;

                selectedPath = fbd.SelectedPath;
            }

            // The last file downloaded.
            string filenameDownloaded = null;

            // Only the last returned path is kept; with no documents it stays null,
            // File.Exists(null) is false, and Explorer is not started.
            foreach (var document in documents)
            {
                // Download document.
                filenameDownloaded = DownloadFromWebApi(document, selectedPath);
            }

            if (File.Exists(filenameDownloaded))
            {
                // Open the last file in explorer and select it.
                Process.Start("explorer.exe", "/select, \"" + filenameDownloaded + "\"");
            }
        }

        private static string DownloadFromWebApi(IDocumentContractor document, string selectedPath)
        {
            // Only the file name part is kept, so any directory in FileName is dropped before
            // joining it to the chosen folder.
            string filename = Path.GetFileName(document.FileName);

            // We need to iterate filenames until we have a new one.
            string destPath = selectedPath + "\\" + filename;
            int i = 1;
            // Suffixes count up from 1: if report.pdf exists the next try is report (1).pdf, then
            // report (2).pdf, until a free name is found.
            while (File.Exists(destPath))
            {
                destPath = selectedPath + "\\" + Path.GetFileNameWithoutExtension(filename) + " (" + i + ")" + Path.GetExtension(filename);
                i++;
            }

            if (document.IsInTempFolder)
            {
                try
                {
                    // If someone have opened the document it will in the temp folder.
                    // In this case change it to internal location. Unless we have a file locked.
                    File.Copy(document.TempFolderPath, destPath);
                    return destPath;

                    // File copy fails.
                }
                catch (IOException)
                { }
            }

            // Download document from service.
            try
            {
                DocumentServiceClient.Current.Download(document.DocumentId, destPath);
            }
            catch (Exception exception)
            {
                // Download errors are only logged. The path is still returned, and the caller's
                // File.Exists check decides whether anything is shown in Explorer.
                EventLogger.WriteEntry(exception);
            }

            return destPath;
        }
    }
}
