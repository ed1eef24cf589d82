// Stands in for the maker's notification web service (not available): renders the requested e-mail and hands it to an SMTP server.
using System.Collections.Generic;
using System.Net.Mail;
using Newtonsoft.Json;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Web.Models;

namespace WebServices
{
    /// <summary>
    /// Notification/NotifyContact: the NotificationRequest becomes the EmailMessage it describes,
    /// whose subject and HTML body (rendered from its template and data) are sent to the recipient
    /// through the SMTP server at SmtpHost:SmtpPort.
    /// </summary>
    public class NotificationService
    {
        public NotificationService(string smtpHost, int smtpPort, string sender)
        {
            SmtpHost = smtpHost;
            SmtpPort = smtpPort;
            Sender = sender;
        }

        public string SmtpHost { get; private set; }
        public int SmtpPort { get; private set; }
        public string Sender { get; private set; }

        public Answer NotifyContact(string body)
        {
            EmailMessage message = JsonConvert.DeserializeObject<NotificationRequest>(body).Message;

            var linkedResources = new List<LinkedResource>();
            string html = message.GetHtmlBody(linkedResources);

            using (var mail = new MailMessage())
            {
                mail.From = new MailAddress(Sender);
                mail.To.Add(message.Recipient.Replace(';', ','));
                mail.Subject = message.Subject;
                var view = AlternateView.CreateAlternateViewFromString(html, null, "text/html");
                foreach (LinkedResource resource in linkedResources)
                    view.LinkedResources.Add(resource);
                mail.AlternateViews.Add(view);

                using (var client = new SmtpClient(SmtpHost, SmtpPort))
                    client.Send(mail);
            }
            return Answer.Json("Sent");
        }
    }
}
