// Stands in for RazorEngine (not available): the settings of a template service.
using System;
using System.Collections.Generic;

namespace RazorEngine.Configuration {
	[Serializable]
	public class TemplateServiceConfiguration {
		public TemplateServiceConfiguration() {
			Namespaces = new HashSet<string> { "System", "System.Collections.Generic", "System.Linq" };
		}

		/// <summary>The namespaces every template imports.</summary>
		public ISet<string> Namespaces { get; set; }
	}
}
