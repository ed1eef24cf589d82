// Stands in for DevExpress.XtraPrinting (not available): the export writers. In place of rendered
// pages they write the report document (title, then one table per data section) as HTML, RTF, a
// text-only PDF, Excel 2003 spreadsheet XML or a picture of the text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DevExpress.XtraRichEdit;
using StandIns.Shared;

namespace DevExpress.XtraReports.UI
{
    internal class ReportDocument
    {
        public ReportDocument()
        {
            Sections = new List<ReportSection>();
        }

        public string Title { get; set; }

        public List<ReportSection> Sections { get; private set; }

        /// <summary>
        /// The document as text lines: title, then per section its heading, the column names and
        /// the rows, cells separated by tabs.
        /// </summary>
        public List<string> ToLines()
        {
            var lines = new List<string> { Title ?? string.Empty };
            foreach (var section in Sections)
            {
                lines.Add(string.Empty);
                lines.Add(section.Heading);
                lines.Add(string.Join("\t", section.Columns));
                lines.AddRange(section.Rows.Select(r => string.Join("\t", r.Select(PlainExport.Format))));
            }
            return lines;
        }
    }

    internal class ReportSection
    {
        public ReportSection()
        {
            Rows = new List<List<object>>();
        }

        public string Heading { get; set; }

        public List<string> Columns { get; set; }

        public List<List<object>> Rows { get; private set; }
    }

    internal static class ReportExport
    {
        public static bool IsSimple(Type type)
        {
            var baseType = Nullable.GetUnderlyingType(type) ?? type;
            return baseType.IsPrimitive || baseType.IsEnum || baseType == typeof(string) || baseType == typeof(decimal)
                   || baseType == typeof(DateTime) || baseType == typeof(DateTimeOffset) || baseType == typeof(TimeSpan)
                   || baseType == typeof(Guid);
        }

        public static string ToHtml(ReportDocument document)
        {
            var html = PlainExport.StartHtml(document.Title);
            html.AppendLine("<h1>" + PlainExport.HtmlEncode(document.Title) + "</h1>");
            foreach (var section in document.Sections)
            {
                PlainExport.AppendHtmlTable(html, section.Heading, null, section.Columns, section.Rows.Select(r => r.Select(PlainExport.Format)));
            }
            html.AppendLine("</body></html>");
            return html.ToString();
        }

        public static string ToRtf(ReportDocument document)
        {
            return RtfText.FromParagraphs(document.ToLines());
        }

