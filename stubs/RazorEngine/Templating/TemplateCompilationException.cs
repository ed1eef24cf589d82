// Stands in for RazorEngine (not available): a template that doesn't parse or compile.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RazorEngine.Templating {
	[Serializable]
	public class TemplateCompilationException : Exception {
		public TemplateCompilationException(IEnumerable<CompilerError> errors, string sourceCode, string template)
			: base(BuildMessage(errors)) {
			CompilerErrors = errors.ToList().AsReadOnly();
			SourceCode = sourceCode;
			Template = template;
		}

		protected TemplateCompilationException(SerializationInfo info, StreamingContext context) : base(info, context) {
			CompilerErrors = ((List<CompilerError>)info.GetValue("CompilerErrors", typeof(List<CompilerError>))).AsReadOnly();
			SourceCode = info.GetString("SourceCode");
			Template = info.GetString("Template");
		}

		public IList<CompilerError> CompilerErrors { get; private set; }

		/// <summary>The C# generated from the template, or null when it didn't parse.</summary>
		public string SourceCode { get; private set; }

		public string Template { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("CompilerErrors", CompilerErrors.ToList());
			info.AddValue("SourceCode", SourceCode);
			info.AddValue("Template", Template);
		}

		private static string BuildMessage(IEnumerable<CompilerError> errors) {
			return "Errors while compiling a Template:" + string.Concat(errors.Select(e =>
				string.Format("{0}({1},{2}): {3} {4}: {5}", Environment.NewLine, e.Line, e.Column, e.IsWarning ? "warning" : "error", e.ErrorNumber, e.ErrorText)));
		}
	}
}
