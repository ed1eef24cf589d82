// Stands in for the maker's framework PrineNex.Common (not available): extension methods on HttpContext.
using System;
using System.Web;

namespace PrineNex.Common
{
    public static class HttpContextExtensions
    {
        /// <summary>
        /// scheme://host[:port] plus the application's virtual path, without a trailing slash,
        /// e.g. "https://example.org/app". Without a request, <see cref="AppConfig.WebServiceUrl"/>.
        /// </summary>
        public static string GetAbsoluteBaseUrl(this HttpContext context)
        {
            if (context == null || context.Request == null || context.Request.Url == null)
            {
                return AppConfig.WebServiceUrl.TrimEnd('/');
            }

            Uri url = context.Request.Url;
            string applicationPath = context.Request.ApplicationPath ?? string.Empty;
            return (url.GetLeftPart(UriPartial.Authority) + applicationPath).TrimEnd('/');
        }
    }
}
