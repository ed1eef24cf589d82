using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Utils.Converter;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// PlanningConverter: MindManager maps and MS Project XML files into mind map nodes. Node
    /// descriptions are registered with the data model, so a connection is configured; none of
    /// these paths opens it.
    /// </summary>
    public class ConverterTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        public ConverterTests()
        {
            GarraToPMModelConnection.SetInstance("Server=127.0.0.1;Port=3306;Database=garrato_converter_tests;User Id=garrato;Password=garrato", DBMSType.MYSQL);
        }

        [Fact]
        public void MindManagerMapImportsIntoNodes()
        {
            var mmap = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N") + ".mmap");
            try
            {
                using (var zip = new ZipOutputStream(File.Create(mmap)))
                {
                    var document = File.ReadAllBytes(Path.Combine(Data, "MindManagerSample.xml"));
                    zip.PutNextEntry(new ZipEntry("Document.xml"));
                    zip.Write(document, 0, document.Length);
                }
                foreach (var file in new[] { Path.Combine(Data, "MindManagerSample.xml"), mmap })
                {
                    var nodes = new PlanningConverter().LoadMindManagerFile(file);
                    Assert.Equal(new[] { "Project", "Planning", "Execution" }, nodes.Select(n => n.Description));
                    Assert.Null(nodes[0].ParentNodeId);
                    Assert.All(nodes.Skip(1), n => Assert.Equal(nodes[0].MindMapNodeId, n.ParentNodeId));
                    Assert.Equal(new[] { 0, 50, 100 }, nodes.Select(n => n.Progress));
                    Assert.Equal("Plan the work", nodes[1].LongDescription);
                    Assert.True(nodes[1].IsBold);
                    Assert.Equal(System.Drawing.Color.FromArgb(0xff, 0xea, 0xee, 0xff).ToArgb(), nodes[2].NodeColor);
                }
            }
            finally
            {
                File.Delete(mmap);
            }
        }

        [Fact]
        public void HandWrittenMsProjectFileLoadsIntoNodes()
        {
            var nodes = new PlanningConverter().LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "SmallProject.xml"), ConverterFileFormat.XML);
            Assert.Equal(new[] { "Phase 1", "Design", "Build", "Done" }, nodes.Select(n => n.Description));
            Assert.Null(nodes[0].ParentNodeId);
            Assert.Equal(nodes[0].MindMapNodeId, nodes[1].ParentNodeId);
            Assert.Equal(nodes[0].MindMapNodeId, nodes[2].ParentNodeId);
            Assert.Null(nodes[3].ParentNodeId);
            Assert.Equal(50, nodes[1].Progress);
            Assert.Equal("Sketch it", nodes[1].LongDescription);
        }

        [Fact]
        public void UnsupportedInputIsRefused()
        {
            var converter = new PlanningConverter();
            // No licence is installed: the converter runs on without one, and none is made.
            Assert.Throws<FileNotFoundException>(() => new Aspose.Tasks.License().SetLicense("Aspose.Tasks.lic"));
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspose.Tasks.lic")));

            Assert.Throws<ArgumentException>(() => converter.LoadMSProjectFile<Project>(Path.Combine(Data, "SmallProject.xml"), ConverterFileFormat.XML));
            Assert.Throws<FileNotFoundException>(() => converter.LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "Missing.xml"), ConverterFileFormat.XML));
            // A MindManager map is no MS Project file.
            Assert.Throws<NotSupportedException>(() => converter.LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "MindManagerSample.xml"), ConverterFileFormat.XML));

            var mpp = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N"));
            Assert.False(converter.SaveMSProjectFile(new Project(), new MindMap(), mpp, ConverterFileFormat.MPP));
            Assert.False(File.Exists(mpp + ".mpp"));
        }
    }
}
