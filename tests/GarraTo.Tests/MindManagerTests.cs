/*
 * Checks MindManagerMap on a sample map in both file forms. A plain XML copy and a zip built by
 * hand, holding Document.xml plus one bin entry, are loaded and checked against the same expected
 * topics. Each is saved in place and read again. The plain map is then saved under an .mmap name,
 * and its Document.xml is deserialized directly to check the relationship's references. All files
 * are written under a temporary folder that is removed at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using PrineNex.GarraTo.Data.Utils.MindManagerUtils.MindManager;
using PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// MindManager maps through MindManagerMap: the plain XML form (before 7.1) and the zipped .mmap
    /// form (Document.xml plus bin/ entries), saved back and read again.
    /// </summary>
    public class MindManagerTests
    {
        static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "MindManagerSample.xml");

        /// <summary>
        /// AllTopics lists four texts, including "leads to", and indexes 1 and 2 are Planning and
        /// Execution. The checks cover priority, percentage, note preview, bold font and fill
        /// colour.
        /// </summary>
        static void AssertSample(MindManagerMap map)
        {
            var topics = map.AllTopics.ToList();
            Assert.Equal(new[] { "Project", "Planning", "Execution", "leads to" }, topics.Select(t => t.Text.PlainText));
            Assert.Equal(TaskPriority.urnmindjetPrio1, topics[1].Task.TaskPriority);
            Assert.Equal(50, topics[1].Task.TaskPercentage);
            Assert.Equal("Plan the work", topics[1].NotesGroup.NotesXhtmlData.PreviewPlainText);
            Assert.True(topics[1].Text.Font.Bold);
            Assert.Equal(TaskPriority.urnmindjetPrio3, topics[2].Task.TaskPriority);
            Assert.Equal(100, topics[2].Task.TaskPercentage);
            Assert.Equal(new byte[] { 0xff, 0xea, 0xee, 0xff }, topics[2].Color.FillColor);
        }

        [Fact]
        public void PlainAndZippedMapsLoadAndSaveBack()
        {
            var dir = Path.Combine(Path.GetTempPath(), "mm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var xml = Path.Combine(dir, "Sample.xml");
                File.Copy(Sample, xml);
                var mmap = Path.Combine(dir, "Sample.mmap");
                // The ZipOutputStream must be disposed before the file is read, so that the zip
                // directory is written.
                using (var zip = new ZipOutputStream(File.Create(mmap)))
                {
                    var document = File.ReadAllBytes(xml);
                    zip.PutNextEntry(new ZipEntry("Document.xml"));
                    zip.Write(document, 0, document.Length);
                    // A bin entry that the map does not use still has to survive loading and
                    // saving.
                    zip.PutNextEntry(new ZipEntry("bin/picture.png"));
                    zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
                }

                var plain = new MindManagerMap(xml);
                AssertSample(plain);
                var zipped = new MindManagerMap(mmap);
                AssertSample(zipped);
                // BinaryData is keyed by the full entry name inside the zip.
                Assert.Equal(new byte[] { 1, 2, 3 }, zipped.BinaryData["bin/picture.png"]);

                // Saving the zipped map in place must keep both the document and the bin entry.
                zipped.Save();
                AssertSample(new MindManagerMap(mmap));
                Assert.Equal(new byte[] { 1, 2, 3 }, new MindManagerMap(mmap).BinaryData["bin/picture.png"]);
                plain.Save();
                AssertSample(new MindManagerMap(xml));

                var copy = Path.Combine(dir, "Copy.mmap");
                // SaveAs on a map loaded from plain XML writes a zip when the target is named
                // .mmap, since the copy is later opened with ZipFile.
                plain.SaveAs(copy);
                var reloaded = new MindManagerMap(copy);
                AssertSample(reloaded);

                // The relationship joins Planning and Execution by their object ids.
                Map saved;
                using (var zipFile = new ZipFile(copy))
                using (var stream = zipFile.GetInputStream(zipFile.GetEntry("Document.xml")))
                    saved = (Map)new XmlSerializer(typeof(Map)).Deserialize(stream);
                // Single requires exactly one relationship in the saved document.
                var relationship = saved.Relationships.Relationship.Single();
                var topics = reloaded.AllTopics.ToList();
                // The first connection points at Planning by OId and the second at Execution, so
                // saving keeps the object ids the relationship refers to.
                Assert.Equal(topics[1].OId, relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef);
                Assert.Equal(topics[2].OId, relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef);
                Assert.Equal(LineDashStyle.urnmindjetDash, relationship.LineStyle.LineDashStyle);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UnreadablePlainMapCannotBeSaved()
        {
            var xml = Path.Combine(Path.GetTempPath(), "mm-" + Guid.NewGuid().ToString("N") + ".xml");
            // The root element is not a map, so deserialization fails. XmlSerializer reports this
            // as InvalidOperationException, and the constructor lets it through.
            File.WriteAllText(xml, "<notamap/>");
            try
            {
                Assert.Throws<InvalidOperationException>(() => new MindManagerMap(xml));
            }
            finally
            {
                File.Delete(xml);
            }
        }
    }
}
