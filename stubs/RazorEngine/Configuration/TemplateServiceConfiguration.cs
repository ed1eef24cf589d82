// Stands in for RazorEngine (not available): the settings of a template service.
using System;
using System.Collections.Generic;

namespace RazorEngine.Configuration {
	[Serializable]
	public class TemplateServiceConfiguration {
		public TemplateServiceConfiguration() {
			EncodedStringFactory = Encoding.Html;
			Namespaces = new HashSet<string> { "System", "System.Collections.Generic", "System.Linq" };
		}

		/// <summary>Whether @expr output is HTML-encoded (the default) or written raw.</summary>
		public Encoding EncodedStringFactory { get; set; }

		/// <summary>The namespaces every template imports.</summary>
		public ISet<string> Namespaces { get; set; }
	}
}
