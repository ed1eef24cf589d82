// Stands in for RazorEngine (not available): a template service in an application domain of its
// own (made by the IAppDomainFactory), so compiled templates go away with the domain. Models
// cross the domain boundary, so they must be serializable. Mono supports a second application
// domain; where one can't be made the service runs in the current domain instead.
using System;
using System.Reflection;
using RazorEngine.Configuration;

namespace RazorEngine.Templating {
	public class IsolatedRazorEngineService : IRazorEngineService {
		private AppDomain _domain;
		private IRazorEngineService _service;

		private IsolatedRazorEngineService(AppDomain domain, IRazorEngineService service) {
			_domain = domain;
			_service = service;
		}

		public static IRazorEngineService Create(IConfigCreator configCreator, IAppDomainFactory appDomainFactory) {
			TemplateServiceConfiguration config = configCreator != null ? configCreator.CreateConfiguration() : null;

			AppDomain domain;
			try {
				domain = appDomainFactory.CreateAppDomain();
			}
			catch (PlatformNotSupportedException) {
				domain = null;
			}
			if (domain == null) {
				return new IsolatedRazorEngineService(null, new RazorEngineService(config));
			}

			var service = (IRazorEngineService)domain.CreateInstanceAndUnwrap(
				typeof(RazorEngineService).Assembly.FullName, typeof(RazorEngineService).FullName, false,
				BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { config }, null, null);
			return new IsolatedRazorEngineService(domain, service);
		}

		public string RunCompile(string templateSource, string key, Type modelType, object model) {
			if (_service == null) throw new ObjectDisposedException(GetType().Name);
			return _service.RunCompile(templateSource, key, modelType, model);
		}

		public void Dispose() {
			if (_service == null) return;
			_service = null;
			if (_domain != null) {
				AppDomain.Unload(_domain);
				_domain = null;
			}
		}
	}
}
