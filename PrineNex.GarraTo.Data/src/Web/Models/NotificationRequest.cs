/*
 * Carries an email message across a data-contract boundary as flat properties and rebuilds the
 * EmailMessage on demand. Setting Message copies its fields into these properties and encodes the
 * body bytes as Base64. Reading Message when nothing is cached builds a new EmailMessage from the
 * properties and decodes the body. The cached field is not a data member, so after deserialization
 * only the flat properties are filled, and the first read of Message reconstructs the message.
 */
using System;
using System.Runtime.Serialization;

using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract]
    public class NotificationRequest
    {
        public NotificationRequest()
        {
        }

        public NotificationRequest(EmailMessage message)
        {
            Message = message;
        }

        [NonSerialized]
        EmailMessage _message;
        public EmailMessage Message
        {
            get
            {
                if (_message == null)
                {
                    // BodyTemplate is cast to MailTemplateTypes for the constructor, and the raw
                    // int is also assigned two lines below.
                    _message = new EmailMessage(Recipient, Language, (MailTemplateTypes)BodyTemplate);
                    _message.BodyData = BodyData != null ? Convert.FromBase64String(BodyData) : null;
                    _message.BodyTemplate = BodyTemplate;
                    _message.ProccessStatus = this.ProccessStatus;
                    _message.ProccessDateTime = this.ProccessDateTime;
                    // Carries EmailMessageId over as the primary key value, which mirrors what the
                    // setter copies out.
                    _message.SetPrimaryKeyValue(EmailMessageId);
                }
                return _message;
            }
            set
            {
                _message = value;
                // Assigning null clears the cache but leaves the flat properties as they were, so
                // the next read rebuilds a message from those old values.
                if (value != null)
                {
                    Language = value.Language;
                    BodyData = value.BodyData != null ? Convert.ToBase64String(value.BodyData) : null;
                    BodyTemplate = value.BodyTemplate;
                    Recipient = value.Recipient;
                    ProccessStatus = value.ProccessStatus;
                    ProccessDateTime = value.ProccessDateTime;
                    EmailMessageId = value.EmailMessageId;
                }
            }
        }

        [DataMember]
        public Guid EmailMessageId
        {
            get;
            set;
        }

        [DataMember]
        public int Language
        {
            get;
            set;
        }
        [DataMember]
        public int BodyTemplate
        {
            get;
            set;
        }
        [DataMember]
        public string BodyData
        {
            get;
            set;
        }
        [DataMember]
        public string Recipient
        {
            get;
            set;
        }
        [DataMember]
        public Nullable<DateTime> ProccessDateTime
        {
            get;
            set;
        }
        [DataMember]
        public int ProccessStatus
        {
            get;
            set;
        }
    }
}
