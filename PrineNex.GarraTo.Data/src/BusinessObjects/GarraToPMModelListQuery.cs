/*
 * Wraps a GarraToPMModelQuery and turns the sequences it returns into BusinessObjectList results
 * bound to that query's Model. Most methods take the same path: ask the wrapped query for a
 * sequence, optionally narrow it or attach related objects, then materialize it with
 * ToBusinessObjectList. The calendar methods either mark each item with flags built from separate
 * joins against document relations and planning reservations, or merge calendar items and work
 * packages into one scheduling list. The authentication lookups join Authentication rows to
 * Contact rows on UserSid and Sid and return the contact with its authentication attached.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Data.Filtering;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.Extensions;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a query for business object lists.
    /// </summary>
    public class GarraToPMModelListQuery
    {
        /// <summary>
        /// The wrapped query that every method here reads from; its Model also backs every list
        /// this class returns, and its ContactId scopes the private links folder lookups.
        /// </summary>
        private GarraToPMModelQuery _query;

        /// <summary> 
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="query">Query</param>
        public GarraToPMModelListQuery(GarraToPMModelQuery query)
        {
            // The argument is stored as given, with no null check, so a null query only fails
            // later when a method uses it.
            _query = query;
        }

        /// <summary>
        /// Gets projects related to the given contact.
        /// </summary>
        /// <param name="contactId">ContactId</param>
        /// <returns>Projects</returns>
        public BusinessObjectList<ProjectView> GetRelatedProjects(Guid contactId)
        {
            // Uses the contact filtering done by the wrapped query and adds only the conversion
            // into a list bound to the same Model.
            return _query.GetRelatedProjects(contactId).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets projects for the given filter.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <returns>Projects</returns>
        public BusinessObjectList<ProjectView> GetProjects(ProjectFilter filter)
        {
            // The filter is passed through unchanged; this overload adds no narrowing of its own.
            return _query.GetProjects(filter).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets the projects for the given filter and filters them by the the
        /// given list with projectIds.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="projectIds">ProjectIds</param>
        /// <returns>Projects</returns>
        public BusinessObjectList<ProjectView> GetProjects(ProjectFilter filter, List<Guid> projectIds)
        {
            // Keeps only projects whose ProjectId is in projectIds, and runs the filter before
            // materializing. For example, with ids {A, B} and a filter that matches A, C and D,
            // only project A comes back.
            return
                _query.GetProjects(filter)
                    .Where(p => projectIds.Contains(p.ProjectId))
                    .ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets budget positions.
        /// </summary>
        /// <param name="condition">Condition</param>
        /// <param name="includeBudgets">Whether to include budgets or not</param>
        /// <returns>BudgetPositions</returns>
        public BusinessObjectList<BudgetPositionView> GetBudgetPositions(ExpressionCollection<BudgetPositionView> condition, bool includeBudgets)
        {
            // The positions are materialized first; the budgets, if asked for, are attached to the
            // list afterwards.
            var list = _query.GetBudgetPositions(condition)
                .ToBusinessObjectList(_query.Model);

            // Pairs each position's BudgetId with a budget's BudgetId to fill the Budget property;
            // when includeBudgets is false, Budget is left as the query returned it.
            if (includeBudgets)
                list = list.Include(p => p.Budget, b => b.BudgetId, p => p.BudgetId);

            return list;
        }

        /// <summary>
        /// Gets budgets.
        /// </summary>
        /// <param name="condition">Condition</param>
        /// <returns>Budgets</returns>
        public BusinessObjectList<BudgetView> GetBudgets(ExpressionCollection<BudgetView> condition)
        {
            return _query.GetBudgets(condition).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets actions.
        /// </summary>
        /// <returns>Actions</returns>
        public BusinessObjectList<ActionView> GetActions()
        {
            // Shorthand for the full overload with no condition and neither plannings nor work
            // packages attached.
            return GetActions(null, false, false);
        }

        /// <summary>
        /// Gets actions.
        /// </summary>
        /// <param name="condition">Condition</param>
        /// <param name="includePlannings">Whether to include plannings or not</param>
        /// <param name="includeWorkpackages">Whether to include workpackages or not</param>
        /// <returns>Actions</returns>
        public BusinessObjectList<ActionView> GetActions(ExpressionCollection<ActionView> condition,
                                                         bool includePlannings,
                                                         bool includeWorkpackages)
        {
            // Whatever the wrapped query does with the condition, including a null one, decides
            // which actions come back before any related objects are attached.
            BusinessObjectList<ActionView> list = _query.GetActions(condition).ToBusinessObjectList(_query.Model);

            // Fills PlanningSnapshotView by pairing each action's PhaseId with a planning's
            // PlanningId, so plannings are matched through the action's phase.
            if (includePlannings)
                list = list.Include(action => action.PlanningSnapshotView,
                                    planning => planning.PlanningId,
                                    action => action.PhaseId);

            // Fills WorkPackageView by pairing the action's PlanningReservationId with the work
            // package's PlanningReservationId; both includes can run on the same list.
            if (includeWorkpackages)
                list = list.Include(action => action.WorkPackageView,
                                    workPackage => workPackage.PlanningReservationId,
                                    action => action.PlanningReservationId);
            return list;
        }

        /// <summary>
        /// Gets plannings to display in the resource overview chart.
        /// </summary>
        /// <param name="start">From which point in time the plannings should be fetched</param>
        /// <param name="end">Until which point in time the plannings should be fetched</param>
        /// <param name="excludeProjectId">Own projectId to display in the resource overview chart</param>
        /// <param name="excludePlannings">A list of plannings to exclude from display in the resource overview chart</param>
        /// <param name="excludePlanningReservation">A list of planningReservations to exclude from display in the resource overview chart</param>
        /// <returns>Plannings</returns>
        public BusinessObjectList<Planning> GetResourceOverviewPlannings(DateTime start, DateTime end,
                                                                         Guid? excludeProjectId = null,
                                                                         IEnumerable<Guid> excludePlannings = null, IEnumerable<Guid> excludePlanningReservation = null)
        {
            // Plannings and planning reservations are fetched separately for the same time range
            // and excluded project, then combined into one list at the end.
            var plannings = _query.GetResourceOverviewPlannings(start, end, excludeProjectId);
            // Reservations use the same start, end and excluded project as the plannings, so both
            // halves of the result cover the same window.
            var planningReservations = _query.GetResourceOverviewPlanningReservations(start, end, excludeProjectId);

            // The exclusion lists are applied before materialization, and each one only when it is
            // not null; an empty list removes nothing.
            if(excludePlannings != null)
                plannings = plannings.Where(p => !excludePlannings.Contains(p.PlanningId));

            // Reservations are matched on PlanningReservationId, not PlanningId, so the two
            // exclusion lists are separate id sets.
            if (excludePlanningReservation != null)
                planningReservations = planningReservations.Where(pr => !excludePlanningReservation.Contains(pr.PlanningReservationId));

            // Both sequences are turned into lists bound to the same Model so that the
            // reservations can be appended to the planning list.
            var planningBoList = plannings.ToBusinessObjectList(_query.Model);
            var planningReservationBoList = planningReservations.ToBusinessObjectList(_query.Model);

            //Concat plannings and planning reservations, cast reservations to plannings.
            planningBoList.AddRange(planningReservationBoList.Select(pr => (Planning)pr));

            // Plannings come first, followed by every remaining reservation; nothing is sorted or
            // deduplicated across the two sources.
            return planningBoList;
        }

        /// <summary>
        /// Gets plannings.
        /// </summary>
        /// <param name="versioned">Whether the plannings should be queried from the planning table or the planning_versioned table</param>
        /// <param name="condition">Condition</param>
        /// <returns>Plannings</returns>
        public BusinessObjectList<PlanningSnapshotView> GetPlannings(bool versioned, ExpressionCollection<PlanningSnapshotView> condition)
        {
            // Same as the three-argument overload with includePlannings set to false, so no
            // actions are attached.
            return GetPlannings(versioned, condition, false);
        }

        /// <summary>
        /// Gets plannings.
        /// </summary>
        /// <param name="versioned">Whether the plannings should be queried from the planning table or the planning_versioned table</param>
        /// <param name="condition">Condition</param>
        /// <param name="includePlannings">Whether to include the associated actions of plannings or not</param>
        /// <returns>Plannings</returns>
        public BusinessObjectList<PlanningSnapshotView> GetPlannings(bool versioned, ExpressionCollection<PlanningSnapshotView> condition, bool includePlannings)
        {
            // The versioned flag is passed to the wrapped query, which chooses the table to read
            // from.
            var list = _query.GetPlannings(versioned, condition).ToBusinessObjectList(_query.Model);

            // Despite its name, includePlannings attaches each planning's Actions by pairing
            // action.PhaseId with planning.PlanningId, the reverse of the include in GetActions.
            if (includePlannings)
                list = list.Include(planning => planning.Actions,
                                    action => action.PhaseId,
                                    planning => planning.PlanningId);
            // When includePlannings is false, the list is returned with Actions as the query left
            // them.
            return list;
        }

        /// <summary>
        /// Gets workpackages.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="contact">Contact</param>
        /// <param name="condition">Condition</param>
        /// <param name="includeActions">Whether to include actions or not</param>
        /// <returns>WorkPackages</returns>
        public BusinessObjectList<WorkPackageView> GetWorkPackages(WorkPackageFilter filter, Contact contact, ExpressionCollection<WorkPackageView> condition = null, bool includeActions = false)
        {
            // Only the filter and condition reach the wrapped query; the result is converted
            // without attaching actions.
            return _query.GetWorkPackages(filter, condition).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets workpackages with their associated actions.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="contact">Contact</param>
        /// <param name="condition">Condition</param>
        /// <param name="includeActions">Whether to include actions or not</param>
        /// <returns>WorkPackages</returns>
        public BusinessObjectList<WorkPackageView> GetWorkPackagesWithActions(WorkPackageFilter filter, Contact contact, ExpressionCollection<WorkPackageView> condition = null, bool includeActions = false)
        {
            // Work packages from the wrapped query are joined to the Action set below by
            // PlanningReservationId.
            var workPackageViews = _query.GetWorkPackages(filter, condition);
            // The raw Action set is read straight from the Model, so every action with a matching
            // PlanningReservationId is a join candidate.
            var actionsDbSet = _query.Model.GetQueryable<Action>();

            // A group join keeps every work package, including ones with no actions, and pairs
            // each with the sequence of actions that share its PlanningReservationId.
            var workPackageAndActions = workPackageViews.GroupJoin(actionsDbSet,
                                                                   wp => wp.PlanningReservationId,
                                                                   a => a.PlanningReservationId,
                                                                   (wp, action) => new {WorkPackageView = wp, Actions = action});

            // Enumerating the joined sequence runs the query and copies each group's actions into
            // its work package's Actions collection.
            foreach (var workPackagesWithAction in workPackageAndActions)
            {
                // Null entries are dropped and duplicates removed with Distinct before adding, so
                // the same action is not added twice to one work package.
                workPackagesWithAction.WorkPackageView.Actions
                    .AddRange(workPackagesWithAction.Actions.Where(a => a != null).Distinct());
            }

            // Projects the joined sequence back to the work package views and wraps them in a list
            // bound to the Model.
            return workPackageAndActions.Select(p => p.WorkPackageView).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets the project traces.
        /// </summary>
        /// <param name="currentPage">Current page</param>
        /// <param name="maxRowCount">Max row count</param>
        /// <param name="starttime">Start time</param>
        /// <param name="traceFilter">Trace filter</param>
        /// <param name="maxTraceDate">Max trace date</param>
        /// <param name="selectedContacts">Selected contacts</param>
        /// <param name="selectedProjects">Selected projects</param>
        /// <returns>Project traces</returns>
        public BusinessObjectList<ProjectTraceView> GetProjectTraces(int currentPage, int maxRowCount,
                                                                     DateTime? starttime, ProjectTraceFilter traceFilter,
                                                                     DateTime? maxTraceDate, List<Guid> selectedContacts, List<Guid> selectedProjects)
        {
            // SQL Server Compact data goes through the code-based trace path, the only branch that
            // receives maxTraceDate; every other database type reads the trace view and then wraps
            // the rows in a list.
            if (_query.Model.DataConfiguration.DbType == DBMSType.SqlCe)
                return _query.GetProjectTracesByCode(currentPage, maxRowCount, starttime, traceFilter, selectedContacts, selectedProjects, null, maxTraceDate);
            else
                return _query.GetProjectTracesByView(currentPage, maxRowCount, starttime, traceFilter, selectedContacts, selectedProjects).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets the associated client of up to ten projects.
        /// </summary>
        /// <returns>Clients</returns>
        public BusinessObjectList<Client> GetTop10Clients()
        {
            // Clients are paired with projects through ClientId, so only clients with at least one
            // project can appear.
            var projects = _query.Model.GetQueryable<Project>();
            var clients = _query.Model.GetQueryable<Client>();

            // Projects are ordered by ClientId before the join.
            projects = projects.OrderBy(p => p.ClientId);

            // The join gives one client row per project, so a client with three projects appears
            // three times until Distinct runs.
            clients = clients.Join(projects, c => c.ClientId, p => p.ClientId,
                                   (c, p) => c);

            // Distinct collapses the repeated clients, and Take keeps at most ten of them; fewer
            // come back when fewer clients have projects.
            clients = clients.Distinct().Take(10);

            // The selected clients are materialized into a list bound to the Model.
            return clients.ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets all calendar items.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="criteriaOperator">The criteria operator.</param>
        public BusinessObjectList<CalendarView> GetCalendarItems(DateTime start, DateTime end,
                                                                 CriteriaOperator criteriaOperator)
        {
            // The base calendar items, ordered by PlanningPublicationId, feed three lookups that
            // each give one flag per item below.
            var finalCalendarItems = _query.GetCalendarItems(start, end, criteriaOperator).OrderBy(p => p.PlanningPublicationId);

            //Documents
            var documentsDbSet = _query.Model.GetQueryable<DocumentObjectRelation>();
            // Joins items to document relations where the relation's ObjectId equals the item's
            // PlanningId, then groups by PlanningId, so a planning with two documents yields one
            // group of two.
            var planningsWithDocuments = finalCalendarItems.Join(documentsDbSet, calendarView => calendarView.PlanningId,
                                                                 documentRelation => documentRelation.ObjectId,
                                                                 (calendarView, documentRelation) =>
                                                                     new {calendarView, documentRelation}).GroupBy(
                                                                         h => h.calendarView.PlanningId,
                                                                         a => a.calendarView);

            // Each group key is unique after GroupBy, so ToDictionary cannot hit a duplicate key;
            // only key presence is read later.
            var planningsWithDocumentsDictionary =
                planningsWithDocuments.Select(
                    groupedCalendarView =>
                    new {groupedCalendarView.Key, Count = groupedCalendarView.Count()}).ToDictionary(a => a.Key);

            //planningReservations
            var planningReservationsDbSet = _query.Model.GetQueryable<PlanningReservation>();

            // PlanningId is cast to Guid? because the reservation's PlanningId is compared as
            // nullable; a reservation with no planning never matches an item.
            var planningsWithPlanningReservations =
                finalCalendarItems.Join(planningReservationsDbSet, calendarView => (Guid?)calendarView.PlanningId,
                                        planningReservation => planningReservation.PlanningId,
                                        (calendarView, planningReservation) => new { calendarView, planningReservation }).GroupBy(
                                            h => h.calendarView.PlanningId,
                                            a => a.calendarView);

            // Gives one entry per planning that has any reservation, keyed by PlanningId.
            var planningsWithPlanningReservationsDictionary =
                planningsWithPlanningReservations.Select(
                    groupedCalendarView =>
                    new { groupedCalendarView.Key, Count = groupedCalendarView.Count() }).
                    ToDictionary(a => a.Key);

          //PlanningReservations of own user
          Guid currentContactID = Contact.CurrentContact.ContactId;

          // Same join as above, but keeps only reservations whose ContactId is the current
          // contact's id, read once before the query is built.
          var planningsWithOwnPlanningReservations =
                finalCalendarItems.Join(planningReservationsDbSet, calendarView => (Guid?)calendarView.PlanningId,
                                        planningReservation => planningReservation.PlanningId,
                                        (calendarView, planningReservation) => new { calendarView, planningReservation }).
                                        Where(h => h.planningReservation.ContactId == currentContactID).GroupBy(h => h.calendarView.PlanningId, a => a.calendarView);

            // Only the keys are used, so the entries hold just the PlanningId.
            var planningsWithOwnPlanningReservationsDictionary =
                planningsWithOwnPlanningReservations.Select(
                    groupedCalendarView =>
                    new { groupedCalendarView.Key }).
                    ToDictionary(a => a.Key);

            // The items are materialized once, and the flags are set on these list objects rather
            // than in the query.
            var finalCalendarItemsList = finalCalendarItems
                                                        .ToBusinessObjectList(_query.Model);

            // Each item gets three independent flags by key lookup; for example, a planning with
            // documents and only other users' reservations gets HasDocuments and
            // HasPlanningReservations true and HasOwnPlanningReservations false.
            foreach (var calendarItem in finalCalendarItemsList)
            {
                calendarItem.HasDocuments =
                    planningsWithDocumentsDictionary.ContainsKey(calendarItem.PlanningId);

                calendarItem.HasPlanningReservations =
                    planningsWithPlanningReservationsDictionary.ContainsKey(calendarItem.PlanningId);

                calendarItem.HasOwnPlanningReservations =
                    planningsWithOwnPlanningReservationsDictionary.ContainsKey(calendarItem.PlanningId);
            }

            // Items keep the PlanningPublicationId order from the first query.
            return finalCalendarItemsList;
        }


        /// <summary>
        /// Builds one scheduling list from calendar items and work packages, each source fetched
        /// only when the filter flags ask for it. With Milestones and Workpackages set but
        /// DoneWorkpackages not set, both sources are queried and the work package query receives
        /// false.
        /// </summary>
        public IEnumerable<SchedulingCalendarView> GetGlobalCalendarItems(DateTime start, DateTime end,
                                                                          CriteriaOperator criteriaOperator, GlobalCalendarFilter filter)
        {
            // Both sources start as null, and a null source adds nothing to the combined list.
            IQueryable<CalendarView> finalCalendarItems = null;
            IQueryable<WorkPackageView> workpackages = null;
            // Any of Activities, Milestones or Summaries turns on the calendar item query; the
            // whole filter is also passed through to it.
            if (filter.HasFlag(GlobalCalendarFilter.Activities) ||
                filter.HasFlag(GlobalCalendarFilter.Milestones) || filter.HasFlag(GlobalCalendarFilter.Summaries))
            {
                finalCalendarItems = _query.GetGlobalCalendarItems(start, end, criteriaOperator, filter)
                                                               .OrderBy(p => p.PlanningPublicationId);
            }

            // Work packages are fetched only with the Workpackages flag; DoneWorkpackages alone
            // fetches nothing.
            if (filter.HasFlag(GlobalCalendarFilter.Workpackages))
            {
                // DoneWorkpackages decides only the boolean passed to the work package query.
                if (filter.HasFlag(GlobalCalendarFilter.DoneWorkpackages))
                {
                    workpackages = _query.GetWorkpackagesForGlobalCalendar(start, end, criteriaOperator, true);
                }
                else
                {
                    workpackages = _query.GetWorkpackagesForGlobalCalendar(start, end, criteriaOperator, false);
                }
            }

            // Both sources are stored as ICalendarContractor, so calendar items and work packages
            // can share one list.
            var comb = new List<Contractors.ICalendarContractor>();
            // Calendar items are reduced to one per PlanningId before they are added; the work
            // packages are not deduplicated.
            if (finalCalendarItems != null)
            {
                // ToList runs the calendar query here, so the database is read now and not when
                // the result is enumerated.
                comb.AddRange(finalCalendarItems.Distinct(c => c.PlanningId).ToList());
            }
            // Work packages are appended after the calendar items.
            if (workpackages != null)
            {
                // The work package query is also run at this point by ToList.
                comb.AddRange(workpackages.ToList());
            }

            // The Select is lazy, so a new SchedulingCalendarView is built for each entry every
            // time the returned sequence is enumerated.
            var returnList = comb.Select(appointment => new SchedulingCalendarView(appointment, _query.Model));
            // Returned as a plain IEnumerable, not a BusinessObjectList.
            return returnList;
        }

        /// <summary>
        /// Searches for documents without ACL.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="searchText">Search text</param>
        /// <param name="projectId">ProjectId</param>
        /// <returns>Documents</returns>
        public BusinessObjectList<DocumentView> SearchDocuments(ProjectFilter filter, string searchText, Guid? projectId)
        {
            // Asks for each document's DocumentFolder to be included before the results are
            // wrapped in a list bound to the Model.
            return _query.SearchDocuments(filter, searchText, projectId).Include(d => d.DocumentFolder).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets the free documents the wrapped query treats as accessible, leaving out the given
        /// ids, with each document's DocumentFolder included.
        /// </summary>
        public BusinessObjectList<Document> GetAccessibleFreeDocuments(IEnumerable<Guid> excludeIds)
        {
            // Same shape as SearchDocuments, but the elements are Document entities rather than
            // DocumentView rows.
            return _query.GetAccessibleFreeDocuments(excludeIds).Include(d => d.DocumentFolder).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// Gets an authenticated contact by means of the given authentication id and password hash.
        /// </summary>
        /// <param name="authenticationId">AuthenticationId</param>
        /// <param name="passwordHash">Password hash</param>
        /// <returns>Contact</returns>
        public Contact GetAuthenticatedContact(Guid? authenticationId, string passwordHash)
        {
            // Only values of exactly six characters go on to the query; for example, null, an
            // empty string or a five-character value return null at once.
            if (string.IsNullOrEmpty(passwordHash) || passwordHash.Length != 6)
                return null;

            // Both sets come from the same Model so the join below can run as one query.
            var contactsDbSet = _query.Model.GetQueryable<Contact>();
            // Authentications are linked to contacts through the authentication's UserSid and the
            // contact's Sid.
            var authenticationsDbSet = _query.Model.GetQueryable<Authentication>();

            // The match needs the same AuthenticationId and a stored Password whose first six
            // characters, taken with DbFunctions.Left in the database, equal the given value;
            // FirstOrDefault takes the first match or null.
            var entries = authenticationsDbSet.Join(contactsDbSet,
                    authentication => authentication.UserSid,
                    contact => contact.Sid,
                    (authentication, contact) => new
                        {
                            contact,
                            authentication
                        }).Where(h => h.authentication.AuthenticationId == authenticationId &&
                                                        DbFunctions.Left(h.authentication.Password, 6) ==
                                                        passwordHash).Select(h => new
                                                            {
                                                                h.contact,
                                                                h.authentication
                                                            }).FirstOrDefault();

            // With no match, the method falls through to return null.
            if (entries != null)
            {
                // The matched authentication is attached to the returned contact so callers get
                // both from one call.
                var contact = entries.contact;
                contact.UserAuthentication = entries.authentication;

                return contact;
            }

            return null;
        }

        /// <summary>
        /// Internal overload that matches on the contact's Email and the full stored Password, both
        /// compared for equality in the query.
        /// </summary>
        internal Contact GetAuthenticatedContact(string email, string encryptedPassword)
        {
            // Uses the same Authentication-to-Contact join on UserSid and Sid as the other
            // lookups.
            var contactsDbSet = _query.Model.GetQueryable<Contact>();
            var authenticationsDbSet = _query.Model.GetQueryable<Authentication>();

            // FirstOrDefault means that when several rows share the email and password, the first
            // returned is used.
            var entries = authenticationsDbSet.Join(contactsDbSet,
                    authentication => authentication.UserSid,
                    contact => contact.Sid,
                    (authentication, contact) => new
                        {
                            contact,
                            authentication
                        }).Where(h => h.contact.Email == email &&
                                      h.authentication.Password == encryptedPassword).Select(h => new
                                          {
                                              h.contact,
                                              h.authentication
                                          }).FirstOrDefault();

            // Returns null when no contact has this email together with this password.
            if (entries != null)
            {
                // As in the other overloads, the authentication is copied onto the contact before
                // returning.
                var contact = entries.contact;
                contact.UserAuthentication = entries.authentication;

                return contact;
            }

            return null;
        }

        /// <summary>
        ///  Checks for a given email address if a contact exists who has a user account.
        /// </summary>
        /// <param name="email">Email address</param>
        /// <returns>Contact</returns>
        public Contact GetAuthenticatedContact(string email)
        {
            // No password is checked here: a contact counts only if it has an Authentication row
            // joined through UserSid and Sid.
            var contactsDbSet = _query.Model.GetQueryable<Contact>();
            // Contacts with no Authentication row drop out of the inner join and are never
            // returned.
            var authenticationsDbSet = _query.Model.GetQueryable<Authentication>();

            // Compares Email by equality in the query; the result is the first matching row or
            // null.
            var entries = authenticationsDbSet.Join(contactsDbSet,
                    authentication => authentication.UserSid,
                    contact => contact.Sid,
                    (authentication, contact) => new
                        {
                            contact,
                            authentication
                        }).Where(h => h.contact.Email == email).Select(h =>
                                new
                                    {
                                        h.contact,
                                        h.authentication
                                    }).
                FirstOrDefault();

            // Null means no contact with that email has an Authentication row.
            if (entries != null)
            {
                // The contact is returned with its UserAuthentication set to the joined
                // authentication.
                var contact = entries.contact;
                contact.UserAuthentication = entries.authentication;

                return contact;
            }

            return null;
        }

        /// <summary>
        /// Returns one pair per authentication: the key is the SHA1 hash of the lower-cased email
        /// and the value is the stored Password.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAuthenticatedLogons()
        {
            // Uses the same join as the lookups above, with no filter, so every joined contact
            // gives one pair.
            var contactsDbSet = _query.Model.GetQueryable<Contact>();
            // Contacts without an Authentication row are not part of the result.
            var authenticationsDbSet = _query.Model.GetQueryable<Authentication>();

            // Only Email and Password are read from the database; ToList ends the query so
            // lower-casing and hashing run in memory on the loaded rows.
            return authenticationsDbSet.Join(contactsDbSet,
                    authentication => authentication.UserSid,
                    contact => contact.Sid,
                    (authentication, contact) => new
                    {
                        contact,
                        authentication
                    }).Select(q => new {q.contact.Email, q.authentication.Password}).ToList().Select(q => new KeyValuePair<string, string>(IQSecurity.ComputeSHA1Hash(q.Email.ToLower()), q.Password));

        }

        /// <summary>
        /// Gets document folders.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <returns>DocumentFolders</returns>
        public BusinessObjectList<DocumentFolderView> GetDocumentFolders(ProjectFilter filter)
        {
            // The filter is passed through unchanged, and the folders are wrapped in a list bound
            // to the Model.
            return _query.GetDocumentFolders(filter).ToBusinessObjectList(_query.Model);
        }

        /// <summary>
        /// The private links root is a folder with no project and no parent that was created by the
        /// query's contact; returns null if none exists.
        /// </summary>
        public DocumentFolderView GetPrivateLinksRootFolder()
        {
            // Reads the DocumentFolderView set, so the caller gets the view row.
            return _query.Model.GetQueryable<DocumentFolderView>().FirstOrDefault(f => f.ProjectId == null && f.ParentDocumentFolderId == null && f.CreatedByContactId == _query.ContactId);
        }

        /// <summary>
        /// Same conditions as GetPrivateLinksRootFolder, but returns the DocumentFolder entity
        /// instead of the view.
        /// </summary>
        public DocumentFolder GetPrivateLinksDocumentRootFolder()
        {
            // FirstOrDefault picks one folder when several match all three conditions.
            return _query.Model.GetQueryable<DocumentFolder>().FirstOrDefault(f => f.ProjectId == null && f.ParentDocumentFolderId == null && 
                                                                                   f.CreatedByContactId == _query.ContactId);
        }
    }
}
