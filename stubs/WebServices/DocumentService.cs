// Stands in for the maker's document web service (not available): keeps the documents in a local folder.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PrineNex.GarraTo.Data.Web.Models;

namespace WebServices
{
    /// <summary>
    /// Upload, Download, Remove, Copy and GetSize as DocumentServiceClient calls them, and the
    /// download link /file/downloaddocument/{id}. Each document is two files in the folder:
    /// {id}.content (the bytes) and {id}.json (file name, type and path).
    /// </summary>
    public class DocumentService
    {
        private const string ContentExtension = ".content";
        private const string MetaDataExtension = ".json";

        private readonly object _lock = new object();

        public DocumentService(string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; private set; }

        public Answer Handle(string action, string body)
        {
            switch (action.ToLowerInvariant())
            {
                case "upload":
                    return Answer.Json(Upload(JsonConvert.DeserializeObject<WebDocument>(body)));
                case "download":
                    return Answer.Json(Download(JsonConvert.DeserializeObject<WebDocument>(body).WebDocumentId));
                case "remove":
                    return Answer.Json(Remove(JsonConvert.DeserializeObject<WebDocument>(body).WebDocumentId));
                case "copy":
                    var copy = JsonConvert.DeserializeObject<CopyWebDocument>(body);
                    return Answer.Json(Copy(copy.SourceDocument.WebDocumentId, copy.TargetDocument.WebDocumentId));
                case "getsize":
                    return Answer.Json(GetSize());
            }
            return Answer.Status404("DocumentService has no action " + action);
        }

        public WebDocumentActionResult Upload(WebDocument document)
        {
            byte[] content = document.FileContent ?? new byte[0];
            var stored = new WebDocument { WebDocumentId = document.WebDocumentId, FileName = document.FileName, FileType = document.FileType, Path = document.Path };
            lock (_lock)
            {
                File.WriteAllBytes(ContentPath(document.WebDocumentId), content);
                File.WriteAllText(MetaDataPath(document.WebDocumentId), JsonConvert.SerializeObject(stored));
            }
            return new WebDocumentActionResult(stored);
        }

        public WebDocumentActionResult Download(Guid documentId)
        {
            lock (_lock)
            {
                if (!File.Exists(ContentPath(documentId)))
                    return NotFound(documentId);

                WebDocument document = ReadMetaData(documentId);
                document.FileContent = File.ReadAllBytes(ContentPath(documentId));
                return new WebDocumentActionResult(document);
            }
        }

        public WebDocumentActionResult Remove(Guid documentId)
        {
            lock (_lock)
            {
                if (!File.Exists(ContentPath(documentId)))
                    return NotFound(documentId);

                File.Delete(ContentPath(documentId));
                File.Delete(MetaDataPath(documentId));
                return new WebDocumentActionResult(new WebDocument(documentId));
            }
        }

        public WebDocumentActionResult Copy(Guid sourceDocumentId, Guid targetDocumentId)
        {
            lock (_lock)
            {
                if (!File.Exists(ContentPath(sourceDocumentId)))
                    return NotFound(sourceDocumentId);

                WebDocument target = ReadMetaData(sourceDocumentId);
                target.WebDocumentId = targetDocumentId;
                File.Copy(ContentPath(sourceDocumentId), ContentPath(targetDocumentId), true);
                File.WriteAllText(MetaDataPath(targetDocumentId), JsonConvert.SerializeObject(target));
                return new WebDocumentActionResult(target);
            }
        }

        /// <summary>
        /// The bytes of all documents held.
        /// </summary>
        public long GetSize()
        {
            lock (_lock)
            {
                return Directory.GetFiles(Folder, "*" + ContentExtension).Sum(f => new FileInfo(f).Length);
            }
        }

        public Answer DownloadFile(string documentId)
        {
            Guid id;
            if (!Guid.TryParse(documentId, out id))
                return Answer.Status404("No document " + documentId);

            lock (_lock)
            {
                if (!File.Exists(ContentPath(id)))
                    return Answer.Status404("No document " + documentId);

                WebDocument document = ReadMetaData(id);
                return new Answer
                {
                    ContentType = "application/octet-stream",
                    FileName = document.FileName,
                    Content = File.ReadAllBytes(ContentPath(id))
                };
            }
        }

        private static WebDocumentActionResult NotFound(Guid documentId)
        {
            return new WebDocumentActionResult(new FileNotFoundException("Document " + documentId + " is not in the document store."));
        }

        private WebDocument ReadMetaData(Guid documentId)
        {
            string path = MetaDataPath(documentId);
            return File.Exists(path) ? JsonConvert.DeserializeObject<WebDocument>(File.ReadAllText(path)) : new WebDocument(documentId);
        }

        private string ContentPath(Guid documentId)
        {
            return Path.Combine(Folder, documentId.ToString("N") + ContentExtension);
        }

        private string MetaDataPath(Guid documentId)
        {
            return Path.Combine(Folder, documentId.ToString("N") + MetaDataExtension);
        }
    }
}
