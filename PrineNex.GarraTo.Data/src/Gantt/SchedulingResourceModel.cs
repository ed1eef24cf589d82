/*
 * Builds and maintains a resource tree for a Gantt load view. Teams and divisions sit at the top,
 * their member contacts below them, each member's projects below that, and work-package nodes
 * carrying reservations at the bottom. DataBind stamps every node it reaches with a fresh binding
 * session id and then prunes nodes that were not stamped, so the tree follows the latest inputs;
 * when anything changed, parent reservations are rebuilt bottom-up as load percentages over time
 * slices. Exchange free/busy data hangs as calendar child nodes under contacts and feeds the same
 * aggregation. Tree edits run between BeginScheduleSession and EndScheduleSession, and most
 * collection changes are made under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.Common.Windows.Controls.Gantt;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects;
using Project = PrineNex.GarraTo.Data.BusinessObjects.Project;

namespace PrineNex.GarraTo.Data.Gantt
{
    [Serializable]
    public class SchedulingResourceModel : SchedulingBaseModel, IIQGanttModel
    {
        /// <summary>
        /// Values are stored in a resource's Info as integer strings, e.g. Project becomes "4".
        /// Project marks both project and work-package nodes, Team and Division mark group nodes,
        /// Globe marks non-secure members, and Waring marks a parent whose aggregated load goes
        /// above 100%.
        /// </summary>
        public enum ResourceInfoType
        {
            InfoSW,
            WarningSW,
            Waring,
            Globe,
            Project,
            Team,
            Division,
            Contact
        }

        /// <summary>
        /// Resolved lazily on first use of ResourceManager and cached for the life of the model.
        /// </summary>
        IQResourceManager _resourceManager;

        protected IQResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = IQResourceManager.StringResources); }
        }

        /// <summary>
        /// Replaced at the start of each DataBind call. Every node reached in that pass receives
        /// it, so a node still holding an older id is stale and gets pruned at the end of the pass.
        /// </summary>
        Guid _bindingSessionId;

        public SchedulingResourceModel()
        {
            // Adds the internal 24-hour calendar to the model. The aggregated and Outlook
            // activities created below set CalendarId to the internal 24-hour calendar id.
            var cal = new WorkCalendar(GarraTo.Data.BusinessObjects.Calendar.GetInternal24HoursCalendar(), false);

            Calendars.Add(cal);
        }

        /// <summary>
        /// The order of steps matters: plannings are bound, then team and division nodes are built,
        /// and only then are work packages attached, because AddReservation only hangs projects
        /// under contact nodes that already exist. Returns the member contacts (Exchange nodes
        /// excluded) that are still in the tree after pruning.
        /// </summary>
        public IEnumerable<IOutlookContact> DataBind(BusinessObjectList<Team> teams, BusinessObjectList<Division> divisions, BusinessObjectList<Planning> plannings)
        {
            _bindingSessionId = Guid.NewGuid();

            var modified = false;

            try
            {
                BeginScheduleSession();

                DataBind(plannings);

                foreach (var team in teams)
                {
                    if (AddTeamResource(team))
                        modified = true;
                }
                foreach (var division in divisions)
                {
                    if (AddDivisionResource(division))
                        modified = true;
                }

                // A work package whose contact is in none of the given teams or divisions finds no
                // contact node and adds nothing.
                foreach (var planning in plannings)
                {
                    if (AddReservation(planning))
                        modified = true;
                }

                // The removal is recursive, so stale nodes deep in a surviving branch are also
                // pruned. Exchange calendar nodes are excluded because DataBind never stamps them,
                // and without the exclusion every rebind would drop loaded calendars.
                if (RemoveResources(Resources, cr => cr.BindingSessionId != _bindingSessionId && !cr.IsExchangeCalendar, true))
                    modified = true;
            }
            finally
            {
                // Runs even when binding throws, so every BeginScheduleSession call is matched by
                // an end call.
                EndScheduleSession();
            }

            // Aggregation is skipped when nothing was added or removed, so a rebind with identical
            // input leaves the existing parent bars in place.
            if (modified)
                CalculateParentReservations();

            return AllResources.OfType<SchedulingResource>().Where(r => r.DataItem is Contact && !r.IsExchangeCalendar).Select(r => r.BusinessObjectResource).ToList();
        }

        /// <summary>
        /// A contact who belongs to two teams appears as two nodes, and each copy gets its own
        /// project and work-package children. Returns true only when at least one new work-package
        /// node, together with its activity and reservation, was created.
        /// </summary>
        bool AddReservation(Planning planning)
        {
            var modified = false;
            foreach (var workPackage in planning.WorkPackages)
            {
                // Matches on the primary key alone. The DataItem check below keeps out nodes of
                // other kinds whose key happens to equal the ContactId.
                var res = AllResources.OfType<SchedulingResource>().Where(r => r.BusinessObjectResource.PrimaryKeyValue == workPackage.ContactId);
                // Links the work package to the planning's project so that workPackage.Project
                // resolves in the calls below.
                workPackage.SetParentBusinessObject(planning.Project);
                // The query is snapshotted first because the loop adds child nodes to the tree
                // that the query reads from.
                foreach (var r in res.ToList())
                {
                    if (r.DataItem is Contact)
                    {
                        var project = AddProjectResource(r, workPackage.Project);

                        if (project != null)
                        {
                            var wp = project.ChildResources.OfType<SchedulingResource>().FirstOrDefault(tr => tr.BusinessObjectResource.PrimaryKeyValue == workPackage.PlanningReservationId);
                            // An existing work-package node is reused without creating a new
                            // activity, which keeps a rebind from duplicating reservations; the
                            // node's stamp is still renewed below.
                            if (wp == null)
                            {
                                wp = AddWorkPackageResource(project, workPackage);
                                var work = AddActivity(planning, workPackage);
                                AddResourceReservation(wp, work);
                                modified = true;
                            }
                            wp.BindingSessionId = _bindingSessionId;
                        }
                    }
                }
            }
            return modified;
        }

        /// <summary>
        /// The units come from the activity's ReservationUnit as computed by AddActivity. The cast
        /// relies on every tree node being built as a Contact.
        /// </summary>
        void AddResourceReservation(SchedulingResource workPackageResource, Planning activity)
        {
            var res = new PlanningReservation(this, activity, (Contact) workPackageResource);
            res.Units = activity.ReservationUnit;
            lock (this)
            {
                Reservations.Add(res);
            }
        }

        /// <summary>
        /// Returns null for a work package without a project, and the caller then skips it.
        /// Otherwise it finds or creates the project node under the given contact, keyed by
        /// ProjectId.
        /// </summary>
        SchedulingResource AddProjectResource(SchedulingResource parentResource, Project project)
        {
            if (project == null)
                return null;
            var resource = parentResource.ChildResources.OfType<SchedulingResource>().FirstOrDefault(r => r.BusinessObjectResource.PrimaryKeyValue == project.ProjectId);
            if (resource == null)
            {
                var contact = new Contact();
                contact.DisplayName = project.ProjectName;
                contact.SetGanttModel(this);
                contact.SetPrimaryKeyValue(project.ProjectId);

                // Without project read permission the real name is replaced with a placeholder.
                // The own-task pseudo project is exempt and always shows its name.
                if (!project.Permission.ProjectReadAllowed && project.Name != ResourceManager.GetString("ResourceOverview_OwnTask"))
                {
                    contact.DisplayName = ResourceManager.GetString("PROJECT_NOT_READABLE");
                }
                else
                {
                    contact.DisplayName = project.ProjectName;
                }

                resource = contact;
                resource.MaxUnits = 1;
                resource.Info = ((int)ResourceInfoType.Project).ToString();
                resource.Name = contact.DisplayName;
                resource.DataItem = project;
                lock (this)
                {
                    parentResource.ChildResources.Add(resource);
                }
            }
            resource.BindingSessionId = _bindingSessionId;
            return resource;
        }

        /// <summary>
        /// Finds or creates the work-package node under a project node, keyed by
        /// PlanningReservationId.
        /// </summary>
        SchedulingResource AddWorkPackageResource(SchedulingResource projectResource, PlanningReservation workPackage)
        {
            var resource = projectResource.ChildResources.OfType<SchedulingResource>().FirstOrDefault(r => r.BusinessObjectResource.PrimaryKeyValue == workPackage.PlanningReservationId);

            if (resource == null)
            {
                var contact = new Contact();
                contact.SetGanttModel(this);
                contact.SetPrimaryKeyValue(workPackage.PlanningReservationId);
                contact.DisplayName = workPackage.Name;
                // The name is hidden in two cases: a normal project without work-package read
                // permission, or the own-task project when the work package belongs to someone
                // other than the current contact.
                if (workPackage.Project.Name != ResourceManager.GetString("ResourceOverview_OwnTask") && !workPackage.Project.Permission.WorkPackageReadAllowed)
                {
                    contact.DisplayName = ResourceManager.GetString("RESOURCE_ALLOCATED");
                }
                else if (workPackage.Project.Name == ResourceManager.GetString("ResourceOverview_OwnTask") && workPackage.ContactId != PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId)
                {
                    contact.DisplayName = ResourceManager.GetString("RESOURCE_ALLOCATED");
                }

                resource = contact;
                resource.MaxUnits = 1;
                resource.Info = ((int)ResourceInfoType.Project).ToString();
                resource.DataItem = workPackage;
                lock (this)
                {
                    projectResource.ChildResources.Add(resource);
                }
            }
            resource.BindingSessionId = _bindingSessionId;
            return resource;
        }

        /// <summary>
        /// Start and end fall back to the planning's dates when the work package has none. The load
        /// equals the work amount divided by the working hours between start and end in the
        /// planning's calendar. For example, 20 hours of work over a span with 40 working hours
        /// gives 0.5, and the name becomes "50 %". A span with no working hours gives a load of 0,
        /// which avoids a division by zero.
        /// </summary>
        Planning AddActivity(Planning planning, PlanningReservation workPackage)
        {
            var project = planning.Project;

            var start = workPackage.StartDateTime ?? planning.StartDateTime;
            var end = workPackage.EndDateTime ?? planning.EndDateTime;

            var activity = new Planning(this, project);
            activity.StartDateTime = start;
            activity.EndDateTime = end;
            activity.CalendarId = planning.CalendarId;
            activity.Duration = planning.Calendar.WorkBetween(activity.StartDateTime, activity.EndDateTime);
            activity.External = planning.External;
            activity.ConstraintDate = activity.StartDateTime;
            activity.Constraint = ActivityConstraintType.ASAP;
            activity.ObjectState = BusinessObjectState.New;
            activity.ProjectId = planning.ProjectId;
            // Records the source planning id on the activity.
            activity.Info = planning.PlanningId.ToString();

            var dur = planning.Calendar.WorkBetween(start, end).TotalHours;
            var workload = dur > 0 ? workPackage.WorkAmount / dur : 0;

            activity.ReservationUnit = (float)workload;

            activity.Name = string.Format("{0:0} %", (float)workload * 100);
            lock (this)
            {
                Activities.Add(activity);
            }
            return activity;
        }

        /// <summary>
        /// Top-level divisions go into Resources, and child divisions go under their parent's node.
        /// The lookup only searches that one collection. Returns true when any node in the
        /// division's subtree, or any member, was newly added.
        /// </summary>
        bool AddDivisionResource(Division division, SchedulingResource parentDivision = null)
        {
            var modified = false;
            var resources = parentDivision != null ? parentDivision.ChildResources : Resources;
            var r = resources.OfType<SchedulingResource>().FirstOrDefault(t => t.BusinessObjectResource.PrimaryKeyValue == division.DivisionId);
            if (r == null)
            {
                var contact = new Contact();
                contact.DisplayName = division.DisplayName;
                contact.SetGanttModel(this);
                contact.SetPrimaryKeyValue(division.DivisionId);

                r = contact;
                r.MaxUnits = 1;
                r.Name = contact.DisplayName;
                r.DataItem = division;
                r.Info = ((int)ResourceInfoType.Division).ToString();
                resources.Add(r);
                modified = true;
            }

            foreach (var childDivision in division.ChildDivisions)
            {
                // Recurses with the current node as parent, so nested divisions mirror
                // ChildDivisions.
                if (AddDivisionResource(childDivision, r))
                    modified = true;
            }

            foreach (var resource in division.Resources)
            {
                if (AddMemberResource(r, resource))
                    modified = true;
            }
            // Stamped after the children are handled, so an existing division node survives
            // pruning.
            r.BindingSessionId = _bindingSessionId;
            return modified;
        }

        /// <summary>
        /// Unlike divisions, the lookup searches the whole tree: any existing node whose primary
        /// key equals the TeamId is reused, and members are added under it wherever it sits.
        /// </summary>
        bool AddTeamResource(Team team)
        {
            var modified = false;
            var r = AllResources.OfType<SchedulingResource>().FirstOrDefault(t => t.BusinessObjectResource.PrimaryKeyValue == team.TeamId);

            try
            {
                if (r == null)
                {
                    var contact = new Contact();
                    contact.DisplayName = team.Name;
                    contact.SetGanttModel(this);
                    contact.SetPrimaryKeyValue(team.TeamId);

                    r = contact;
                    r.MaxUnits = 1;
                    r.Name = contact.DisplayName;
                    r.DataItem = team;
                    r.Info = ((int)ResourceInfoType.Team).ToString();
                    Resources.Add(r);
                    modified = true;
                }

                foreach (var member in team.Members)
                {
                    if (AddMemberResource(r, member))
                        modified = true;
                }
                return modified;
            }
            finally
            {
                // The finally block stamps the team node even when adding a member throws.
                r.BindingSessionId = _bindingSessionId;
            }
        }

        /// <summary>
        /// Copies the contact's fields into a new node under the parent. Returns true only when a
        /// node was created; an existing member node is only restamped, in the finally block.
        /// </summary>
        bool AddMemberResource(SchedulingResource parentResource, Contact resource)
        {
            var r = parentResource.ChildResources.OfType<SchedulingResource>().FirstOrDefault(t => t.BusinessObjectResource.PrimaryKeyValue == resource.ContactId);
            try
            {
                if (r == null)
                {
                    var contact = new Contact();
                    contact.Type = resource.Type;
                    contact.DisplayName = resource.DisplayName;
                    contact.Address = resource.Address;
                    contact.Email = resource.Email;
                    contact.SetGanttModel(this);
                    contact.SetPrimaryKeyValue(resource.ContactId);
                    contact.EntryId = resource.EntryId;

                    r = contact;
                    r.MaxUnits = 1;
                    r.Name = contact.DisplayName;
                    r.DataItem = resource;
                    // Secure contacts get no Info value, so they carry no Globe marker.
                    if (!resource.IsSecureType)
                        r.Info = ((int)ResourceInfoType.Globe).ToString();
                    parentResource.ChildResources.Add(r);
                    return true;
                }
                return false;
            }
            finally
            {
                r.BindingSessionId = _bindingSessionId;
            }
        }

        /// <summary>
        /// With recursive set, the method descends into the children before filtering the current
        /// level, so stale nodes are found even under parents that survive. Each matching node
        /// loses the reservations of its whole subtree before it is detached, so no orphaned
        /// activities stay in the model. lock(this) is re-entrant, so the nested calls do not
        /// block. The lists are snapshotted before removal.
        /// </summary>
        bool RemoveResources(IResourceCollection resources, Func<SchedulingResource, bool> predicate, bool recursive = false)
        {
            lock (this)
            {
                var modified = false;
                if (recursive)
                {
                    foreach (var sr in resources.OfType<SchedulingResource>().ToList())
                    {
                        if (RemoveResources(sr.ChildResources, predicate, recursive))
                            modified = true;
                    }
                }
                foreach (var r in resources.OfType<SchedulingResource>().Where(predicate).ToList())
                {
                    RemoveSubtreeReservations(r);
                    resources.Remove(r);
                    modified = true;
                }
                return modified;
            }
        }

        /// <summary>
        /// Works in post-order: the children's reservations go first, then the node's own.
        /// </summary>
        void RemoveSubtreeReservations(SchedulingResource resource)
        {
            foreach (var child in resource.ChildResources.OfType<SchedulingResource>().ToList())
                RemoveSubtreeReservations(child);
            RemoveReservations(resource);
        }

        /// <summary>
        /// Drops each reservation and its activity from the model's lists.
        /// </summary>
        void RemoveReservations(SchedulingResource resource)
        {
            lock (this)
            {
                foreach (var reservation in resource.Reservations.OfType<IReservation>().ToList())
                {
                    Reservations.Remove(reservation);
                    Activities.Remove(reservation.Activity);
                }
            }
        }


        /// <summary>
        /// Rebuilds the aggregates for each top-level resource inside its own schedule session.
        /// </summary>
        void CalculateParentReservations()
        {
            try
            {
                BeginScheduleSession();

                foreach (SchedulingResource resource in Resources)
                {
                    AssignParentResources(resource);
                }
            }
            finally
            {
                EndScheduleSession();
            }
        }

        /// <summary>
        /// Works in post-order: a child that has children is aggregated first, so each parent sums
        /// its direct children's reservations, and for a nested parent those are already
        /// aggregates. The time axis is cut at every start and end, and each slice gets the summed
        /// units divided by the number of distinct contacts below the parent. Example: members A at
        /// 0.5 from Mon to Wed and B at 1.0 from Tue to Thu give Mon–Tue 0.25, Tue–Wed 0.75 and
        /// Wed–Thu 0.5.
        /// </summary>
        void AssignParentResources(SchedulingResource resource)
        {
            var resources = new List<SchedulingReservation>();
            var weights = new Dictionary<SchedulingReservation, int>();
            foreach (SchedulingResource childResource in resource.ChildResources)
            {
                if (childResource.ChildResources.Count != 0)
                    AssignParentResources(childResource);
                var childReservations = childResource.Reservations.OfType<SchedulingReservation>().ToList();
                // A child's aggregate was already divided by its own contact count, so it is
                // multiplied back by that count. For example, a sub-team of two at 0.75
                // contributes 1.5 to the sum. Contact leaves and project nodes count as 1.
                var weight = Math.Max(1, GetChildResources(new[] { childResource }).GroupBy(c => c.DataItem.PrimaryKeyValue).Count());
                foreach (var childReservation in childReservations)
                    weights[childReservation] = weight;
                resources.AddRange(childReservations);
            }

            // Clears this node's previous aggregated reservations before the new ones are built.
            RemoveReservations(resource);

            var reservations = resources.Select(r => new { r.Activity.StartTime, r.Activity.EndTime, Units = r.Units * weights[r] }).ToList();

            var startTimes = reservations.Select(r => r.StartTime);
            var endTimes = reservations.Select(r => r.EndTime);

            var times = startTimes.Union(endTimes).Distinct().OrderBy(r => r).ToList();

            var cr = GetChildResources(resource.ChildResources.OfType<SchedulingResource>());
            // Deduplicates by contact key, so a person who appears in two sub-teams is counted
            // once in the divisor.
            cr = cr.GroupBy(r => r.DataItem.PrimaryKeyValue).Select(g => g.FirstOrDefault()).ToList();

            // An empty subtree divides by 1 instead of 0.
            var resCount = cr.Count() > 0 ? cr.Count() : 1;

            for (int i = 0; i < times.Count - 1; i++)
            {
                var startDate = times[i];
                var endDate = times[i + 1];

                // A reservation covers a slice when it starts at or before the slice start and
                // ends after it. A reservation that ends exactly at the slice start does not
                // count.
                var units = reservations.Where(a => a.StartTime <= startDate && a.EndTime > startDate).Sum(r => r.Units);

                units = units / resCount;

                // Skips empty slices and values whose percentage would overflow the int conversion
                // below.
                if (units != 0 && units*100 < int.MaxValue)
                {
                    var activity = new Planning(this);
                    activity.StartTime = startDate;
                    activity.EndDateTime = endDate;
                    activity.Duration = new TimeSpan(endDate.Ticks - startDate.Ticks);
                    activity.Constraint = ActivityConstraintType.ASAP;
                    activity.ConstraintDate = startDate;
                    activity.CalendarId = GarraTo.Data.BusinessObjects.Calendar.Internal24HourCalendarId;

                    if (activity.Duration.Ticks > 0)
                    {
                        activity.Name = Convert.ToInt32((units * 100)) + " %";
                        activity.ReservationUnit = units;

                        // A load above 1, meaning more than 100%, flags the parent node with the
                        // Waring marker.
                        if (units > 1)
                            resource.Info = ((int)ResourceInfoType.Waring).ToString();

                        lock (this)
                        {
                            Activities.Add(activity);
                        }

                        var reservation = new PlanningReservation(this, activity, (Contact)resource);
                        reservation.WorkAmount = units;
                        reservation.Units = units;

                        lock (this)
                        {
                            Reservations.Add(reservation);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Flattens the members of a division and all its descendants, depth-first; duplicates are
        /// kept.
        /// </summary>
        BusinessObjectList<Contact> GetDivisionResources(Division division)
        {
            var resourceList = new BusinessObjectList<Contact>();
            resourceList.AddRange(division.Resources);
            foreach (var childDivision in division.ChildDivisions)
            {
                resourceList.AddRange(GetDivisionResources(childDivision));
            }
            return resourceList;
        }

        /// <summary>
        /// Adds an Exchange child, or renames the existing one, under each Contact with the loading
        /// text. Items that are not a Contact are skipped.
        /// </summary>
        public void ShowExchangeCalendarLoading(IEnumerable<IOutlookContact> resources)
        {
            foreach (var contact in resources.ToList())
            {
                var res = contact as Contact;
                if (res != null)
                {
                    AddExchangeCalendarResource(res, ResourceManager.GetString("EXCHANGECALENDER_LOADING"));
                }
            }
        }

        /// <summary>
        /// Resets the label of every Exchange node in the tree once loading is over.
        /// </summary>
        public void HideExchangeCalendarLoading()
        {
            foreach (var ex in AllResources.OfType<SchedulingResource>().Where(r => r.IsExchangeCalendar).ToList())
            {
                ex.Name = ResourceManager.GetString("EXCHANGECALENDER");
            }
        }

        /// <summary>
        /// Returns early when EntryId is empty or parses as a Guid. That early return still ends
        /// the session in the finally block but skips the aggregation below. Otherwise every
        /// non-Exchange node for this contact gets one Exchange child, filled with the contact's
        /// non-free events, and the whole tree is reaggregated.
        /// </summary>
        public void DataBindExchangeCalendars(Contact contact, IEnumerable<FreeBusyEvent> calendar)
        {
            try
            {
                BeginScheduleSession();
                if (string.IsNullOrEmpty(contact.EntryId))
                    return;

                var test = Guid.Empty;

                if (Guid.TryParse(contact.EntryId, out test))
                    return;

                foreach (var res in AllResources.OfType<SchedulingResource>().Where(r => !r.IsExchangeCalendar && r.DataItem is Contact && r.DataItem.PrimaryKeyValue == contact.PrimaryKeyValue).ToList())
                {
                    var exres = AddExchangeCalendarResource(res, ResourceManager.GetString("EXCHANGECALENDER"));

                    foreach (var fb in calendar)
                    {
                        if (fb.FreeBusyState != FreeBusyEvent.IQLegacyFreeBusyStatus.Free)
                        {
                            AddFreeBusy(exres, fb);
                        }
                    }
                }
            }
            finally
            {
                EndScheduleSession();
            }
            CalculateParentReservations();
        }

        /// <summary>
        /// Each resource has at most one Exchange child. An existing child is reused and only
        /// renamed.
        /// </summary>
        SchedulingResource AddExchangeCalendarResource(SchedulingResource resource, string name)
        {
            var exres = resource.ChildResources.OfType<SchedulingResource>().FirstOrDefault(r => r.IsExchangeCalendar);

            if (exres == null)
            {
                var contact = new Contact();
                contact.SetGanttModel(this);
                contact.DisplayName = name;

                exres = contact;
                exres.DataItem = (Contact)resource;
                exres.IsExchangeCalendar = true;
                // The DataItem ends up as the new node's own contact, which is why the node
                // walkers filter on IsExchangeCalendar as well as on DataItem.
                exres.DataItem = contact;
                lock (this)
                {
                    resource.ChildResources.Add(exres);
                }
            }
            exres.Name = name;
            return exres;
        }

        /// <summary>
        /// An event with the same start and end as an existing reservation is skipped, so repeated
        /// loads do not stack. Zero-length events add nothing. Each event counts as full load, with
        /// WorkAmount and Units set to 1.
        /// </summary>
        void AddFreeBusy(SchedulingResource exchangeResource, FreeBusyEvent freeBusyEvent)
        {
            if (exchangeResource.Reservations.OfType<SchedulingReservation>().Any(r => r.Activity.StartTime == freeBusyEvent.StartDateTime && r.Activity.EndTime == freeBusyEvent.EndDateTime))
                return;

            if (freeBusyEvent.StartDateTime != freeBusyEvent.EndDateTime)
            {
                var planning = new Planning(this);
                planning.StartTime = freeBusyEvent.StartDateTime;
                planning.EndTime = freeBusyEvent.EndDateTime;
                planning.Duration = freeBusyEvent.Duration;
                planning.Constraint = ActivityConstraintType.ASAP;
                planning.ConstraintDate = planning.StartTime;
                planning.CalendarId = GarraTo.Data.BusinessObjects.Calendar.Internal24HourCalendarId;
                planning.Name = string.Format("Outlook: {0}", GetOutlookName(freeBusyEvent.FreeBusyState));

                SchedulingPlanning pln = planning;

                lock (this)
                {
                    Activities.Add(pln);
                }

                SchedulingReservation res = new PlanningReservation(this, planning, (Contact)exchangeResource) { WorkAmount = 1, Units = 1 };

                lock (this)
                {
                    // The reservation is added only while the Exchange node is still part of the
                    // model.
                    if (!exchangeResource.IsInModel)
                        return;

                    Reservations.Add(res);
                }
            }
        }

        /// <summary>
        /// Any state not listed here, including Free, maps to the unknown label.
        /// </summary>
        string GetOutlookName(FreeBusyEvent.IQLegacyFreeBusyStatus freeBusyState)
        {
            switch (freeBusyState)
            {
                case FreeBusyEvent.IQLegacyFreeBusyStatus.Tentative:
                    return ResourceManager.GetString("OUTLOOK_EXCHANGE_ENTRY_TENTATIVE");
                case FreeBusyEvent.IQLegacyFreeBusyStatus.Busy:
                    return ResourceManager.GetString("OUTLOOK_EXCHANGE_ENTRY_BUSY");
                case FreeBusyEvent.IQLegacyFreeBusyStatus.OutOfOffice:
                    return ResourceManager.GetString("OUTLOOK_EXCHANGE_ENTRY_OUTOFOFFICE");
                default:
                    return ResourceManager.GetString("OUTLOOK_EXCHANGE_ENTRY_UKNOWN");
            }
        }

        /// <summary>
        /// Builds one new top-level resource named after the selection, for example "Team A; Team
        /// B". It copies onto that resource the reservations of every work-package and Exchange
        /// node under the selection, divided by the number of distinct contacts. Example: two
        /// contacts and a work package at 0.5 give 0.25. Returns null, adding nothing, when the
        /// selection contains no such nodes.
        /// </summary>
        public SchedulingResource DataBindLoadChart(IEnumerable<SchedulingResource> resources)
        {
            try
            {
                BeginScheduleSession();
                var cr = GetChildResources(resources);
                cr = cr.GroupBy(r => r.DataItem.PrimaryKeyValue).Select(g => g.FirstOrDefault()).ToList();

                var reservations = GetReservations(resources);
                // Deduplicates by DataItem key, so a work package that appears under several
                // copies of one contact is counted once.
                reservations = reservations.GroupBy(r => r.DataItem.PrimaryKeyValue).Select(g => g.FirstOrDefault()).ToList();

                var resCount = cr.Count() > 0 ? cr.Count() : 1;
                SchedulingResource resource = null;
                for (int i = 0; i < reservations.Count(); i++)
                {
                    if (resource == null)
                    {
                        var contact = new Contact();
                        contact.DisplayName = string.Join("; ", GetResourceNames(resources));
                        contact.SetGanttModel(this);

                        resource = contact;
                        Resources.Add(contact);
                    }
                    var reservation = reservations.ElementAt(i);

                    var reservations1 = new List<SchedulingReservation>();

                    foreach (SchedulingReservation res in reservation.Reservations)
                    {
                        // The activity is cloned and detached from its former scheduling state. If
                        // the model already holds an activity with the same ID, that instance is
                        // used instead, so no duplicate activities are added.
                        var act = ((Planning)(SchedulingPlanning)res.Activity).Clone() as Planning;
                        act.ResetSchedulingPlanning();
                        act.SetGanttModel(this);
                        act.ObjectState = BusinessObjectState.New;

                        var actMatched = false;
                        foreach (var modelActivity in Activities)
                        {
                            if (modelActivity.ID == act.ID)
                            {
                                actMatched = true;
                                act = (Planning)modelActivity;
                                break;
                            }
                        }
                        if (!actMatched)
                            Activities.Add(act);

                        var newRes = new PlanningReservation(this, act, (Contact)resource);
                        newRes.Units = res.Units / resCount;
                        reservations1.Add(newRes);
                    }

                    Reservations.AddRange(reservations1.ToArray());
                }
                return resource;
            }
            finally
            {
                EndScheduleSession();
            }
        }

        /// <summary>
        /// Work-package, project and Exchange nodes are replaced by their nearest ancestor of
        /// another kind, so the label names people and groups. Repeated names appear only once.
        /// </summary>
        IEnumerable<string> GetResourceNames(IEnumerable<SchedulingResource> resources)
        {
            var ret = new List<string>();
            foreach (var resource in resources)
            {
                if (resource.DataItem is PlanningReservation || resource.DataItem is Project || resource.IsExchangeCalendar)
                {
                    if (resource.Parent != null)
                        ret.AddRange(GetResourceNames(new List<SchedulingResource> { resource.Parent as SchedulingResource }));
                }
                else
                {
                    ret.Add(resource.Name);
                }
            }
            return ret.Distinct();
        }

        /// <summary>
        /// Collects work-package and Exchange nodes at any depth. It keeps descending below a
        /// match.
        /// </summary>
        IEnumerable<SchedulingResource> GetReservations(IEnumerable<SchedulingResource> resources)
        {
            var ret = new List<SchedulingResource>();
            foreach (var resource in resources)
            {
                if (resource.DataItem is PlanningReservation || resource.IsExchangeCalendar)
                    ret.Add(resource);

                if (resource.ChildResources.Count > 0)
                    ret.AddRange(GetReservations(resource.ChildResources.OfType<SchedulingResource>()));
            }
            return ret;
        }

        /// <summary>
        /// Collects member contact nodes at any depth, excluding Exchange nodes, whose DataItem is
        /// also a Contact. Duplicates are kept, so callers group by key to count them.
        /// </summary>
        IEnumerable<SchedulingResource> GetChildResources(IEnumerable<SchedulingResource> resources)
        {
            var ret = new List<SchedulingResource>();
            foreach (var resource in resources)
            {
                if (resource.DataItem is Contact && !resource.IsExchangeCalendar)
                    ret.Add(resource);

                if (resource.ChildResources.Count > 0)
                    ret.AddRange(GetChildResources(resource.ChildResources.OfType<SchedulingResource>()));
            }
            return ret;
        }

        /// <summary>
        /// Calls made through IIQGanttModel are forwarded to the same base session methods that the
        /// internal code uses.
        /// </summary>
        void IIQGanttModel.BeginScheduleSession()
        {
            base.BeginScheduleSession();
        }

        void IIQGanttModel.EndScheduleSession()
        {
            base.EndScheduleSession();
        }
    }
}
