// Stands in for combit List & Label 21 (not available): the plain export the stand-in engine writes
// in place of a rendered project: HTML, RTF or text listing the variables and the data rows.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StandIns.Shared;

namespace combit.ListLabel21
{
    internal class ExportDocument
    {
        public ExportDocument()
        {
            Variables = new List<KeyValuePair<string, string>>();
            Tables = new List<ExportTable>();
        }

        public string Title { get; set; }

        public List<KeyValuePair<string, string>> Variables { get; private set; }

        public List<ExportTable> Tables { get; private set; }
    }

    internal class ExportTable
    {
        public ExportTable()
        {
            Rows = new List<List<string>>();
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public List<string> Columns { get; set; }

        public List<List<string>> Rows { get; private set; }

        public string Heading
        {
            get { return string.IsNullOrEmpty(DisplayName) || DisplayName == Name ? Name : DisplayName + " (" + Name + ")"; }
        }
    }

    internal static class ExportWriter
    {
        /// <summary>
        /// HTML for "HTML"/"XHTML"/"MHTML", RTF for "RTF", plain text for every other target.
        /// </summary>
        public static string Write(ExportDocument document, string format)
        {
            switch (format)
            {
                // All three targets get the same plain HTML page here, whereas List & Label writes
                // each in its own format and MHTML as a single MIME archive.
                case "HTML":
                case "XHTML":
                case "MHTML":
                    return WriteHtml(document);
                case "RTF":
                    return WriteRtf(document);
                // Any other target, such as "PDF" or "XLS", gets this plain tab-separated text
                // here, whereas List & Label writes a file in that target's own format.
                default:
                    return WriteText(document);
            }
        }

        private static string WriteHtml(ExportDocument document)
        {
            var html = PlainExport.StartHtml(document.Title);
            if (document.Variables.Count > 0)
            {
                html.AppendLine("<table class=\"variables\">");
                foreach (var variable in document.Variables)
                {
                    html.AppendLine("<tr><th>" + PlainExport.HtmlEncode(variable.Key) + "</th><td>" + PlainExport.HtmlEncode(variable.Value) + "</td></tr>");
                }
                html.AppendLine("</table>");
            }
            foreach (var table in document.Tables)
            {
                PlainExport.AppendHtmlTable(html, table.Heading, "data", table.Columns, table.Rows);
            }
            html.AppendLine("</body></html>");
            return html.ToString();
        }

        private static string WriteRtf(ExportDocument document)
        {
            var rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (var variable in document.Variables)
            {
                rtf.Append(@"{\b ").Append(PlainExport.EscapeRtf(variable.Key)).Append(@":} ").Append(PlainExport.EscapeRtf(variable.Value)).Append(@"\par ");
            }
            foreach (var table in document.Tables)
            {
                rtf.Append(@"\par {\b ").Append(PlainExport.EscapeRtf(table.Heading)).Append(@"}\par ");
                rtf.Append(PlainExport.EscapeRtf(string.Join("\t", table.Columns))).Append(@"\par ");
                foreach (var row in table.Rows)
                {
                    rtf.Append(PlainExport.EscapeRtf(string.Join("\t", row))).Append(@"\par ");
                }
            }
            rtf.Append("}");
            return rtf.ToString();
        }

        private static string WriteText(ExportDocument document)
        {
            var text = new StringBuilder();
            foreach (var variable in document.Variables)
            {
                text.Append(variable.Key).Append(": ").AppendLine(variable.Value);
            }
            foreach (var table in document.Tables)
            {
                text.AppendLine().AppendLine(table.Heading);
                text.AppendLine(string.Join("\t", table.Columns));
                foreach (var row in table.Rows)
                {
                    text.AppendLine(string.Join("\t", row));
                }
            }
            return text.ToString();
        }
    }
}
