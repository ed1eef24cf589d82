/*
 * Defines a stored record that links a project, through ProjectId, to a message described by
 * category, subject, conversation header, entry id and message id, plus an optional numeric Type
 * and ObjectId. Each mapped value pairs a private field, tagged with its property-name constant,
 * with a virtual property. While the object is attached, that property's setter raises a
 * cancellable changing notification before it writes the field and a changed notification after.
 * An instance gets its key from a fresh Guid, may be tied to a parent through the parent
 * constructor, or is rebuilt from serialized data. Loading from the store goes through the loader
 * returned by GetLoader. ObjectType reads the nullable Type as an enum, and ProjectName is a plain
 * value held only in memory.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Marked serializable; the constructor taking SerializationInfo and StreamingContext is the
    /// one that rebuilds an instance from that data.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectEmailRelation))]
    public class ProjectEmailRelation : BusinessObjectBase
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the ProjectEmailRelation class.
        /// </summary>
        public ProjectEmailRelation()
        {
            // Every instance built this way starts with its own newly generated key. The
            // ProjectEmailRelationId setter is private, so code outside this class cannot replace
            // the key afterwards.
            _projectEmailRelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the default constructor first, so the key already exists by the time the
        /// parent link is set.
        /// </summary>
        public ProjectEmailRelation(BusinessObject parent)
            : this()
        {
            // The parent is attached only after the fields are initialised; the base class decides
            // what the link means.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the ProjectEmailRelation class with serialized data.
        /// </summary>
        public ProjectEmailRelation(SerializationInfo info, StreamingContext context)
            : base(info, context) 
        { 
            // Runs after the base constructor has restored the serialized fields, and forces the
            // state to Unchanged whatever state the base left behind.
            ObjectState = BusinessObjectState.Unchanged; 
        }
        
        #endregion
        

        /// <summary>
        /// Gets a loader to load instances of this type from the data store.
        /// </summary>
        public static BusinessObjectDataLoader<ProjectEmailRelation> GetLoader()
        {
            // A new model object is created on every call, and the loader it hands back is typed
            // to this class, so each call works with its own model instance.
            return new GarraToPMModel().GetLoader<ProjectEmailRelation>();
        }
        
        #region ProjectEmailRelationId

        /// <summary>
        /// The constant for the ProjectEmailRelationId property.
        /// </summary>
        public const string PROJECTEMAILRELATIONID_PROPERTYNAME = "ProjectEmailRelationId";

        /// <summary>
        /// The data field for the ProjectEmailRelationId property.
        /// </summary>
        [PropertyName(PROJECTEMAILRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectEmailRelationId;

        /// <summary>
        /// Gets the ProjectEmailRelationId value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_projectEmailRelationId")]
        [PromptName(PROJECTEMAILRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectEmailRelationId
        {
            // The getter returns the stored key directly; it has no lazy loading and raises no
            // events.
            get { return _projectEmailRelationId; }
            // The setter is private, so only code in this class can change the key, and it uses
            // the same notification sequence as the public properties below.
            private set
            {
                // The previous value is captured before the write because both event argument
                // objects report it next to the new value.
                Guid oldValue = _projectEmailRelationId;

                // Events are raised only when the object is attached and the value really differs.
                // A detached object, or an assignment of an equal Guid, just writes the field with
                // no notification.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(PROJECTEMAILRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A handler that sets Cancel stops the assignment completely: the field keeps
                    // its old value and no changed event follows.
                    if (oArgs.Cancel) return;
                }

                _projectEmailRelationId = value;

                // The test uses the oldValue captured before the write, so the changed event fires
                // only when this call actually altered the field.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(PROJECTEMAILRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region Category

        /// <summary>
        /// The constant for the Category property.
        /// </summary>
        public const string CATEGORY_PROPERTYNAME = "Category";

        /// <summary>
        /// The data field for the Category property.
        /// </summary>
        [PropertyName(CATEGORY_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _category;

        /// <summary>
        /// Gets or sets the Category value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_category")]
        [PromptName(CATEGORY_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String Category
        {
            get { return _category; }
            set
            {
                // Same capture, notify, write and notify sequence as the key, but this setter is
                // public.
                String oldValue = _category;

                // String != compares contents, not references. Writing "A" over an equal "A"
                // raises nothing, while changing null to "" counts as a change and raises both
                // events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(CATEGORY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // If the change is cancelled, Category keeps its earlier text and no changed
                    // notification is sent.
                    if (oArgs.Cancel) return;
                }

                _category = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CATEGORY_PROPERTYNAME, oldValue, value);
                    // Listeners receive the old and the new text together, after the field already
                    // holds the new value.
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region Subject

        /// <summary>
        /// The constant for the Subject property.
        /// </summary>
        public const string SUBJECT_PROPERTYNAME = "Subject";

        /// <summary>
        /// The data field for the Subject property.
        /// </summary>
        [PropertyName(SUBJECT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _subject;

        /// <summary>
        /// Gets or sets the Subject value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_subject")]
        [PromptName(SUBJECT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String Subject
        {
            get { return _subject; }
            set
            {
                String oldValue = _subject;

                // Subject follows the same attached-only rule: when detached it is written
                // silently, and when attached an equal value raises nothing.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(SUBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A cancelled Subject change returns before the write, leaving the field and
                    // any later events untouched.
                    if (oArgs.Cancel) return;
                }

                _subject = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(SUBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region ProjectId

        /// <summary>
        /// The constant for the ProjectId property.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        /// <summary>
        /// The data field for the ProjectId property.
        /// </summary>
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _projectId;

        /// <summary>
        /// Gets or sets the ProjectId value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            get { return _projectId; }
            // ProjectId is a non-nullable Guid, unlike ObjectId, so it can never hold null as a
            // value.
            set
            {
                Guid oldValue = _projectId;

                // Guid != compares values, so assigning a Guid equal to the current one raises no
                // events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A cancelled change leaves the relation pointing at the project it already
                    // had.
                    if (oArgs.Cancel) return;
                }

                _projectId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region ConversationHeader

        /// <summary>
        /// The constant for the ConversationHeader property.
        /// </summary>
        public const string CONVERSATIONHEADER_PROPERTYNAME = "ConversationHeader";

        /// <summary>
        /// The data field for the ConversationHeader property.
        /// </summary>
        [PropertyName(CONVERSATIONHEADER_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _conversationHeader;

        /// <summary>
        /// Gets or sets the ConversationHeader value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_conversationHeader")]
        [PromptName(CONVERSATIONHEADER_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String ConversationHeader
        {
            get { return _conversationHeader; }
            set
            {
                String oldValue = _conversationHeader;

                // Same notify-then-write sequence; string contents decide whether a change
                // occurred, as with Category.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(CONVERSATIONHEADER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // Returning here skips both the write and the changed event.
                    if (oArgs.Cancel) return;
                }

                _conversationHeader = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CONVERSATIONHEADER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region Type

        /// <summary>
        /// The constant for the Type property.
        /// </summary>
        public const string TYPE_PROPERTYNAME = "Type";

        /// <summary>
        /// The data field for the Type property.
        /// </summary>
        [PropertyName(TYPE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Int32? _type;

        /// <summary>
        /// Gets or sets the Type value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_type")]
        [PromptName(TYPE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Int32? Type
        {
            get { return _type; }
            set
            {
                // Nullable values compare with lifted !=: null equals null, and null differs from
                // every number.
                Int32? oldValue = _type;

                // Example: changing Type from null to 0 raises both events, while setting null
                // over null raises nothing.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(TYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // After a cancel, ObjectType below still reports whatever Type held before.
                    if (oArgs.Cancel) return;
                }

                _type = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(TYPE_PROPERTYNAME, oldValue, value);
                    // The changed event carries the boxed nullable old and new values.
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region ObjectId

        /// <summary>
        /// The constant for the ObjectId property.
        /// </summary>
        public const string OBJECTID_PROPERTYNAME = "ObjectId";

        /// <summary>
        /// The data field for the ObjectId property.
        /// </summary>
        [PropertyName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _objectId;

        /// <summary>
        /// Gets or sets the ObjectId value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_objectId")]
        [PromptName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ObjectId
        {
            get { return _objectId; }
            set
            {
                Guid? oldValue = _objectId;

                // Lifted comparison again: clearing an ObjectId that is already null raises no
                // events, while setting a Guid over null raises both.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // Cancel here leaves ObjectId at its previous value, which may still be null.
                    if (oArgs.Cancel) return;
                }

                _objectId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region EntryId

        /// <summary>
        /// The constant for the EntryId property.
        /// </summary>
        public const string ENTRYID_PROPERTYNAME = "EntryId";

        /// <summary>
        /// The data field for the EntryId property.
        /// </summary>
        [PropertyName(ENTRYID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _entryId;

        /// <summary>
        /// Gets or sets the EntryId value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_entryId")]
        [PromptName(ENTRYID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String EntryId
        {
            get { return _entryId; }
            set
            {
                String oldValue = _entryId;

                // EntryId is a string compared by contents, so only real text changes made while
                // attached are announced.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(ENTRYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A cancelled change keeps the previous EntryId.
                    if (oArgs.Cancel) return;
                }

                _entryId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(ENTRYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region MessageId

        /// <summary>
        /// The constant for the MessageId property.
        /// </summary>
        public const string MESSAGEID_PROPERTYNAME = "MessageId";

        /// <summary>
        /// The data field for the MessageId property.
        /// </summary>
        [PropertyName(MESSAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _messageId;

        /// <summary>
        /// Gets or sets the MessageId value for this ProjectEmailRelation.
        /// </summary>
        [FieldName("_messageId")]
        [PromptName(MESSAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String MessageId
        {
            get { return _messageId; }
            set
            {
                String oldValue = _messageId;

                // MessageId uses the same attached-only, cancellable notification steps as the
                // other string properties.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(MESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // Returning here skips both the write and the changed event.
                    if (oArgs.Cancel) return;
                }

                _messageId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(MESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion


        #region public methods/properties

        /// <summary>
        /// This read-only value is computed from Type on every read. It has no field, no attributes
        /// and no change events of its own.
        /// </summary>
        public ProjectEmailRelationTypes ObjectType
        {
            get
            {
                // A null Type falls back to Document. Any stored integer is cast straight to the
                // enum, so Type = 3 reads back as (ProjectEmailRelationTypes)3.
                if (Type.HasValue)
                    return (ProjectEmailRelationTypes) Type.Value;
                else
                    return ProjectEmailRelationTypes.Document;
            }
        }

        /// <summary>
        /// A plain auto-property with no mapping attributes and no change notifications, unlike the
        /// mapped properties above.
        /// </summary>
        public string ProjectName
        {
            get; set;
        }

        #endregion
    }
}
