// Stands in for RazorEngine (not available): compiles templates, keeps them by key and model
// type, and renders them in the current application domain.
using System;
using System.Collections.Generic;
using RazorEngine.Configuration;

namespace RazorEngine.Templating {
	public class RazorEngineService : MarshalByRefObject, IRazorEngineService {
		private readonly TemplateServiceConfiguration _config;
		private readonly Dictionary<string, Type> _cache = new Dictionary<string, Type>();

		internal RazorEngineService(TemplateServiceConfiguration config) {
			_config = config ?? new TemplateServiceConfiguration();
		}

		public string RunCompile(string templateSource, string key, Type modelType, object model) {
			if (templateSource == null) throw new ArgumentNullException("templateSource");

			string cacheKey = (key ?? templateSource) + "\0" + (modelType != null ? modelType.AssemblyQualifiedName : "");
			Type templateType;
			lock (_cache) {
				if (!_cache.TryGetValue(cacheKey, out templateType)) {
					templateType = TemplateCompiler.Compile(templateSource, modelType, _config);
					_cache.Add(cacheKey, templateType);
				}
			}

			var template = (TemplateBase)Activator.CreateInstance(templateType);
			template.Model = model;
			return template.Run();
		}

		/// <summary>Lives as long as the domain that holds it, when used from another domain.</summary>
		public override object InitializeLifetimeService() {
			return null;
		}

		public void Dispose() {
			lock (_cache) {
				_cache.Clear();
			}
		}
	}
}
