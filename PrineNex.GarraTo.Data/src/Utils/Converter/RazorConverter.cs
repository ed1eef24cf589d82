/*
 * Renders Razor templates against a model object through one static RazorEngine service, which is
 * created on first use in a separate AppDomain. FromEmbeddedResource and FromFile load the
 * template text and pass it to the private Generate together with a key, which is the resource
 * name or the file path. The public Generate overload passes a null key. Any exception during
 * compile or run discards the shared service, so the next call builds a new AppDomain.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Utils;
using RazorEngine.Templating;
using System;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security;
using System.Web.Razor;
using RazorEngine;
using PrineNex.Common.Web.Azure;

namespace PrineNex.GarraTo.Data.Utils.Converter
{
    /// <summary>
    /// Builds the AppDomain that IsolatedRazorEngineService compiles and runs templates in. The
    /// type is Serializable because the factory instance is handed to that service.
    /// </summary>
    [Serializable]
    class UnrestrictedAppDomainFactory : IAppDomainFactory
    {
        public AppDomain CreateAppDomain()
        {
            // An unrestricted permission set gives code inside the new domain full trust, with no
            // code access restrictions.
            PermissionSet permissionSet = new PermissionSet(PermissionState.Unrestricted);
            // The new domain reuses the current domain's setup information, so it shares the same
            // application base and configuration and can resolve the same assemblies.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;

            return AppDomain.CreateDomain("RazorUnrestricted", null, setup, permissionSet);
        }
    }

    class SandboxAppDomainFactory : IAppDomainFactory
    {
        public AppDomain CreateAppDomain()
        {
            var evidence = new Evidence();
            evidence.AddHostEvidence(new Zone(SecurityZone.Internet));
            var permissionSet = SecurityManager.GetStandardSandbox(evidence);

            StrongName razorEngineStrongName =
                typeof(RazorEngineService).Assembly.Evidence.GetHostEvidence<StrongName>();

            StrongName razorTemplateStrongName =
                typeof(RazorTemplateEngine).Assembly.Evidence.GetHostEvidence<StrongName>();

            StrongName businessObjectsStrongName =
                typeof(BusinessObject).Assembly.Evidence.GetHostEvidence<StrongName>();

            StrongName currentStrongName =
              typeof(SandboxAppDomainFactory).Assembly.Evidence.GetHostEvidence<StrongName>();

            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;

            return AppDomain.CreateDomain(
                "RazorSandbox",
                null,
                setup,
                permissionSet,
                new[] { razorEngineStrongName, razorTemplateStrongName, businessObjectsStrongName, currentStrongName });
        }
    }


    public class RazorConverter
    {
        /// <summary>
        /// Shared by every call. While it is null, the next Generate call creates a new isolated
        /// service and AppDomain.
        /// </summary>
        static IRazorEngineService _service = null;
        /// <summary>
        /// The template is read from a resource named nameSpace in assemblyType's assembly. This
        /// returns null instead of throwing when no text comes back, and the resource name doubles
        /// as the template key.
        /// </summary>
        internal static string FromEmbeddedResource(string nameSpace, Type assemblyType, object model)
        {
            String template = BinaryUtils.GetEmbeddedResourceString(assemblyType, nameSpace);
            if (String.IsNullOrEmpty(template)) return null;

            return Generate(template, nameSpace, model);
        }

        /// <summary>
        /// The path serves as the template key. A missing file raises FileNotFoundException before
        /// any reading or compiling starts.
        /// </summary>
        public static String FromFile(String path, object model)
        {
            if (!System.IO.File.Exists(path)) throw new System.IO.FileNotFoundException(path);

            return Generate(System.IO.File.ReadAllText(path), path, model);
        }

        /// <summary>
        /// With a null key, the template is compiled without a name to look it up by.
        /// </summary>
        public static String Generate(String template, object model)
        {
            return Generate(template, null, model);
        }

        /// <summary>
        /// The model must not be null, because model.GetType() supplies the model type. A null
        /// model throws inside the try, which also resets the service.
        /// </summary>
        static String Generate(String template, String key, object model)
        {
            try
            {
                if (_service == null)
                {
                    // Lazy creation means the first call, and the first call after any failure,
                    // pays the cost of building a new AppDomain.
                    _service = RazorEngine.Templating.IsolatedRazorEngineService.Create(null, new UnrestrictedAppDomainFactory());
                }
                // The template is compiled under the given key for the model's runtime type and
                // then run with the model, and the rendered text is returned.
                return _service.RunCompile(template, key, model.GetType(), model);
            }
            catch (TemplateCompilationException e)
            {
                // Dropping the service forces a fresh AppDomain and recompilation on the next
                // call.
                _service = null;
                // When RoleEnvironment.IsAvailable is true, the compilation exception is replaced
                // by a plain Exception whose message holds the template text. Otherwise the
                // original exception is rethrown.
                if (RoleEnvironment.IsAvailable)
                {
                    throw new Exception("Errors while compiling a Template: " + template);
                }
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure, including a null model, resets the shared service in the same
                // way.
                _service = null;
                throw e;
            }
        }




    }
}
