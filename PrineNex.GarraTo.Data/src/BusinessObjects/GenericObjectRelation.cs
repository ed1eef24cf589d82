/*
 * Holds a stored link between an object id and a related object id, optionally scoped to a
 * project, keyed by its own Guid that is generated on construction. Each mapped setter raises a
 * cancellable changing notification and then a changed notification through the base class, but
 * only when the object is attached and the value really differs. The display properties are
 * unmapped and lazy: RelatedObject looks the id up in the parent project's collections and caches
 * the hit, while DisplayName, TypeImage and TypeName build on it and cache their own results.
 * Setting RelatedObjectId does not reset any of these caches.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region class GenericObjectRelation : BusinessObjectBase

    [global::System.Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(GenericObjectRelation))]
    public class GenericObjectRelation : BusinessObjectBase
    {
        #region Factory Methods

        /// <summary>
        /// A new model instance is created on every call, so each loader comes from its own model.
        /// </summary>
        public static BusinessObjectDataLoader<GenericObjectRelation> GetLoader()
        {
            return new GarraToPMModel().GetLoader<GenericObjectRelation>();
        }

        #endregion

        #region Primitive Properties

        public const string GENERICOBJECTRELATIONID_PROPERTYNAME = "GenericObjectRelationId";
        /// <summary>
        /// In this class, only the key field passes true as the first ColumnInfo argument, and only
        /// the Guid? fields pass true as the second.
        /// </summary>
        [PropertyName(GENERICOBJECTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _genericObjectRelationId;
        [FieldName("_genericObjectRelationId")]
        [PromptName(GENERICOBJECTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid GenericObjectRelationId
        {
            get { return _genericObjectRelationId; }
            // The setter is private, and the constructor writes the backing field directly, so
            // assigning the generated id raises no notifications.
            private set
            {
                var oldValue = _genericObjectRelationId;
                // Detached objects take the value silently. An assignment that leaves the value
                // unchanged also raises nothing.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(GENERICOBJECTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A cancelled change returns before the assignment, so the field keeps its old
                    // value and no changed notification follows.
                    if (e.Cancel)
                        return;
                }
                _genericObjectRelationId = value;
                if (IsAttached && oldValue != value)
                {
                    // The changed notification is raised after the assignment, so handlers already
                    // read the new value.
                    var e = new BusinessObjectPropertyValueChangedEventArgs(GENERICOBJECTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _projectId;
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                var oldValue = _projectId;
                // Lifted Guid? comparison: null to a Guid counts as a change, while null to null
                // does not.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _projectId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        [PropertyName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _objectId;
        [FieldName("_objectId")]
        [PromptName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ObjectId
        {
            // Non-nullable; it stays Guid.Empty until it is assigned.
            get { return _objectId; }
            set
            {
                var oldValue = _objectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _objectId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string RELATEDOBJECTID_PROPERTYNAME = "RelatedObjectId";
        [PropertyName(RELATEDOBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _relatedObjectId;
        [FieldName("_relatedObjectId")]
        [PromptName(RELATEDOBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid RelatedObjectId
        {
            get { return _relatedObjectId; }
            set
            {
                // Changing this id leaves _relatedObject and the derived caches untouched, so
                // values read earlier are still returned.
                var oldValue = _relatedObjectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(RELATEDOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _relatedObjectId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(RELATEDOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Null means not resolved yet. A failed search also leaves null, so every read of
        /// RelatedObject repeats the full search until a match is found.
        /// </summary>
        private BusinessObject _relatedObject;
        public BusinessObject RelatedObject
        {
            get
            {
                if (_relatedObject == null)
                {
                    // Assumes the parent is a Project; with no parent, or a parent of another
                    // type, nothing is searched and the result stays null.
                    var parent = Parent as Project;
                    if (parent == null)
                        return null;

                    // The lookups run in a fixed order: actions, work packages, plannings,
                    // documents, budgets and their positions, then mind maps and their nodes. The
                    // first non-null result wins, and null is treated as not found.
                    _relatedObject = parent.Actions[RelatedObjectId];
                    
                    if (_relatedObject == null)
                        _relatedObject = parent.WorkPackages[RelatedObjectId];

                    if (_relatedObject == null)
                        _relatedObject = parent.Plannings[RelatedObjectId];

                    if (_relatedObject == null)
                        _relatedObject = parent.Documents[RelatedObjectId];

                    if (_relatedObject == null)
                    {
                        _relatedObject = parent.Budgets[RelatedObjectId];
                        if (_relatedObject == null)
                        {
                            // Positions are scanned only after the direct budget lookup misses. If
                            // no budget holds the id, the last iteration leaves null.
                            foreach (Budget budget in parent.Budgets)
                            {
                                _relatedObject = budget.Positions[RelatedObjectId];

                                if (_relatedObject != null)
                                    break;
                            }
                        }
                    }

                    if (_relatedObject == null)
                    {
                        _relatedObject = parent.MindMaps[RelatedObjectId];

                        if (_relatedObject == null)
                        {
                            // The same nested fallback as for budgets: each mind map's nodes are
                            // searched, and the loop stops at the first node found.
                            foreach (MindMap mindMap in parent.MindMaps)
                            {
                                _relatedObject = mindMap.Nodes[RelatedObjectId];

                                if (_relatedObject != null)
                                    break;
                            }
                        }
                    }
                }

                return _relatedObject;
            }
        }

        private string _displayName;
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        public string DisplayName
        {
            get 
            {
                if (_displayName == null)
                    _displayName = (RelatedObject != null) ? RelatedObject.ToString() : string.Empty;

                return _displayName; 
            }
            set
            {
                // Any value overrides the computed name. Assigning null makes the next read
                // recompute it from RelatedObject.
                _displayName = value;
            }
        }

        private Image _typeImage;
        public const string TYPEIMAGE_PROPERTYNAME = "TypeImage";
        [PromptName(TYPEIMAGE_PROPERTYNAME)]
        public Image TypeImage
        {
            get 
            {
                // A parent is required as well as a resolved object. Until both exist the result
                // stays null and is retried on the next read.
                if (_typeImage == null && !ReferenceEquals(Parent, null) && !ReferenceEquals(RelatedObject, null))
                    _typeImage = RelatedObject.GetMemberIcon();

                return _typeImage; 
            }
        }

        public string _typeName;
        public const string TYPENAME_PROPERTYNAME = "TypeName";
        [PromptName(TYPENAME_PROPERTYNAME)]
        public string TypeName
        {
            get
            {
                if (_typeName == null && RelatedObject != null)
                {
                    // A related object of type Budget, for example, gives the resource key
                    // "TYPE_BUDGET".
                    var prompt = "TYPE_" + RelatedObject.GetType().Name.ToUpper();

                    // If the lookup returns null, nothing is cached and the next read performs it
                    // again.
                    _typeName =  ResourceManager.GetString(prompt);
                }

                return _typeName; 
            }
        }

        private Image _deleteButtonImage;
        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        [PromptName(DELETEBUTTONIMAGE_PROPERTYNAME)]
        public virtual Image DeleteButtonImage
        {
            get
            {
                if (_deleteButtonImage == null)
                    _deleteButtonImage = new Bitmap(PrineNex.Common.Resources.IQResourceManager.ImagesResources.GetImage("DELETE"));

                if (_deleteButtonImage != null)
                    _deleteButtonImage.Tag = !ReferenceEquals(Parent, null);

                return _deleteButtonImage;
            }

        }

        #endregion

        #region Reference Properties

        #endregion

        #region Collection Properties

        #endregion

        #region Constructors

        public GenericObjectRelation() : base()
        {
            // Each new instance gets a fresh key before any parent is assigned.
            _genericObjectRelationId = Guid.NewGuid();
        }

        public GenericObjectRelation(BusinessObject parent) : this()
        {
            // Chaining to this() ensures the id exists before the parent is set.
            SetParentBusinessObject(parent);
        }

        public GenericObjectRelation(BusinessObject parent, BusinessObject relatedObject) : this(parent)
        {
            // The cache is filled first, so RelatedObject returns this instance without searching.
            // relatedObject must be non-null and its PrimaryKeyValue must box a Guid, otherwise
            // this throws NullReferenceException or InvalidCastException.
            _relatedObject = relatedObject;
            this.RelatedObjectId = (Guid) relatedObject.PrimaryKeyValue;
        }
        /// <summary>
        /// This constructor does not chain to this(), so no new id is generated; the key comes from
        /// the serialized data.
        /// </summary>
        public GenericObjectRelation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // A deserialized object starts as Unchanged, so it is not treated as new or modified.
            this.ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Deciding Functions for Data Binding

        #endregion

    }

    #endregion
}
