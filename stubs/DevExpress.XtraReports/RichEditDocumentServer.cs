// Stands in for DevExpress.XtraRichEdit (not available): RichEditDocumentServer, a document held
// without a window. The stand-in keeps the document as paragraphs of plain text (cells separated by
// tabs) and converts between plain text, HTML, RTF and Word OpenXml (.docx) through that form;
// formatting and images are not kept.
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
            switch (format)
            {
                case DocumentFormat.PlainText:
                    _paragraphs = SplitLines(File.ReadAllText(fileName));
                    break;
                case DocumentFormat.Html:
                    _paragraphs = HtmlText.ToParagraphs(File.ReadAllText(fileName));
                    break;
                case DocumentFormat.Rtf:
                    _paragraphs = RtfText.ToParagraphs(File.ReadAllText(fileName, Encoding.GetEncoding("iso-8859-1")));
                    break;
                case DocumentFormat.OpenXml:
                    _paragraphs = WordText.Read(fileName);
                    break;
                default:
                    throw new ArgumentException("The document format " + format + " can't be loaded.", nameof(format));
            }
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            switch (format)
            {
                case DocumentFormat.PlainText:
                    File.WriteAllText(fileName, string.Join(Environment.NewLine, _paragraphs), Encoding.UTF8);
                    break;
                case DocumentFormat.Html:
                    File.WriteAllText(fileName, HtmlText.FromParagraphs(_paragraphs), Encoding.UTF8);
                    break;
                case DocumentFormat.Rtf:
                    File.WriteAllText(fileName, RtfText.FromParagraphs(_paragraphs), Encoding.ASCII);
                    break;
                case DocumentFormat.OpenXml:
                    WordText.Write(fileName, _paragraphs);
                    break;
                default:
                    throw new ArgumentException("The document format " + format + " can't be saved.", nameof(format));
            }
        }

        internal static List<string> SplitLines(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').ToList();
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

        public static string FromParagraphs(IEnumerable<string> paragraphs)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n");
            foreach (var paragraph in paragraphs)
            {
                html.Append("<p>").Append(WebUtility.HtmlEncode(paragraph).Replace("\t", "&emsp;")).Append("</p>\n");
            }
            return html.Append("</body></html>\n").ToString();
        }
    }

    internal static class RtfText
    {
        public static string FromParagraphs(IEnumerable<string> paragraphs)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (var paragraph in paragraphs)
            {
                foreach (var c in paragraph)
                {
                    if (c == '\\' || c == '{' || c == '}')
                        rtf.Append('\\').Append(c);
                    else if (c == '\t')
                        rtf.Append(@"\tab ");
                    else if (c > 127)
                        rtf.Append(@"\u").Append((int)(short)c).Append('?');
                    else if (c >= 32)
                        rtf.Append(c);
                }
                rtf.Append(@"\par ");
            }
            return rtf.Append('}').ToString();
        }

        /// <summary>
        /// Reads the text of an RTF document: \par and \line end a paragraph, \tab is a tab, \'hh
        /// and \uN are characters; destination groups (font and colour tables, pictures, \*
        /// groups) are skipped.
        /// </summary>
        public static List<string> ToParagraphs(string rtf)
        {
            var paragraphs = new List<string>();
            var current = new StringBuilder();
            var skipDepth = new Stack<bool>();
            var skipping = false;
            var skipNext = 0;
            for (var i = 0; i < rtf.Length; i++)
            {
                var c = rtf[i];
                if (c == '{')
                {
                    skipDepth.Push(skipping);
                    continue;
                }
                if (c == '}')
                {
                    skipping = skipDepth.Count > 0 && skipDepth.Pop();
                    continue;
                }
                if (c == '\\' && i + 1 < rtf.Length)
                {
                    var next = rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (!skipping) current.Append(next);
                        i++;
                        continue;
                    }
                    if (next == '\'' && i + 3 < rtf.Length)
                    {
                        if (!skipping && skipNext == 0)
                            current.Append(Encoding.GetEncoding("iso-8859-1").GetString(new[] { Convert.ToByte(rtf.Substring(i + 2, 2), 16) }));
                        else if (skipNext > 0)
                            skipNext--;
                        i += 3;
                        continue;
                    }
                    if (next == '*')
                    {
                        skipping = true;
                        i++;
                        continue;
                    }
                    var match = Regex.Match(rtf.Substring(i + 1), @"^([a-zA-Z]+)(-?\d+)? ?");
                    if (!match.Success)
                    {
                        i++;
                        continue;
                    }
                    var word = match.Groups[1].Value;
                    i += match.Length;
                    if (skipping)
                        continue;
                    switch (word)
                    {
                        case "par":
                        case "line":
                            paragraphs.Add(current.ToString());
                            current.Clear();
                            break;
                        case "tab":
                            current.Append('\t');
                            break;
                        case "u":
                            current.Append((char)(short)int.Parse(match.Groups[2].Value));
                            skipNext = 1;
                            break;
                        case "fonttbl":
                        case "colortbl":
                        case "stylesheet":
                        case "info":
                        case "pict":
                            skipping = true;
                            break;
                    }
                    continue;
                }
                if (skipping || c == '\r' || c == '\n')
                {
                    continue;
                }
                if (skipNext > 0)
                {
                    skipNext--;
                    continue;
                }
                current.Append(c);
            }
            if (current.Length > 0)
            {
                paragraphs.Add(current.ToString());
            }
            return paragraphs;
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

        public static List<string> Read(string fileName)
        {
            using (var archive = ZipFile.OpenRead(fileName))
            {
                var entry = archive.GetEntry("word/document.xml");
                if (entry == null)
                {
                    throw new InvalidDataException("'" + fileName + "' holds no word/document.xml.");
                }
                XDocument document;
                using (var stream = entry.Open())
                {
                    document = XDocument.Load(stream);
                }
                return document.Descendants(W + "p")
                    .Select(p => string.Concat(p.Descendants().Select(e =>
                        e.Name == W + "t" ? e.Value : e.Name == W + "tab" ? "\t" : e.Name == W + "br" ? "\n" : string.Empty)))
                    .ToList();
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
