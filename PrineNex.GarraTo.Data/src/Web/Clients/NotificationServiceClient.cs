/*
 * Client for the notification web service that posts an email message for a contact, through a
 * lazily created shared instance built from the current model connection string.
 */
using System;
using System.Collections.Generic;
using System.Net;
using PrineNex.Common.Data;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Utils;
using PrineNex.Common.Web;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Web;
using PrineNex.GarraTo.Data.Web.Models;
using EmailMessage = PrineNex.GarraTo.Data.BusinessObjects.EmailMessage;


namespace PrineNex.GarraTo.Data.Web.Clients
{
    public class NotificationServiceClient : WebClientBase
    {
        private static NotificationServiceClient _current;

        public NotificationServiceClient(String connectionString) : base(connectionString) { }

        public static NotificationServiceClient Current
        {
            get
            {
                if (_current == null)
                    _current = new NotificationServiceClient(GarraToPMModelConnection.Current.ConnectionString);

                return _current;
            }
        }

        public void NotifyContact(EmailMessage message)
        {
            // Every exception is swallowed and the response string is discarded, so the caller
            // never learns whether the notification was sent.
            try
            {
                Uri baseUrl = GetServiceUrl("NotifyContact");
                Dictionary<HttpRequestHeader, String> headers = Getauthorization();
                WebUtils.SendHttpPostRequest<String>(baseUrl, new NotificationRequest(message), headers);
            }
            catch { }
        }
        protected override string ServiceName { get { return "Notification"; } }

        /// <summary>
        /// With this true, GetServiceUrl keeps only the host's authority, giving e.g.
        /// &lt;scheme&gt;://&lt;host&gt;/Notification/NotifyContact and dropping any path in
        /// DefaultHost.
        /// </summary>
        protected override bool UseMvcRoute { get { return true; } }
    }
}
