// Stands in for the renderers of combit List & Label 21 and DevExpress XtraReports (not available):
// the pieces of the plain export both stand-ins write in place of a rendered report (compiled into
// both, see their project files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StandIns.Shared
{
    internal static class PlainExport
    {
        /// <summary>
        /// Pictures and binary data are not printed.
        /// </summary>
        public static bool IsPrintable(Type type)
        {
            return type != typeof(byte[]) && !typeof(System.Drawing.Image).IsAssignableFrom(type);
        }

        /// <summary>
        /// A value as text in the current culture: dates without time as short date, other dates
        /// with time; null and DBNull as empty text.
        /// </summary>
        public static string Format(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (value is DateTime)
            {
                var date = (DateTime)value;
                return date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", CultureInfo.CurrentCulture) : date.ToString("g", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The start of an HTML document in UTF-8, up to the opened body.
        /// </summary>
        public static StringBuilder StartHtml(string title)
        {
            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + HtmlEncode(title) + "</title></head><body>");
            return html;
        }

        /// <summary>
        /// A heading and a table of the columns and rows; cssClass, when given, names the table's class.
        /// </summary>
        public static void AppendHtmlTable(StringBuilder html, string heading, string cssClass, IEnumerable<string> columns, IEnumerable<IEnumerable<string>> rows)
        {
            html.AppendLine("<h2>" + HtmlEncode(heading) + "</h2>");
            html.AppendLine(cssClass == null ? "<table>" : "<table class=\"" + cssClass + "\">");
            html.AppendLine("<tr>" + string.Concat(columns.Select(c => "<th>" + HtmlEncode(c) + "</th>")) + "</tr>");
            foreach (var row in rows)
            {
                html.AppendLine("<tr>" + string.Concat(row.Select(v => "<td>" + HtmlEncode(v) + "</td>")) + "</tr>");
            }
            html.AppendLine("</table>");
        }

        /// <summary>
        /// Escapes the HTML special characters only; other text stays as it is in the UTF-8 file.
        /// </summary>
        public static string HtmlEncode(string text)
        {
            return (text ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Text for an RTF document: braces and backslashes escaped, tabs and line breaks as RTF
        /// words, characters beyond ASCII as \uN, other control characters left out.
        /// </summary>
        public static string EscapeRtf(string text)
        {
            var escaped = new StringBuilder();
            foreach (var c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                    escaped.Append('\\').Append(c);
                else if (c == '\t')
                    escaped.Append(@"\tab ");
                else if (c == '\n')
                    escaped.Append(@"\line ");
                else if (c > 127)
                    escaped.Append(@"\u").Append((int)(short)c).Append('?');
                else if (c >= 32)
                    escaped.Append(c);
            }
            return escaped.ToString();
        }
    }
}
