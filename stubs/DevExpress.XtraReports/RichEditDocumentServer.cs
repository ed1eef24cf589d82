// Stands in for DevExpress.XtraRichEdit (not available): RichEditDocumentServer, a document held
// without a window. The stand-in keeps the document as paragraphs of plain text (cells separated by
// tabs): it loads HTML and saves Word OpenXml (.docx) through that form; formatting and images are
// not kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using StandIns.Shared;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        Undefined,
        PlainText,
        Rtf,
        Html,
        OpenXml
    }

    public class RichEditDocumentServer : IDisposable
    {
        private List<string> _paragraphs = new List<string>();

        public void LoadDocument(string fileName, DocumentFormat format)
        {
            // Only HTML loads in this stub; any other format throws, whereas the DevExpress
            // RichEditDocumentServer also loads RTF, plain text, OpenXml and other formats.
            if (format != DocumentFormat.Html)
            {
                throw new NotSupportedException("The document format " + format + " can't be loaded.");
            }
            _paragraphs = HtmlText.ToParagraphs(File.ReadAllText(fileName));
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            // Only OpenXml saves in this stub; any other format throws, whereas the DevExpress
            // server also saves RTF, HTML, plain text and other formats.
            if (format != DocumentFormat.OpenXml)
            {
                throw new NotSupportedException("The document format " + format + " can't be saved.");
            }
            WordText.Write(fileName, _paragraphs);
        }

        public void Dispose()
        {
            _paragraphs = new List<string>();
        }
    }

    internal static class HtmlText
    {
        /// <summary>
        /// Block elements and &lt;br&gt; end a paragraph, table cells are separated by tabs, other
        /// tags are dropped and entities decoded; script and style contents are left out.
        /// </summary>
        public static List<string> ToParagraphs(string html)
        {
            var text = Regex.Replace(html, @"<(script|style|head)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<!--.*?-->", string.Empty, RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"</t[dh]\s*>\s*(?=<t[dh]\b)", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(p|div|tr|table|h[1-6]|li|ul|ol|title|body|html)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return text.Split('\n')
                .Select(line => WebUtility.HtmlDecode(line).Trim(' '))
                .Where(line => line.Length > 0)
                .ToList();
        }
    }

    internal static class RtfText
    {
        public static string FromParagraphs(IEnumerable<string> paragraphs)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (var paragraph in paragraphs)
            {
                rtf.Append(PlainExport.EscapeRtf(paragraph)).Append(@"\par ");
            }
            return rtf.Append('}').ToString();
        }
    }

    /// <summary>
    /// The smallest Word OpenXml package: content types, the package relation and
    /// word/document.xml with one paragraph per line.
    /// </summary>
    internal static class WordText
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        public static void Write(string fileName, IEnumerable<string> paragraphs)
        {
            var body = new XElement(W + "body");
            foreach (var paragraph in paragraphs)
            {
                var run = new XElement(W + "r");
                var parts = paragraph.Split('\t');
                for (var i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                    {
                        run.Add(new XElement(W + "tab"));
                    }
                    run.Add(new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), parts[i]));
                }
                body.Add(new XElement(W + "p", run));
            }
            var document = new XDocument(new XElement(W + "document", new XAttribute(XNamespace.Xmlns + "w", W.NamespaceName), body));

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            using (var archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                WriteEntry(archive, "[Content_Types].xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/>" +
                    "</Types>");
                WriteEntry(archive, "_rels/.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/>" +
                    "</Relationships>");
                WriteEntry(archive, "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + document.ToString(SaveOptions.DisableFormatting));
            }
        }

        private static void WriteEntry(ZipArchive archive, string name, string content)
        {
            var entry = archive.CreateEntry(name);
            using (var writer = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
            {
                writer.Write(content);
            }
        }
    }
}
