/*
 * Computes the derived figures a project view shows, handles the current user's permission,
 * favorites, search, and the default grid layout. Most numeric properties here are computed on
 * first read and cached in nullable backing fields. Each first stores 0, then computes a real
 * value only if the lazily built Permission allows planning or budget reads. So a user without
 * rights gets a stable 0 rather than an error. The contact, cache and resource lookups they read
 * come from the rest of the class, and the grid layout is static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class ProjectView : BusinessObjectBase, IPermissionObject, IDisposable
    {
        #region Properties

        /// <summary>
        /// Overdue effort in working days: the sum of WorkAmount over planned work package
        /// durations of this project that ended before now and are not marked done.
        /// </summary>
        [FieldName("_totalEffortOverdue"), PromptName("TotalEffortOverdue")]
        public double TotalEffortOverdue
        {
            get
            {
                if (!_totalEffortOverdue.HasValue)
                {
                    // Storing 0 before the permission check makes the value cached even when
                    // reading is denied, so the filter below runs at most once per cached value.
                    _totalEffortOverdue = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        var now = DateTime.Now;
                        // A missing end date is replaced by now, and now < now is false, so
                        // open-ended durations never count as overdue; IsDone != true counts a
                        // null flag as not done.
                        var planningReservations = Cache.WorkPackageDurations.Where(planning => planning.ProjectId == ProjectId
                                                                                                && planning.PlanningId != null
                                                                                                && (planning.EndDateTime ?? now) < now
                                                                                                && (planning.IsDone != true));
                        // WorkAmount is passed to ToWorkingDays as hours, so 20 hours at 8 hours
                        // per day gives 2.5.
                        _totalEffortOverdue = ToWorkingDays(planningReservations.Sum(planning => planning.WorkAmount));
                    }
                }
                return _totalEffortOverdue.Value;
            }
        }

        [PromptName("AmountPlannedCosts"), FieldName("_amountPlannedCosts"), MemberVisibility(Section.Expand)]
        public double AmountPlannedCosts
        {
            get
            {
                if (!_amountPlannedCosts.HasValue)
                {
                    _amountPlannedCosts = 0;
                    // Both cost parts must be known; if either is null the cached value stays 0
                    // rather than a partial sum.
                    if (Permission.BudgetReadAllowed)
                        if (AmountPlannedCostsOther.HasValue && AmountPlannedCostsResources.HasValue)
                            _amountPlannedCosts = AmountPlannedCostsOther + AmountPlannedCostsResources;
                }
                return _amountPlannedCosts.Value;
            }
        }

        [PromptName("AmountActualCosts"), FieldName("_amountAcutalCosts"), MemberVisibility(Section.Expand)]
        public double? AmountActualCosts
        {
            get
            {
                // Unlike the other figures, this sum is not stored in a backing field, so it is
                // recomputed on each read; it returns null when budget reading is denied or either
                // cost part is missing.
                if (!_amountAcutalCosts.HasValue && Permission.BudgetReadAllowed && AmountCostsOther.HasValue && AmountActivityCosts.HasValue)
                {
                    return AmountCostsOther + AmountActivityCosts;
                }
                return null;
            }
        }

        [PromptName("CompleteActual"), FieldName("_completeActual"), MemberVisibility(Section.Main)]
        public double CompleteActual
        {
            get
            {
                if (!_completeActual.HasValue)
                {
                    _completeActual = 0;
                    // The TotalEffort check avoids dividing by zero, leaving a project with no
                    // effort at 0 percent.
                    if (Permission.PlanningReadAllowed && TotalEffort != 0)
                    {
                        // Percentage of effort completed, for example 30 of 120 gives 30 / 120 *
                        // 100 = 25.
                        _completeActual = TotalEffortComplete / TotalEffort * 100;
                    }
                }
                return _completeActual.Value;
            }
        }

        [PromptName("CompletePlan"), FieldName("_completePlan"), MemberVisibility(Section.Main)]
        public double CompletePlan
        {
            get
            {
                if (!_completePlan.HasValue)
                {
                    _completePlan = 0;
                    if (Permission.PlanningReadAllowed && TotalEffortPlan != 0)
                    {
                        // Percentage of planned effort that is already due, for example 60 due of
                        // 150 planned gives 40.
                        _completePlan = TotalEffortPlanDue / TotalEffortPlan * 100;
                    }
                }
                return _completePlan.Value;
            }
        }

        [PromptName("CompletePlanActual"), FieldName("_completePlanActual"), MemberVisibility(Section.Expand)]
        public double CompletePlanActual
        {
            get
            {
                if (!_completePlanActual.HasValue)
                {
                    _completePlanActual = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        // Difference of the two percentages above, each of which fills its own
                        // cache on first use; with 25 actual and 40 planned the result is -15. It
                        // goes negative when actual completion trails the planned share.
                        _completePlanActual = CompleteActual - CompletePlan;
                    }
                }
                return _completePlanActual.Value;
            }
        }

        [PromptName("ProjectDurationRemaining"), FieldName("_projectDurationRemaining"), MemberVisibility(Section.Expand)]
        public int ProjectDurationRemaining
        {
            get
            {
                if (!_projectDurationRemaining.HasValue)
                {
                    _projectDurationRemaining = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        // TimeSpan.Days truncates toward zero, so 36 hours left gives 1 and the
                        // value turns negative once the end date has passed.
                        _projectDurationRemaining = (EndDate - DateTime.Now).Days;
                    }
                }
                return _projectDurationRemaining.Value;
            }
        }

        [PromptName("ProjectDuration"), FieldName("_projectDuration"), MemberVisibility(Section.Expand)]
        public int ProjectDuration
        {
            get
            {
                if (!_projectDuration.HasValue)
                {
                    _projectDuration = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        // Whole days between start and end dates, partial days dropped.
                        _projectDuration = (EndDate - StartDate).Days;
                    }
                }
                return _projectDuration.Value;
            }
        }

        [PromptName("PlannedDurationRemaining"), FieldName("_plannedDurationRemaining"), MemberVisibility(Section.Expand)]
        public double PlannedDurationRemaining
        {
            get
            {
                if (!_plannedDurationRemaining.HasValue)
                {
                    _plannedDurationRemaining = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        // Fractional days until the planned end; with no planned end date both
                        // sides are roughly now, giving about 0.
                        _plannedDurationRemaining = ((PlannedEndDate ?? DateTime.Now) - DateTime.Now).TotalDays;
                    }
                }
                return _plannedDurationRemaining.Value;
            }
        }

        [PromptName("PlannedDuration"), FieldName("_plannedDuration"), MemberVisibility(Section.Expand)]
        public double PlannedDuration
        {
            get
            {
                if (!_plannedDuration.HasValue)
                {
                    _plannedDuration = 0;
                    if (Permission.PlanningReadAllowed)
                    {
                        // A missing planned start or end is replaced by now, so a range with only
                        // one date measures from or to the current moment.
                        _plannedDuration = ((PlannedEndDate ?? DateTime.Now) - (PlannedStartDate ?? DateTime.Now)).TotalDays;
                    }
                }
                return _plannedDuration.Value;
            }
        }

        public DateTime EstimatedStartDate
        {
            get { return StartDate; }
        }

        public DateTime EstimatedEndDate
        {
            get
            {
                // With a progress value the end is interpolated linearly across the start-to-end
                // span: a 10-day span at 40 percent gives a point 4 days after the start.
                if (StatusProgress != null)
                {
                    var span = new TimeSpan(EndDate.Ticks - StartDate.Ticks);
                    return StartDate.AddTicks(span.Ticks * StatusProgress.Value / 100);
                }
                return EndDate;
            }
        }

        public string DisplayName
        {
            get { return "[" + Number + "] " + Name; }
        }

        /// <summary>
        /// Status code for the grid: 0 when progress is 100, 1 when the end date has passed, 3 when
        /// the current contact is linked to the project, otherwise 2. The checks run in that order,
        /// so a finished project past its end date still yields 0.
        /// </summary>
        [MemberVisibility(Section.Datagrid)]
        public int AppointmentStatus
        {
            get
            {
                if (StatusProgress == 100)
                {
                    return 0;
                }
                if (EndDate < DateTime.Now)
                {
                    return 1;
                }
                var currentContact = Contact.CurrentContact;
                // Collects the contacts of all five relation kinds so a single match in any of
                // them gives code 3.
                var relatedContacts = new List<ProjectContactView>();
                relatedContacts.AddRange(GetProjectContacts(ProjectContactType.Manager));
                relatedContacts.AddRange(GetProjectContacts(ProjectContactType.Employee));
                relatedContacts.AddRange(GetProjectContacts(ProjectContactType.Partner));
                relatedContacts.AddRange(GetProjectContacts(ProjectContactType.Customer));
                relatedContacts.AddRange(GetProjectContacts(ProjectContactType.Additional));
                if (relatedContacts.Exists(c => c.ContactId == currentContact.ContactId))
                {
                    return 3;
                }
                return 2;
            }
        }
        public string ToolTip
        {
            get
            {

                // Labels come from resources; the duration label is a format string that receives
                // the whole number of days.
                var projectName = ResourceManager.GetString("TimeLinePackage_ToolTip_ProjectName");
                var projectNumber = ResourceManager.GetString("TimeLinePackage_ToolTip_ProjectNumber");
                var projectClient = ResourceManager.GetString("TimeLinePackage_ToolTip_ProjectClient");
                var startDate = ResourceManager.GetString("TimeLinePackage_ToolTip_StartDate");
                var endDate = ResourceManager.GetString("TimeLinePackage_ToolTip_EndDate");
                var duration = ResourceManager.GetString("TimeLinePackage_ToolTip_Duration");
                var durationFormat = ResourceManager.GetString("TimeLinePackage_ToolTip_DurationFormat");

                var span = new TimeSpan(EndDate.Ticks - StartDate.Ticks);

                // Without a client name only one line break is added instead of the client line
                // and its blank line, so the date lines move up.
                var clientPart = !string.IsNullOrEmpty(ClientName) ? projectClient + ": " + ClientName + "\r\n\r\n" : "\r\n";

                var namePart = !string.IsNullOrEmpty(Name) ? projectName + ": " + Name + "\r\n" : "\r\n";

                return projectNumber + ": " + Number + "\r\n" + namePart + clientPart +
                       startDate + ": " + StartDate.ToShortDateString() + "\r\n" + endDate + ":   " + EndDate.ToShortDateString() + "\r\n" +
                       duration + ":  " + string.Format(durationFormat, span.Days);
            }
        }
        #endregion

        #region Permission

        public ProjectPermission Permission
        {
            get
            {
                if (_permission == null)
                {
                    // Built once from the current contact's SID string and then reused by every
                    // permission check in this class. The SecurityIdentifier constructor throws if
                    // the string is not a valid SID.
                    var people = new SecurityIdentifier(Contact.CurrentContact.Sid);
                    _permission = new ProjectPermission(people, this);
                }
                return _permission;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns this project's contacts of one relation kind, ordered by OrdinalPosition.
        /// Grouping by ContactId and taking the first of each group lists a contact once, using its
        /// entry that comes first after ordering.
        /// </summary>
        private BusinessObjectList<ProjectContactView> GetProjectContacts(ProjectContactType projectContactType)
        {
            return new BusinessObjectList<ProjectContactView>(
                Cache.ContactRelations
                     .Where(relation => relation.ProjectId == ProjectId && relation.ContactType == (int)projectContactType)
                     .OrderBy(relation => relation.OrdinalPosition)
                     .GroupBy(r => r.ContactId)
                     .Select(r => r.FirstOrDefault()));
        }

        /// <summary>
        /// Converts hours to working days, falling back to a divisor of 1 when the configured hours
        /// per day is zero or negative, so hours then pass through unchanged.
        /// </summary>
        private double ToWorkingDays(double hours)
        {
            return hours / (BusinessObjectCache.WorkingHoursPerDay > 0 ? BusinessObjectCache.WorkingHoursPerDay : 1);
        }

        /// <summary>
        /// Toggles favorites for a selection using the first project's state for all of them: if it
        /// is a favorite, existing favorites are deleted, otherwise missing ones are created for
        /// the current contact. Projects whose state differs from the first are left unchanged, and
        /// an empty list does nothing.
        /// </summary>
        public static void ToggleFavorite(BusinessObjectList<ProjectView> selectedProjects)
        {
            if (selectedProjects.Count > 0)
            {
                var currentContact = Contact.CurrentContact;
                var favorite = selectedProjects.First().IsFavorite;

                foreach (var project in selectedProjects)
                {
                    var existingFavorite = project.Favorite;

                    if (existingFavorite != null && favorite)
                    {
                        // Deletion is only marked here; SaveChanges persists it.
                        existingFavorite.Delete();
                        existingFavorite.SaveChanges();
                    }
                    else if (existingFavorite == null && !favorite)
                    {
                        existingFavorite = new Favorite();
                        // The project's id goes into BusinessObjectId while ProjectId is
                        // explicitly left null.
                        existingFavorite.BusinessObjectId = project.ProjectId;
                        existingFavorite.ProjectId = null;
                        existingFavorite.CreatedByContactId = currentContact.ContactId;
                        existingFavorite.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Set by each Search call to reflect that call's outcome.
        /// </summary>
        public bool HasSearchResults { get; private set; }

        /// <summary>
        /// Returns this view when it matches and null otherwise, setting HasSearchResults to match.
        /// With projectContent the full project is loaded through its stored procedure and
        /// searched; without it only this view's own values are checked through ContainsString.
        /// </summary>
        public ProjectView Search(String searchString, Boolean projectContent)
        {
            if (projectContent)
            {
                if (Project.GetLoader().LoadSingleByStoredProcedure(ProjectId).HasSearchResults(searchString))
                {
                    HasSearchResults = true;
                    return this;
                }
                HasSearchResults = false;
                return null;
            }

            if (ContainsString(searchString) != null)
            {
                HasSearchResults = true;
                return this;
            }
            HasSearchResults = false;
            return null;
        }

        #endregion

        #region DefaultLayout

        /// <summary>
        /// Static layout built on first access and shared by all project grids. Default columns get
        /// widths, ignored columns are kept out of the grid, and the name column gets a vertical
        /// direction.
        /// </summary>
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();

                    // Default columns are added in this order, starting with a narrow favorite
                    // column, then the image columns, number, name, first manager, client and end
                    // date.
                    _defaultLayout.AddDefaultColumn(ISFAVORITE_PROPERTYNAME, 25);

                    _defaultLayout.AddDefaultColumn(PRIORITYIMAGE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(PROGRESSINDICATORIMAGE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DECRYPTEDIMAGE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(NUMBER_PROPERTYNAME, 50);
                    _defaultLayout.AddDefaultColumn(NAME_PROPERTYNAME, 200);
                    _defaultLayout.AddDefaultColumn(FIRSTMANAGER_PROPERTYNAME, 75);
                    _defaultLayout.AddDefaultColumn(CLIENTNAME_PROPERTYNAME, 75);
                    _defaultLayout.AddDefaultColumn(ENDDATE_PROPERTYNAME, 50);

                    // Ids, cost and revenue figures, flags, lock data and image properties are
                    // ignored, so they stay out of the default grid.
                    _defaultLayout.AddIgnoreColumn(ADDIMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PROJECTID_PROPERTYNAME);

                    _defaultLayout.AddIgnoreColumn(ACTIVITYCOSTAMOUNT_PROPERTYNAME);

                    _defaultLayout.AddIgnoreColumn(COSTSOTHER_PROPERTYNAME);

                    _defaultLayout.AddIgnoreColumn(PLANNEDCOSTSOTHER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PLANNEDCOSTSRESOURCES_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PLANNEDREVENUES_PROPERTYNAME);

                    _defaultLayout.AddIgnoreColumn(REVENUES_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISRECYCLED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PRIVATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(BACKWARDSCHEDULING_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CLIENTID_PROPERTYNAME);


                    _defaultLayout.AddIgnoreColumn(PRIORITY_PROPERTYNAME);
                    // This column is ignored by its literal name rather than by a property-name
                    // constant.
                    _defaultLayout.AddIgnoreColumn("LockedBySid");
                    _defaultLayout.AddIgnoreColumn(LOCKMODE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(BUDGETINDICATOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PROGRESSINIDCATOR_PROPERTYNAME);


                    _defaultLayout.AddIgnoreColumn(CARDMERGEIMAGES_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(IMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DIVISIONDESCRIPTION_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISFAVORITEIMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISPROJECTLOCKEDIMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PREVIEWIMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(NOTE_PROPERTYNAME);

                    _defaultLayout.AddDefaultDirection(NAME_PROPERTYNAME, DirectionTypes.Vertical);
                }
                return _defaultLayout;
            }
        }

        #endregion
    }
}
