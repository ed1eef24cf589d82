/*
 * Represents one row of a database view that joins each project-contact relation with columns from
 * its Project and its Contact, and turns property edits into change notifications. The
 * ViewMetaData text defines that view, each private field names its property through PropertyName,
 * and each property points back at its field through FieldName. Every setter follows one sequence:
 * compare with the old value, raise a cancellable changing event, store, then raise a changed
 * event, with events raised only while the object is attached. New rows get a fresh relation id,
 * deserialized rows are marked Clean, and an implicit operator turns a row into a
 * ProjectContactRelation that keeps the row's object state and data model.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Both joins are inner joins, so a relation whose project or contact has no matching row
	/// produces no row in this view. Project and Contact each have an ImageId column; aliasing the
	/// contact's one as ContactImageId keeps the two apart, and they map to the ImageId property
	/// (project image) and the ContactImageId property (contact image). Each of the twelve selected
	/// columns has a property and a property-name constant of the same name below, so adding a
	/// column to the view text needs both.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(ProjectContactView), false, true)]
    [ViewMetaData(@"
                VIEW $ProjectContactView$ AS SELECT
                $ProjectContactRelation$.$ProjectContactRelationId$,
                $ProjectContactRelation$.$ContactId$,
                $ProjectContactRelation$.$ProjectId$,
                $ProjectContactRelation$.$ContactType$,
                $ProjectContactRelation$.$OrdinalPosition$,
                $Project$.$IsArchived$,
                $Project$.$IsRecycled$, 
                $Project$.$CreatedByContactId$,
                $Project$.$CreatedDateTime$,
                $Project$.$ImageId$,
                $Contact$.$DisplayName$,
                $Contact$.$ImageId$ as $ContactImageId$
                FROM $Project$
                    INNER JOIN $ProjectContactRelation$ ON $Project$.$ProjectId$ = $ProjectContactRelation$.$ProjectId$
                    INNER JOIN $Contact$ ON $ProjectContactRelation$.$ContactId$ = $Contact$.$ContactId$")]
    [ExpandTableName("CustomExpand", typeof(Project))]
    public class ProjectContactView : BusinessObjectBase
    {
        #region Constructors

        /// <summary>
        /// Gives every new instance a non-empty key at once, before it is loaded or saved, by
        /// writing the field directly so no change events fire.
        /// </summary>
        public ProjectContactView()
        {
            _projectContactRelationId = Guid.NewGuid();
       }

        /// <summary>
        /// Chains to the parameterless constructor first, so the new relation id already exists
        /// when the parent is attached.
        /// </summary>
        public ProjectContactView(BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so no fresh id is generated and the
        /// field values come from the base deserialization. Setting the state to Clean afterwards
        /// makes a deserialized row start out unmodified.
        /// </summary>
        public ProjectContactView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion // Constructors

        #region Public Constants

        /// <summary>
        /// These strings match the PropertyName attributes and are the names passed in the change
        /// event arguments, so renaming a property means changing its constant, its attributes and
        /// the view column together.
        /// </summary>
        public const string PROJECTCONTACTRELATIONID_PROPERTYNAME = "ProjectContactRelationId";
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        public const string CONTACTTYPE_PROPERTYNAME = "ContactType";
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
        public const string CONTACTIMAGEID_PROPERTYNAME = "ContactImageId";
        public const string IMAGEID_PROPERTYNAME = "ImageId";

        #endregion // Public Constants

        #region Public Static Methods

        #region GetLoader
        /// <summary>
		/// Returns a BusinessObjectDataLoader for the ProjectContactView business object type.
		/// </summary>
		/// <returns>BusinessObjectDataLoader for the business object type.</returns>
        public static BusinessObjectDataLoader<ProjectContactView> GetLoader()
		{
		    // A new GarraToPMModel is built on each call, and the loader comes from that instance.
		    return new GarraToPMModel().GetLoader<ProjectContactView>();
		}
		#endregion

		#endregion // Public Static Methods


		#region Public Members

        #region ProjectContactRelationId

		/// <summary>
		/// Among all members here, ColumnInfo has a true first argument only on this field and its
		/// property. The second argument is true exactly on the members whose type is nullable or
		/// string.
		/// </summary>
		[PropertyName("ProjectContactRelationId")]
        [ColumnInfo(true, false)]
		private Guid _projectContactRelationId;

		/// <summary>
		/// ProjectContactRelationId.
		/// </summary>
		[FieldName("_projectContactRelationId")]
		[PromptName("ProjectContactRelationId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectContactRelationId
        {
            get
            {
                return _projectContactRelationId;
            }
            // The setter is private, so outside code cannot change the key through this property;
            // the constructors write the field directly instead.
            private set
            {
                Guid originalValue = _projectContactRelationId;
                // Events fire only when the object is attached and the value really changes. When
                // it is detached, or the new value equals the old one, the field is written and
                // nothing is raised.
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCONTACTRELATIONID_PROPERTYNAME, originalValue, value);
                    // The changing event runs before the field is written, so its handlers still
                    // see the old value on the object and get both values in the arguments.
                    OnPropertyValueChanging(args);
                    // A handler that sets Cancel stops the setter here: the field keeps its old
                    // value and no changed event follows.
                    if (args.Cancel) return;
                }

                // Example: while attached, going from key A to key B raises changing with (A, B),
                // stores B, then raises changed with (A, B).
                _projectContactRelationId = value;

                // The check repeats the attached and inequality test against the saved original
                // value, so the changed event pairs with the changing event that passed without a
                // cancel.
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCONTACTRELATIONID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
		#endregion

        #region ContactId

        [PropertyName("ContactId")]
        [ColumnInfo(false, false)]
        private Guid _contactId;

        /// <summary>
        /// ContactId.
        /// </summary>
        [FieldName("_contactId")]
        [PromptName("ContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get
            {
                return _contactId;
            }
            // Unlike the key, this setter is public; it uses the same attached and inequality
            // checks, cancel point and event order as the key setter.
            set
            {
                var originalValue = _contactId;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _contactId = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region ProjectId

        [PropertyName("ProjectId")]
        [ColumnInfo(false, false)]
        private Guid _projectId;

        /// <summary>
        /// ProjectId.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                var originalValue = _projectId;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _projectId = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region ContactType

        /// <summary>
        /// An int column; its setter follows the same notify, cancel and store sequence, keyed by
        /// the ContactType constant.
        /// </summary>
        [PropertyName("ContactType")]
        [ColumnInfo(false, false)]
        private int _contactType;

        /// <summary>
        /// ContactType.
        /// </summary>
        [FieldName("_contactType")]
        [PromptName("ContactType", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int ContactType
        {
            get
            {
                return _contactType;
            }
            set
            {
                var originalValue = _contactType;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTTYPE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _contactType = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTTYPE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region OrdinalPosition

        /// <summary>
        /// Same setter sequence as the other int column. An unchanged position raises no events, so
        /// writing the same value again is quiet.
        /// </summary>
        [PropertyName("OrdinalPosition")]
        [ColumnInfo(false, false)]
        private int _ordinalPosition;

        /// <summary>
        /// OrdinalPosition.
        /// </summary>
        [FieldName("_ordinalPosition")]
        [PromptName("OrdinalPosition", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int OrdinalPosition
        {
            get
            {
                return _ordinalPosition;
            }
            set
            {
                var originalValue = _ordinalPosition;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _ordinalPosition = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region IsArchived

        /// <summary>
        /// Non-nullable here while IsRecycled below is nullable, matching the false and true second
        /// arguments of their ColumnInfo attributes.
        /// </summary>
        [PropertyName("IsArchived")]
        [ColumnInfo(false, false)]
        private bool _isArchived;

        /// <summary>
        /// IsArchived.
        /// </summary>
        [FieldName("_isArchived")]
        [PromptName("IsArchived", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual bool IsArchived
        {
            get
            {
                return _isArchived;
            }
            set
            {
                var originalValue = _isArchived;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isArchived = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region IsRecycled

        [PropertyName("IsRecycled")]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;

        /// <summary>
        /// IsRecycled.
        /// </summary>
        [FieldName("_isRecycled")]
        [PromptName("IsRecycled", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual bool? IsRecycled
        {
            get
            {
                return _isRecycled;
            }
            set
            {
                var originalValue = _isRecycled;
                // The lifted inequality on bool? treats null as a distinct value: null to false,
                // or true to null, counts as a change and raises both events, while null to null
                // does not.
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isRecycled = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

		#region DisplayName

        [PropertyName("DisplayName")]
        [ColumnInfo(false, true)]
        private string _displayName;

        /// <summary>
        /// DisplayName.
        /// </summary>
        [FieldName("_displayName")]
        [PromptName("DisplayName", null, false, false)]
        [ColumnInfo(false, true, 255)]
        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                var originalValue = _displayName;
                // String inequality compares contents, so assigning an equal but separate string
                // raises no events; null to an empty string does count as a change.
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _displayName = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region CreatedByContactId

        /// <summary>
        /// Same sequence as ContactId, keyed by the CreatedByContactId constant.
        /// </summary>
        [PropertyName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        private Guid _createdByContactId;

        /// <summary>
        /// CreatedByContactId.
        /// </summary>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get
            {
                return _createdByContactId;
            }
            set
            {
                var originalValue = _createdByContactId;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _createdByContactId = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region CreatedDateTime

        [PropertyName("CreatedDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _createdDateTime;

        /// <summary>
        /// CreatedDateTime.
        /// </summary>
        [FieldName("_createdDateTime")]
        [PromptName("CreatedDateTime", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? CreatedDateTime
        {
            get
            {
                return _createdDateTime;
            }
            set
            {
                var originalValue = _createdDateTime;
                // DateTime equality compares ticks only, so two values with the same ticks and a
                // different Kind count as equal and raise no events. Null against any value counts
                // as a change.
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _createdDateTime = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region ContactImageId

        /// <summary>
        /// Holds the contact's image id, read from the aliased view column; it is separate from
        /// ImageId, which is the project's.
        /// </summary>
        [PropertyName("ContactImageId")]
        [ColumnInfo(false, true)]
        private Guid? _contactImageId;

        /// <summary>
        /// ContactImageId.
        /// </summary>
        [FieldName("_contactImageId")]
        [PromptName("ContactImageId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ContactImageId
        {
            get
            {
                return _contactImageId;
            }
            set
            {
                var originalValue = _contactImageId;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTIMAGEID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _contactImageId = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTIMAGEID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        #region ImageId

        /// <summary>
        /// Holds the project's image id; the contact's image lives in ContactImageId, and both are
        /// nullable.
        /// </summary>
        [PropertyName("ImageId")]
        [ColumnInfo(false, true)]
        private Guid? _imageId;

        /// <summary>
        /// ImageId.
        /// </summary>
        [FieldName("_imageId")]
        [PromptName("ImageId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ImageId
        {
            get
            {
                return _imageId;
            }
            set
            {
                var originalValue = _imageId;
                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(IMAGEID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _imageId = value;

                if (IsAttached && originalValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(IMAGEID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion
        #endregion // Public Members

        #region Public Operators

        /// <summary>
        /// Because the conversion is implicit, assigning a view row to a ProjectContactRelation
        /// variable runs this code without any cast. A null row throws instead of converting to
        /// null, since its members are read during the conversion.
        /// </summary>
        public static implicit operator ProjectContactRelation(ProjectContactView relation)
        {
            // The view's values are copied onto a fresh ProjectContactRelation instance; the false
            // argument is passed through to Copy as shown.
            var relation2 = relation.Copy<ProjectContactRelation>(new ProjectContactRelation(), false);
            // State and data model are set after the copy so the result carries the row's tracking
            // state and model.
            relation2.ObjectState = relation.ObjectState;
            relation2.SetDataModel(relation.DataModel);
            return relation2;
        }

        #endregion
    }
}
