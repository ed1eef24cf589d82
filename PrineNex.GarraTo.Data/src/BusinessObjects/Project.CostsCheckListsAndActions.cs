/*
 * Lazily builds the project's navigation lists, raises change events from its scalar properties,
 * and loads, keeps in order and persists the project's checklists and actions. Each navigation
 * getter first raises a before-access event and only creates and caches its list when access is
 * allowed. Each scalar setter that raises events raises a cancelable changing event, stores the
 * value, then raises a changed event, but only while the object is attached and the value differs.
 * CheckLists and Actions are queried from DataModel once, under a lock on DataModel, and cached.
 * The checklist Inserted and Removed handlers then mirror list edits into DataModel, and
 * UpdateChecklists refreshes only lists that were already loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;
using MemoryStream = System.IO.MemoryStream;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject,
        IGanttModelBusinessObject
    {
        #region properties & fields
        
        [NavigationInfo("PlanningPublication")]
        public virtual BusinessObjectList<PlanningPublication> PlanningPublication
        {
            get
            {
                // OnNavigationPropertyBeforeAccess lets handlers deny access; when they do, a new
                // empty list is returned and not cached, so items added to it are kept nowhere and
                // its Inserted and Removed events have no subscribers.
                var e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PLANNINGPUBLICATION_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(e);
                if (!e.AllowAccess) return new BusinessObjectList<PlanningPublication>();
                // The list is created once and its handlers are subscribed only here, so repeated
                // reads never subscribe them twice.
                if (_planningPublication == null)
                {
                    _planningPublication = new BusinessObjectList<PlanningPublication>();
                    _planningPublication.Inserted += PlanningPublication_Inserted;
                    _planningPublication.Removed += PlanningPublication_Removed;
                }
                return _planningPublication;
            }
            // Assigning through this setter stores the list as given; this code subscribes no
            // Inserted or Removed handlers to it.
            private set { _planningPublication = value; }
        }

        [NavigationInfo("PlanningPublication1")]
        public virtual BusinessObjectList<PlanningPublication> PlanningPublication1
        {
            get
            {
                // Same access gate and lazy creation as PlanningPublication, with its own property
                // name and handlers.
                var e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PLANNINGPUBLICATION1_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(e);
                if (!e.AllowAccess) return new BusinessObjectList<PlanningPublication>();
                if (_planningPublication1 == null)
                {
                    _planningPublication1 = new BusinessObjectList<PlanningPublication>();
                    _planningPublication1.Inserted += PlanningPublication1_Inserted;
                    _planningPublication1.Removed += PlanningPublication1_Removed;
                }
                return _planningPublication1;
            }
            private set { _planningPublication1 = value; }
        }

        [NavigationInfo("ProjectContactRelation")]
        public virtual BusinessObjectList<ProjectContactRelation> ProjectContactRelation
        {
            get
            {
                // Same access gate and lazy creation as PlanningPublication; a denied read yields
                // an uncached empty list.
                var e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PROJECTCONTACTRELATION_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(e);
                if (!e.AllowAccess) return new BusinessObjectList<ProjectContactRelation>();
                if (_projectContactRelation == null)
                {
                    _projectContactRelation = new BusinessObjectList<ProjectContactRelation>();
                    _projectContactRelation.Inserted += ProjectContactRelation_Inserted;
                    _projectContactRelation.Removed += ProjectContactRelation_Removed;
                }
                return _projectContactRelation;
            }
            private set { _projectContactRelation = value; }
        }

        [NavigationInfo("ProjectTraceView")]
        public virtual BusinessObjectList<ProjectTraceView> ProjectTraceView
        {
            get
            {
                // Same access gate and lazy creation as PlanningPublication; a denied read yields
                // an uncached empty list.
                var e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PROJECTTRACEVIEW_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(e);
                if (!e.AllowAccess) return new BusinessObjectList<ProjectTraceView>();
                if (_projectTraceView == null)
                {
                    _projectTraceView = new BusinessObjectList<ProjectTraceView>();
                    _projectTraceView.Inserted += ProjectTraceView_Inserted;
                    _projectTraceView.Removed += ProjectTraceView_Removed;
                }
                return _projectTraceView;
            }
            private set { _projectTraceView = value; }
        }
        
        [FieldName("_activityCostAmount")]
        [PromptName("ActivityCostAmount", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual double ActivityCostAmount
        {
            get { return _activityCostAmount; }
            // Events fire only when IsAttached is true and the value changes; when a changing
            // handler sets Cancel, the setter returns before assignment, so the old value stays
            // and no changed event fires. Detached objects take the value silently.
            set
            {
                double oldValue = _activityCostAmount;
                // With double != a NaN never equals itself, so assigning NaN over NaN still counts
                // as a change and raises both events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIVITYCOSTAMOUNT_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _activityCostAmount = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIVITYCOSTAMOUNT_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_costsOther")]
        [PromptName("CostsOther", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual double CostsOther
        {
            get { return _costsOther; }
            // Same changing, assign, changed sequence as ActivityCostAmount, including the Cancel
            // early return.
            set
            {
                double oldValue = _costsOther;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(COSTSOTHER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _costsOther = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(COSTSOTHER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_revenues")]
        [PromptName("Revenues", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual double Revenues
        {
            get { return _revenues; }
            // Same changing, assign, changed sequence as ActivityCostAmount, including the Cancel
            // early return.
            set
            {
                double oldValue = _revenues;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(REVENUES_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _revenues = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(REVENUES_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_allPositionsBilled")]
        [PromptName("AllPositionsBilled", isVisibleOnList: false)]
        [ColumnInfo(isNullable: true)]
        public virtual bool? AllPositionsBilled
        {
            get { return _allPositionsBilled; }
            set
            {
                bool? oldValue = _allPositionsBilled;
                // Equals on the two nullable values treats null and null as equal, so null to null
                // raises nothing, while null to false counts as a change.
                if (IsAttached && !Equals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLPOSITIONSBILLED_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _allPositionsBilled = value;
                if (IsAttached && !Equals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ALLPOSITIONSBILLED_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid", isVisibleOnList: false)]
        [ColumnInfo(size: 255, isNullable: true)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            // Unlike the other setters this one raises no changing or changed events, so handlers
            // cannot see or cancel the change.
            set { _lockedBySid = value; }
        }

        [FieldName("_image")]
        [PromptName("Image", isVisibleOnList: false)]
        [ColumnInfo(isNullable: true)]
        public virtual byte[] Image
        {
            get { return _image; }
            set
            {
                byte[] oldValue = _image;
                // Arrays are compared by reference: a new array with identical bytes still raises
                // both events, while editing the bytes of the current array in place raises none.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(IMAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _image = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(IMAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_isRequest")]
        [PromptName("IsRequest", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual bool IsRequest
        {
            get { return _isRequest; }
            set
            {
                bool oldValue = _isRequest;
                // Same changing, assign, changed sequence as ActivityCostAmount, including the
                // Cancel early return.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _isRequest = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                // Guid comparison is by value, so assigning an equal Guid raises no events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId", isVisibleOnList: false)]
        [ColumnInfo]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;
                // Same changing, assign, changed sequence as CreatedByContactId.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _changedByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_imageId")]
        [PromptName("ImageId", isVisibleOnList: false)]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? ImageId
        {
            get { return _imageId; }
            set
            {
                Guid? oldValue = _imageId;
                // The lifted != on Guid? treats two nulls as equal and null against any Guid as
                // different.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _imageId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        
        #endregion

        #region Events

        /// <summary>
        /// Empty; subscribed by the PlanningPublication getter, so inserts into that list do no
        /// extra work here.
        /// </summary>
        private void PlanningPublication_Inserted(object sender, ObserverListInsertEventArgs<PlanningPublication> e)
        {
        }

        /// <summary>
        /// Empty; removals from PlanningPublication do no extra work here.
        /// </summary>
        private void PlanningPublication_Removed(object sender, ObserverListRemoveEventArgs<PlanningPublication> e)
        {
        }

        
        /// <summary>
        /// Empty; subscribed by the PlanningPublication1 getter.
        /// </summary>
        private void PlanningPublication1_Inserted(object sender, ObserverListInsertEventArgs<PlanningPublication> e)
        {
        }

        /// <summary>
        /// Empty; subscribed by the PlanningPublication1 getter.
        /// </summary>
        private void PlanningPublication1_Removed(object sender, ObserverListRemoveEventArgs<PlanningPublication> e)
        {
        }

        
        /// <summary>
        /// Empty; subscribed by the ProjectContactRelation getter.
        /// </summary>
        private void ProjectContactRelation_Inserted(object sender, ObserverListInsertEventArgs<ProjectContactRelation> e)
        {
        }

        /// <summary>
        /// Empty; subscribed by the ProjectContactRelation getter.
        /// </summary>
        private void ProjectContactRelation_Removed(object sender, ObserverListRemoveEventArgs<ProjectContactRelation> e)
        {
        }

        
        /// <summary>
        /// Empty; subscribed by the ProjectTraceView getter.
        /// </summary>
        private void ProjectTraceView_Inserted(object sender, ObserverListInsertEventArgs<ProjectTraceView> e)
        {
        }

        /// <summary>
        /// Empty; subscribed by the ProjectTraceView getter.
        /// </summary>
        private void ProjectTraceView_Removed(object sender, ObserverListRemoveEventArgs<ProjectTraceView> e)
        {
        }

        #endregion

        #region checklists

        [MemberVisibility(Section.Reports)]
        public int CheckListsElementCount
        {
            // Counts ReportCheckList, not CheckLists, so the result is 0 whenever neither
            // checklist report field is requested.
            get { return ReportCheckList.Count; }
        }

        [MemberVisibility(Section.Reports)]
        public List<CheckList> ReportCheckList
        {
            get
            {
                // The first read that finds either report field copies CheckLists into
                // _reportCheckList and keeps that copy, so later edits to CheckLists are not
                // reflected here; without either field a new empty list is returned on each read
                // and nothing is cached.
                if (ReportFields.Contains("project_reportchecklist") || ReportFields.Contains("project_reportchecklist_reportvalues"))
                {
                    return _reportCheckList ?? (_reportCheckList = CheckLists.ToList());
                }
                return new List<CheckList>();
            }
        }

        public bool CheckListsInitialized
        {
            // True as soon as the CheckLists getter has run once, even when it cached an empty
            // list.
            get { return (_checkLists != null); }
        }

        public BusinessObjectList<CheckList> CheckLists
        {
            get
            {
                // Later reads return the cached list, so the query and the handler subscription
                // below run once per project instance.
                if (_checkLists != null) return _checkLists;

                // This empty list is what stays cached when IsCreated is true or
                // CheckListReadAllowed is false.
                _checkLists = new BusinessObjectList<CheckList>();

                if (!IsCreated && Permission.CheckListReadAllowed)
                {
                    // Locking DataModel serializes this query with any other code that locks the
                    // same DataModel.
                    lock (DataModel)
                    {
                        Contact currentContact = Contact.CurrentContact;

                        // Keeps this project's checklists that are either not private or were
                        // created by the current contact, ordered by OrdinalPosition; for example,
                        // another contact's private checklist is left out.
                        IQueryable<CheckList> result = DataModel
                            .GetQueryable<CheckList>()
                            .Where( checkList => checkList.ProjectId == ProjectId && ( !checkList.IsPrivate || checkList.CreatedByContactId == currentContact.ContactId ) )
                            .OrderBy( checkList => checkList.OrdinalPosition );

                        _checkLists = new BusinessObjectList<CheckList>( result, this );
                    }
                }

                // Handlers are subscribed after the list is built from the query, so items loaded
                // from the query never pass through _checkLists_Inserted and are not added to
                // DataModel again.
                _checkLists.Inserted += _checkLists_Inserted;
                _checkLists.Removed += _checkLists_Removed;

                return _checkLists;
            }
        }

        /// <summary>
        /// sets all open checklists for this project to locked
        /// </summary>
        public void LockCheckLists()
        {
            // Reading CheckLists loads the list if it was not yet loaded; only checklists in the
            // Open state are locked, and all others are left as they are.
            if (CheckLists != null)
            {
                foreach (CheckList checkList in CheckLists)
                {
                    if (checkList.State == CheckListState.Open)
                    {
                        checkList.Lock();
                    }
                }
            }
        }

        /// <summary> 
        /// Updates all checklists and checklistvalues (if this item is not created and checklist values were initialized). 
        /// </summary>
        public void UpdateChecklists()
        {
            // The finally block resets _isCheckListUpdating even when a refresh throws, so a
            // failure does not block later updates.
            try
            {
                // Check if parent item is still created, checkListValues are initialized
                if (IsCreated || !CheckListsInitialized || _isCheckListUpdating)
                    return;

                // Set before any refresh so that a call arriving during the refresh returns at the
                // guard above instead of refreshing again.
                _isCheckListUpdating = true;

                // Update list of checklists
                DataModel.Refresh(CheckLists);

                // For each checklist: update checklist values and update list
                foreach (CheckList checklist in CheckLists)
                {
                    // Values and columns are refreshed before ResetDataTable is called, so the
                    // reset runs after the checklist's data has been reloaded.
                    DataModel.Refresh(checklist.Values);
                    DataModel.Refresh(checklist.Columns);
                    checklist.ResetDataTable();
                }
            }
            finally
            {
                _isCheckListUpdating = false;
            }
        }

        /// <summary>
        /// Clears the removed checklist's children, renumbers the remaining checklists and then
        /// deletes the checklist from DataModel.
        /// </summary>
        private void _checkLists_Removed(object sender, ObserverListRemoveEventArgs<CheckList> e)
        {
            // Removing from the last index down keeps the lower indices valid while the list
            // shrinks.
            for (int i = e.Item.Columns.Count - 1; i >= 0; i--)
            {
                e.Item.Columns.RemoveAt(i);
            }

            for (int i = e.Item.Values.Count - 1; i >= 0; i--)
            {
                e.Item.Values.RemoveAt(i);
            }

            // Sorts the remaining checklists with CheckList's own ordering before they are
            // renumbered.
            CheckLists.Sort();

            // Renumbers by list position so the ordinals run 0 to n-1 without gaps; for example,
            // removing one of three checklists leaves two numbered 0 and 1.
            for (int i = 0; i < CheckLists.Count; i++)
            {
                CheckLists[i].OrdinalPosition = i;
            }

            // The checklist is deleted only after its columns and values were removed from its own
            // lists.
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Links a newly inserted checklist to this project and registers it, with its columns and
        /// values, in DataModel.
        /// </summary>
        private void _checkLists_Inserted(object sender, ObserverListInsertEventArgs<CheckList> e)
        {
            CheckList item = e.Item;
            // Count - 1 is the last index when the list already holds the new item, so a checklist
            // added to a list of two gets position 2, wherever it was inserted.
            item.OrdinalPosition = CheckLists.Count - 1;
            item.ProjectId = ProjectId;
            item.SetParentBusinessObject(this);

            // Columns and values are added to DataModel before the checklist itself.
            foreach (CheckListColumn column in item.Columns)
            {
                DataModel.Add(column);
            }
            foreach (CheckListValue value in item.Values)
            {
                DataModel.Add(value);
            }
            DataModel.Add(item);
        }

        /// <summary>
        /// Creates a new CheckList and adds its columns to the data model
        /// </summary>
        /// <returns>Returns the newly created CheckList</returns>
        public CheckList CreateCheckList()
        {
            // Builds the default checklist for the current contact, links it to this project and
            // registers its columns. It does not add the checklist to CheckLists or to a data
            // model; inserting it into CheckLists runs _checkLists_Inserted, which sets its
            // position and adds it to DataModel.
            CheckList checkList = CreateDefaultCheckList( Contact.CurrentContact.ContactId );
            checkList.ProjectId = ProjectId;
            checkList.SetParentBusinessObject( this );

            foreach (CheckListColumn column in checkList.Columns)
            {
                // Columns are added through the checklist's own DataModel property, which is read
                // after SetParentBusinessObject has linked the checklist to this project.
                checkList.DataModel.Add(column);
            }

            return checkList;
        }

        /// <summary>
        /// Creates a checklist with two columns, a Bool done column and a String description
        /// column, with names taken from string resources. It sets no ProjectId and registers
        /// nothing in a data model, so the caller has to link it.
        /// </summary>
        public static CheckList CreateDefaultCheckList(Guid contactId)
        {
            CheckList checkList = new CheckList();
            checkList.Name = IQResourceManager.StringResources.GetString( "NEW_CHECKLIST" );
            checkList.CreatedByContactId = contactId;

            CheckListColumn doneColumn = new CheckListColumn( checkList );
            // Each column gets the checklist's CheckListId as it is at this point, besides being
            // given the checklist in its constructor.
            doneColumn.CheckListId = checkList.CheckListId;
            doneColumn.Name = IQResourceManager.StringResources.GetString( "NEW_DEFAULT_COLUMN_DONE" );
            doneColumn.Type = DataTypes.Bool;
            checkList.Columns.Add( doneColumn );

            CheckListColumn descriptionColumn = new CheckListColumn( checkList );
            descriptionColumn.CheckListId = checkList.CheckListId;
            descriptionColumn.Name = IQResourceManager.StringResources.GetString( "NEW_DEFAULT_COLUMN_DESCRIPTION" );
            descriptionColumn.Type = DataTypes.String;
            checkList.Columns.Add( descriptionColumn );

            return checkList;
        }

        #endregion

        #region Actions

        [MemberVisibility(Section.Export)]
        public int ActionElementCount
        {
            // The count comes from ReportActions rather than from Actions.
            get { return ReportActions.Count; }
        }

        internal bool ActionsInitialized
        {
            // True once the Actions getter has run, even when it cached an empty list.
            get { return (_actions != null); }
        }

        public BusinessObjectList<Action> Actions
        {
            get
            {
                // Same caching as CheckLists: the query and the handler subscription run only on
                // the first read.
                if (_actions != null) return _actions;

                // This empty list stays cached when IsCreated is true or when neither
                // ActionReadAllowed nor MyActionReadAllowed is granted.
                _actions = new BusinessObjectList<Action>();

                #region Filter

                if (!IsCreated)
                {
                    if (Permission.ActionReadAllowed || Permission.MyActionReadAllowed )
                    {
                        lock (DataModel)
                        {
                            // Alle zugeordneten Aktivitäten werden ausgelesen
                            IQueryable<Action> result = DataModel.GetQueryable<Action>()
                                .Where(action => action.ProjectId == ProjectId)
                                .OrderByDescending(action => action.StartDateTime);

                            #region Result Filter - only own Actions

                            // With only MyActionReadAllowed granted, the query is narrowed to
                            // actions performed by the current contact; for example, an action
                            // performed by another contact is dropped. The newest-first
                            // StartDateTime order still applies.
                            if (Permission.ActionReadAllowed == false && Permission.MyActionReadAllowed == true)
                            {
                                // The current contact is read into a local once, and the query
                                // filters on its ContactId.
                                Contact contact = Contact.CurrentContact;
                                result = result.Where(action => action.PerformedByContactId == contact.ContactId);
                            }

                            #endregion

                            // The query result is wrapped in a list parented to this project while
                            // the DataModel lock is still held.
                            _actions = new BusinessObjectList<Action>( result, this );
                        }
                    }
                }

                #endregion

                // Subscribed after the list is built, so actions loaded from the query do not go
                // through actions_Inserted.
                _actions.Inserted += actions_Inserted;
                _actions.Removed += actions_Removed;

                return _actions;
            }
        }
        #endregion
    }
}
