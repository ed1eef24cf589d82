// Stands in for the maker's framework PrineNex.Common (not available): conversions between the RTF,
// HTML and plain text forms of descriptions and notes.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineNex.Common.Windows.Controls.Utils
{
	/// <summary>
	/// Converts text between RTF, HTML and plain text. Text that is not RTF passes RTFToPlainText
	/// unchanged; conversions keep the text and its line breaks, not its character formatting.
	/// </summary>
	public static class TextConverter
	{
		private static readonly string[] SkippedDestinations = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer", "listtable", "listoverridetable", "themedata", "datastore", "latentstyles", "rsidtbl", "generator", "xmlnstbl", "mmathPr" };

		public static string RTFToPlainText(string rtf)
		{
			if (string.IsNullOrEmpty(rtf) || !rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
				return rtf;

			var text = new StringBuilder();
			var skipDepth = new System.Collections.Generic.Stack<bool>();
			bool skipping = false;
			int unicodeSkip = 1;
			int pendingSkip = 0;
			Encoding ansi = Encoding.GetEncoding(1252);
			int i = 0;
			while (i < rtf.Length)
			{
				char c = rtf[i];
				if (c == '{')
				{
					skipDepth.Push(skipping);
					i++;
					continue;
				}
				if (c == '}')
				{
					skipping = skipDepth.Count > 0 && skipDepth.Pop();
					i++;
					continue;
				}
				if (c == '\\')
				{
					i++;
					if (i >= rtf.Length)
						break;
					char next = rtf[i];
					if (next == '\\' || next == '{' || next == '}')
					{
						if (!skipping)
							text.Append(next);
						i++;
						continue;
					}
					if (next == '*')
					{
						skipping = true;
						i++;
						continue;
					}
					if (next == '\'')
					{
						string hex = rtf.Substring(i + 1, Math.Min(2, rtf.Length - i - 1));
						i += 3;
						if (pendingSkip > 0)
						{
							pendingSkip--;
							continue;
						}
						int code;
						if (!skipping && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
							text.Append(ansi.GetString(new[] { (byte)code }));
						continue;
					}
					if (!char.IsLetter(next))
					{
						if (next == '~' && !skipping)
							text.Append(' ');
						i++;
						continue;
					}
					int start = i;
					while (i < rtf.Length && char.IsLetter(rtf[i]))
						i++;
					string word = rtf.Substring(start, i - start);
					int numberStart = i;
					if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i])))
					{
						i++;
						while (i < rtf.Length && char.IsDigit(rtf[i]))
							i++;
					}
					string number = rtf.Substring(numberStart, i - numberStart);
					if (i < rtf.Length && rtf[i] == ' ')
						i++;
					if (Array.IndexOf(SkippedDestinations, word) >= 0)
					{
						skipping = true;
						continue;
					}
					if (skipping)
						continue;
					switch (word)
					{
						case "par":
						case "line":
							text.Append("\r\n");
							break;
						case "tab":
							text.Append('\t');
							break;
						case "uc":
							unicodeSkip = int.Parse(number, CultureInfo.InvariantCulture);
							break;
						case "u":
							int value = int.Parse(number, CultureInfo.InvariantCulture);
							text.Append((char)(value < 0 ? value + 65536 : value));
							pendingSkip = unicodeSkip;
							break;
					}
					continue;
				}
				if (c == '\r' || c == '\n')
				{
					i++;
					continue;
				}
				if (pendingSkip > 0)
				{
					pendingSkip--;
					i++;
					continue;
				}
				if (!skipping)
					text.Append(c);
				i++;
			}
			return text.ToString().TrimEnd('\r', '\n');
		}

		public static string RTFToHTML(string rtf)
		{
			string plain = RTFToPlainText(rtf);
			if (string.IsNullOrEmpty(plain))
				return plain;
			return WebUtility.HtmlEncode(plain).Replace("\r\n", "<br/>").Replace("\n", "<br/>");
		}

		public static string HTMLToPlainText(string html)
		{
			if (string.IsNullOrEmpty(html))
				return html;
			string text = Regex.Replace(html, @"<(script|style|head)[^>]*>.*?</\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			text = Regex.Replace(text, @"\r?\n", " ");
			text = Regex.Replace(text, @"<br\s*/?>|</p\s*>|</div\s*>|</li\s*>|</tr\s*>|</h[1-6]\s*>", "\r\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<[^>]+>", string.Empty);
			text = WebUtility.HtmlDecode(text);
			text = Regex.Replace(text, @"[ \t]+", " ");
			text = Regex.Replace(text, @" ?\r\n ?", "\r\n");
			return text.Trim();
		}

		public static string HTMLToRTF(string html)
		{
			string plain = HTMLToPlainText(html) ?? string.Empty;
			var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Segoe UI;}}\f0\fs18 ");
			foreach (char c in plain)
			{
				switch (c)
				{
					case '\\':
					case '{':
					case '}':
						rtf.Append('\\').Append(c);
						break;
					case '\r':
						break;
					case '\n':
						rtf.Append(@"\par ");
						break;
					case '\t':
						rtf.Append(@"\tab ");
						break;
					default:
						if (c > 127)
							rtf.Append(@"\u").Append(((int)c > 32767 ? (int)c - 65536 : c).ToString(CultureInfo.InvariantCulture)).Append('?');
						else
							rtf.Append(c);
						break;
				}
			}
			rtf.Append('}');
			return rtf.ToString();
		}
	}
}
