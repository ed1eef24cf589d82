/*
 * Checks system mails from rendering to delivery. EmailMessage is built from a recipient, a
 * language and a mail type, renders its HTML body from the model set as body data, and takes its
 * subject from that language's strings. Rendering is tested in English and German, in the beta
 * environment, and with a template that fails to compile. A last test sends a rendered mail
 * through an SmtpClient configured in memory to a small SMTP responder on a loopback port, then
 * reads the captured session back and decodes the HTML part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Web.Azure;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Utils.Converter;
using PrineNex.GarraTo.Data.Web.Models.Templates;
using RazorEngine.Templating;
using Xunit;
using static PrineNex.Common.Resources.IQResourceManager;

namespace GarraTo.Tests
{
    /// <summary>
    /// System mails: EmailMessage renders its embedded Razor template with the body data, takes its
    /// subject from the string tables, and goes out through the SMTP server SmtpClientConfiguration names.
    /// </summary>
    public class EmailTests
    {
        /// <summary>
        /// Builds a message for the fixed test recipient; the language goes in as its int value and
        /// data is the model the template renders.
        /// </summary>
        static EmailMessage Message(Languages language, MailTemplateTypes type, object data)
        {
            return new EmailMessage("anna@example.org", (int)language, type) { DeserializedBodyData = data };
        }

        static CreateAccountTemplateModel Account()
        {
            // The account name holds an ampersand so the tests can check HTML encoding.
            return new CreateAccountTemplateModel { Recipient = "Anna", Account = "Smith & Co", Sender = "Bob", TrialDays = 30, Password = "pw1", ServiceUrl = "http://garrato.test" };
        }

        [Fact]
        public void MailsRenderTheRecipientsDataInEnglishAndGerman()
        {
            var en = Message(Languages.English, MailTemplateTypes.CreateAccount, Account());
            var html = en.GetHtmlBody(new List<LinkedResource>());
            Assert.Equal("Your new account", en.Subject);
            Assert.Contains("Hello Anna", html);
            // The ampersand in the account name comes out as &amp;, so model values are
            // HTML-encoded.
            Assert.Contains("Bob created the account Smith &amp; Co for you. You can try it for 30 days.", html);
            Assert.Contains("<a href=\"http://garrato.test\">", html);

            // ExpireAccountTemplateModel takes the remaining days, and 14 shows up in the German
            // sentence.
            var de = Message(Languages.German, MailTemplateTypes.ExpireAccount, new ExpireAccountTemplateModel(14));
            Assert.Equal("Ihr Konto läuft bald ab", de.Subject);
            Assert.Contains("Ihr Konto läuft in 14 Tagen ab.", de.GetHtmlBody(new List<LinkedResource>()));

            var validate = new ValidateEmailTemplateModel { ContactDisplayName = "Anna", ContactNewEmail = "anna@new.test", EmailValidiationToken = "a+b" };
            html = Message(Languages.German, MailTemplateTypes.ValidateEmail, validate).GetHtmlBody(new List<LinkedResource>());
            Assert.Contains("Hallo Anna,", html);
            Assert.Contains("bitte bestätigen Sie anna@new.test", html);
            // The token a+b is URL-encoded in the link: + becomes %2b, which keeps it from being
            // read back as a space.
            Assert.Contains("/Account/ValidateEmail?token=a%2bb\"", html);

            // In the beta environment account mails use their _Beta template.
            AppConfig.AzureTargetEnvironment = AzureTargetEnvironments.Beta;
            // The environment setting is process-wide, so finally puts it back to None even when
            // the assertion fails; later tests would otherwise get beta templates.
            try
            {
                Assert.Contains("das Beta-Konto Smith &amp; Co", Message(Languages.German, MailTemplateTypes.CreateAccount, Account()).GetHtmlBody(new List<LinkedResource>()));
            }
            finally
            {
                AppConfig.AzureTargetEnvironment = AzureTargetEnvironments.None;
            }
        }

        [Theory]
        [InlineData("<p>@Model.NoSuchMember</p>")]
        public void TemplateWithARazorErrorThrows(string template)
        {
            // Using a member the model lacks fails when the template is compiled, and the
            // exception lists the compiler errors.
            var e = Assert.Throws<TemplateCompilationException>(() => RazorConverter.Generate(template, Account()));
            Assert.NotEmpty(e.CompilerErrors);
        }

        [Fact]
        public void MailGoesOutThroughTheConfiguredSmtpServer()
        {
            // Port 0 lets the system pick a free loopback port, read back from LocalEndpoint
            // below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The responder runs on its own task and waits in AcceptTcpClient until the client
            // connects.
            var received = Task.Run(() => Receive(listener));
            try
            {
                // The settings are Configuration rows; they start from an empty in-memory list
                // here instead of the database.
                var config = new SmtpClientConfiguration();
                // If the private field were renamed, GetField returns null and SetValue throws
                // NullReferenceException, so this line breaks with such a change.
                typeof(ConfigurationBase).GetField("_configurations", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(config, new BusinessObjectList<Configuration>());
                config.SetHostName("127.0.0.1");
                config.SetPortNumber(((IPEndPoint)listener.LocalEndpoint).Port);
                config.SetSslEnabled(false);
                config.SetPassword("secret");
                Assert.Equal("secret", config.GetPassword());

                var message = Message(Languages.English, MailTemplateTypes.CreateAccount, Account());
                var resources = new List<LinkedResource>();
                // GetHtmlBody fills resources while the view is built, so the ForEach after it
                // attaches every linked resource it added.
                var view = AlternateView.CreateAlternateViewFromString(message.GetHtmlBody(resources), Encoding.UTF8, "text/html");
                resources.ForEach(view.LinkedResources.Add);
                using (var mail = new MailMessage("noreply@garrato.test", message.Recipient) { Subject = message.Subject })
                using (var client = config.GetSmtpClient())
                {
                    mail.AlternateViews.Add(view);
                    client.Send(mail);
                }

                // The wait is bounded, so a stuck session fails the test after 30 seconds instead
                // of hanging.
                Assert.True(received.Wait(TimeSpan.FromSeconds(30)));
                var data = received.Result;
                // Recipient and subject are checked in the raw session text; the body is checked
                // after decoding because the client may encode it.
                Assert.Contains("RCPT TO:<anna@example.org>", data);
                Assert.Contains("Subject: Your new account", data);
                Assert.Contains("Bob created the account Smith &amp; Co", DecodeBody(data));
            }
            finally
            {
                // Stop releases the port even when the send or a check fails.
                listener.Stop();
            }
        }

        /// <summary>One SMTP session: the commands and the DATA text as received.</summary>
        static string Receive(TcpListener listener)
        {
            // Greets with 220, answers DATA with 354, reads up to the line holding only a dot and
            // replies 250; QUIT gets 221 and ends the loop; any other command gets 250. Commands
            // are matched after upper-casing, while the log keeps each line as sent, ended with a
            // newline.
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                var log = new StringBuilder();
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    log.Append(line).Append('\n');
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        while ((line = reader.ReadLine()) != null && line != ".") log.Append(line).Append('\n');
                        writer.WriteLine("250 queued");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else writer.WriteLine("250 ok");
                }
                return log.ToString();
            }
        }

        /// <summary>The HTML part's text, decoded from quoted-printable or base64 as its headers say.</summary>
        static string DecodeBody(string data)
        {
            // Cuts the session text at the first text/html Content-Type header; Substring throws
            // if none was sent.
            var lines = data.Substring(data.IndexOf("Content-Type: text/html", StringComparison.OrdinalIgnoreCase)).Split('\n');
            // Header lines look like "Name: value" or are blank; the first other line starts the
            // body.
            var headers = lines.TakeWhile(l => l.Length == 0 || Regex.IsMatch(l, @"^[\w-]+: ")).ToList();
            // The body ends at a MIME boundary line starting with "--" or at the QUIT command.
            var text = string.Join("\n", lines.Skip(headers.Count).TakeWhile(l => !l.StartsWith("--") && l != "QUIT"));
            // If any header names base64 the lines are joined and decoded; otherwise
            // quoted-printable is assumed.
            if (headers.Any(h => h.IndexOf("base64", StringComparison.OrdinalIgnoreCase) >= 0))
                return Encoding.UTF8.GetString(Convert.FromBase64String(text.Replace("\n", "")));
            // Soft line breaks, an = at a line end, are joined first.
            text = text.Replace("=\n", "");
            var bytes = new List<byte>();
            // Each =XX becomes the byte with that hex value and other characters pass as their own
            // byte; for example =C3=A4 gives 0xC3 0xA4, the UTF-8 form of ä. An = among the last
            // two characters is kept as it is.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '=' && i + 2 < text.Length) { bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16)); i += 2; }
                else bytes.Add((byte)text[i]);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
