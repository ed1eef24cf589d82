// Stands in for DevExpress.XtraPrinting (not available): the HTML export options.
namespace DevExpress.XtraPrinting
{
    public enum HtmlExportMode
    {
        SingleFile,
        SingleFilePageByPage,
        DifferentFiles
    }

    public class HtmlExportOptions
    {
        public HtmlExportOptions()
        {
            ExportMode = HtmlExportMode.SingleFile;
        }

        public HtmlExportMode ExportMode { get; set; }

        /// <summary>
        /// Images go into the HTML as data URIs instead of side files.
        /// </summary>
        public bool EmbedImagesInHTML { get; set; }
    }
}
