// Stands in for RazorEngine (not available): the service, configuration and domain interfaces.
using System;
using RazorEngine.Configuration;

namespace RazorEngine.Templating {
	public interface IRazorEngineService : IDisposable {
		/// <summary>
		/// Renders the template with the model. The template is compiled on the first call for a key
		/// and model type and taken from the cache afterwards; a null key uses the template text.
		/// </summary>
		string RunCompile(string templateSource, string key, Type modelType, object model);
	}

	/// <summary>Makes the configuration; an isolated service sends it to the template domain.</summary>
	public interface IConfigCreator {
		TemplateServiceConfiguration CreateConfiguration();
	}

	/// <summary>Makes the application domain an isolated service compiles and runs templates in.</summary>
	public interface IAppDomainFactory {
		AppDomain CreateAppDomain();
	}
}
