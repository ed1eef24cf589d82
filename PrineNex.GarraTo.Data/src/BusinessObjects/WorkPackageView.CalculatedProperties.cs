/*
 * Computed and lazily cached read-only properties for a work package view: due and overdue state,
 * date-range warning icons, status text, flag and priority images, hour totals, linked documents,
 * and the calendar data for ICalendarContractor. Several getters keep their first result in a
 * private field and return it unchanged on later reads, while others rebuild a new list or value
 * on every read. Outlook state comes from BusinessObjectCache.MyOutlookItems, and the items are
 * matched on PlanningReservationId together with either the same PlanningId or Guid.Empty. Unread
 * notes and free documents go through a BusinessObjectViewCache that is shared through
 * DataModel.Cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Security;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Attributes;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, ICalendarContractor
    {
        #region DocumentObjectRelation besondere Getter

        [NavigationInfo("DocumentObjectRelation")]
        public virtual BusinessObjectList<DocumentObjectRelation> DocumentObjectRelation
        {
            get
            {
                // Listeners of OnNavigationPropertyBeforeAccess can refuse access. In that case a
                // new empty list is returned, and it is not stored in _documentObjectRelation.
                var eventArgs =
                    new BusinessObjectNavigationPropertyBeforeAcessEventArgs(DOCUMENTOBJECTRELATION_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(eventArgs);
                if (!eventArgs.AllowAccess)
                    return new BusinessObjectList<DocumentObjectRelation>();

                if (_documentObjectRelation == null)
                {
                    // The list is created once, so the Inserted and Removed handlers are attached
                    // only once however often the getter runs.
                    _documentObjectRelation = new BusinessObjectList<DocumentObjectRelation>();
                    _documentObjectRelation.Inserted +=
                        DocumentObjectRelation_Inserted;
                    _documentObjectRelation.Removed +=
                        DocumentObjectRelation_Removed;
                }

                return _documentObjectRelation;
            }
            private set { _documentObjectRelation = value; }
        }

        private void DocumentObjectRelation_Inserted(object sender,
            Common.Collections.Generics.ObserverListInsertEventArgs<DocumentObjectRelation> e)
        {
        }

        private void DocumentObjectRelation_Removed(object sender,
            Common.Collections.Generics.ObserverListRemoveEventArgs<DocumentObjectRelation> e)
        {
        }

        #endregion

        [MemberVisibility(Section.DataSource)]
        public ProjectView ProjectView
        {
            // Null when Parent is missing or is not a ProjectView.
            get { return Parent as ProjectView; }
        }

        [PromptName("DueDate")]
        public DateTime? DueDate
        {
            // The planned end wins; EndDateTime is only used when PlanningEndDateTime is null.
            get { return PlanningEndDateTime ?? EndDateTime; }
        }

        [PromptName("IsOverdue")]
        public bool IsOverdue
        {
            // With a null DueDate the lifted comparison is false, so the package is not overdue.
            // IsDone == null counts as not done.
            get { return DueDate < DateTime.Now && IsDone != true; }
        }

        private System.Drawing.Image WarningImage
        {
            get
            {
                if (_warningImage == null)
                {
                    // Loaded once and shared by both date-warning getters.
                    _warningImage = IQResourceManager.ImagesResources.GetImage("WorkPackage_DateTime_Warning");
                }

                return _warningImage;
            }
        }

        public System.Drawing.Image WorkPackageStartDateTimeWarning
        {
            get
            {
                // A null planning bound makes its comparison false. Example: a start of Jan 5
                // against planning Jan 10 to Jan 20 is earlier than PlanningStartDateTime, so the
                // warning image is returned.
                if (WorkPackageStartDateTime != null && ((WorkPackageStartDateTime < PlanningStartDateTime) ||
                                                         (WorkPackageStartDateTime > PlanningEndDateTime)))
                    return WarningImage;
                return null;
            }
        }

        public System.Drawing.Image WorkPackageEndDateTimeWarning
        {
            get
            {
                // Mirrors the start check: an end later than the planning end or earlier than the
                // planning start gets the warning image.
                if (WorkPackageEndDateTime != null && ((WorkPackageEndDateTime > PlanningEndDateTime) ||
                                                       (WorkPackageEndDateTime < PlanningStartDateTime)))
                    return WarningImage;
                return null;
            }
        }

        public override bool IsLocked
        {
            get { return false; }
        }

        [PromptName("OutlookSync")]
        public virtual int OutlookSync
        {
            get
            {
                // The value is rebuilt from zero on every read, so the field never carries bits
                // over from an earlier call.
                _outlookSync = 0;
                // Only linked items count. An item matches by PlanningReservationId and by either
                // the same PlanningId or Guid.Empty as its PlanningId.
                foreach (var item in BusinessObjectCache.MyOutlookItems.Where(
                    element =>
                        ((element.PlanningId == PlanningId && element.PlanningReservationId == PlanningReservationId) ||
                         (element.PlanningId == Guid.Empty && element.PlanningReservationId == PlanningReservationId))
                        && element.IsLinked))
                {
                    // The NotificationType values are ORed together. Example: matching items of
                    // type 2 and type 8 give 10.
                    _outlookSync |= item.NotificationType;
                }

                return _outlookSync.Value;
            }
        }
        
        [MemberVisibility(Section.DataSource)]
        public double PlanningDurationHours
        {
            get
            {
                if ((DurationTicks.HasValue))
                {
                    // Example: 90 minutes is 54,000,000,000 ticks, which gives 1.5 hours; 20
                    // minutes gives 0.333…, which rounds to 0.33.
                    TimeSpan time = TimeSpan.FromTicks(DurationTicks.Value);
                    return Math.Round(time.TotalHours, 2);
                }
                return 0;
            }
        }

        [MemberVisibility(Section.DataSource)]
        public string PlanningDisplayName
        {
            get { return DisplayName; }
        }
        
        [PromptName("OutlookSyncImage", PromptVisibilityPropertyName = "OutlookSync")]
        public virtual System.Drawing.Image OutlookSyncImage
        {
            get
            {
                // The merged image is kept once it is non-null, so later changes to OutlookSync do
                // not change it.
                if (_outlookSyncImage == null)
                {
                    var images = new List<System.Drawing.Image>();
                    // Only the sums 2, 8 and 10 produce icons. Any other value merges an empty
                    // list.
                    switch (OutlookSync)
                    {
                        case 2:
                            images.Add(BusinessObjectIcons.Task);
                            break;
                        case 8:
                            images.Add(BusinessObjectIcons.Calendar);
                            break;
                        case 10:
                            images.Add(BusinessObjectIcons.Task);
                            images.Add(BusinessObjectIcons.Calendar);
                            break;
                    }
                    _outlookSyncImage = ImageUtils.MergeImages(images);
                }
                return _outlookSyncImage;
            }
        }

        [PromptName("PriorityImage", PromptVisibilityPropertyName = "Priority")]
        public System.Drawing.Image PriorityImage
        {
            get
            {
                // Only 2 and 0 map to images; every other priority yields null.
                if (Priority == 2)
                    return BusinessObjectIcons.Importance_High;
                if (Priority == 0)
                    return BusinessObjectIcons.Importance_Low;
                return null;
            }
        }

        [PromptName("Status")]
        public string Status
        {
            get
            {
                // Returns null without caching while no ResourceManager is set.
                if (ResourceManager == null)
                    return null;

                if (_status == null)
                {
                    // Each comparison with a null date is false. When a date is missing and no
                    // branch matches, _status stays null and is computed again on the next read.
                    // Once set, it is kept.
                    if ((StartDateTime <= DateTime.Now) && (EndDateTime >= DateTime.Now))
                        _status = ResourceManager.GetString("WORKPACKAGE_INDICATOR_TODAY");
                    else if (StartDateTime > DateTime.Now)
                        _status = ResourceManager.GetString("WORKPACKAGE_INDICATOR_UPCOMING");
                    else if (EndDateTime < DateTime.Now)
                        _status = ResourceManager.GetString("WORKPACKAGE_INDICATOR_OVERDUE");
                }

                return _status;
            }
        }

        [PromptName("StartToEndDate")]
        public string StartToEndDate
        {
            get
            {
                // Both dates are needed. With both present, one of the three branches always
                // applies, because a start at or before now with an end before now reaches the
                // last one.
                if (StartDateTime == null || EndDateTime == null)
                    return string.Empty;

                if (_startToEndDate == null)
                {
                    // A current or upcoming package shows its start date and a past one shows its
                    // end date, each in the form " (date)". The text is cached after the first
                    // computation.
                    if ((StartDateTime <= DateTime.Now) && (EndDateTime >= DateTime.Now))
                        _startToEndDate = " (" + StartDateTime.Value.ToShortDateTimeString() + ")";
                    else if (StartDateTime > DateTime.Now)
                        _startToEndDate = " (" + StartDateTime.Value.ToShortDateTimeString() + ")";
                    else if (EndDateTime < DateTime.Now)
                        _startToEndDate = " (" + EndDateTime.Value.ToShortDateTimeString() + ")";
                }

                return _startToEndDate;
            }
        }

        [PromptName("ColorFlagImage", PromptVisibilityPropertyName = "ColorFlag")]
        public System.Drawing.Image ColorFlagImage
        {
            get
            {
                if (ColorFlag != null)
                {
                    // Values 1, 2 and 3 pick the green, yellow and red flag; other values and null
                    // give no image.
                    switch (ColorFlag.Value)
                    {
                        case 1:
                            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_GREEN");
                        case 2:
                            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_YELLOW");
                        case 3:
                            return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_RED");
                    }
                }
                return null;
            }
        }

        private BusinessObjectViewCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    var type = typeof (WorkPackageView);
                    // A cache already on DataModel is reused only if it was built for
                    // WorkPackageView.
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    if (_cache == null || _cache.BusinessObjectType != type)
                    {
                        // Otherwise a new cache replaces DataModel.Cache, which also changes what
                        // other users of the same DataModel see there.
                        _cache = new BusinessObjectViewCache(type, false, false);
                        DataModel.Cache = _cache;
                    }
                }
                return _cache;
            }
        }

        #region ActualHours
        [MemberVisibility(Section.DataSource)]
        public double ActualHours
        {
            get
            {
                if (Actions == null || (Actions.Count == 0))
                    return 0;
                // Null entries are skipped; an empty or null Actions list gives 0.
                return Actions.Where(a => a != null).Sum(a => a.DurationHours);
            }
        }
        #endregion

        #region ResourceDivisions
        [PromptName("ResourceDivisions")]
        public string ResourceDivisions
        {
            // Empty string rather than null when no contact is resolved.
            get { return (Resource != null) ? Resource.DivisionString : string.Empty; }
        }
        #endregion

        #region Actions Navigation Property

        [FieldName("_actions")]
        public BusinessObjectList<Action> Actions
        {
            get
            {
                //Wird das DataModel nicht korrekt initialisiert (geschiet duch OnPropertyBeforeAccess) ist _actions == null;
                if (_actions == null)
                {
                    _actions = new BusinessObjectList<Action>();
                }
                return _actions;
            }
        }

        #endregion

        #region Contact Resource

        [MemberVisibility(Section.LookupReference)]
        public Contact Resource
        {
            get
            {
                // The lookup runs again whenever ContactId no longer matches the cached contact.
                // No lookup happens while ContactId is null.
                if (_resource == null || _resource.ContactId != ContactId)
                {
                    if (ContactId != null)
                        _resource = BusinessObjectCache.GetContactById(ContactId.Value);
                }
                return _resource;
            }
        }

        #endregion

        #region Group Group

        [MemberVisibility(Section.LookupReference)]
        public Group Group
        {
            get
            {
                // Same refresh rule as Resource, using the indexer on BusinessObjectCache.Groups
                // with GroupId.
                if (_group == null || _group.GroupId != GroupId)
                    _group = BusinessObjectCache.Groups[GroupId];
                    
                return _group;
            }
        }

        #endregion

        #region UnreadNotesCount

        [PromptName("UnreadNotesCount")]
        [MemberVisibility(Section.LookupReference)]
        public int? UnreadNotesCount
        {
            get
            {
                if (_unreadNotesCount == null)
                {
                    // TryGetValue leaves count at 0 when PlanningReservationId has no entry.
                    int count = 0;
                    Cache.UnreadNotes.TryGetValue(PlanningReservationId, out count);
                    _unreadNotesCount = count;   
                }
                // The count is cached once, and zero is reported as null.
                return _unreadNotesCount == 0 ? null : _unreadNotesCount;
            }
        }

        #endregion

        #region DocumentsConjunction

        public BusinessObjectList<Document> DocumentsConjunction
        {
            // A new list on every read. Union drops documents found in both sources.
            get { return new BusinessObjectList<Document>(Documents.Union(FreeDocuments)); }
        }

        #endregion

        #region Free Documents

        public BusinessObjectList<Document> FreeDocuments
        {
            get
            {
                // Delegates to the shared view cache, keyed by PlanningReservationId.
                return Cache.FreeDocuments(PlanningReservationId);
            }
        }

        #endregion

        #region Documents

        public BusinessObjectList<Document> Documents
        {
            get
            {
                //Dies ist absichtlich keine NavigationProperty da diese Property auch in "_BO" vorkommen kann
                var result = new BusinessObjectList<Document>();
                // The result is rebuilt and sorted on every read. It stays empty when there is no
                // Project, and otherwise holds only the project documents whose
                // IsRelatedBusinessObject accepts this package.
                if (Project != null)
                {
                    for (int i = 0; i < Project.Documents.Count; i++)
                    {
                        var document = Project.Documents[i];
                        if (document.IsRelatedBusinessObject(this))
                            result.Add(document);
                    }
                }
                result.Sort();
                return result;
            }
        }

        #endregion

        #region ICalendarContractor

        public Guid AppointmentId
        {
            // The calendar identifies this entry by its PlanningReservationId, and
            // IsPlanningReservation below is constantly true.
            get { return PlanningReservationId; }
        }

        public bool? IsPlanningReservation
        {
            get { return true; }
        }

        public bool? IsProjectArchived
        {
            get { return IsArchived; }
        }

        public Guid? AppointmentProjectId
        {
            get { return ProjectId; }
        }

        public bool IsActivityCritical
        {
            // A null IsCritical counts as not critical.
            get { return IsCritical == true ; }
        }

        public bool CalendarAppointmentAllDay
        {
            get
            {
                if (StartDateTime.HasValue)
                {
                    // All-day means a start at 00:00 and an end at exactly 23:59:00, both after
                    // Truncate. Example: a start at 08:00 gives false, as does a missing date.
                    if (StartDateTime.Value.Truncate().TimeOfDay == new TimeSpan())
                    {
                        if (EndDateTime.HasValue)
                        {
                            if (EndDateTime.Value.Truncate().TimeOfDay == new TimeSpan(23, 59, 00))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        public string GetToolTipText()
        {
            // The tooltip is markup: the name is in <b> tags and managers are wrapped in
            // <href=ContactId> tags. Each label is padded to 20 characters so the values line up.
            var toolTipText = "<b>" + Name + "</b>" + Environment.NewLine;

            // A milestone shows a single time from StartDateTime. Other packages show start and
            // end, and only when both dates are present.
            if (IsMilestone == true)
            {
                if (StartDateTime.HasValue)
                    toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_TIME_KEY").PadRight(20) + " " + StartDateTime.Value.ToShortDateTimeString() + Environment.NewLine;
            }
            else
            {
                if ((StartDateTime != null) && (EndDateTime != null))
                    toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_START_KEY").PadRight(20) + " " + StartDateTime.Value.ToShortDateTimeString() + Environment.NewLine + ResourceManager.GetString("CALENDAR_TOOLTIP_END_KEY").PadRight(20) + " " + EndDateTime.Value.ToShortDateTimeString() + Environment.NewLine;
            }

            // Work amount is formatted with at most two decimals, e.g. 7.5 gives "7.5" and 8 gives
            // "8".
            if (WorkAmount > 0)
                toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_WORKLOAD_KEY").PadRight(20) + " " + WorkAmount.ToString("0.##") + " " + ResourceManager.GetString("CALENDAR_TOOLTIP_HOURS_KEY") + Environment.NewLine;
            
            if (Resource != null)
                toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_RESSOURCE_KEY").PadRight(20) + " " + Resource.DisplayName + Environment.NewLine;

            if (!string.IsNullOrEmpty(ProjectName))
                toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECT_KEY").PadRight(20) + " " + ProjectName + Environment.NewLine;

            if (Project != null && Project.ManagerContactCount > 0)
            {
                toolTipText += ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECTMANAGER_KEY").PadRight(20) + " ";

                var contactNames = string.Empty;
                foreach (Contact contact in Project.ManagerContacts)
                {
                    // Every name is followed by ", ". The check below strips the last separator so
                    // the names join cleanly.
                    contactNames += "<href=" + contact.ContactId + ">" + contact.DisplayName + "</href>" + ", ";
                }
                if (contactNames.Length > 2)
                    contactNames = contactNames.Substring(0, contactNames.Length - 2);

                toolTipText += contactNames;
            }

            return toolTipText;
        }

        /// <summary>
        /// Uses the same item matching as OutlookSync but also filters on the requested
        /// notification type, and does not require IsLinked. Returns the first match or null.
        /// </summary>
        public OutlookElement GetOutlookElement(OutlookNotificationTypes notificationType)
        {
            //Find the first
            return BusinessObjectCache.MyOutlookItems.Where(element => element.NotificationType ==
                                                                       (int) notificationType &&
                                                                       ((element.PlanningId == PlanningId && element.PlanningReservationId == PlanningReservationId) ||
                                                                        (element.PlanningId == Guid.Empty && element.PlanningReservationId ==
                                                                         PlanningReservationId))).FirstOrDefault();
        }

        #endregion ICalendarContractor
    }
}
