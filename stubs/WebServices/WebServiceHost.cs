// Stands in for the maker's web services (not available): the local HTTP server that routes the data library's client calls to the document, notification and account stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace WebServices
{
    /// <summary>
    /// One call as the server got it.
    /// </summary>
    public class ReceivedCall
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string Authorization { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// Listens on http://127.0.0.1:{port}/. A call is routed by the end of its path, so any path the
    /// clients put in front (the Initial Catalog of the connection string) is accepted:
    /// .../DocumentService/{action}, .../Notification/NotifyContact, .../Account/{action},
    /// .../AzureAccount/Create, .../token and /file/downloaddocument/{id}.
    /// </summary>
    public class WebServiceHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<ReceivedCall> _received = new List<ReceivedCall>();
        private Thread _thread;

        public WebServiceHost(int port, DocumentService documents, NotificationService notifications, AccountService accounts)
        {
            Port = port;
            Documents = documents;
            Notifications = notifications;
            Accounts = accounts;
            _listener.Prefixes.Add(Url);
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        public DocumentService Documents { get; private set; }
        public NotificationService Notifications { get; private set; }
        public AccountService Accounts { get; private set; }

        /// <summary>
        /// Every call got so far, oldest first.
        /// </summary>
        public IList<ReceivedCall> Received
        {
            get { lock (_received) return _received.ToList(); }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "WebServices" };
            _thread.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                var call = new ReceivedCall
                {
                    Method = request.HttpMethod,
                    Path = request.Url.AbsolutePath,
                    Authorization = request.Headers["Authorization"],
                    Body = body
                };
                lock (_received)
                    _received.Add(call);
                Console.WriteLine("{0} {1}", call.Method, call.Path);

                Answer answer = Route(request, call);
                response.StatusCode = answer.Status;
                response.ContentType = answer.ContentType;
                if (answer.FileName != null)
                    response.AddHeader("Content-Disposition", "attachment; filename=\"" + answer.FileName + "\"");
                response.ContentLength64 = answer.Content.Length;
                response.OutputStream.Write(answer.Content, 0, answer.Content.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { response.StatusCode = 500; } catch (InvalidOperationException) { }
            }
            finally
            {
                response.Close();
            }
        }

        private Answer Route(HttpListenerRequest request, ReceivedCall call)
        {
            string[] segments = call.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string action = segments.Length > 0 ? segments[segments.Length - 1] : string.Empty;
            string service = segments.Length > 1 ? segments[segments.Length - 2] : string.Empty;

            if (segments.Length == 3 && segments[0].Equals("file", StringComparison.OrdinalIgnoreCase)
                && segments[1].Equals("downloaddocument", StringComparison.OrdinalIgnoreCase))
                return Documents.DownloadFile(action);

            if (action.Equals("token", StringComparison.OrdinalIgnoreCase) && request.HttpMethod == "POST")
                return Accounts.Token(ParseForm(call.Body));

            switch (service.ToLowerInvariant())
            {
                case "documentservice":
                    return Documents.Handle(action, call.Body);
                case "notification":
                    if (action.Equals("NotifyContact", StringComparison.OrdinalIgnoreCase))
                        return Notifications.NotifyContact(call.Body);
                    break;
                case "account":
                case "azureaccount":
                    return Accounts.Handle(service, action, call.Body);
            }
            return Answer.Status404("No service at " + call.Path);
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int i = pair.IndexOf('=');
                string key = i < 0 ? pair : pair.Substring(0, i);
                string value = i < 0 ? string.Empty : pair.Substring(i + 1);
                form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return form;
        }
    }

    /// <summary>
    /// What a stand-in answers: status, content type and body.
    /// </summary>
    public class Answer
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public string FileName;
        public byte[] Content = new byte[0];

        public static Answer Json(object value, int status = 200)
        {
            return new Answer { Status = status, Content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)) };
        }

        public static Answer Status404(string message)
        {
            return Json(message, 404);
        }
    }
}
