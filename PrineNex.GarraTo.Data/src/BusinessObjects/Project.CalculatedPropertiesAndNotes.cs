using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Text;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject,
        IGanttModelBusinessObject
    {
        #region Properties

        /// <summary>
        /// Gets the storage size in GB.
        /// </summary>
        /// <value>The storage size in GB.</value>
        public decimal StorageSize
        {
            get
            {
                if (!_dbStorageSize.HasValue)
                {
                    // The cached sum covers every Document row the queryable returns, not only
                    // this project's documents, and it is computed once per instance. Later
                    // database changes are not seen until the cache is reset.
                    _dbStorageSize = DataModel.GetQueryable<Document>().Sum(d => d.FileSize);

                    // Sum over a nullable column returns null when there are no rows, so zero is
                    // stored to keep the cache from querying again on every call.
                    if (!_dbStorageSize.HasValue)
                        _dbStorageSize = 0;
                }

                decimal notPersistendFilesSize = 0;

                // Only documents created in memory and not yet persisted are added on top of the
                // database sum. Persisted ones are already in the cached total.
                if (Documents.Count > 0)
                {
                    // Sum all files which are not persistend in the database
                    notPersistendFilesSize =
                        Documents.Where(d => d.IsCreated && d.FileSize.HasValue).Sum(d => d.FileSize.Value);
                }

                // Bytes are divided by 1024^3, so the result is in GiB. For example, 1,610,612,736
                // bytes give 1.5. Integer math yields 1073741824, which still fits in an int.
                return ((_dbStorageSize.Value + notPersistendFilesSize)/(1024*1024*1024));
            }
        }

        /// <summary>
        /// Gets the notifications.
        /// </summary>
        /// <value>The notifications.</value>
        public ObserverList<INotificationBusinessObject> Notifications
        {
            get
            {
                if (_notificationList == null)
                {
                    _notificationList = new ObserverList<INotificationBusinessObject>();
                }
                return _notificationList;
            }
        }

        /// <summary>
        /// Gets the notifications for all projects in the current cluster.
        /// </summary>
        /// <value>The cluster notifications.</value>
        public IEnumerable<INotificationBusinessObject> ClusterNotifications
        {
            get
            {
                var clusterProjects = new BusinessObjectList<Project>();
                clusterProjects.Add(this);
                // Plannings are not touched unless they are already initialized, so reading this
                // property does not force plannings to load.
                if (PlanningsInitialized)
                {
                    // Other cluster projects come only from the plannings. Nulls, duplicates and
                    // this project's own id are filtered out so that this project's notifications
                    // are not yielded twice.
                    clusterProjects.AddRange((from p in ClusterPlannings.Select(p => p.Project).Distinct()
                                              where (p != null) && (p.ProjectId != ProjectId)
                        select p));
                }

                // Silent projects contribute no notifications, and this includes this project
                // itself when it is silent. The sequence is lazy, so it reflects each project's
                // Notifications list at the time it is enumerated.
                return clusterProjects.Where(p => !p.IsSilent).SelectMany(p => p.Notifications);
            }
        }

        /// <summary>
        /// Gets the notification object relations of this project.
        /// </summary>
        public BusinessObjectList<NotificationObjectRelation> NotificationObjectRelations
        {
            get
            {
                if (_notificationObjectRelations == null)
                {
                    _notificationObjectRelations = new BusinessObjectList<NotificationObjectRelation>();
                    // Newly created projects have nothing stored yet, so they keep the empty list
                    // instead of querying the database.
                    if (!IsCreated)
                        _notificationObjectRelations =
                            NotificationObjectRelation.GetLoader().Where(rel => rel.ProjectId == ProjectId);

                    // Handlers are attached only once, when the list is first built. Replacing the
                    // field elsewhere would leave the new list unobserved.
                    _notificationObjectRelations.Inserted += _notificationObjectRelations_Inserted;
                    _notificationObjectRelations.Removed += _notificationObjectRelations_Removed;

                    // Loaded relations are parented to this project, just as added ones are.
                    foreach (NotificationObjectRelation relation in _notificationObjectRelations)
                    {
                        relation.SetParentBusinessObject(this);
                    }
                }

                return _notificationObjectRelations;
            }
        }

        /// <summary>
        /// Gets the cluster of this project.
        /// </summary>
        public ProjectCluster Cluster
        {
            get
            {
                if (_cluster == null)
                {
                    _cluster = new BusinessObjectList<ProjectCluster>();
                    if (!IsCreated)
                    {
                        // DataModel is locked while the query is built and materialized, the same
                        // way NoteRelations does it.
                        lock (DataModel)
                        {
                            IQueryable<ProjectCluster> clusterQuery = DataModel.GetQueryable<ProjectCluster>();
                            IQueryable<ProjectClusterRelation> relationQuery =
                                DataModel.GetQueryable<ProjectClusterRelation>();

                            var queryable = from cluster in clusterQuery
                                join relation in relationQuery on cluster.ProjectClusterId equals relation.ProjectClusterId
                                where relation.ProjectId == ProjectId
                                select cluster;

                            _cluster = new BusinessObjectList<ProjectCluster>(queryable, this);
                        }
                    }
                }
                // A project belongs to at most one cluster as far as this property is concerned.
                // Only the first match is returned, and the result is null when there is none.
                return _cluster.FirstOrDefault();
            }
            internal set
            {
                if (_cluster == null)
                {
                    _cluster = new BusinessObjectList<ProjectCluster>();
                }
                // The setter replaces any existing cluster. Passing null clears the cluster
                // without removing anything from the DataModel.
                _cluster.Clear();
                if ((value != null) && (!_cluster.Contains(value)))
                {
                    _cluster.Add(value);
                    // A newly assigned cluster is registered with the DataModel so that it is
                    // tracked for saving.
                    DataModel.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets the document option.
        /// </summary>
        /// <value>The document option.</value>
        public DocumentConfiguration DocumentOption
        {
            get { return _documentOption ?? (_documentOption = new DocumentConfiguration()); }
        }

        /// <summary>
        /// Determines whether [is using document service API].
        /// </summary>
        /// <value><c>true</c> if [is using document service API]; otherwise, <c>false</c>.</value>
        public bool UseDocumentServiceApi
        {
            get
            {
                // The document service API is used only on SQL Server, and only when the SPS
                // document store flag is not explicitly true. A null flag counts as false.
                return (GarraToPMModelConnection.Current.DbType == DBMSType.SqlServer) &&
                       !(IsSPSDocumentStore == true);
            }
        }

        /// <summary>
        /// Gets the budget overview summary title.
        /// </summary>
        /// <value>The budget overview summary title.</value>
        [MemberVisibility(Section.Report)]
        public string BudgetOverviewSummaryTitle
        {
            get { return ResourceManager.GetString("BUDGET_OVERVIEW_SUMMARY"); }
        }

        /// <summary>
        /// Gets the amount revenues.
        /// </summary>
        /// <value>The amount revenues.</value>
        [PromptName("AmountRevenues")]
        [MemberVisibility(Section.Report)]
        public double? AmountRevenues
        {
            get
            {
                // Budget figures return null rather than zero when budget read is not allowed, so
                // reports can tell hidden values apart from zero.
                if (Permission.BudgetReadAllowed)
                    return Revenues;

                return null;
            }
        }

        /// <summary>
        /// Gets the amount planned revenues.
        /// </summary>
        /// <value>The amount planned revenues.</value>
        [PromptName("AmountPlannedRevenues")]
        [MemberVisibility(Section.Report)]
        public double? AmountPlannedRevenues
        {
            get
            {
                if (Permission.BudgetReadAllowed)
                    return PlannedRevenues;

                return null;
            }
        }

        /// <summary>
        /// Gets the amount costs other.
        /// </summary>
        /// <value>The amount costs other.</value>
        [PromptName("AmountCostsOther")]
        [MemberVisibility(Section.Report)]
        public double? AmountCostsOther
        {
            get
            {
                if (Permission.BudgetReadAllowed)
                    return CostsOther;

                return null;
            }
        }

        /// <summary>
        /// Gets the amount activity costs.
        /// </summary>
        /// <value>The amount activity costs.</value>
        [PromptName("AmountActivityCosts")]
        [MemberVisibility(Section.Report)]
        public double? AmountActivityCosts
        {
            get
            {
                if (Permission.BudgetReadAllowed)
                    return ActivityCostAmount;
                return null;
            }
        }

        /// <summary>
        /// Gets the amount planned costs resources.
        /// </summary>
        /// <value>The amount planned costs resources.</value>
        [PromptName("AmountPlannedCostsResources")]
        [MemberVisibility(Section.Report)]
        public double? AmountPlannedCostsResources
        {
            get
            {
                // Planned amounts need both planning and budget read permission.
                if (Permission.PlanningReadAllowed && Permission.BudgetReadAllowed)
                    return PlannedCostsResources;
                return null;
            }
        }

        /// <summary>
        /// Gets the amount planned costs other.
        /// </summary>
        /// <value>The amount planned costs other.</value>
        [PromptName("AmountPlannedCostsOther")]
        [MemberVisibility(Section.Report)]
        public double? AmountPlannedCostsOther
        {
            get
            {
                if (Permission.PlanningReadAllowed && Permission.BudgetReadAllowed)
                    return PlannedCostsOther;
                return null;
            }
        }

        /// <summary>
        /// Gets the amount planned profit.
        /// </summary>
        /// <value>The amount planned profit.</value>
        [PromptName("AmountPlannedProfit")]
        [MemberVisibility(Section.Report)]
        public double? AmountPlannedProfit
        {
            get
            {
                if (Permission.PlanningReadAllowed && Permission.BudgetReadAllowed)
                    return PlannedRevenues - (PlannedCostsResources + PlannedCostsOther);
                return null;
            }
        }

        /// <summary>
        /// Gets the amount profit.
        /// </summary>
        /// <value>The amount profit.</value>
        [PromptName("AmountProfit")]
        [MemberVisibility(Section.Report)]
        public double? AmountProfit
        {
            get
            {
                if (Permission.BudgetReadAllowed)
                    return Revenues - (ActivityCostAmount + CostsOther);
                return null;
            }
        }

        /// <summary>
        /// Gets the amount profit compared to planned profit.
        /// </summary>
        /// <value>The amount profit difference.</value>
        [PromptName("AmountProfitDifference")]
        [MemberVisibility(Section.Report)]
        public double? AmountProfitDifference
        {
            get
            {
                if (Permission.PlanningReadAllowed && Permission.BudgetReadAllowed)
                {
                    // The result is null unless both profits are available. AmountProfit only
                    // needs budget permission, but both permissions have already been checked
                    // above.
                    var amountProfit = AmountProfit;
                    var amountPlannedProfit = AmountPlannedProfit;

                    if (amountProfit.HasValue && amountPlannedProfit.HasValue)
                        return amountProfit.Value - amountPlannedProfit.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the percent complete of the current status.
        /// </summary>
        /// <value>The percent complete.</value>
        [PromptName("PercentComplete")]
        [MemberVisibility(Section.Report)]
        public int PercentComplete
        {
            get
            {
                return Status != null ? Status.Progress : 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is marked as completed (percentage = 100).
        /// </summary>
        /// <value><c>true</c> if percent = 100.</value>
        [PromptName("Complete")]
        [MemberVisibility(Section.Report)]
        public bool Complete
        {
            get
            {
                return Status != null && (Status.Progress >= 100);
            }
        }

        /// <summary>
        /// Gets the last project note.
        /// </summary>
        /// <value>The last project note.</value>
        [MemberVisibility(Section.Report)]
        public string LastProjectNote
        {
            get
            {
                // Sorting changes the shared NoteRelations list in place, so the last element is
                // taken to be the newest note.
                NoteRelations.Sort();
                var note = NoteRelations.LastOrDefault();
                if (note != null && note.InnerNote != null)
                    return note.InnerNote.Note;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the last project note in RTF.
        /// </summary>
        /// <value>The last project note RTF.</value>
        [MemberVisibility(Section.Report)]
        public string LastProjectNoteRTF
        {
            get
            {
                NoteRelations.Sort();
                var note = NoteRelations.LastOrDefault();
                if (note != null && note.InnerNote != null)
                    return note.InnerNote.NoteRTF;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the project notes count.
        /// </summary>
        /// <value>The project notes count.</value>
        [MemberVisibility(Section.Report)]
        public int ProjectNotesCount
        {
            get { return ReportProjectNotes.Count; }
        }

        /// <summary>
        /// Gets the report project notes.
        /// </summary>
        /// <value>The report project notes.</value>
        [MemberVisibility(Section.Report)]
        public List<ProjectNoteRelation> ReportProjectNotes
        {
            get { return NoteRelations.ToList(); }
        }

        /// <summary>
        /// Gets a list of all project notes from the note relations.
        /// </summary>
        /// <value>The project notes.</value>
        public BusinessObjectList<ProjectNoteRelation> NoteRelations
        {
            get
            {
                if (_noteRelations == null)
                {
                    lock (DataModel)
                    {
                        IQueryable<ProjectNoteRelation> queryable = DataModel.GetQueryable<ProjectNoteRelation>();
                        queryable = queryable.Where(relation => relation.ProjectId == ProjectId)
                            .OrderBy(relation => relation.CreatedDateTime);
                        _noteRelations = GetNoteRelations(queryable);
                    }
                }
                return _noteRelations;
            }
        }

        private BusinessObjectList<ProjectNoteRelation> GetNoteRelations(IEnumerable<ProjectNoteRelation> queryable)
        {
            var noteRelations = new BusinessObjectList<ProjectNoteRelation>();
            // Notes are loaded only for stored projects when the user may access notes. Otherwise
            // an empty list is returned, and the handlers are still attached so that notes added
            // later are tracked.
            if (!IsCreated && Permission.NoteAccessAllowed)
            {
                // The queryable is ordered again by creation time. This is harmless when
                // NoteRelations has already ordered it.
                queryable = queryable.OrderBy(r => r.CreatedDateTime);

                noteRelations = new BusinessObjectList<ProjectNoteRelation>(queryable, this);
            }

            // Every insert into or removal from the list goes through AddNote or RemoveNote, so
            // trace entries, notifications and the DataModel stay in step with the list.
            noteRelations.Inserted += _projectNotes_Inserted;
            noteRelations.Removed += _projectNotes_Removed;
            return noteRelations;
        }

        private void _projectNotes_Inserted(object sender,
            ObserverListInsertEventArgs<ProjectNoteRelation> e)
        {
            AddNote(e.Item);
        }

        private void _projectNotes_Removed(object sender,
            ObserverListRemoveEventArgs<ProjectNoteRelation> e)
        {
            RemoveNote(e.Item);
        }

        /// <summary>
        /// Adds a project note to the note relations.
        /// </summary>
        public void AddNote(ProjectNoteRelation noteRel)
        {
            // The note is tied to this project before it is parented and registered.
            noteRel.ProjectId = ProjectId;

            // verhindern das beim speichern die note erzeugt oder zurückgesetzt wird(dadurch geht wird der komplette shared state verloren)
            noteRel.SetParentBusinessObject(this);
            noteRel.InnerNote.SetParentBusinessObject(this);

            // The inner note is queued for notification and added to the DataModel along with its
            // relation, so both are persisted.
            Notifications.Add(noteRel.InnerNote);
            DataModel.Add(noteRel);
            DataModel.Add(noteRel.InnerNote);
            // The project's Note field holds the short description of the most recently added
            // note.
            Note = noteRel.ShortDescription;

            // A trace entry records the added note text under the note property.
            AddTraceEntry(NOTE_PROPERTYNAME, noteRel).ChangedValue = noteRel.Note;
        }

        /// <summary>
        /// Removes the project note.
        /// </summary>
        /// <param name="noteRel">The note relation that contains the project note.</param>
        public void RemoveNote(ProjectNoteRelation noteRel)
        {
            // The relation is deleted first. The inner note is queued for notification before the
            // null check, so a null inner note is added to Notifications as well.
            DataModel.Delete(noteRel);
            Notifications.Add(noteRel.InnerNote);
            if (noteRel.InnerNote != null)
                DataModel.Delete(noteRel.InnerNote);

            // Note is recomputed from the remaining relations, and it becomes null when none are
            // left.
            SetProjectNote();
            RemoveProjectNoteRelationTraceEntry(NOTE_PROPERTYNAME, noteRel);
        }

        private void RemoveProjectNoteRelationTraceEntry(string propertyName, ProjectNoteRelation noteRelation)
        {
            // If the note was added during this session, its pending trace entry is dropped so
            // that the add and the remove cancel out. Otherwise an ObjectState entry records the
            // removal.
            ProjectTrace projectTrace = GetNoteTrace(propertyName, noteRelation);
            if (projectTrace != null)
                Trace.Remove(projectTrace);
            else
                AddTraceEntry("ObjectState", noteRelation);
        }

        private ProjectTrace GetNoteTrace(string propertyName, ProjectNoteRelation noteRelation)
        {
            var pInfo = noteRelation.GetType().GetProperty(propertyName);
            // AddTraceEntry records the relation's key and the property name of a note entry.
            return Trace.FindAll(trace => trace.BusinessObjectId == noteRelation.ProjectNoteRelationId).Where(
                t => t.ChangedField == pInfo.Name).FirstOrDefault();
        }

        private void SetProjectNote()
        {
            BusinessObjectList<ProjectNoteRelation> relations = NoteRelations;
            relations.Sort();
            Note = relations.Count > 0 ? relations[relations.Count - 1].ShortDescription : null;
        }

        /// <summary>
        /// Gets the recent project label for the project. Does not add a trace entry.
        /// </summary>
        /// <value>The recent project label.</value>
        [MemberVisibility(Section.Report)]
        public string RecentProjectLabel
        {
            get
            {
                return _number + ": " + _name;
            }
        }


        /// <summary>
        /// Gets the current report filter.
        /// </summary>
        /// <value>The current report filter.</value>
        public ReportFilter CurrentReportFilter
        {
            get { return _currentReportFilter; }
            internal set { _currentReportFilter = value; }
        }

        /// <summary>
        /// Gets default project icon.
        /// </summary>
        /// <value>The default image.</value>
        public Image DefaultImage
        {
            get
            {
                return BusinessObjectIcons.Default_Image;
            }
        }

        /// <summary>
        /// Gets or sets the decrypted image.
        /// </summary>
        /// <value>The decrypted image.</value>
        [MemberVisibility(Section.Report)]
        public Image DecryptedImage
        {
            get
            {
                // The deserialized image is cached. Data that cannot be read as an image yields
                // null instead of throwing, and the read is then retried on every get.
                if ((_decryptedImage == null) && (Image != null))
                {
                    try
                    {
                        _decryptedImage = BinaryUtils.DeserializeImage(Image);
                    }
                    catch (ArgumentException)
                    {
                        _decryptedImage = null;
                    }
                }

                return _decryptedImage;
            }
            set
            {
                _decryptedImage = value;

                if (value != null)
                {
                    // Images are always stored as PNG. Each new image gets a fresh ImageId so that
                    // consumers can detect the change, and clearing the image clears the id too.
                    Image = BinaryUtils.SerializeImage(value, System.Drawing.Imaging.ImageFormat.Png);
                    ImageId = Guid.NewGuid();
                }
                else
                {
                    Image = null;
                    ImageId = null;
                }
            }
        }

        /// <summary>
        /// Gets the group count.
        /// </summary>
        /// <value>The group count.</value>
        [MemberVisibility(Section.Report)]
        public int GroupCount
        {
            get { return ReportGroups.Count; }
        }

        /// <summary>
        /// Gets the manager contact count.
        /// </summary>
        /// <value>The manager contact count.</value>
        [MemberVisibility(Section.Report)]
        public int ManagerContactCount
        {
            get { return ManagerContacts.Count; }
        }

        /// <summary>
        /// Gets the employee contact count.
        /// </summary>
        /// <value>The employee contact count.</value>
        [MemberVisibility(Section.Report)]
        public int EmployeeContactCount
        {
            get { return EmployeeContacts.Count; }
        }

        /// <summary>
        /// Gets the customer contact count.
        /// </summary>
        /// <value>The customer contact count.</value>
        [MemberVisibility(Section.Report)]
        public int CustomerContactCount
        {
            get { return CustomerContacts.Count; }
        }

        /// <summary>
        /// Gets the partner contact count.
        /// </summary>
        /// <value>The partner contact count.</value>
        [MemberVisibility(Section.Report)]
        public int PartnerContactCount
        {
            get { return PartnerContacts.Count; }
        }

        /// <summary>
        /// Gets the additional contact count.
        /// </summary>
        /// <value>The additional contact count.</value>
        [MemberVisibility(Section.Report)]
        public int AdditionalContactCount
        {
            get { return AdditionalContacts.Count; }
        }

        /// <summary>
        /// Gets the permissions of the projects.
        /// </summary>
        /// <value>The permission.</value>
        public ProjectPermission Permission
        {
            get
            {
                if (_permission == null)
                {
                    // Permission is built once, for the contact that is current at first access.
                    // Later changes of the current contact do not affect it.
                    var user = new SecurityIdentifier(Contact.CurrentContact.Sid);
                    _permission = new ProjectPermission(user, this);
                }
                return _permission;
            }
        }

        /// <summary>
        /// Gets the last note.
        /// </summary>
        /// <value>The last note.</value>
        [MemberVisibility(Section.OutlookProjectItem)]
        [PromptName("LastNote")]
        public string LastNote
        {
            get
            {
                // Users without note access get an empty string, not null.
                if (Permission.NoteAccessAllowed)
                    return Note;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the category label.
        /// </summary>
        /// <value>The category label.</value>
        [PromptName("CategoryLabel")]
        [MemberVisibility(Section.Report)]
        public string CategoryLabel
        {
            get
            {
                string result = string.Empty;
                // Category names are joined with "; ", for example "A; B". The result is an empty
                // string when there are no categories.
                if ((Categories != null) && (Categories.Count > 0))
                {
                    var allCategories = new List<string>();
                    foreach (Category category in Categories)
                    {
                        allCategories.Add(category.Name);
                    }
                    result = string.Join("; ", allCategories.ToArray());
                }
                return result;
            }
        }

        #endregion
    }
}
