/*
 * Client for the document web service: uploads, downloads, copies and deletes documents and reads
 * the store's total size. Each call builds its URL through WebClientBase from an action name and
 * sends the authorization header. A lazily created shared instance uses the current model
 * connection string. An error reported in a result's Error is rethrown; Delete and Copy retry once
 * when asked, and DeleteAsync starts a retrying delete through IQAppDomain.BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.Common.Web;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Web.Models;

namespace PrineNex.GarraTo.Data.Web.Clients
{
    /// <summary>
    /// Creates the URL for the Document Web service.
    /// </summary>
    public class DocumentServiceClient : WebClientBase
    {
        // this is a singleton
        #region private fields

        private static DocumentServiceClient _current;       

        #endregion // private fields

        #region constructors

        public DocumentServiceClient(String connectionString) : base(connectionString) { }

        #endregion // constructors

        #region public static properties

        /// <summary>
        /// Created on first access from the connection string current at that moment and reused on
        /// every later access.
        /// </summary>
        public static DocumentServiceClient Current
        {
            get
            {
                if (_current == null)
                    _current = new DocumentServiceClient(GarraToPMModelConnection.Current.ConnectionString);

                return _current;
            }
        }

        #endregion // public static properties        

        #region protected properties

        protected override string ServiceName
        {
            // Inserted into every service URL between the host and the action, e.g.
            // <host>/DocumentService/Upload.
            get { return "DocumentService"; }
        }

        #endregion // protected properties

        #region public methods

        /// <summary>
        /// Uploads a document to the web service.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public CopyToStoreResult Upload(Document document)
        {
            // Returns Success whenever nothing throws, including when the result is null; a result
            // with Error set throws that error.
            try
            {
                Uri baseUrl = GetServiceUrl("Upload");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                WebDocumentActionResult result = WebUtils.SendHttpPostRequest<WebDocumentActionResult>(
                    baseUrl,
                    new WebDocument(document),
                    headers);
                if (result != null && result.Error != null)
                    throw result.Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return CopyToStoreResult.Success;
        }

        /// <summary>
        /// Retrieves the total file size in Bytes of all files which are currently stored in the document store.
        /// </summary>
        public long GetSize()
        {
            // Any failure yields 0 instead of an exception.
            try
            {
                Uri baseUrl = GetServiceUrl("GetSize");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                return WebUtils.SendHttpGetRequest<long>(baseUrl, headers);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Retruns the Uri to download a document.
        /// </summary>
        public Uri DownloadUrl(Document document)
        {
            Uri baseUrl = GetServiceUrl("Download");
            // Strips the service path from the URL, leaving scheme, host and port, then appends
            // file/downloaddocument/ and the document id, e.g. <root>/file/downloaddocument/<id>.
            baseUrl = new Uri(new Uri(baseUrl.AbsoluteUri.Replace(baseUrl.AbsolutePath, String.Empty)), "file/downloaddocument/");
            return new Uri(baseUrl, document.DocumentId.ToString());
        }

        /// <summary>
        /// Retriev the content of a document.
        /// </summary>
        public void Download(Document document, String path)
        {
            Download(document.DocumentId, path);
        }

        /// <summary>
        /// Retriev the content of a document.
        /// </summary>
        public void Download(Guid documentId, String path)
        {
            // A null or empty path returns without contacting the service.
            if (String.IsNullOrEmpty(path))
                return;

            try
            {
                Uri baseUrl = GetServiceUrl("Download");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                WebDocumentActionResult result = WebUtils.SendHttpPostRequest<WebDocumentActionResult>(
                    baseUrl,
                    new WebDocument(documentId),
                    headers);

                if(result != null && result.Error != null)
                    throw result.Error;

                // A missing result or document becomes a FileNotFoundException; a server Error is
                // checked first and takes precedence.
                if (result == null || result.Document == null)
                    throw new FileNotFoundException("Could not find document or unable to connect to server.", baseUrl.ToString());

                // File.Create overwrites any existing file at path, and the content is written in
                // one call.
                using (FileStream stream = File.Create(path))
                {
                    Byte[] content = result.Document.FileContent;
                    stream.Write(content, 0, content.Length);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteAsync(Document document)
        {
            // Returns without waiting; Delete runs with retry enabled.
            IQAppDomain.BeginInvoke(new System.Action
                (() =>
                {
                    Delete(document, true);
                })
            );
        }

        /// <summary>
        /// Removes a document from a project.
        /// </summary>
        public void Delete(Document document, Boolean retry)
        {
            try
            {
                Uri baseUrl = GetServiceUrl("Remove");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                WebDocumentActionResult result = WebUtils.SendHttpPostRequest<WebDocumentActionResult>(
                    baseUrl,
                    new WebDocument(document.DocumentId),
                    headers);

                if (result != null && result.Error != null)
                    throw result.Error;
            }
            catch (Exception ex)
            {
                // With retry set, a failed delete is tried exactly once more with retry off, so a
                // second failure propagates.
                if (retry)
                    Delete(document, false);
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Copies a document.
        /// </summary>
        public void Copy(Guid sourceDocumentId, Guid targetDocumentId, Boolean retry)
        {
            try
            {
                Uri baseUrl = GetServiceUrl("Copy");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                // The request body pairs the source id and the target id in one CopyWebDocument.
                CopyWebDocument source = new CopyWebDocument(new WebDocument(sourceDocumentId), new WebDocument(targetDocumentId));
                WebDocumentActionResult result = WebUtils.SendHttpPostRequest<WebDocumentActionResult>(baseUrl,source, headers);

                if (result != null && result.Error != null)
                    throw result.Error;
            }
            catch (Exception ex)
            {
                // Same single retry as Delete.
                if (retry)
                    Copy(sourceDocumentId, targetDocumentId, false);
                else
                    throw ex;
            }
        }

        #endregion // public methods
    }
}
