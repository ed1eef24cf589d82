/*
 * Loads a MindManager map into an XmlSerializer-built Map object. The source is either a plain XML
 * file, chosen when the name ends in "xml", or a zip package. In the zip case, the package's
 * Document.xml entry holds the map, and file entries whose names contain "bin" are kept as raw
 * bytes in BinaryData. AllTopics flattens the topic tree into a list on first access and keeps it.
 * Save writes the map back in the format its filename implies. SaveAs always writes a zip that
 * holds Document.xml followed by the BinaryData entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;

using PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager;

namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.MindManager
{
    /// <summary>
    /// A mindmanager map.
    /// </summary>
    public class MindManagerMap
    {
        /// <summary>
        /// Null when deserialization yields something other than a Map. Save and SaveAs then throw
        /// MindManagerException.
        /// </summary>
        Map m_map;
        /// <summary>
        /// Built only once, by AllTopics. Changes made to m_map afterwards are not reflected in it.
        /// </summary>
        List<Topic> m_topics;
        /// <summary>
        /// Assigned only after the map has been deserialized. Save decides the output format from
        /// how this name ends.
        /// </summary>
        string m_filename;

        /// <summary>
        /// Keyed by zip entry name and filled only when loading a zip package. After an XML load it
        /// stays null, so SaveAs then writes only Document.xml.
        /// </summary>
        public Dictionary<string, byte[]> BinaryData { get; set; }

        /// <summary>
        /// Load a Mind Map.
        /// </summary>
        /// <param name="filename">The filename of the *.mmap file.</param>
        public MindManagerMap(string filename)
        {
            // check if it is mindmanager version < 7.1
            if (filename.ToLower().EndsWith("xml"))
            {
                // Any read or parse failure is passed on to the caller.
                try
                {
                    // The extension test lowercases the name, so "Map.XML" also takes this path.
                    // Every other name is opened as a zip.
                    using (var reader = new StreamReader(filename))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Map));
                        // The reader ignores DTDs and has no resolver, so no external resources
                        // are fetched. The as-cast leaves m_map null if the root is not a Map.
                        m_map = serializer.Deserialize(XmlReader.Create(reader, CreateSafeReaderSettings())) as Map;
                    }
                    m_filename = filename;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else //// Load a version 7.1 or greater file (zipped)
            {
                // A file that is not a valid zip fails here with the zip library's exception,
                // before anything is read.
                ZipFile zFile = new ZipFile(filename);
                try
                {
                    // get the document entry
                    ZipEntry entry = zFile.GetEntry("Document.xml");

                    // get the document
                    using (Stream stream = zFile.GetInputStream(entry))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Map));
                        m_map = serializer.Deserialize(XmlReader.Create(stream, CreateSafeReaderSettings())) as Map;
                    }
                    m_filename = filename;

                    #region Get the Attachments

                    // The zip library's private entries_ field is read through reflection to list
                    // every entry. If the field is not found, zipFileEntries stays null and
                    // BinaryData ends up empty.
                    FieldInfo fi = typeof(ZipFile).GetField("entries_", BindingFlags.Instance | BindingFlags.NonPublic);
                    ZipEntry[] zipFileEntries = null;
                    if (fi != null)
                        zipFileEntries = fi.GetValue(zFile) as ZipEntry[];

                    // The dictionary is created even when there are no attachments, so SaveAs
                    // finds an empty dictionary rather than null.
                    BinaryData = new Dictionary<string, byte[]>();
                    if (zipFileEntries != null)
                    {
                        foreach (var attachment in zipFileEntries)
                        {
                            // Any file entry whose name contains "bin" anywhere is taken.
                            // Directory entries are excluded by IsFile.
                            if (attachment.Name.Contains("bin") && attachment.IsFile)
                            {
                                using (var stream = zFile.GetInputStream(attachment))
                                using (var memStream = new MemoryStream())
                                {                                   
                                    // The entry is copied into memory so that its full length is
                                    // known before the bytes are read.
                                    stream.CopyTo(memStream);

                                    var bytes = default(Byte[]);

                                    // CopyTo leaves the position at the end. Without the rewind,
                                    // ReadBytes would return an empty array and the attachment
                                    // would be dropped.
                                    memStream.Position = 0;
                                    using (BinaryReader reader = new BinaryReader(memStream))
                                    {
                                        // The int cast assumes each entry is smaller than 2 GB.
                                        bytes = reader.ReadBytes((int)memStream.Length);

                                        // Zero-length entries are left out. A repeated entry name
                                        // makes Add throw.
                                        if (bytes != null && bytes.Length > 0)
                                            BinaryData.Add(attachment.Name, bytes);
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
                finally
                {
                    // The archive is closed whether loading succeeds or throws.
                    zFile.Close();
                }
            }
        }

        private static XmlReaderSettings CreateSafeReaderSettings()
        {
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
        }

        /// <summary>
        /// Returns all top level topics in this map.
        /// </summary>
        public IEnumerable<Topic> AllTopics
        {
            get
            {
                // Later calls return this same list without walking the map again.
                if (m_topics == null)
                {
                    m_topics = new List<Topic>();
                    lock (m_topics)
                    {
                        // The walk starts from the central topic and throws if m_map is null.
                        AddTopics(m_map.OneTopic.Topic);
                        if (m_map.Relationships != null)
                        {
                            // Floating topics attached to relationships are appended after the
                            // whole central tree.
                            foreach (Relationship relationship in m_map.Relationships.Relationship)
                            {
                                if (relationship.FloatingTopics == null)
                                    continue;
                                foreach (Topic topic in relationship.FloatingTopics.Topic)
                                    AddTopics(topic);
                            }
                        }
                    }
                }
                return m_topics;
            }
        }

        /// <summary>
        /// Save to the current filename.
        /// </summary>
        public void Save()
        {
            if (m_filename == null)
            {
                throw new MindManagerException("No Filename specified.");
            }
            // A map loaded from a plain XML file is saved back as plain XML.
            if (m_filename.ToLower().EndsWith("xml"))
            {
                // The plain XML branch overwrites the file with only the map. BinaryData is not
                // written.
                if (m_map == null)
                {
                    throw new MindManagerException("No map.");
                }
                using (var writer = new StreamWriter(m_filename))
                {
                    new XmlSerializer(typeof(Map)).Serialize(writer, m_map);
                }
                return;
            }
            // Any name not ending in "xml" is rewritten as a zip package at the same path.
            SaveAs(m_filename);
        }
        /// <summary>
        /// Save as.
        /// </summary>
        /// <param name="filename">The filename name.</param>
        public void SaveAs(string filename)
        {
            if (m_map == null)
            {
                throw new MindManagerException("No map.");
            }

            // Write as compressed zip file
            using (FileStream fileStreamOut = File.Create(filename))
            {
                using (ZipOutputStream zipStreamOut = new ZipOutputStream(fileStreamOut))
                {
                    // Level 9 is the highest compression level for the zip stream.
                    zipStreamOut.SetLevel(9);
                    string entryName = Path.GetFileName("Document.xml");
                    ZipEntry newEntry = new ZipEntry(entryName);
                    zipStreamOut.PutNextEntry(newEntry);
                    XmlSerializer serializer = new XmlSerializer(typeof(Map));

                    // Document.xml is written first, followed by the attachments held in BinaryData.
                    serializer.Serialize(zipStreamOut, m_map);

                    // Document.xml is closed as an entry before any attachment entries are
                    // started.
                    zipStreamOut.CloseEntry();
                    if (BinaryData != null)
                    {
                        foreach (var attachment in BinaryData)
                        {
                            // Attachment keys become entry names, so folder paths read at load
                            // time are written back unchanged.
                            zipStreamOut.PutNextEntry(new ZipEntry(attachment.Key));
                            zipStreamOut.Write(attachment.Value, 0, attachment.Value.Length);
                            zipStreamOut.CloseEntry();
                        }
                    }
                    //based on http://support.microsoft.com/kb/814410/en-us/de
                    zipStreamOut.Flush();
                    
                }
            }
        }

        /// <summary>
        /// Adds topics in pre-order: the topic itself, then its subtopics, then its floating
        /// topics. For example, a topic A with subtopic B (which has child C) and floating topic F
        /// yields A, B, C, F.
        /// </summary>
        private void AddTopics(Topic topic)
        {
            m_topics.Add(topic);
            if (topic.SubTopics != null)
            {
                foreach (Topic subTopic in topic.SubTopics.Topic)
                    AddTopics(subTopic);
            }
            if (topic.FloatingTopics != null)
            {
                foreach (Topic subTopic in topic.FloatingTopics.Topic)
                    AddTopics(subTopic);
            }
        }
    }
}
