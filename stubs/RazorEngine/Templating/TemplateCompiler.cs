// Stands in for RazorEngine (not available): turns a template into a class. System.Web.Razor
// parses it and generates the code; the framework's C# code provider compiles it.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Razor;
using System.Web.Razor.Generator;
using Microsoft.CSharp;
using RazorEngine.Configuration;

namespace RazorEngine.Templating {
	internal static class TemplateCompiler {
		private const string GeneratedNamespace = "CompiledRazorTemplates.Dynamic";

		/// <summary>
		/// Compiles the template to a subclass of TemplateBase&lt;modelType&gt;, or of TemplateBase
		/// (dynamic Model) when there's no public model type.
		/// </summary>
		public static Type Compile(string template, Type modelType, TemplateServiceConfiguration config) {
			string className = "RazorEngine_" + Guid.NewGuid().ToString("N");

			var host = new RazorEngineHost(new CSharpRazorCodeLanguage());
			host.DefaultNamespace = GeneratedNamespace;
			host.DefaultClassName = className;
			host.DefaultBaseClass = typeof(TemplateBase).FullName;
			host.GeneratedClassContext = new GeneratedClassContext("Execute", "Write", "WriteLiteral", "WriteTo", "WriteLiteralTo",
				typeof(TemplateWriter).FullName) {
				WriteAttributeMethodName = "WriteAttribute",
				WriteAttributeToMethodName = "WriteAttributeTo"
			};
			foreach (string ns in config.Namespaces) {
				host.NamespaceImports.Add(ns);
			}

			GeneratorResults results;
			using (var reader = new StringReader(template)) {
				results = new RazorTemplateEngine(host).GenerateCode(reader, className, GeneratedNamespace, "template.cshtml");
			}
			if (!results.Success) {
				throw new TemplateCompilationException(results.ParserErrors.Select(e =>
					new CompilerError(null, e.Location.LineIndex + 1, e.Location.CharacterIndex + 1, "RZ", e.Message)), null, template);
			}

			Type baseType = modelType != null && modelType.IsVisible ? typeof(TemplateBase<>).MakeGenericType(modelType) : typeof(TemplateBase);
			CodeCompileUnit unit = results.GeneratedCode;
			foreach (CodeNamespace ns in unit.Namespaces) {
				foreach (CodeTypeDeclaration type in ns.Types) {
					if (type.Name != className) continue;
					type.BaseTypes.Clear();
					type.BaseTypes.Add(new CodeTypeReference(baseType));
				}
			}

			using (var provider = new CSharpCodeProvider()) {
				var parameters = new CompilerParameters {
					GenerateInMemory = true,
					GenerateExecutable = false,
					IncludeDebugInformation = false
				};
				parameters.ReferencedAssemblies.AddRange(References(modelType).ToArray());

				string source;
				using (var writer = new StringWriter()) {
					provider.GenerateCodeFromCompileUnit(unit, writer, new CodeGeneratorOptions());
					source = writer.ToString();
				}

				CompilerResults compiled = provider.CompileAssemblyFromSource(parameters, source);
				var errors = compiled.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).ToList();
				if (errors.Count > 0) {
					throw new TemplateCompilationException(errors, source, template);
				}
				return compiled.CompiledAssembly.GetType(GeneratedNamespace + "." + className, true);
			}
		}

		/// <summary>
		/// Every assembly loaded from a file in this domain, plus this one, System.Web,
		/// Microsoft.CSharp (for dynamic) and the model's; mscorlib is always referenced.
		/// </summary>
		private static IEnumerable<string> References(Type modelType) {
			var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
			assemblies.Add(typeof(TemplateBase).Assembly);
			assemblies.Add(typeof(System.Web.IHtmlString).Assembly);
			assemblies.Add(typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly);
			assemblies.Add(typeof(System.Linq.Enumerable).Assembly);
			if (modelType != null) {
				// The model's members may use types of the assemblies the model's assembly references.
				assemblies.Add(modelType.Assembly);
				foreach (AssemblyName name in modelType.Assembly.GetReferencedAssemblies()) {
					try {
						assemblies.Add(Assembly.Load(name));
					}
					catch (IOException) {
					}
				}
			}

			var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (var assembly in assemblies) {
				if (assembly.IsDynamic || assembly == typeof(object).Assembly) continue;
				string location;
				try {
					location = assembly.Location;
				}
				catch (NotSupportedException) {
					continue;
				}
				if (string.IsNullOrEmpty(location) || !names.Add(assembly.GetName().Name)) continue;
				yield return location;
			}
		}
	}
}
