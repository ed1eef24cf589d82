// Stands in for the maker's web services (not available): starts the local server from the command line.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;

namespace WebServices
{
    /// <summary>
    /// WebServices.exe [--port N] [--documents FOLDER] [--users FILE.json] [--user name:password[:account]]...
    ///                 [--smtp host:port] [--sender address]
    /// Each option falls back to the appSetting of the same name in WebServices.exe.config
    /// (WebServices.Port, .DocumentFolder, .UsersFile, .SmtpHost, .SmtpPort, .Sender).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = int.Parse(Setting("Port") ?? "8080");
            string documents = Setting("DocumentFolder") ?? "documents";
            string usersFile = Setting("UsersFile");
            string smtpHost = Setting("SmtpHost") ?? "127.0.0.1";
            int smtpPort = int.Parse(Setting("SmtpPort") ?? "25");
            string sender = Setting("Sender") ?? "garrato@localhost";
            var users = new List<KnownUser>();

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); break;
                    case "--documents": documents = value; break;
                    case "--users": usersFile = value; break;
                    case "--user": users.Add(KnownUser.Parse(value)); break;
                    case "--smtp":
                        string[] parts = value.Split(':');
                        smtpHost = parts[0];
                        if (parts.Length > 1)
                            smtpPort = int.Parse(parts[1]);
                        break;
                    case "--sender": sender = value; break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 1;
                }
            }
            if (!string.IsNullOrEmpty(usersFile))
                users.AddRange(KnownUser.Load(usersFile));

            using (var host = new WebServiceHost(port, new DocumentService(documents), new NotificationService(smtpHost, smtpPort, sender), new AccountService(users)))
            {
                host.Start();
                Console.WriteLine("Web-service stand-in listening on {0} (documents in {1}, mail to {2}:{3}, {4} known users). Ctrl+C stops it.",
                    host.Url, host.Documents.Folder, smtpHost, smtpPort, users.Count);

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }

        private static string Setting(string name)
        {
            string value = ConfigurationManager.AppSettings["WebServices." + name];
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
