/*
 * Adds grid presentation and interface members to the WorkPackageView business object. Two static,
 * lazily built objects tell a grid how to show work packages: which columns appear and at what
 * width, which are hidden, which sort directions apply, and how percent, amount and date columns
 * are formatted. Instance members lazily gather custom expands, merge Outlook notification flags
 * and set identifier fields directly. They also map nullable dates and ids to the non-null values
 * that ICalendarContractor and ISynchronizable expose.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using PrineNex.Common.Collections.Generics;
    using PrineNex.Common.Data;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.Common.Windows.Controls.Grid;
    using PrineNex.Common.Windows.Outlook;
    using PrineNex.GarraTo.Data.BusinessObjects.Caching;
    using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
    using System;
    using System.Linq;
    using System.Data;

    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, Contractors.ICalendarContractor
    {
        /// <summary>
        /// Built once per instance and kept in _customExpands, so later changes to the cache are
        /// not seen by an instance that has already read it. A created object takes the base list.
        /// Otherwise entries come from the shared cache where ObjectId equals this view's
        /// PlanningReservationId, not its own id.
        /// </summary>
        public override IObserverList CustomExpands
        {
            get
            {
                if (_customExpands == null)
                {
                    if (IsCreated)
                    {
                        _customExpands = base.CustomExpands;
                    }
                    else
                    {
                        var customExpands = Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == this.PlanningReservationId);
                        _customExpands = new BusinessObjectList<CustomExpand>(customExpands);
                    }
                }

                return _customExpands;
            }
        }
        /// <summary>
        /// Static and built on first read, so every caller shares one instance. Five columns are
        /// shown by default with widths 20, 20, 20, 100 and 50, and the listed properties are left
        /// out. Name gets the Original direction and contact display name gets Reverse.
        /// </summary>
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(PRIORITYIMAGE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(UNREADNOTESCOUNT_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(ISDONE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(NAME_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(DUEDATE_PROPERTYNAME, 50);
                    _defaultLayout.AddIgnoreColumn(STATUS_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(STARTTOENDDATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISFIXED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CONSTRAINTTYPE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CONSTRAINTDATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ADDRESS_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FIRSTCUSTOMER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FIRSTADDITIONALCONTACT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FIRSTTEAMMEMBER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISCOLLAPSED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FIRSTPARTNER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CUSTOMCOLOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DURATIONTICKS_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(POSITIONNUMBER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(COLORFLAG_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(STARTREMINDERDATETIME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ENDREMINDERDATETIME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISPROJECTGROUPING_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISVIP_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PRIORITY_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREQUEST_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISARCHIVED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISRECYCLED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISGROUPING_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(OUTLOOKSYNC_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CARDPOSITIONNUMBER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PLANNINGPOSITIONNUMBER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(POSITIONORDEREDBYCONTACT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CONTACTNAME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PLANNINGCUSTOMCOLOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREAD_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(HASSTARTDATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(HASENDDATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ASSIGNEDBYDISPLAYNAME_PROPERTYNAME);
                    _defaultLayout.AddDefaultDirection(NAME_PROPERTYNAME, DirectionTypes.Original);
                    _defaultLayout.AddDefaultDirection(CONTACTDISPLAYNAME_PROPERTYNAME, DirectionTypes.Reverse);


                }

                return _defaultLayout;
            }
        }
        /// <summary>
        /// Shared like DefaultLayout and built once. Progress columns show as percent, the work
        /// amount as an amount and the six date columns as dates. Only IsDone is marked editable.
        /// The work package start and end dates also show an image from their warning properties,
        /// aligned left.
        /// </summary>
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(PROJECTSTATUSPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(PLANNINGPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(COMPUTEDPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(WORKAMOUNT_PROPERTYNAME, ColumnFormats.Amount);
                    _formatColumns.AddColumnFormat(STARTDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(ENDDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(WORKPACKAGESTARTDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(WORKPACKAGEENDDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(PLANNINGSTARTDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(PLANNINGENDDATETIME_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddEditableColumn(ISDONE_PROPERTYNAME);
                    _formatColumns.AddTextImageColumn(WORKPACKAGESTARTDATETIME_PROPERTYNAME, WORKPACKAGESTARTDATETIMEWARNING_PROPERTYNAME, ImageAlignment.Left);
                    _formatColumns.AddTextImageColumn(WORKPACKAGEENDDATETIME_PROPERTYNAME, WORKPACKAGEENDDATETIMEWARNING_PROPERTYNAME, ImageAlignment.Left);
                }

                return _formatColumns;
            }
        }
        /// <summary>
        /// Merges the requested type into the stored flags with a bitwise OR, starting from 0 when
        /// no value is held yet. Nothing changes when the current value already equals the
        /// requested type or equals New, so an item marked New keeps only that value. For example,
        /// with flag A stored and flag B requested, the field ends as A | B. The cached sync image
        /// is cleared so it no longer reflects the old flags.
        /// </summary>
        public void SetOutlookSync(OutlookNotificationTypes outlookNotificationType)
        {
            if (OutlookSync != (int)outlookNotificationType && OutlookSync != (int)OutlookNotificationTypes.New)
            {
                _outlookSync = _outlookSync ?? 0;
                _outlookSync |= (int)outlookNotificationType;

                _outlookSyncImage = null;
            }
        }
        /// <summary>
        /// This and the next two setters only assign the backing field, with no other step.
        /// </summary>
        public void SetContactId(Guid contactId)
        {
            _contactId = contactId;
        }
        public void SetProjectId(Guid projectId)
        {
            _projectId = projectId;
        }
        public void SetPlanningId(Guid planningId)
        {
            _planningId = planningId;
        }

        #region ICalendarContractor Members

        /// <summary>
        /// A missing start or end date is reported as DateTime.MinValue, so calendar consumers get
        /// a value instead of null and must read MinValue as no date.
        /// </summary>
        public DateTime StartTime
        {
            get { return StartDateTime ?? DateTime.MinValue; }
        }

        public DateTime EndTime
        {
            get { return EndDateTime ?? DateTime.MinValue; }
        }

        /// <summary>
        /// Passes planning progress through unchanged, including null.
        /// </summary>
        public int? Progress
        {
            get { return PlanningProgress; }
        }

        #endregion

        #region ISynchronizable Members

        /// <summary>
        /// Explicit implementation, visible only through ISynchronizable. A null PlanningId is
        /// reported as Guid.Empty, while the reservation id below keeps its null.
        /// </summary>
        Guid ISynchronizable.PlanningId
        {
            get { return PlanningId ?? Guid.Empty; }
        }

        Guid? ISynchronizable.PlanningReservationId
        {
            get { return PlanningReservationId; }
        }

        #endregion

        /// <summary>
        /// Yields null when there is no parent or the parent is not a Project.
        /// </summary>
        public Project Project
        {
            get { return Parent as Project; }
        }
    }
}
