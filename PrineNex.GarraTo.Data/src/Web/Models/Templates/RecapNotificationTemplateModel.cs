/*
 * Prepares the data for a recap notification mail: the constructor cuts the raw event messages
 * down to those worth sending, then stores account id, time offset, contact id, notification
 * frequency and service base URL. Every link property starts from one SetNotificationFrequency URL
 * carrying an encrypted token of contact and account id, and the links differ only in the
 * NotifyFrequency value appended to it. Increase and decrease pick the neighbouring frequency of
 * the contact's current one. The public Resolve rebinds these values to the signed-in contact and
 * the base URL of the running request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using PrineNex.Common;
using PrineNex.Common.Security;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    /// <summary>
    /// Model für eine Recap Benachrichtigung.
    /// </summary>
    [Serializable]
    public class RecapNotificationTemplateModel: IBaseTemplateModel
    {
        
        #region Members

        /// <summary>
        /// Keeps its default value when no contact was resolved, and that value still goes into the
        /// token.
        /// </summary>
        private Guid _contactId;
        /// <summary>
        /// Null when no account was resolved; the token then holds only the contact id.
        /// </summary>
        private Guid? _accountId;
        private NotificationFrequencies _currentNotifyFrequency;
        /// <summary>
        /// Set once in the constructor from the filtered messages; Resolve never changes it.
        /// </summary>
        private IEnumerable<RecapEventMessage> _events;
        private string _serviceUrl;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Filters first, then resolves with the base URL from AppConfig rather than the current
        /// HTTP request; messages must not be null, because FilterEvents sorts it straight away.
        /// </summary>
        public RecapNotificationTemplateModel(IAzureAccount account, Contact contact, IEnumerable<RecapEventMessage> messages)
        {
            _events = FilterEvents(messages);
            Resolve(account, contact, AppConfig.WebServiceUrl);
        }


        #endregion

        #region Properties

        /// <summary>
        /// Liste aller Ereignisse, welche als Benachrichtigung gesendet werden sollen.
        /// </summary>
        public IEnumerable<RecapEventMessage> Events => _events;

        /// <summary>
        /// Die aktuelle Zeitverschiebung des Benutzeraccounts.
        /// </summary>
        public int TimeOffset { get; private set; }

        /// <summary>
        /// Link zur Deaktivierung der Recap Benachrichtigungen (Abmelden).
        /// </summary>
        public string DisableNotificationUrl => GetNotificationFrequencyControllerUrl() + "&NotifyFrequency=" + -1;

        /// <summary>
        /// Link zur Erhöhung der Benachrichtigungsfrequenz.
        /// </summary>
        public string IncreaseNotificationFrequencyUrl
        {
            get
            {
                var url = GetNotificationFrequencyControllerUrl();
                // Steps one level more frequent: Weekly gives Daily, Daily gives Hourly, Hourly
                // gives Instant; Instant and any other value also give Instant.
                switch (_currentNotifyFrequency)
                {
                    case NotificationFrequencies.Hourly:
                        url += "&NotifyFrequency=" + (int)NotificationFrequencies.Instant;
                        break;
                    case NotificationFrequencies.Daily:
                        url += "&NotifyFrequency=" + (int)NotificationFrequencies.Hourly;
                        break;
                    case NotificationFrequencies.Weekly:
                        url += "&NotifyFrequency=" + (int)NotificationFrequencies.Daily;
                        break;
                    default:
                        url += "&NotifyFrequency=" + (int)NotificationFrequencies.Instant;
                        break;
                }
                return url;
            }
        }

        /// <summary>
        /// Link zur Verringerung der Benachrichtigungsfrequenz.
        /// </summary>
        public string DecreaseNotificationFrequencyUrl
        {
            get
            {
                var url = GetNotificationFrequencyControllerUrl();
                // Steps one level less frequent: Instant gives Hourly, Hourly gives Daily, Daily
                // gives Weekly; Weekly and any other value give -1, the same link as
                // DisableNotificationUrl.
                switch (_currentNotifyFrequency)
                {
                    case NotificationFrequencies.Instant:
                        url += "&NotifyFrequency=" + (int) NotificationFrequencies.Hourly;
                        break;
                    case NotificationFrequencies.Hourly:
                        url += "&NotifyFrequency=" + (int) NotificationFrequencies.Daily;
                        break;
                    case NotificationFrequencies.Daily:
                        url += "&NotifyFrequency=" + (int) NotificationFrequencies.Weekly;
                        break;
                    default:
                        // No more notifications
                        url += "&NotifyFrequency=" + -1;
                        break;
                }
                return url;
            }
        } 
        #endregion


        #region Methods

        public void Resolve()
        {
            // Needs HttpContext.Current to be set, since the base URL comes from the running
            // request.
            Resolve(Contact.CurrentAccount, Contact.CurrentContact, HttpContext.Current.GetAbsoluteBaseUrl());
        }

        /// <summary>
        /// A null account or contact leaves the values from an earlier call in place rather than
        /// clearing them; only the service URL is always replaced.
        /// </summary>
        private void Resolve(IAzureAccount account, Contact currentContact, string serviceUrl)
        {
            _serviceUrl = serviceUrl;
            if (account != null)
            {
                _accountId = account.AccountId;
                // An account without an initialization offset counts as offset 0.
                TimeOffset = account.InitializationUtcOffset ?? 0;
            }
            if (currentContact != null)
            {
                _contactId = currentContact.ContactId;
                // A contact without a stored frequency counts as Daily, so the increase link then
                // sets Hourly and the decrease link Weekly.
                _currentNotifyFrequency = (NotificationFrequencies)(currentContact.NotifyFrequency ?? (int)NotificationFrequencies.Daily);
            }
        }

        private string GetNotificationFrequencyControllerUrl()
        {
            var url = _serviceUrl + "/Account/SetNotificationFrequency";

            // The plain token is the contact id, or "contactId#accountId" when an account is
            // known.
            var strToken = _contactId.ToString();
            if (_accountId != null)
            {
                strToken += "#" + _accountId.Value;
            }

            // Base64 output can hold '+', '/' and '=', so the token is URL-encoded below; callers
            // then append their &NotifyFrequency parameter to this query.
            strToken = Convert.ToBase64String(IQSecurity.Instance.EncryptToBytes(strToken));

            url += "?Token=" + HttpUtility.UrlEncode(strToken);
            return url;
        }

        private IEnumerable<RecapEventMessage> FilterEvents(IEnumerable<RecapEventMessage> events)
        {
            var result = new List<RecapEventMessage>();
            // Group events by object id
            var eventIds = events.OrderByDescending(m => m.CreatedDateTime).GroupBy(m => m.ObjectId);
            // GroupBy keeps keys in the order they first appear, so after the descending sort the
            // groups come out ordered by each object's newest message, and messages inside a group
            // stay newest first.
            foreach (var eventIdMessages in eventIds)
            {
                // We don't send ActivityAdded and ActivityDeleted messages
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.ActivityAdded))
                {
                    // A group that holds both the Added and the Deleted message of any one kind is
                    // dropped whole, whatever their order; a lone Added or Deleted keeps the
                    // group.
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.ActivityDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.SummaryAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.SummaryDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.MileStoneAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.MileStoneDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.WorkPackageAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.WorkPackageDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.WorkPackageNoteAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.WorkPackageNoteDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.DocumentNoteAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.DocumentNoteDeleted))
                    {
                        continue;
                    }
                }
                if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.ProjectNoteAdded))
                {
                    if (eventIdMessages.Any(m => m.MessageEventType == MessageEventType.ProjectNoteDeleted))
                    {
                        continue;
                    }
                }
                // Add only messages with highest priority
                var maxPriority = eventIdMessages.Max(m => m.Priority);
                // Groups are never empty, so Max never runs on an empty sequence; with priorities
                // 1, 3 and 3 in one group, both messages of priority 3 remain.
                result.AddRange(eventIdMessages.Where(m=> m.Priority == maxPriority));
            }

            return result;
        }
        #endregion
    }
}
