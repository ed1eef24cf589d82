// Stands in for the maker's framework PrineNex.Common (not available): HTTP GET/POST with JSON bodies to the product's web services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace PrineNex.Common.Web
{
    /// <summary>
    /// Sends requests and reads the answer as T. Bodies: a Dictionary&lt;string, string&gt; is sent
    /// as a form (application/x-www-form-urlencoded, as token endpoints take it), null as an empty
    /// body, anything else as JSON ([DataContract]/[DataMember] names are honoured). Answers: JSON;
    /// for T = string a body that is not a JSON string is returned as it is. An HTTP error status
    /// throws a <see cref="WebException"/>.
    /// </summary>
    public static class WebUtils
    {
        private const int TimeoutMilliseconds = 100000;

        public static T SendHttpPostRequest<T>(Uri url, object body, Dictionary<HttpRequestHeader, string> headers = null)
        {
            var request = CreateRequest(url, "POST", headers);

            byte[] content;
            var form = body as IDictionary<string, string>;
            if (form != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                content = Encoding.UTF8.GetBytes(string.Join("&", form.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty))));
            }
            else if (body == null)
            {
                content = new byte[0];
            }
            else
            {
                request.ContentType = "application/json; charset=utf-8";
                content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            }

            request.ContentLength = content.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }

            return ReadResponse<T>(request);
        }

        public static T SendHttpGetRequest<T>(Uri url, Dictionary<HttpRequestHeader, string> headers = null)
        {
            return ReadResponse<T>(CreateRequest(url, "GET", headers));
        }

        private static HttpWebRequest CreateRequest(Uri url, string method, Dictionary<HttpRequestHeader, string> headers)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            request.Timeout = TimeoutMilliseconds;

            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (header.Key == HttpRequestHeader.ContentType)
                        request.ContentType = header.Value;
                    else if (header.Key == HttpRequestHeader.Accept)
                        request.Accept = header.Value;
                    else if (header.Value != null)
                        request.Headers[header.Key] = header.Value;
                }
            }
            return request;
        }

        private static T ReadResponse<T>(HttpWebRequest request)
        {
            string text;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }

            if (typeof(T) == typeof(string))
            {
                string trimmed = text.Trim();
                if (trimmed.StartsWith("\"") && trimmed.EndsWith("\"") && trimmed.Length >= 2)
                    return (T)(object)JsonConvert.DeserializeObject<string>(trimmed);
                return (T)(object)text;
            }

            if (string.IsNullOrWhiteSpace(text))
                return default(T);

            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
