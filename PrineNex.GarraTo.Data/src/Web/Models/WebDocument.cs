/*
 * Wraps a Document's metadata and file bytes for transfer as a data contract and keeps the bytes
 * as a compressed Base64 string. Setting FileContent compresses and encodes the bytes into
 * CompressedFileContent. Reading FileContent decodes and decompresses that string once and caches
 * the bytes in a field that is excluded from serialization. The file-reading constructor loads the
 * bytes from disk and falls back to a temporary copy when the direct open throws an IOException.
 * GetMetaData turns the name, type, path and submitting contact into URL-encoded key/value pairs.
 */
using System;
using System.IO;
using System.Web;
using System.Runtime.Serialization;
using System.Collections.Generic;

using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract]
    public class WebDocument
    {
        private Guid _webDocumentId;
        private string _path;
        private string _fileType;
        private string _fileName;
        private string _compressedFileContent;
        private Exception _error;
        /// <summary>
        /// Not a data member, so it is never sent. It is set only through SetContact.
        /// </summary>
        private Contact contact;

        [NonSerialized]
        private Byte[] _fileContent;

        /// <summary>
        /// Copies the id, full path, file type and file name. The file bytes are set separately by
        /// each constructor.
        /// </summary>
        void SetMetaData(Document doc)
        {
            _webDocumentId = doc.DocumentId;
            _path = doc.FullName;
            _fileType = doc.FileType;
            _fileName = doc.FileName;
        }

        public WebDocument()
        {
        }

        public WebDocument(Document document)
        {
            SetMetaData(document);

            try
            {
                using (var ms = new MemoryStream())
                {
                    // Opened read-only. Any IOException here, such as one from a file locked by
                    // another process, sends control to the catch block, which reads a copy
                    // instead.
                    using (var fs = File.Open(document.FullName, FileMode.Open, FileAccess.Read))
                    {
                        fs.CopyTo(ms);
                        this.FileContent = ms.ToArray();
                    }
                }
            }
            catch (IOException)
            {
                // The name uses the first six characters of a new Guid, for example 3f2a9c.tmp,
                // inside the user's temp folder.
                var tmpPath = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString().Substring(0, 6) + ".tmp";
                try
                {
                    File.Copy(document.FullName, tmpPath);
                    using (var m2 = new MemoryStream())
                    {
                        using (var f2 = File.Open(tmpPath, FileMode.Open, FileAccess.Read))
                        {
                            f2.CopyTo(m2);
                            this.FileContent = m2.ToArray();
                        }
                    }
                }
                finally
                {
                    // Runs even when the copy or the read fails. File.Delete does not throw if the
                    // copy never created the file. An exception from the copy still leaves the
                    // constructor.
                    File.Delete(tmpPath);
                }
            }
        }

        /// <summary>
        /// Uses the supplied bytes instead of reading the file. The FileContent setter also fills
        /// CompressedFileContent.
        /// </summary>
        public WebDocument(Document document, byte[] content)
        {
            SetMetaData(document);
            this.FileContent = content;
        }

        /// <summary>
        /// The id-only and error-only constructors leave every other member null or empty.
        /// </summary>
        public WebDocument(Guid documentId)
        {
            _webDocumentId = documentId;
        }

        public WebDocument(Exception error)
        {
            _error = error;
        }

        [DataMember()]
        public Guid WebDocumentId
        {
            get { return _webDocumentId; }
            set { _webDocumentId = value; }
        }

        [DataMember()]
        public string FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        [DataMember()]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        [DataMember()]
        public Exception Error
        {
            get { return _error; }
            set { _error = value; }
        }

        [DataMember()]
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        /// <summary>
        /// This string, not FileContent, is the form that gets serialized. It holds the Base64 text
        /// of the compressed bytes.
        /// </summary>
        [DataMember()]
        public string CompressedFileContent
        {
            get
            {
                return _compressedFileContent;
            }
            set
            {
                _compressedFileContent = value;
            }
        }

        public void SetContact(Contact contact)
        {
            this.contact = contact;
        }

        public Byte[] FileContent
        {
            get
            {
                // Decompresses only when no bytes are cached, so after deserialization the first
                // read does the work and later reads reuse the array. Assigning
                // CompressedFileContent afterwards does not replace bytes already cached.
                if (_fileContent == null && this.CompressedFileContent != null)
                {
                    _fileContent = BinaryUtils.DecompressArray(Convert.FromBase64String(this.CompressedFileContent));
                }

                return _fileContent;
            }
            set
            {
                _fileContent = value;

                // Assigning null clears the cached bytes but keeps the old compressed string, so
                // the next read decompresses it and returns the previous content.
                if (value != null)
                {
                    this.CompressedFileContent = Convert.ToBase64String(BinaryUtils.CompressArray(value));
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> GetMetaData()
        {
            var metaData = new List<KeyValuePair<string, string>>();

            // A contact given through SetContact takes precedence over the current contact.
            var contact = this.contact;
            if (contact == null)
            {
                contact = Contact.CurrentContact;
            }
            // Each value is URL-encoded, so a file name like a b.txt becomes a+b.txt because
            // HttpUtility.UrlEncode turns spaces into plus signs.
            metaData.Add(new KeyValuePair<string, string>("FileName", HttpUtility.UrlEncode(_fileName)));
            metaData.Add(new KeyValuePair<string, string>("ContentType", HttpUtility.UrlEncode(_fileType)));
            metaData.Add(new KeyValuePair<string, string>("DocumentPath", HttpUtility.UrlEncode(_path)));
            metaData.Add(new KeyValuePair<string, string>("ContactId", HttpUtility.UrlEncode(contact.ContactId.ToString())));
            metaData.Add(new KeyValuePair<string, string>("Submitter", HttpUtility.UrlEncode(contact.DisplayName)));

            return metaData;
        }
    }
}
