/*
 * Represents one planning published from a source project into a target project. It keeps its own
 * identifiers and display settings (colour, position, flags, parent and snapshot links) as column
 * values, and holds references to the source planning and both projects. Every column and
 * navigation setter goes through a helper that raises cancellable changing events and changed
 * events only while the object is attached. DisplayPlanning builds a separate Planning from the
 * source planning's fields, lays the publication's settings over it, and writes edits made on that
 * copy back into the publication's matching properties. OnRefreshed drops the copy so the next
 * access rebuilds it, and OnPrepareNotify records the target project and source planning for
 * notification.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Business object class for PlanningPublication.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PlanningPublication))]
    [ExpandTableName("CustomExpand", typeof(Planning))]
    public class PlanningPublication : BusinessObjectBase, INotificationBusinessObject
    {
        #region private members field declarations

        /// <summary>
        /// Each name constant keys its field through PropertyName and is passed as the property
        /// name in change events. Of the column fields, only this identifier has the first
        /// ColumnInfo flag set, and the second flag is set only on the nullable ones.
        /// </summary>
        public const string PLANNINGPUBLICATIONID_PROPERTYNAME = "PlanningPublicationId";
        [PropertyName(PLANNINGPUBLICATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _planningPublicationId;
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private Guid _projectId;
        public const string SOURCEPROJECTID_PROPERTYNAME = "SourceProjectId";
        [PropertyName(SOURCEPROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private Guid _sourceProjectId;
        public const string SOURCEPLANNINGID_PROPERTYNAME = "SourcePlanningId";
        [PropertyName(SOURCEPLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private Guid _sourcePlanningId;
        public const string PARENTPLANNINGID_PROPERTYNAME = "ParentPlanningId";
        [PropertyName(PARENTPLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
		private Guid? _parentPlanningId;
        public const string POSITIONNUMBER_PROPERTYNAME = "PositionNumber";
        [PropertyName(POSITIONNUMBER_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private int _positionNumber;
        public const string COLORFLAG_PROPERTYNAME = "ColorFlag";
        [PropertyName(COLORFLAG_PROPERTYNAME)]
        [ColumnInfo(false, true)]
		private int? _colorFlag;
        public const string CUSTOMCOLOR_PROPERTYNAME = "CustomColor";
        [PropertyName(CUSTOMCOLOR_PROPERTYNAME)]
        [ColumnInfo(false, true)]
		private int? _customColor;
        public const string ISCRITICAL_PROPERTYNAME = "IsCritical";
        [PropertyName(ISCRITICAL_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private bool _isCritical;
        public const string ISVIP_PROPERTYNAME = "IsVIP";
        [PropertyName(ISVIP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
		private bool _isVIP;
        public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";
        [PropertyName(PLANNINGSNAPSHOTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
		private Guid? _planningSnapshotId;
        public const string ORIGINALPLANNINGID_PROPERTYNAME = "OriginalPlanningId";
        [PropertyName(ORIGINALPLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
		private Guid? _originalPlanningId;
        /// <summary>
        /// Navigation fields have name constants for change events, but no PropertyName or
        /// ColumnInfo attribute.
        /// </summary>
        public const string SOURCEPLANNING_PROPERTYNAME = "SourcePlanning";
		private Planning _sourcePlanning;
        public const string TARGETPROJECT_PROPERTYNAME = "TargetProject";
		private Project _targetProject;
        public const string SOURCEPROJECT_PROPERTYNAME = "SourceProject";
		private Project _sourceProject;

        /// <summary>
        /// The image, display copy and document list are built lazily by their properties. Of
        /// these, only OnRefreshed clears a cache, and it clears only the display copy.
        /// </summary>
        private Image _deleteButtonImage;
        private Planning _displayPlanning;
        private BusinessObjectList<Document> _documents;

        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        public const string PROJECTIMAGE_PROPERTYNAME = "ProjectImage";
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

        private RecipientCollection _recipients;
        /// <summary>
        /// Filled on the first ToString call and never cleared in this class.
        /// </summary>
        private string _displayName;

        #endregion
    
        #region constructor

        /// <summary>
        /// Each new instance gets a fresh identifier, which DisplayPlanning later reuses as the
        /// display copy's primary key.
        /// </summary>
        public PlanningPublication()
		{
            _planningPublicationId = Guid.NewGuid();
		}

        /// <summary>
        /// Chains to the parameterless constructor, so the new identifier exists before the parent
        /// is set.
        /// </summary>
        public PlanningPublication(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

		/// <summary>
		/// After base deserialization, the object is marked NewDetached.
		/// </summary>
		public PlanningPublication(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		    ObjectState = BusinessObjectState.NewDetached;
		}

        /// <summary>
        /// Target, source and planning must be non-null, because members of each are read without
        /// checks. The colour settings come from the published planning. Flags are cleared, the
        /// position is set to -1 and the parent, snapshot and original links are emptied. Because
        /// this chains through the parent constructor, the target project becomes the parent and
        /// the identifier is new.
        /// </summary>
        public PlanningPublication(Planning publicationPlanning, Project sourceProject, Project targetProject)
            : this(targetProject)
        {
            CustomColor = publicationPlanning.CustomColor;
            ColorFlag = publicationPlanning.ColorFlag;
            CustomColor = publicationPlanning.CustomColor;
            IsCritical = false;
            IsVIP = false;
            PositionNumber = -1;
            ParentPlanningId = null;
            PlanningSnapshotId = null;
            OriginalPlanningId = null;
            ProjectId = targetProject.ProjectId;
            SourceProjectId = sourceProject.ProjectId;
            SourcePlanningId = publicationPlanning.PlanningId;
            TargetProject = targetProject;
            SourceProject = sourceProject;
            SourcePlanning = publicationPlanning;
        }

        /// <summary>
        /// Uses the given identifier and does not chain to the other constructors, so no parent is
        /// set.
        /// </summary>
        public PlanningPublication(Guid planningPublicationId)
        {
            _planningPublicationId = planningPublicationId;
        }

        #endregion

        #region properties

        [FieldName("_planningPublicationId")]
        [PromptName("PlanningPublicationId", null, false, false)]
        [ColumnInfo(true, false)]
		public virtual Guid PlanningPublicationId { get { return _planningPublicationId; } private set { SetColumnValue(ref _planningPublicationId, value, PLANNINGPUBLICATIONID_PROPERTYNAME); } }

        [FieldName("_projectId")]
        [PromptName("ProjectId", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual Guid ProjectId { get { return _projectId; } set { SetColumnValue(ref _projectId, value, PROJECTID_PROPERTYNAME); } }

        [FieldName("_sourceProjectId")]
        [PromptName("SourceProjectId", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual Guid SourceProjectId { get { return _sourceProjectId; } set { SetColumnValue(ref _sourceProjectId, value, SOURCEPROJECTID_PROPERTYNAME); } }

        [FieldName("_sourcePlanningId")]
        [PromptName("SourcePlanningId", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual Guid SourcePlanningId { get { return _sourcePlanningId; } set { SetColumnValue(ref _sourcePlanningId, value, SOURCEPLANNINGID_PROPERTYNAME); } }

        [FieldName("_parentPlanningId")]
        [PromptName("ParentPlanningId", null, false, false)]
        [ColumnInfo(false, true)]
		public virtual Guid? ParentPlanningId { get { return _parentPlanningId; } set { SetColumnValue(ref _parentPlanningId, value, PARENTPLANNINGID_PROPERTYNAME); } }

        [FieldName("_positionNumber")]
        [PromptName("PositionNumber", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual int PositionNumber { get { return _positionNumber; } set { SetColumnValue(ref _positionNumber, value, POSITIONNUMBER_PROPERTYNAME); } }

        [FieldName("_colorFlag")]
        [PromptName("ColorFlag", null, false, false)]
        [ColumnInfo(false, true)]
		public virtual int? ColorFlag { get { return _colorFlag; } set { SetColumnValue(ref _colorFlag, value, COLORFLAG_PROPERTYNAME); } }

        [FieldName("_customColor")]
        [PromptName("CustomColor", null, false, false)]
        [ColumnInfo(false, true)]
		public virtual int? CustomColor { get { return _customColor; } set { SetColumnValue(ref _customColor, value, CUSTOMCOLOR_PROPERTYNAME); } }

        [FieldName("_isCritical")]
        [PromptName("IsCritical", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual bool IsCritical { get { return _isCritical; } set { SetColumnValue(ref _isCritical, value, ISCRITICAL_PROPERTYNAME); } }

        [FieldName("_isVIP")]
        [PromptName("IsVIP", null, false, false)]
        [ColumnInfo(false, false)]
		public virtual bool IsVIP { get { return _isVIP; } set { SetColumnValue(ref _isVIP, value, ISVIP_PROPERTYNAME); } }

        [FieldName("_planningSnapshotId")]
        [PromptName("PlanningSnapshotId", null, false, false)]
        [ColumnInfo(false, true)]
		public virtual Guid? PlanningSnapshotId { get { return _planningSnapshotId; } set { SetColumnValue(ref _planningSnapshotId, value, PLANNINGSNAPSHOTID_PROPERTYNAME); } }

        [FieldName("_originalPlanningId")]
        [PromptName("OriginalPlanningId", null, false, false)]
        [ColumnInfo(false, true)]
		public virtual Guid? OriginalPlanningId { get { return _originalPlanningId; } set { SetColumnValue(ref _originalPlanningId, value, ORIGINALPLANNINGID_PROPERTYNAME); } }

        /// <summary>
        /// Navigation setters compare by reference, not by value.
        /// </summary>
        [FieldName("_sourcePlanning")]
        [NavigationInfo("SourcePlanning")]
		public virtual Planning SourcePlanning { get { return _sourcePlanning; } set { SetNavigationValue(ref _sourcePlanning, value, SOURCEPLANNING_PROPERTYNAME); } }

        [FieldName("_targetProject")]
        [NavigationInfo("TargetProject")]
		public virtual Project TargetProject { get { return _targetProject; } set { SetNavigationValue(ref _targetProject, value, TARGETPROJECT_PROPERTYNAME); } }

        [FieldName("_sourceProject")]
        [NavigationInfo("SourceProject")]
		public virtual Project SourceProject { get { return _sourceProject; } set { SetNavigationValue(ref _sourceProject, value, SOURCEPROJECT_PROPERTYNAME); } }

        /// <summary>
        /// The bitmap is created once from the DELETE image resource. Its Tag is recomputed on
        /// every read as a boxed bool, which is true only when a target project exists and allows
        /// planning reads.
        /// </summary>
        [PromptName("DeleteButtonImage", null, false, false)]
        public virtual Image DeleteButtonImage
        {
            get
            {
                if (_deleteButtonImage == null)
                {
                    _deleteButtonImage = new Bitmap(((IQResourceManager)IQResourceManager.ImagesResources).GetImage("DELETE"));
                }

                if (_deleteButtonImage != null)
                {
                    _deleteButtonImage.Tag = TargetProject != null && TargetProject.Permission.PlanningReadAllowed;
                }

                return _deleteButtonImage;
            }
        }

        /// <summary>
        /// There are three outcomes: a resource prompt when no target project is set, the project's
        /// name when project reads are allowed, and a resource denial text otherwise.
        /// </summary>
        [PromptName("ProjectName", null, false, false)]
        public virtual string ProjectName
        {
            get
            {
                if (TargetProject == null)
                    return ResourceManager.GetString("INSERT_PUBLICATION_PROJECT");

                if (TargetProject.Permission.ProjectReadAllowed)
                    return TargetProject.ProjectName;

                return ResourceManager.GetString("EXTERNAL_PROJECT_READ_DENY");
            }
        }

        /// <summary>
        /// Returns null without a target project. Returns the decrypted project image only when
        /// reads are allowed and the image exists, and the default clear icon in every other case.
        /// </summary>
        [PromptName("ProjectImage", "ProjectName", false, false)]
        public virtual Image ProjectImage
        {
            get
            {
                if (TargetProject == null)
                    return null;

                if (TargetProject.Permission.ProjectReadAllowed && TargetProject.DecryptedImage != null)
                    return TargetProject.DecryptedImage;

                return BusinessObjectIcons.Default_Image_Clear;
            }
        }

        /// <summary>
        /// Returns the documents linked to the source planning through a DocumentObjectRelation
        /// whose ObjectId equals SourcePlanningId. Without a target project or document-read
        /// permission, the list is empty. Either result is cached on the first read, so later
        /// permission or relation changes are not picked up by this instance.
        /// </summary>
        public BusinessObjectList<Document> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new BusinessObjectList<Document>();

                    if (TargetProject != null && TargetProject.Permission.DocumentReadAllowed)
                    {
                        // Locking the data model keeps this query from overlapping other work that
                        // locks the same model object.
                        lock (DataModel)
                        {
                            IQueryable<Document> documents = from document in DataModel.GetQueryable<Document>()
                                                             join relation in DataModel.GetQueryable<DocumentObjectRelation>() on document.DocumentId equals relation.DocumentId
                                                             where relation.ObjectId == SourcePlanningId
                                                             select document;

                            _documents = new BusinessObjectList<Document>(documents, this);
                        }
                    }
                }

                return _documents;
            }
        }

        /// <summary>
        /// Keys expand data by the source planning's identifier, not the publication's. It falls
        /// back to Guid.Empty when no source planning is set.
        /// </summary>
        protected override Guid CustomExpandPrimaryKeyValue { get { return SourcePlanning == null ? Guid.Empty : SourcePlanning.PlanningId; } }

        /// <summary>
        /// SourcePlanning must be set before the first read, because CopyPlanning calls GetType on
        /// it. The copy is cached until OnRefreshed clears it.
        /// </summary>
        public Planning DisplayPlanning
        {
            get
            {
                if (_displayPlanning == null)
                {
                    // Work with copy planning, because planning from SourcePlanning means, that the planning exists also in local project.
                    _displayPlanning = CopyPlanning(SourcePlanning);
                    // The copy takes the publication's identifier as its primary key, so it is
                    // identified by this publication rather than by the source planning or the
                    // fresh key CopyPlanning gave it.
                    _displayPlanning.SetPrimaryKeyValue(PlanningPublicationId);
                    _displayPlanning.CustomColor = CustomColor;

                    // These assignments run before the change handler is subscribed below, so
                    // laying the publication's own values onto the copy does not write them back
                    // into the publication.
                    _displayPlanning.ParentPlanningId = ParentPlanningId;
                    _displayPlanning.PositionNumber = PositionNumber;
                    _displayPlanning.ColorFlag = ColorFlag;
                    _displayPlanning.CustomColor = CustomColor;
                    _displayPlanning.IsCritical = IsCritical;
                    _displayPlanning.IsVIP = IsVIP;
                    _displayPlanning.PlanningSnapshotId = PlanningSnapshotId;
                    _displayPlanning.OriginalPlanningId = OriginalPlanningId;

                    // Pins the copy so it cannot start earlier than the source planning's start
                    // (start-no-earlier-than constraint).
                    _displayPlanning.ConstraintDate = SourcePlanning.StartDateTime;
                    _displayPlanning.Constraint = PrineNex.Common.Gantt.Data.ActivityConstraintType.SNET;

                    _displayPlanning.SetPublication(this);

					// From this point, changes on the copy flow into the publication through
					// planning_PropertyValueChanged.
					_displayPlanning.PropertyValueChanged += planning_PropertyValueChanged;

					// Set Project of publication as parent to planning. 
                    _displayPlanning.SetParentBusinessObject(TargetProject);

                    // The copy is attached to a new model instance with the same object state as
                    // the source planning.
                    _displayPlanning.Attach(new GarraToPMModel(), SourcePlanning.ObjectState);
                }

                return _displayPlanning;
            }
        }

        /// <summary>
        /// Project that contains the publication planning ("The Publication").
        /// </summary>
        public Project RecipientProject { get; private set; }

        /// <summary>
        /// Planning that was created by the initiator project previously ("The Delivery")
        /// </summary>
        public Planning InitiatorPlanning { get; private set; }

        /// <summary>
        /// Gets the element type of source planning.
        /// </summary>
        public ElementTypes ElementType
        {
            // Falls back to Activity when there is no source planning. Milestone is checked before
            // grouping, so a planning flagged as both reports MileStone.
            get
            {
                if(SourcePlanning == null)
                    return ElementTypes.Activity;

                if(SourcePlanning.IsMilestone)
                    return ElementTypes.MileStone;

                if(SourcePlanning.IsGrouping)
                    return ElementTypes.Summary;

                return ElementTypes.Activity;
            }
        }

        /// <summary>
        /// Gets the recepients.
        /// </summary>
        public RecipientCollection Recipients
        {
            // Created once, with every manager contact of the target project added with state
            // Published. Without a target project, the collection starts empty. Manager changes
            // made after the first read are not reflected.
            get
            {
                if (_recipients == null)
                {
                    _recipients = new RecipientCollection(this);

                    if (TargetProject != null)
                    {
                        foreach (Contact item in TargetProject.ManagerContacts)
                        {
                            // Publications are always communicated to project managers
                            _recipients.Add(item, ChangeStates.Published);
                        }
                    }
                }

                return _recipients;
            }
        }

        #endregion

        #region methods

		/// <summary>
		/// Each call builds a new model instance to obtain the loader.
		/// </summary>
		public static BusinessObjectDataLoader<PlanningPublication> GetLoader()
		{
            return new GarraToPMModel().GetLoader<PlanningPublication>();
		}

        /// <summary>
        /// Column setter. Equality uses the default comparer. For example, setting PositionNumber
        /// from 3 to 3 is no change, so the field is assigned and no events fire. Setting it from 3
        /// to 5 while attached raises the changing event first; if a handler cancels, the field
        /// stays 3, otherwise it becomes 5 and a changed event carries old 3 and new 5. While
        /// detached, the field is assigned with no events at all.
        /// </summary>
        private void SetColumnValue<T>(ref T field, T value, string propertyName)
        {
            T oldValue = field;
            bool changed = !EqualityComparer<T>.Default.Equals(oldValue, value);

            if (IsAttached && changed)
            {
                BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(propertyName, oldValue, value);
                OnPropertyValueChanging(changingArgs);
                if (changingArgs.Cancel)
                    return;
            }

            field = value;

            if (IsAttached && changed)
                OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(propertyName, oldValue, value));
        }

        /// <summary>
        /// Works like SetColumnValue but compares references, so two distinct but equal objects
        /// count as a change. It raises the navigation-specific changing and changed events.
        /// </summary>
        private void SetNavigationValue<T>(ref T field, T value, string propertyName) where T : class
        {
            T oldValue = field;
            bool changed = !ReferenceEquals(oldValue, value);

            if (IsAttached && changed)
            {
                BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(propertyName, oldValue, value);
                OnNavigationPropertyValueChanging(changingArgs);
                if (changingArgs.Cancel)
                    return;
            }

            field = value;

            if (IsAttached && changed)
                OnNavigationPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(propertyName, oldValue, value));
        }

		/// <summary>
		/// Copies a planning by reflecting over its column metadata and reading and writing the
		/// backing fields directly, so the new planning's setters and events are bypassed. The
		/// locked-by column is skipped and left at its default. Non-key values are copied as they
		/// are, so reference-typed values are shared with the source. Guid primary keys get a new
		/// Guid, and keys of any other type stay at their default.
		/// </summary>
		private Planning CopyPlanning(Planning sourcePlanning)
		{
			Planning newPlanning = new Planning();

			foreach (MemberMetaData meta in new BusinessObjectMetaData(sourcePlanning.GetType()).ColumnMetaData)
			{
				if (meta.ColumnName == LOCKEDBYSID_PROPERTY)
					continue;

				if (!meta.IsPrimaryKey)
				{
					object value = meta.Field.GetValue(sourcePlanning);
					meta.Field.SetValue(newPlanning, value);
				}
				else if (meta.Field.FieldType == typeof(Guid))
				{
					meta.Field.SetValue(newPlanning, Guid.NewGuid());
				}
			}

			return newPlanning;
		}

		/// <summary>
		/// Forwards an edit on the display copy to the publication's column property of the same
		/// name, through its setter and therefore SetColumnValue. For example, changing
		/// PositionNumber on the copy to 7 sets the publication's PositionNumber to 7. A change to
		/// a Planning-only property such as ConstraintDate finds no matching column here and is
		/// dropped.
		/// </summary>
		private void planning_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			MemberMetaData meta = MetaData.ColumnMetaData.FirstOrDefault(m => m.Property.Name == e.PropertyName);
			if(meta != null && meta.Property.CanWrite)
				meta.Property.SetValue(this, e.NewValue);
		}

		/// <summary>
		/// Unsubscribing stops the old copy from writing into the publication after a refresh.
		/// Clearing the cache makes the next DisplayPlanning read rebuild the copy from the
		/// refreshed values.
		/// </summary>
		public override void OnRefreshed()
		{
			base.OnRefreshed();

			if(_displayPlanning != null)
			{
				_displayPlanning.PropertyValueChanged -= planning_PropertyValueChanged;
				_displayPlanning = null;
			}
		}

        /// <summary>
        /// The name is cached on the first call. If SourcePlanning is null at that point, the empty
        /// string is cached and kept even after a planning is set.
        /// </summary>
        public override string ToString()
        {
            if (_displayName == null)
            {
                _displayName = (SourcePlanning != null) ? SourcePlanning.DisplayName : string.Empty;
            }
            
            return _displayName;
        }

        /// <summary>
        /// Snapshots the current target project and source planning, so later notification code
        /// reads the values as they were when preparation ran.
        /// </summary>
        internal void OnPrepareNotify()
        {
            RecipientProject = TargetProject;
            InitiatorPlanning = SourcePlanning;
        }

        #endregion
    }
}
