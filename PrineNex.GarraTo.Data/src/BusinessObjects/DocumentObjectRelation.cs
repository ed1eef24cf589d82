/*
 * Links one document to one other business object by their Guid keys and exposes display values
 * taken from that linked object. The column setters share one pattern: when the instance is
 * attached and the value really changes, they raise a cancellable changing event, store the value,
 * then raise a changed event. RelatedObject finds the linked object lazily in the parent Project
 * by ObjectId and caches it, and DisplayName, TypeImage and TypeName read from it and cache their
 * own results. The parent therefore has to be set before these display properties are first read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
  #region Class DocumentObjectRelation
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(DocumentObjectRelation))]
	public class DocumentObjectRelation : BusinessObjectBase
	{
		#region Class Properties
		public const string DOCUMENTOBJECTRELATIONID_PROPERTYNAME = "DocumentObjectRelationId";
		[PropertyName(DOCUMENTOBJECTRELATIONID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private Guid _documentObjectRelationId;

		public const string DOCUMENTID_PROPERTYNAME = "DocumentId";
		[PropertyName(DOCUMENTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _documentId;

		public const string OBJECTID_PROPERTYNAME = "ObjectId";
		[PropertyName(OBJECTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _objectId;

		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _projectId;

		public const string WORKPACKAGEVIEW_PROPERTYNAME = "WorkPackageView";
		private WorkPackageView _workPackageView;

		#endregion Class Properties

		#region Custom Properties

		/// <summary>
		/// Filled either by the three-argument constructor or on the first successful RelatedObject
		/// lookup. Nothing here clears it when ObjectId changes, so a later ObjectId keeps the
		/// earlier cached object.
		/// </summary>
		private BusinessObject _relatedObject;
		private string _displayName;

    public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
		[PromptName(DISPLAYNAME_PROPERTYNAME)]
    public string DisplayName
    {
			get
			{
        // The value is cached even when it is String.Empty. If the related object cannot be
        // resolved on the first read, the name stays empty until the setter assigns one.
        if (_displayName == null)
				{
					_displayName = RelatedObject != null ? RelatedObject.ToString() : String.Empty;
				}
			  return _displayName;
			}
      set { _displayName = value; }
    }

    public const string TYPEIMAGE_PROPERTYNAME = "TypeImage";
    private Image _typeImage;
    [PromptName(TYPEIMAGE_PROPERTYNAME)]
    public Image TypeImage
    {
      get
      {
        // A null result is not cached, so the lookup runs again on each read until both Parent and
        // the related object are available.
        if (_typeImage == null && Parent != null && RelatedObject != null)
        {
          _typeImage = RelatedObject.GetMemberIcon();
        }
        return _typeImage;
      }
    }

    public const string TYPENAME_PROPERTYNAME = "TypeName";
    public string _typeName = null;
    [PromptName(TYPENAME_PROPERTYNAME)]
    public string TypeName
    {
      get
      {
        if (_typeName == null && RelatedObject != null)
				{
          // For a related Planning the key becomes "TYPE_PLANNING". The type's short class name is
          // upper-cased and prefixed before the resource lookup.
          string resourceKey = "TYPE_" + RelatedObject.GetType().Name.ToUpper();
          _typeName = ResourceManager.GetString(resourceKey);
        }
        return _typeName;
      }
    }

    /// <summary>
    /// Controls the Tag written onto DeleteButtonImage on every read.
    /// </summary>
    public bool IsCommandItem { get; set; }

    public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
    private Image _deleteButtonImage;

    [PromptName(DELETEBUTTONIMAGE_PROPERTYNAME)]
    public virtual Image DeleteButtonImage
    {
      get
      {
        if (_deleteButtonImage == null)
        {
					// Each instance gets its own Bitmap copy of the shared resource image, so
					// setting Tag below affects only this relation's image.
					_deleteButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("DELETE"));
        }

				// Tag is rewritten on every read, not just when the image is created, so it
				// follows the current IsCommandItem. It is true for ordinary items and false for
				// command items.
				if (_deleteButtonImage != null)
					_deleteButtonImage.Tag = !this.IsCommandItem;
        return _deleteButtonImage;
      }
    }


    /// <summary>
    /// True when the related object is a Planning with a PlanningSnapshotId, or a
    /// PlanningReservation whose Planning has one. It is also true when no related object can be
    /// resolved, including when the parent is not a Project.
    /// </summary>
    public bool IsSnapshotLink
    {
        get
        {
            var planning = RelatedObject as Planning;
            bool isSnapshotLink = planning != null ? planning.PlanningSnapshotId != null : false;

            if (!isSnapshotLink)
            {
                var reservation = RelatedObject as PlanningReservation;
                isSnapshotLink = reservation != null && reservation.Planning != null
                    ? reservation.Planning.PlanningSnapshotId != null
                    : false;
            }

            return isSnapshotLink || RelatedObject == null;
        }
    }

		#endregion Custom Properties

		#region Class Constructor

		public DocumentObjectRelation()
		{
			// Only these constructor chains assign a fresh key; the serialization constructor
			// keeps the key read from the stream.
			this._documentObjectRelationId = Guid.NewGuid();
		}

		public DocumentObjectRelation(BusinessObject parent)
			: this()
		{
			// The parent is set before the three-argument constructor assigns the related object
			// and ObjectId, so RelatedObject and the display properties can use it.
			this.SetParentBusinessObject(parent);
		}

		public DocumentObjectRelation(BusinessObject parent, BusinessObject relatedObject)
			: this(parent)
		{
			this._relatedObject = relatedObject;
			// relatedObject must not be null, because its PrimaryKeyValue is read here. ObjectId
			// is set through its property, so change events fire if the instance is already
			// attached.
			this.ObjectId = relatedObject.PrimaryKeyValue;
		}

		public DocumentObjectRelation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// After the base constructor restores the fields, the instance is marked Unmodified.
			base.ObjectState = BusinessObjectState.Unmodified;
		}
		#endregion Class Constructor

		public static BusinessObjectDataLoader<DocumentObjectRelation> GetLoader()
		{
			// Each call builds a new GarraToPMModel just to obtain the loader.
			return new GarraToPMModel().GetLoader<DocumentObjectRelation>();
		}

		#region Class Methods

		#region Columns

		[FieldName("_documentObjectRelationId")]
		[PromptName(DOCUMENTOBJECTRELATIONID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		public virtual Guid DocumentObjectRelationId
		{
			get { return _documentObjectRelationId; }
            private set
			{
				Guid oldValue = _documentObjectRelationId;
				// The setter is private, so only this class can change the key. Events are raised
				// only for attached instances whose value actually differs; a detached instance
				// assigns silently.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs("DocumentObjectRelationId", oldValue, value);
					OnPropertyValueChanging(e);
					// A cancelled changing event leaves the field untouched and no changed event
					// is raised.
					if (e.Cancel)
						return;
				}
				_documentObjectRelationId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("DocumentObjectRelationId", oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		[FieldName("_documentId")]
		[PromptName(DOCUMENTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual Guid DocumentId
		{
			get { return _documentId; }
			set
			{
				Guid oldValue = _documentId;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs("DocumentId", oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_documentId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("DocumentId", oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		[FieldName("_objectId")]
		[PromptName(OBJECTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual Guid ObjectId
		{
			get { return _objectId; }
			set
			{
				Guid oldValue = _objectId;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs("ObjectId", oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_objectId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("ObjectId", oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual Guid? ProjectId
		{
			get { return _projectId; }
			set
			{
				Guid? oldValue = _projectId;
				// Lifted Guid? comparison treats null and null as equal, so clearing an already
				// empty ProjectId raises no events.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs("ProjectId", oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_projectId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("ProjectId", oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		#endregion Columns

		#region Relations

		[FieldName("_workPackageView")]
		[NavigationInfo(WORKPACKAGEVIEW_PROPERTYNAME)]
		public virtual WorkPackageView WorkPackageView
		{
			get { return _workPackageView; }
      set
      {
        WorkPackageView oldValue = _workPackageView;
        // The object casts force a reference comparison, so assigning the same WorkPackageView
        // instance raises nothing. These are navigation-specific events, not the column ones.
        if (this.IsAttached && ((object)oldValue != (object)value))
        {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs("WorkPackageView", oldValue, value);
          OnNavigationPropertyValueChanging(e);
          if (e.Cancel)
            return;
        }

        _workPackageView = value;

        if (this.IsAttached && ((object)oldValue != (object)value))
        {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("WorkPackageView", oldValue, value);
          OnNavigationPropertyValueChanged(e);
        }
      }  
    }



    #endregion Relations

    #endregion Class Methods

    public BusinessObject RelatedObject
    {
      get
      {
        // The lookup order is Actions, WorkPackages, Plannings, every MindMap's Nodes in turn, and
        // then Documents. The first non-null hit wins, so a key present in two collections
        // resolves to the earlier one.
        if (_relatedObject == null)
				{
          Project parent = Parent as Project;
          if (parent == null)
          {
            // Returned without caching, so a later read after a Project parent is set will search
            // again.
            return null;
          }
          _relatedObject = parent.Actions[ObjectId];
          if (_relatedObject == null)
          {
            _relatedObject = parent.WorkPackages[ObjectId];
          }
          if (_relatedObject == null)
          {
            _relatedObject = parent.Plannings[ObjectId];
          }
          if (_relatedObject == null)
          {
						// The loop stops at the first mind map containing the key. If no map
						// matches, _relatedObject is still null for the Documents lookup.
						foreach (MindMap mindMap in parent.MindMaps)
            {
              _relatedObject = mindMap.Nodes[ObjectId];
              if (_relatedObject != null)
              {
                break;
              }
            }
					}

					if (_relatedObject == null)
					{
						_relatedObject = parent.Documents[ObjectId];
					}

        }
        return _relatedObject;
      }
    }
   


  }
  #endregion Class DocumentObjectRelation
}
