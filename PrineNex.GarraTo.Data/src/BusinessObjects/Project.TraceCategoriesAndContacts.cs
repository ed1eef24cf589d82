/*
 * Builds the report, lookup and relation views of a project. Report groups and resources are built
 * on first read from the report actions and plannings. They stay cached until ClearReportObjects
 * resets them. Client, division and status are cached and reloaded when their id changes. Trace,
 * favorites, categories and the contact lists by role are observer lists created on first access.
 * Their insert and remove events carry each change to DataModel, or for favorites to a separate
 * model that saves at once. Categories are a view over CategoryRelations, so changing a category
 * changes its relation and adds a trace entry.
 */
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region Members

        #region Report-Members
        /// <summary>
        /// One ReportGroup per group in BusinessObjectCache.Groups, holding work totals for this
        /// project. The list is built once and reused until ClearReportObjects. If
        /// CurrentReportFilter is set and AllPlanningObjects is false, it stays empty rather than
        /// null.
        /// </summary>
        [MemberVisibility(Section.ReportSource)]
        public List<ReportGroup> ReportGroups
        {
            get
            {
                if (_reportGroups == null)
                {
                    _reportGroups = new List<ReportGroup>();

                    if (CurrentReportFilter == null || CurrentReportFilter.AllPlanningObjects)
                    {
                        foreach (Group businessObject in BusinessObjectCache.Groups)
                        {
                            ReportGroup reportGroup = new ReportGroup();
                            reportGroup.SetParentBusinessObject(this);
                            reportGroup.GroupId = businessObject.GroupId;
                            reportGroup.Name = businessObject.Name;

                            // Each action of this group adds its DurationHours to
                            // AssignedWorkAmount and counts toward one flag bucket. A null
                            // ColorFlag counts as 0. Example: an action with DurationHours 4 and
                            // ColorFlag null adds 4 hours and one to ActivitiesNoFlagCount. Values
                            // other than 0 to 3 add hours but are counted in no bucket.
                            foreach (Action action in ReportActions)
                            {
                                if (action.GroupId.Equals(reportGroup.GroupId))
                                {
                                    reportGroup.AssignedWorkAmount += action.DurationHours;
                                    if ((action.ColorFlag ?? 0) == 0)
                                        reportGroup.ActivitiesNoFlagCount++;
                                    else if ((action.ColorFlag ?? 0) == 1)
                                        reportGroup.ActivitiesGreenFlagCount++;
                                    else if ((action.ColorFlag ?? 0) == 2)
                                        reportGroup.ActivitiesYellowFlagCount++;
                                    else if ((action.ColorFlag ?? 0) == 3)
                                        reportGroup.ActivitiesRedFlagCount++;
                                }
                            }

                            // Every work package of every report planning is scanned again for
                            // each group. Only packages whose GroupId matches this group add their
                            // WorkAmount to PlannedWorkAmount.
                            foreach (Planning planning in ReportPlannings)
                            {
                                foreach (PlanningReservation res in planning.WorkPackages)
                                {
                                    if (res.GroupId == reportGroup.GroupId)
                                        reportGroup.PlannedWorkAmount += res.WorkAmount;
                                }
                            }
                            
                            _reportGroups.Add(reportGroup);
                        }
                    }
                }
                return _reportGroups;
            }
        }
        
        /// <summary>
        /// Merges the ReportResources of all report plannings into one list with one entry per
        /// ContactId. It is cached like ReportGroups and is empty under a restricting report
        /// filter.
        /// </summary>
        [MemberVisibility(Section.ReportSource)]
        public List<ReportResource> ReportResources
        {
            get
            {
                if (_reportResources == null)
                {
                    _reportResources = new List<ReportResource>();

                    if (CurrentReportFilter == null || CurrentReportFilter.AllPlanningObjects)
                    {
                        if (ReportPlannings.Count > 0)
                        {
                            foreach (Planning planning in ReportPlannings)
                            {
                                foreach (ReportResource resource in planning.ReportResources)
                                {
                                    // The first planning that lists a contact supplies the object
                                    // that is kept, and later ones with the same ContactId are
                                    // skipped. Example: if plannings A and B both list contact X,
                                    // only A's resource for X appears.
                                    if (!_reportResources.Any(r => r.ContactId == resource.ContactId))
                                        _reportResources.Add(resource);
                                }
                            }
                        }
                    }
                }

                return _reportResources;
            }
        }

        /// <summary>
        /// Nulls every report cache field so the next read of each report property rebuilds it. It
        /// must be called after the report filter or the underlying data change. Otherwise
        /// ReportGroups and ReportResources keep returning their earlier results.
        /// </summary>
        public void ClearReportObjects()
        {
            _reportPlannings = null;
            _reportDocuments = null;
            _reportBudgets = null;
            _reportActions = null;
            _reportMindMaps = null;
            _reportResources = null;
            _reportGroups = null;
            _reportWorkPackages = null;
            _reportCheckList = null;
        }
        #endregion

        /// <summary>
        /// Loaded through the Client loader rather than a cache. The stored client is reused only
        /// while its ClientId still matches this project's ClientId.
        /// </summary>
        public Client CurrentClient
        {
            get
            {
                if (!ClientId.HasValue)
                    return null;

                // A changed ClientId forces a reload. If the load yields null, the field stays
                // null and the next read loads again.
                if (_currentClient == null || _currentClient.ClientId != ClientId.Value)
                    _currentClient = DataModel.GetLoader<Client>().LoadSingle(ClientId.Value);

                return _currentClient;
            }
        }

        /// <summary>
        /// Taken from BusinessObjectCache.Divisions and kept until DivisionId changes. Returns null
        /// when the project has no division.
        /// </summary>
        public Division CurrentDivision
        {
            get
            {
                if (!DivisionId.HasValue)
                    return null;

                if (_currentDivision == null || _currentDivision.DivisionId != DivisionId.Value)
                    _currentDivision = BusinessObjectCache.Divisions[DivisionId.Value];

                return _currentDivision;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public string DivisionName
        {
            get
            {
                // Empty string when there is no division or its DisplayName is null, so report
                // fields never receive null from here.
                return CurrentDivision != null && CurrentDivision.DisplayName != null ? CurrentDivision.DisplayName : string.Empty;
            }
        }
        [MemberVisibility(Section.ReportSource)]
        public string ProjectName
        {
            get { return Name; }
        }
        [MemberVisibility(Section.ReportSource)]
        public string ClientName
        {
            // Gives the same value as the Client property below, and an empty string when no
            // client is set.
            get { return CurrentClient != null ? CurrentClient.Name : string.Empty; }
        }

        [PromptName("ClientNumber")]
        [PropertyName("ClientNumber")]
        [MemberVisibility(Section.ReportSource)]
        public string ClientNumber
        {
            // Empty string when the project has no client. Otherwise this is the client's Number
            // as stored.
            get { return CurrentClient != null ? CurrentClient.Number : string.Empty; }
        }

        [PromptName("ClientNumberName")]
        [PropertyName("ClientNumberName")]
        [MemberVisibility(Section.ReportSource)]
        public string ClientNumberName
        {
            get { return CurrentClient != null ? CurrentClient.DisplayName : string.Empty; }
        }

        [PromptName("Client")]
        [PropertyName("Client")]
        [MemberVisibility(Section.ReportSource)]
        public string Client
        {
            get { return CurrentClient != null ? CurrentClient.Name : string.Empty; }
        }

        /// <summary>
        /// Starts empty and is not loaded from the store here. The two handlers are attached only
        /// once, when the list is created, so every later insert and removal goes through them.
        /// </summary>
        public BusinessObjectList<ProjectTrace> Trace
        {
            get
            {
                if (_trace == null)
                {
                    _trace = new BusinessObjectList<ProjectTrace>();
                    _trace.Inserting += _trace_Inserting;
                    _trace.Removed += _trace_Removed;
                }
                return _trace;
            }
        }

        /// <summary>
        /// Only queues the deletion on DataModel. Nothing is saved here, so the entry is removed
        /// from storage only when DataModel is saved.
        /// </summary>
        private void _trace_Removed(object sender, ObserverListRemoveEventArgs<ProjectTrace> e)
        {
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Runs before the item enters the list. It first stamps this project's id on the item.
        /// </summary>
        private void _trace_Inserting(object sender, ObserverListInsertEventArgs<ProjectTrace> e)
        {
            e.Item.ProjectId = ProjectId;
            // Any entry GetProjectTrace finds for the same changed field and business object is
            // removed first. That removal also deletes the old entry from DataModel through
            // _trace_Removed, before the new item is added.
            var trace = GetProjectTrace(e.Item.ChangedField, e.Item.BusinessObjectId);
            if (trace != null)
                Trace.Remove(trace);

            DataModel.Add(e.Item);
        }

        /// <summary>
        /// Resolves propertyName to a property of the runtime type by reflection. Matching against
        /// that PropertyInfo is left to ProjectTrace.Equals.
        /// </summary>
        private ProjectTrace GetProjectTrace(string propertyName, Guid? businessObjectId)
        {
            var pInfo = GetType().GetProperty(propertyName);
            // Of the entries that match, only those with an equal BusinessObjectId are kept; two
            // null ids count as equal. Returns the first such entry, or null if none is found.
            return Trace.FindAll(trace => trace.Equals(pInfo)).Where(trace => trace.BusinessObjectId == businessObjectId).FirstOrDefault();
        }

        [PromptName("StatusLabel")]
        [MemberVisibility(Section.ReportSource)]
        public string StatusLabel
        {
            // Status never returns null, so this reads the name of either the cached status or a
            // new placeholder status.
            get { return Status != null ? Status.Name : string.Empty; }
        }

        public ProjectStatus Status
        {
            get
            {
                // A null _projectStatusId is compared as Guid.Empty. The cache is rebuilt whenever
                // the stored status id differs from the cached one.
                if (_status == null || _status.ProjectStatusId != (_projectStatusId ?? new Guid()))
                {
                    _status = null;
                    if (_projectStatusId.HasValue)
                    {
                        _status = BusinessObjectCache.ProjectStates[_projectStatusId.Value];
                    }
                    // No id, or an id missing from BusinessObjectCache.ProjectStates, falls back
                    // to a new ProjectStatus. Callers never get null.
                    if (_status == null)
                    {
                        _status = new ProjectStatus();
                    }
                }
                return _status;
            }
        }

        /// <summary>
        /// Loaded once with the Favorite loader and filtered to favorites that the current contact
        /// created for this project. The current contact is read when the list is built, so the
        /// filter keeps that contact.
        /// </summary>
        internal BusinessObjectList<Favorite> Favorites
        {
            get
            {
                if (_favorites == null)
                {
                    Contact currentContact = Contact.CurrentContact;
                    _favorites = Favorite.GetLoader().Where(favorite => favorite.CreatedByContactId == currentContact.ContactId && favorite.ProjectId == ProjectId);
                    _favorites.Inserted += _favorites_Inserted;
                    _favorites.Removed += _favorites_Removed;
                }

                return _favorites;
            }
        }

        /// <summary>
        /// Each removal is saved at once in its own GarraToPMModel, separate from DataModel and its
        /// pending changes.
        /// </summary>
        void _favorites_Removed(object sender, ObserverListRemoveEventArgs<Favorite> e)
        {
            using (var model = new GarraToPMModel())
            {
                model.Delete(e.Item);
                model.SaveChanges();
            }
        }

        /// <summary>
        /// Handles Inserted, which fires after the item is in the list. The item gets this
        /// ProjectId before it is added and saved in a short-lived model.
        /// </summary>
        void _favorites_Inserted(object sender, ObserverListInsertEventArgs<Favorite> e)
        {
            using (var model = new GarraToPMModel())
            {
                e.Item.ProjectId = ProjectId;
                model.Add(e.Item);
                model.SaveChanges();
            }
        }
        
        /// <summary>
        /// Built once under a lock on DataModel. The query only selects relations whose ProjectId
        /// equals this project's.
        /// </summary>
        private BusinessObjectList<ProjectCategoryRelation> CategoryRelations
        {
            get
            {
                if (_categoryReleations == null)
                {
                    lock (DataModel)
                    {
                        IQueryable<ProjectCategoryRelation> query = DataModel.GetQueryable<ProjectCategoryRelation>();
                        query = query.Where(relation => relation.ProjectId == ProjectId);

                        _categoryReleations = GetCategoryRelations(query);
                    }
                }
                return _categoryReleations;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Category> Categories
        {
            get
            {
                if (_categories == null)
                {
                    // Maps each relation to its category in BusinessObjectCache.ProjectCategories.
                    // Relations whose category is not found there are left out of this list but
                    // stay in CategoryRelations.
                    _categories = new BusinessObjectList<Category>(CategoryRelations.Select(relation => BusinessObjectCache.ProjectCategories[relation.CategoryId]).Where(category => category != null));
                    _categories.Inserted += _categories_Inserted;
                    _categories.Removed += _categories_Removed;
                }

                return _categories;
            }
        }

        /// <summary>
        /// When IsCreated is true, the query is not run and the list starts empty. Otherwise it is
        /// filled from the query with this project as parent. Both cases attach the same handlers,
        /// so later changes still reach DataModel.
        /// </summary>
        private BusinessObjectList<ProjectCategoryRelation> GetCategoryRelations(IEnumerable<ProjectCategoryRelation> queryable)
        {
            BusinessObjectList<ProjectCategoryRelation> relations = new BusinessObjectList<ProjectCategoryRelation>();
            if (!IsCreated)
                relations = new BusinessObjectList<ProjectCategoryRelation>(queryable, this);

            relations.Inserted += _categoryReleations_Inserted;
            relations.Removed += _categoryReleations_Removed;

            return relations;
        }

        /// <summary>
        /// Queues the relation deletion on DataModel. It is saved only when DataModel is saved.
        /// </summary>
        private void _categoryReleations_Removed(object sender, ObserverListRemoveEventArgs<ProjectCategoryRelation> e)
        {
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Queues the new relation on DataModel, like removals, without saving.
        /// </summary>
        private void _categoryReleations_Inserted(object sender, ObserverListInsertEventArgs<ProjectCategoryRelation> e)
        {
            DataModel.Add(e.Item);
        }

        private void _categories_Removed(object sender, ObserverListRemoveEventArgs<Category> e)
        {
            // Removes the first relation with the removed category's id. That removal deletes it
            // from DataModel through _categoryReleations_Removed.
            ProjectCategoryRelation relation = CategoryRelations.FirstOrDefault(categoryRelation => categoryRelation.CategoryId == e.Item.CategoryId);
            if (relation != null)
                CategoryRelations.Remove(relation);
            // The trace entry is recorded even when no matching relation was found.
            AddTraceEntry(CATEGORYLABEL_PROPERTYNAME);
        }

        /// <summary>
        /// Adding a category creates a relation for this project. Adding it to CategoryRelations
        /// queues it on DataModel through _categoryReleations_Inserted, and a trace entry under the
        /// category label is then recorded.
        /// </summary>
        private void _categories_Inserted(object sender, ObserverListInsertEventArgs<Category> e)
        {
            ProjectCategoryRelation r = new ProjectCategoryRelation();
            r.ProjectId = ProjectId;
            r.CategoryId = e.Item.CategoryId;
            CategoryRelations.Add(r);
            AddTraceEntry(CATEGORYLABEL_PROPERTYNAME);
        }

        /// <summary>
        /// Joins the managers' display names with "; ". Example: managers "A" and "B" give "A; B".
        /// Returns an empty string when the list is null or empty.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string ManagerContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (ManagerContacts != null && ManagerContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in ManagerContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        /// <summary>
        /// Like CategoryRelations, it is queried once under a lock on DataModel and limited to this
        /// project's rows. Building the list is left to GetContactRelations.
        /// </summary>
        public BusinessObjectList<ProjectContactRelation> ContactRelations
        {
            get
            {
                if (_contactRelations == null)
                {
                    lock (DataModel)
                    {
                        IQueryable<ProjectContactRelation> query = DataModel.GetQueryable<ProjectContactRelation>();
                        query = query.Where(relation => relation.ProjectId == ProjectId);

                        _contactRelations = GetContactRelations(query);
                    }
                }
                return _contactRelations;
            }
        }

        /// <summary>
        /// Built by GetProjectContacts for the Manager role with a role-specific value-change
        /// handler. The insert and remove handlers are attached once, after the list is created.
        /// The other contact lists below follow the same pattern with their own role and handlers.
        /// </summary>
        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> ManagerContacts
        {
            get
            {
                if (_managerContacts == null)
                {
                    _managerContacts = GetProjectContacts(ProjectContactType.Manager, ManagerContacts_PropertyValueChanged);
                    _managerContacts.Inserting += ManagerContacts_Inserting;
                    _managerContacts.Removed += ManagerContacts_Removed;
                }
                return _managerContacts;
            }
        }

        /// <summary>
        /// Same "; "-joined form as ManagerContactsLabel, built from EmployeeContacts.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string EmployeeContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (EmployeeContacts != null && EmployeeContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in EmployeeContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> EmployeeContacts
        {
            get
            {
                if (_employeeContacts == null)
                {
                    _employeeContacts = GetProjectContacts(ProjectContactType.Employee, EmployeeContacts_PropertyValueChanged);
                    _employeeContacts.Inserting += EmployeeContacts_Inserting;
                    _employeeContacts.Removed += EmployeeContacts_Removed;
                }
                return _employeeContacts;
            }
        }

        /// <summary>
        /// Same "; "-joined form, built from CustomerContacts, and empty when there are none.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string CustomerContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (CustomerContacts != null && CustomerContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in CustomerContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> CustomerContacts
        {
            get
            {
                if (_customerContacts == null)
                {
                    _customerContacts = GetProjectContacts(ProjectContactType.Customer, CustomerContacts_PropertyValueChanged);
                    _customerContacts.Inserting += CustomerContacts_Inserting;
                    _customerContacts.Removed += CustomerContacts_Removed;
                }
                return _customerContacts;
            }
        }

        /// <summary>
        /// Same "; "-joined form, built from PartnerContacts.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string PartnerContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (PartnerContacts != null && PartnerContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in PartnerContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> PartnerContacts
        {
            get
            {
                if (_partnerContacts == null)
                {
                    _partnerContacts = GetProjectContacts(ProjectContactType.Partner, PartnerContacts_PropertyValueChanged);
                    _partnerContacts.Inserting += PartnerContacts_Inserting;
                    _partnerContacts.Removed += PartnerContacts_Removed;
                }
                return _partnerContacts;
            }
        }

        /// <summary>
        /// Same "; "-joined form, built from AdditionalContacts.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string AdditionalContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (AdditionalContacts != null && AdditionalContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in AdditionalContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> AdditionalContacts
        {
            get
            {
                if (_additionalContacts == null)
                {
                    _additionalContacts = GetProjectContacts(ProjectContactType.Additional, AdditionalContacts_PropertyValueChanged);
                    _additionalContacts.Inserting += AdditionalContacts_Inserting;
                    _additionalContacts.Removed += AdditionalContacts_Removed;
                }
                return _additionalContacts;
            }
        }

        /// <summary>
        /// Reads ReviewerContacts even though its name differs, and uses the same "; " separator.
        /// </summary>
        [MemberVisibility(Section.None)]
        public string ProjectReviewerContactsLabel
        {
            get
            {
                string contactsLabel = string.Empty;
                if (ReviewerContacts != null && ReviewerContacts.Count > 0)
                {
                    var contactNames = new List<string>();
                    foreach (Contact c in ReviewerContacts)
                    {
                        contactNames.Add(c.DisplayName);
                    }
                    contactsLabel = string.Join("; ", contactNames.ToArray());
                }
                return contactsLabel;
            }
        }

        [MemberVisibility(Section.ReportSource)]
        public BusinessObjectList<Contact> ReviewerContacts
        {
            get
            {
                if (_reviewerContacts == null)
                {
                    // The reviewer list is loaded with ProjectContactType.RequestReviewer.
                    _reviewerContacts = GetProjectContacts(ProjectContactType.RequestReviewer, ReviewerContacts_PropertyValueChanged);
                    _reviewerContacts.Inserting += ReviewerContacts_Inserting;
                    _reviewerContacts.Removed += ReviewerContacts_Removed;
                }
                return _reviewerContacts;
            }
        }
        #endregion
    }
}
