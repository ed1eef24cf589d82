/*
 * Handles a project's lifecycle: it builds contact lists from relations, keeps a snapshot for
 * detecting edit conflicts, fills audit and derived fields on save, keeps the recent-project
 * entries current, and deletes child data on recycling. StoreInitializedValues takes a copy of a
 * stored project as InitialProject. GetConflicts then compares three versions: that snapshot, a
 * fresh copy loaded from the store, and this instance. Init hooks the state, property and planning
 * handlers. OnSaving fills in data before the save, and OnSaved takes a new snapshot and updates
 * the recent-project entry.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Reflection;

    using PrineNex.Common.Collections.Generics;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.Common.Threading;
    using PrineNex.Common.Utils;
    using PrineNex.Common.Windows.Outlook.UI;
    using PrineNex.GarraTo.Data.BusinessObjects.Caching;
    using PrineNex.GarraTo.Data.Gantt;
    using PrineNex.GarraTo.Data.Resources;
    using PrineNex.GarraTo.Data.Security;

    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region Static Types/Members/Methods

        /// <summary>
        /// Keeps relations of the given type, ordered by OrdinalPosition, and resolves their
        /// distinct contact ids in one cache call. Each contact that is found and not newly created
        /// is cloned, marked Unchanged and subscribed to the handler. Its OrdinalPosition is the
        /// loop index i, not the relation's stored ordinal, so skipped relations leave gaps: with
        /// three relations where the second has no contact, the result holds positions 0 and 2.
        /// </summary>
        private BusinessObjectList<Contact> GetProjectContacts(ProjectContactType contactType, EventHandler<BusinessObjectPropertyValueChangedEventArgs> propertyValueChangedDelegate)
        {
            var relations = new BusinessObjectList<ProjectContactRelation>(
                                ContactRelations.Where(r => r.ContactType == (int)contactType).OrderBy(r => r.OrdinalPosition));
            var contactsById = BusinessObjectCache.GetContactsById(relations.Select(r => r.ContactId).Distinct());

            var contacts = new BusinessObjectList<Contact>();
            for (int i = 0; i < relations.Count; i++)
            {
                ProjectContactRelation relation = relations[i];

                Contact contact = contactsById[relation.ContactId];
                if (contact != null && !contact.IsCreated)
                {
                    // Avoid changes to the loaded contact
                    contact = contact.Clone<Contact>();
                    contact.SetObjectState(BusinessObjectState.Unchanged);
                    contact.OrdinalPosition = i;
                    contact.PropertyValueChanged += propertyValueChangedDelegate;
                    contacts.Add(contact);
                }
            }

            return contacts;
        }

        #endregion
        #region Prepare Properties (For Intismation changes)

        public Project InitialProject
        {
            get
            {
                return _initialProject;
            }
        }

        /// <summary>
        /// A newly created project always reports false, whatever flag was stored. The setter
        /// stores the raw flag, so the flag takes effect once the project is no longer new.
        /// </summary>
        public bool IsNumberDuplicated
        {
            get { return !IsCreated && _isNumberDuplicated; }
            set { _isNumberDuplicated = value; }
        }

        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.Project_Task_Information_Details, size, true);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Returns null when no project has a NumberIncremential value. When several projects share
        /// the maximum, the first one the loader's Where returns is used. The loader is disposed
        /// before returning.
        /// </summary>
        public static Project GetProjectWithMaxIncremential()
        {
            using (BusinessObjectDataLoader<Project> loader = GetLoader())
            {
                int? maxCLientNumber = loader.Max<int?>(project => project.NumberIncremential);
                if (maxCLientNumber.HasValue)
                    {
                    var projects = loader.Where(project => project.NumberIncremential == maxCLientNumber);
                    if (projects.Count > 0)
                    {
                        return projects[0];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// StartDate is today at midnight and EndDate is the next midnight. Called at 14:30 on a
        /// Tuesday, this gives Tuesday 00:00 and Wednesday 00:00.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            IsRecycled = false;

            StateChanged += Project_StateChanged;
            PropertyValueChanged += Project_PropertyValueChanged;
            PlanningModified += Project_PlanningModified;

            StartDate = DateTime.Now.Date;
            EndDate = StartDate.AddDays(1);
        }


        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Only stored projects get a snapshot. After cloning, the snapshot gets its own expand
        /// list filled with copies, so later edits to the live expands do not reach it. If the
        /// expands were never loaded, the snapshot's list stays empty, and GetConflicts then finds
        /// no initial expand to compare.
        /// </summary>
        public void StoreInitializedValues()
        {
            if (!IsCreated)
            {
                _initialProject = Clone<Project>();
                _initialProject._customExpands = new BusinessObjectList<CustomExpand>();
                //Clone expands
                if (CustomExpandsInitialized)
                {
                    foreach (CustomExpand expand in CustomExpands)
                    {
                        var expandClone = expand.Copy<CustomExpand>();
                        _initialProject._customExpands.Add(expandClone);
                    }
                }
            }
        }

        /// <summary>
        /// A three-way check. Without a snapshot, or when the stored project cannot be loaded
        /// unchanged, the result is an empty list. Otherwise the list's Tag carries the name of
        /// whoever last changed the stored project.
        /// </summary>
        public BusinessObjectList<ProjectConflict> GetConflicts()
        {
            if (InitialProject == null)
            {
                return new BusinessObjectList<ProjectConflict>();
            }

            var conflicts = new BusinessObjectList<ProjectConflict>();

            Project persistProject = GetLoader().LoadSingle(ProjectId);
            if (persistProject != null && persistProject.IsUnchanged)
            {
                conflicts.Tag = persistProject.LastChangedByName;

                //Default conflict detection
                BusinessObjectMetaData projectMeta = new BusinessObjectMetaData(typeof(Project));
                foreach (MemberMetaData memberMeta in projectMeta.ColumnMetaData)
                {
                    if (ConflictExclusions.Contains(memberMeta.ColumnName))
                    {
                        continue;
                    }

                    // Values are read through reflection straight from the mapped fields, not
                    // through property getters.
                    FieldInfo fieldInfo = memberMeta.Field;

                    object persistValue = fieldInfo.GetValue(persistProject);
                    object initialValue = fieldInfo.GetValue(InitialProject);
                    object changedValue = fieldInfo.GetValue(this);

                    // The image is a byte array, and Equals on arrays compares references. It is
                    // therefore compared by content in HasImageConflict, and DecryptedImage is
                    // reported as the local value.
                    if (memberMeta.ColumnName == IMAGE_PROPERTYNAME)
                    {
                        if (HasImageConflict(persistProject))
                        {
                            var conflict = new ProjectConflict(fieldInfo, persistProject.Image, DecryptedImage);
                            conflicts.Add(conflict);
                        }
                    }
                    else if (persistValue != null && initialValue != null && !initialValue.Equals(persistValue) && !initialValue.Equals(changedValue))
                    {
                        // Reached only when the stored and snapshot values are both non-null and
                        // the snapshot differs from both the stored and the local value. With
                        // snapshot "A", stored "B" and local "C", the conflict pairs B with C.
                        // With local still "A", nothing is reported.
                        var conflict = new ProjectConflict(fieldInfo, persistValue, changedValue);
                        conflicts.Add(conflict);
                    }
                }

                //detection for custom expand
                for (int i = 0; i < CustomExpands.Count; i++)
                {
                    // Expands are matched across the three versions by CustomExpandDefaultId,
                    // taking the first match in each.
                    CustomExpand expand = CustomExpands[i] as CustomExpand;
                    
                    var persistExpand = persistProject.CustomExpands.Cast<CustomExpand>().Where(ce => expand.CustomExpandDefaultId == ce.CustomExpandDefaultId).FirstOrDefault();
                    var initialExpand = InitialProject.CustomExpands.Cast < CustomExpand>().Where(ce => expand.CustomExpandDefaultId == ce.CustomExpandDefaultId).FirstOrDefault();

                    // Expands are compared only when all three versions exist and the stored
                    // expand is not newly created; other expands are skipped silently.
                    if (initialExpand != null && persistExpand != null && expand != null && !persistExpand.IsCreated)
                    { 
                        // Have the fields been changed and do the values mismatch?
                        // => conflict! We need to update the local cache with the latest project version.
                        if (!initialExpand.Equals(expand) && !initialExpand.Equals(persistExpand) && !persistExpand.Equals(expand))
                        {
                            // The conflict is recorded under the fixed name "CustomExpand" and
                            // carries the whole stored and local expand objects.
                            var conflict = new ProjectConflict("CustomExpand", persistExpand, expand);
                            conflicts.Add(conflict);
                        }
                        else if (persistExpand.PrimaryKeyValue != expand.PrimaryKeyValue)
                        {
                            //in eacher case (no field change or field change, change expand with persist version
                            this.DataModel.Delete(expand);
                            // When there is no three-way clash but the keys differ, the local
                            // expand is dropped from the model. The stored one is added at the
                            // same index, so the collection refers to the stored record's key.
                            this.DataModel.Add(persistExpand);

                            this.CustomExpands[i] = persistExpand;
                        }
                    }
                }
            }

            return conflicts;
        }

        /// <summary>
        /// All three images null means no conflict. A conflict needs the local image to differ from
        /// the snapshot, the stored image to differ from the snapshot, and the local and stored
        /// images to differ from each other.
        /// </summary>
        private bool HasImageConflict(Project persistProject)
        {
            if (InitialProject.Image == null && Image == null && persistProject.Image == null)
            {
                return false;
            }

            bool changedProjectImageVsInitialImage = !BinaryUtils.CompareByteArray(InitialProject.Image, Image);
            // When both the snapshot and the stored image are null, the stored side counts as
            // unchanged. For example, if only the local image was added, the result is false.
            bool persistImageVsInitialImage = (InitialProject.Image != null || persistProject.Image != null) && !BinaryUtils.CompareByteArray(InitialProject.Image, persistProject.Image);

            return changedProjectImageVsInitialImage && persistImageVsInitialImage && !BinaryUtils.CompareByteArray(Image, persistProject.Image);
        }

        /// <summary>
        /// Audit fields are set only when a current contact exists, and the name is cut to 100
        /// characters. New projects get creation stamps and, if they have no image, a generated
        /// one. Existing projects get their totals recomputed. The closing stamp is set once, the
        /// first time the project is saved as complete.
        /// </summary>
        public override void OnSaving()
        {
            base.OnSaving();

            var currentContact = Contact.CurrentContact;
            if (currentContact != null)
            {
                // Kürze den Namen, damit es in die Datenbank passt und nicht mehr als 100 Zeichen hat.
                string displayName = currentContact.DisplayName != null && currentContact.DisplayName.Length > 100 ? currentContact.DisplayName.Substring(0, 100) : currentContact.DisplayName;
                LastChangedByName = displayName;
                LastChangedDateTime = DateTime.Now;
                if (IsCreated)
                {

                    CreatedByName = displayName;
                    CreatedDateTime = DateTime.Now;

                    // access the collections in order to have them initialized before they are saved
                    BusinessObjectList<PlanningReservationStatus> s = WorkPackageStatuses;
                    if (!IsSetupMode)
                    {
                        // Budgets are loaded here only outside setup mode.
                        BusinessObjectList<Budget> budgets = Budgets;
                    }

                    //update image if not set
                    if (Image == null)
                    {
                        UpdateImage();
                    }
                }
                else
                {
                    UpdateTotals();
                }

                if (Complete && !ClosedDateTime.HasValue)
                {
                    ClosedByName = displayName;
                    ClosedDateTime = DateTime.Now;
                }
            }

            // These three recalculations run on every save, even without a current contact.
            CalculateFirstNotCompletedPlanningEndDate();
            ComputeProgress();
            UpdatePositionBilledStatus();
        }

        /// <summary>
        /// Aktualisierte die abhängigen Summenfelder dieses Objektes.
        /// </summary>
        private void UpdateTotals()
        {
            // Goes through every BudgetTypes value. Each total is recomputed only when the
            // collection it depends on has been loaded: actions for TimeRecord, plannings for
            // PlannedResourceExpense, and budgets for the rest.
            foreach (BudgetTypes budgetType in Enum.GetValues(typeof(BudgetTypes)).Cast<BudgetTypes>())
            {
                switch (budgetType)
                {
                    // Nur die Aktionen aktualisiert, wenn die Aktionen wirklich geändert wurden.
                    case BudgetTypes.TimeRecord:
                        if (ActionsInitialized)
                        {
                            UpdateProjectBudgetAmount(budgetType);
                        }
                        break;
                    // Nur die Planung aktualisitert, wenn die Planung wirklich geändert wurden.
                    case BudgetTypes.PlannedResourceExpense:
                        if (PlanningsInitialized)
                        {
                            UpdateProjectBudgetAmount(budgetType);
                        }
                        break;
                    default:
                        if (BudgetsInitialized)
                        {
                            UpdateProjectBudgetAmount(budgetType);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// An empty or null Name leaves Image and ImageId unchanged. Otherwise a 150×150 image
        /// drawn from the name is stored as PNG bytes under a new ImageId. The temporary Image is
        /// disposed once it has been serialized.
        /// </summary>
        public void UpdateImage()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                using (Image image = ImageUtils.GetImageFromString(Name, 150, 150))
                {
                    Image = BinaryUtils.SerializeImage(image, ImageFormat.Png);
                    ImageId = Guid.NewGuid();
                }
            }
        }

        /// <summary>
        /// In setup mode nothing follows the base call. Otherwise the snapshot is taken again, so
        /// the next conflict check compares against the values just saved.
        /// </summary>
        public override void OnSaved()
        {
            base.OnSaved();

            if (IsSetupMode)
            {
                return;
            }

            {
                // following things shouldn't happen in setup mode.

                StoreInitializedValues();

                BeginUpdateRecentProject();
            }
        }        

        /// <summary>
        /// When IQAppDomain.InvokeRequired is true, the update runs at once on the calling thread.
        /// Otherwise it is queued through IQAppDomain.BeginInvoke.
        /// </summary>
        public void BeginUpdateRecentProject()
        {
            // problem: the thread gets killed as soon as the reference is broken (e.g. when project browser has been closed)
            // the thread has to complete its work to avoid data inconsistency

            if (IQAppDomain.InvokeRequired)
            {
                UpdateRecentProject();
            }
            else
            {
                IQAppDomain.BeginInvoke(UpdateRecentProject);
            }
        }

        /// <summary>
        /// Projects that are recycled by flag or state, or archived, lose their recent entries. All
        /// others are added or refreshed.
        /// </summary>
        private void UpdateRecentProject()
        {
            if (IsRecycled == true || IsArchived || ObjectState == BusinessObjectState.Recycled)
            {
                RemoveFromRecentProjects();
            }
            else
            {
                AddToRecentProjects();
            }
        }

        /// <summary>
        /// Reuses the first stored entry for this project and user, or creates one, and resets its
        /// CreateDate to now. Any further duplicates are left untouched.
        /// </summary>
        private void AddToRecentProjects()
        {
            Contact currentContact = Contact.CurrentContact;
            if (currentContact == null)
            {
                return;
            }

            // since there may be duplicated recentProjects because of bugs in former versions we query for a collection and check the first entry if available
            // so we could remove the duplicates
            var rPs = RecentProject.GetLoader().Where(rp => rp.ProjectId == ProjectId && rp.UserSid == currentContact.Sid);
            var rP = rPs.Count > 0 ? rPs[0] : new RecentProject();
            rP.CreateDate = DateTime.Now;
            rP.ProjectId = ProjectId;
            rP.UserSid = currentContact.Sid;
            rP.SaveChanges();
        }

        /// <summary>
        /// A current contact is required, but the query filters only by ProjectId, so the entries
        /// of every user are removed. The model is disposed when the using block ends, so
        /// SaveChanges must come before that.
        /// </summary>
        public void RemoveFromRecentProjects()
        {
            if (Contact.CurrentContact == null)
            {
                return;
            }

            // make sure all recent projects for this project will be removed
            // consider bugs in former versions

            // using a newly created model to avoid data inconsistency
            // if a project is set to recycled and opened at once so that the recent project index scrambled up 
            using (var dataModel = new GarraToPMModel())
            {
                var recentProjects = dataModel.GetLoader<RecentProject>().Where(rp => rp.ProjectId == ProjectId);

                for (int i = recentProjects.Count - 1; i >= 0; i--)
                {
                    dataModel.Delete(recentProjects[i]);
                }

                // be sure it's been saved (this model will go out of the scope immediately and the changes could be lost!)
                dataModel.SaveChanges();
            }
        }

        #endregion
        #region IPermission Implementation
        /// <summary>
        /// Delegates to the project's Permission object.
        /// </summary>
        [MemberVisibility(Section.None)]
        public bool IsBlocked
        {
            get { return this.Permission.IsBlocked; }
        }

        /// <summary>
        /// Tests the bit with value 2 in LockMode. LockMode 3 gives true and LockMode 1 gives
        /// false.
        /// </summary>
        [MemberVisibility(Section.None)]
        public bool IsSilent
        {
            get
            {
                return (LockMode & 2) == (int)2;
            }
        }

        #endregion

        #region Project State Changed
        /// <summary>
        /// Reagiert, wenn der Status des Projekts geändert wird.
        /// </summary>
        /// <param name="sender">Das Objekt, was die Statusänderung ausgelöst hat.</param>
        /// <param name="e">Die Änderungsinformationen.</param>
        private void Project_StateChanged(object sender, BusinessObjectStateChangedEventArgs e)
        {
            // The first Recycled transition is turned into Dirty with IsRecycled set, so the
            // project is kept as a flagged record. A second Recycled transition, with the flag
            // already set, deletes the child objects.
            if (e.CurrentState == BusinessObjectState.Recycled)
            {
                if (IsRecycled == true)
                {
                    DeleteChildObjects();
                }
                else
                {
                    ObjectState = BusinessObjectState.Dirty;
                    IsRecycled = true;
                }
            }
        }

        /// <summary>
        /// Runs the child deletions in this fixed order, with documents last.
        /// </summary>
        public void DeleteChildObjects()
        {
            DeleteActions();
            DeleteBudgets();
            DeleteProjectRelations();
            DeleteProjectNotes();
            DeleteMindMaps();
            DeletePlannings();
            DeleteWorkpackages();
            DeleteProjectCluster();
            DeleteCheckLists();
            DeleteDocuments();
        }

        private void DeleteDocuments()
        {
            // The lock is held on the shared DataModel for the whole sequence, so other code
            // locking the same model cannot interleave with the queued deletes.
            lock (DataModel)
            {
                GarraToPMModel entityDataModel = DataModel as GarraToPMModel;

                // Alle Dokumente der Projektordner holen, welche wir danach löschen wollen.
                var documentIds = from folder in entityDataModel.GetQueryable<DocumentFolder>()
                             where folder.ProjectId == ProjectId
                             join document in entityDataModel.GetQueryable<Document>() on folder.DocumentFolderId equals document.DocumentFolderId

                             select new
                             {
                                 document.DocumentId,
                                 document.DocumentFolderId,
                                 document.IsSPSDocument,
                                 document.IsInternetLink
                             };

                // Alle Ordner holen, welche wir danach löschen wollen.
                var folders = from folder in entityDataModel.GetQueryable<DocumentFolder>()
                              where folder.ProjectId == ProjectId
                              select new
                              {
                                  folder.DocumentFolderId,
                                  folder.ProjectId,
                                  folder.ParentDocumentFolderId
                              };

                // Alle Relationen holen, welche wir danach löschen wollen.
                var relationIds = from relation in entityDataModel.GetQueryable<DocumentObjectRelation>()
                                  where relation.ProjectId == ProjectId
                                  select relation.DocumentObjectRelationId;

                // Löschen der gefetchten Objekte.
                // 1. Alle Ordner.
                entityDataModel.Delete(folders.ToList().Select(f => new DocumentFolder(f.DocumentFolderId) { ProjectId = f.ProjectId, ParentDocumentFolderId = f.ParentDocumentFolderId }));

                // 2. Alle Dokumente.
                entityDataModel.Delete(documentIds.ToList().Select(d => new Document(d.DocumentId) { DocumentFolderId = d.DocumentFolderId}));

                // 3. Die Relationen.
                entityDataModel.Delete<DocumentObjectRelation>(relationIds.ToList());

                // 4. Orphan Documents im Webservice entfernen.
                BusinessObjectList<Document> orphanedDocs = new BusinessObjectList<Document>();
                // Documents whose IsSPSDocument or IsInternetLink is true are excluded, while null
                // counts as not set. The remaining ids are wrapped in key-only Document objects
                // for RemoveDocumentsFromApi.
                foreach (var orphanDoc in documentIds.Where(d => d.IsSPSDocument != true && d.IsInternetLink != true))
                {
                    Document doc = new Document();
                    doc.SetPrimaryKeyValue(orphanDoc.DocumentId);
                    orphanedDocs.Add(doc);
                }

                this.RemoveDocumentsFromApi(orphanedDocs);
            }
        }
        #endregion

    }
}