        /// <summary>
        /// A PDF of text pages in Helvetica (A4, 60 lines a page); characters outside Latin-1
        /// become '?'.
        /// </summary>
        public static byte[] ToPdf(ReportDocument document)
        {
            const int linesPerPage = 60;
            const int maxLineLength = 110;
            var lines = new List<string>();
            foreach (var line in document.ToLines())
            {
                var text = line.Replace("\t", "    ");
                do
                {
                    lines.Add(text.Length > maxLineLength ? text.Substring(0, maxLineLength) : text);
                    text = text.Length > maxLineLength ? text.Substring(maxLineLength) : string.Empty;
                }
                while (text.Length > 0);
            }
            var pages = new List<List<string>>();
            for (var i = 0; i < lines.Count; i += linesPerPage)
            {
                pages.Add(lines.Skip(i).Take(linesPerPage).ToList());
            }

            var latin1 = Encoding.GetEncoding("iso-8859-1");
            var output = new MemoryStream();
            var offsets = new List<long>();
            Action<string> write = s => { var bytes = latin1.GetBytes(s); output.Write(bytes, 0, bytes.Length); };
            Action<int, string> writeObject = (number, body) =>
            {
                offsets.Add(output.Position);
                write(number + " 0 obj\n" + body + "\nendobj\n");
            };

            write("%PDF-1.4\n");
            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content per page.
            var kids = string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R"));
            writeObject(1, "<< /Type /Catalog /Pages 2 0 R >>");
            writeObject(2, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            writeObject(3, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (var i = 0; i < pages.Count; i++)
            {
                var pageNumber = 4 + 2 * i;
                writeObject(pageNumber, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (pageNumber + 1) + " 0 R >>");
                var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                foreach (var line in pages[i])
                {
                    content.Append('(').Append(EscapePdf(line)).Append(") Tj T*\n");
                }
                content.Append("ET");
                var stream = content.ToString();
                writeObject(pageNumber + 1, "<< /Length " + latin1.GetByteCount(stream) + " >>\nstream\n" + stream + "\nendstream");
            }
            var xref = output.Position;
            var table = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            table.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            write(table.ToString());
            return output.ToArray();
        }

        private static string EscapePdf(string text)
        {
            var escaped = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '\\' || c == '(' || c == ')')
                    escaped.Append('\\').Append(c);
                else if (c < 32 || c > 255)
                    escaped.Append(c < 32 ? ' ' : '?');
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Excel 2003 spreadsheet XML: one worksheet per section, numbers as numbers.
        /// </summary>
        public static byte[] ToSpreadsheetXml(ReportDocument document)
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var output = new MemoryStream();
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", ss);
                writer.WriteAttributeString("xmlns", "ss", null, ss);
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var sections = document.Sections.Count > 0 ? document.Sections : new List<ReportSection> { new ReportSection { Heading = document.Title, Columns = new List<string>() } };
                foreach (var section in sections)
                {
                    writer.WriteStartElement("Worksheet", ss);
                    writer.WriteAttributeString("Name", ss, GetSheetName(section.Heading, names));
                    writer.WriteStartElement("Table", ss);
                    WriteRow(writer, ss, section.Columns.Cast<object>());
                    foreach (var row in section.Rows)
                    {
                        WriteRow(writer, ss, row);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return output.ToArray();
        }

        private static void WriteRow(XmlWriter writer, string ss, IEnumerable<object> values)
        {
            writer.WriteStartElement("Row", ss);
            foreach (var value in values)
            {
                writer.WriteStartElement("Cell", ss);
                writer.WriteStartElement("Data", ss);
                var number = value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal;
                writer.WriteAttributeString("Type", ss, number ? "Number" : "String");
                writer.WriteString(number ? Convert.ToString(value, CultureInfo.InvariantCulture) : PlainExport.Format(value));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Sheet names are at most 31 characters, without []:*?/\ and unique.
        /// </summary>
        private static string GetSheetName(string heading, HashSet<string> used)
        {
            var name = new string((heading ?? "Sheet").Where(c => "[]:*?/\\".IndexOf(c) < 0).ToArray());
            if (name.Length == 0)
            {
                name = "Sheet";
            }
            name = name.Length > 31 ? name.Substring(0, 31) : name;
            var candidate = name;
            for (var i = 2; !used.Add(candidate); i++)
            {
                var suffix = " " + i;
                candidate = (name.Length + suffix.Length > 31 ? name.Substring(0, 31 - suffix.Length) : name) + suffix;
            }
            return candidate;
        }

        /// <summary>
        /// DevExpress's image export renders the report's laid-out pages; this stub only draws the
        /// document's text lines, tabs widened to four spaces, onto a single bitmap 1240 pixels
        /// wide, whose height is capped at 32000 pixels, so any lines below that are lost.
        /// </summary>
        public static void ToImage(ReportDocument document, string path)
        {
            var lines = document.ToLines();
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                var lineHeight = (int)Math.Ceiling(font.GetHeight(96f)) + 2;
                var width = 1240;
                var height = Math.Min(32000, 40 + lines.Count * lineHeight);
                using (var bitmap = new Bitmap(width, height))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    var y = 20;
                    foreach (var line in lines)
                    {
                        graphics.DrawString(line.Replace("\t", "    "), font, Brushes.Black, 20, y);
                        y += lineHeight;
                    }
                    bitmap.Save(path, GetImageFormat(path));
                }
            }
        }

        private static ImageFormat GetImageFormat(string path)
        {
            switch ((Path.GetExtension(path) ?? string.Empty).ToLowerInvariant())
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }
    }
}
