// Stands in for RazorEngine (not available): the base class of compiled templates. The code
// System.Web.Razor generates calls Execute, Write, WriteLiteral, WriteTo, WriteLiteralTo and
// WriteAttribute; @Raw(...) and IHtmlString values are written without encoding.
using System;
using System.IO;
using System.Net;
using System.Web;

namespace RazorEngine.Templating {
	public abstract class TemplateBase {
		private TextWriter _writer;

		/// <summary>The model; templates compiled without a model type see it as dynamic.</summary>
		public dynamic Model { get; set; }

		public abstract void Execute();

		internal string Run() {
			using (var writer = new StringWriter()) {
				_writer = writer;
				Execute();
				return writer.ToString();
			}
		}

		public virtual void Write(object value) {
			WriteTo(_writer, value);
		}

		public virtual void WriteLiteral(string literal) {
			WriteLiteralTo(_writer, literal);
		}

		public static void WriteTo(TextWriter writer, object value) {
			if (value == null) return;
			var html = value as IHtmlString;
			writer.Write(html != null ? html.ToHtmlString() : WebUtility.HtmlEncode(value.ToString()));
		}

		public static void WriteLiteralTo(TextWriter writer, string literal) {
			if (literal != null) writer.Write(literal);
		}

		public void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params AttributeValue[] values) {
			WriteAttributeTo(_writer, name, prefix, suffix, values);
		}

		/// <summary>
		/// Writes name="values" as Razor does: a single null or false value leaves the whole
		/// attribute out, a single true value writes the attribute's name; null values among others
		/// are skipped; code values are encoded, literal ones written as they are.
		/// </summary>
		public static void WriteAttributeTo(TextWriter writer, string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params AttributeValue[] values) {
			if (values.Length == 1 && !values[0].Literal) {
				object single = values[0].Value;
				if (single == null || false.Equals(single)) return;
				if (true.Equals(single)) {
					writer.Write(prefix.Item1);
					writer.Write(name);
					writer.Write(suffix.Item1);
					return;
				}
			}

			writer.Write(prefix.Item1);
			foreach (AttributeValue value in values) {
				if (value.Value == null) continue;
				writer.Write(value.Prefix);
				if (value.Literal) WriteLiteralTo(writer, value.Value.ToString());
				else WriteTo(writer, value.Value);
			}
			writer.Write(suffix.Item1);
		}
	}

	/// <summary>The base class of templates compiled for a model type.</summary>
	public abstract class TemplateBase<T> : TemplateBase {
		public new T Model {
			get { return (T)base.Model; }
			set { base.Model = value; }
		}
	}

	/// <summary>A part of an attribute value: its leading whitespace, the value, and whether it's literal text.</summary>
	public class AttributeValue {
		public AttributeValue(string prefix, object value, bool literal) {
			Prefix = prefix;
			Value = value;
			Literal = literal;
		}

		public string Prefix { get; private set; }

		public object Value { get; private set; }

		public bool Literal { get; private set; }

		public static implicit operator AttributeValue(Tuple<Tuple<string, int>, Tuple<object, int>, bool> value) {
			return new AttributeValue(value.Item1.Item1, value.Item2.Item1, value.Item3);
		}

		public static implicit operator AttributeValue(Tuple<Tuple<string, int>, Tuple<string, int>, bool> value) {
			return new AttributeValue(value.Item1.Item1, value.Item2.Item1, value.Item3);
		}
	}

	/// <summary>The result of a @helper or an inline template: writes itself when output.</summary>
	public class TemplateWriter : IHtmlString {
		private readonly Action<TextWriter> _write;

		public TemplateWriter(Action<TextWriter> write) {
			_write = write;
		}

		public void WriteTo(TextWriter writer) {
			_write(writer);
		}

		public string ToHtmlString() {
			using (var writer = new StringWriter()) {
				_write(writer);
				return writer.ToString();
			}
		}

		public override string ToString() {
			return ToHtmlString();
		}
	}
}
