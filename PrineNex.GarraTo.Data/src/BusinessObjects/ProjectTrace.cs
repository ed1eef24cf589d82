using System;
using System.Runtime.Serialization;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Represents a new event in the project trace.
	/// </summary>
	[Serializable()]
	[DoNotObfuscateType()]
	[TableInfo(typeof(ProjectTrace))]
	public class ProjectTrace : BusinessObjectBase
	{
		#region Constants

		/// <summary>
		/// The name of the <see cref="ProjectTraceId"/> property as string.
		/// </summary>
		public const string PROJECTTRACEID_PROPERTYNAME = "ProjectTraceId";

		/// <summary>
		/// The name of the <see cref="ProjectId"/> property as string.
		/// </summary>
		public const string PROJECTID_PROPERTYNAME = "ProjectId";

		/// <summary>
		/// The name of the <see cref="BusinessObjectId"/> property as string.
		/// </summary>
		public const string BUSINESSOBJECTID_PROPERTYNAME = "BusinessObjectId";

		/// <summary>
		/// The name of the <see cref="ChangedByContactId"/> property as string.
		/// </summary>
		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

		/// <summary>
		/// The name of the <see cref="ChangedDateTime"/> property as string.
		/// </summary>
		public const string CHANGEDDATETIME_PROPERTYNAME = "ChangedDateTime";

		/// <summary>
		/// The name of the <see cref="ChangedObject"/> property as string.
		/// </summary>
		public const string CHANGEDOBJECT_PROPERTYNAME = "ChangedObject";

		/// <summary>
		/// The name of the <see cref="ChangedField"/> property as string.
		/// </summary>
		public const string CHANGEDFIELD_PROPERTYNAME = "ChangedField";

		/// <summary>
		/// The name of the <see cref="ChangedValueType"/> property as string.
		/// </summary>
		public const string CHANGEDVALUETYPE_PROPERTYNAME = "ChangedValueType";

		/// <summary>
		/// The name of the <see cref="ChangedValue"/> property as string.
		/// </summary>
		public const string CHANGEDVALUE_PROPERTYNAME = "ChangedValue";
		#endregion

		#region Instance Variables
		/// <summary>
		/// The primary key column; the parameterless constructor assigns a new Guid, so every trace
		/// has a key before it is saved.
		/// </summary>
		[PropertyName(PROJECTTRACEID_PROPERTYNAME),
			ColumnInfo(true, false)]
		private Guid _projectTraceId;
		[PropertyName(PROJECTID_PROPERTYNAME),
			ColumnInfo(false, false)]
		private Guid _projectId;
		/// <summary>
		/// Nullable column, left null for CustomExpand changes where no business object key is
		/// known.
		/// </summary>
		[PropertyName(BUSINESSOBJECTID_PROPERTYNAME),
			ColumnInfo(false, true)]
		private Guid? _businessObjectId;
		[PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME),
			ColumnInfo(false, false)]
		private Guid _changedByContactId;
		[PropertyName(CHANGEDDATETIME_PROPERTYNAME),
			ColumnInfo(false, false)]
		private DateTime _changedDateTime;
		[PropertyName(CHANGEDOBJECT_PROPERTYNAME),
			ColumnInfo(false, false)]
		private string _changedObject;
		[PropertyName(CHANGEDFIELD_PROPERTYNAME),
			ColumnInfo(false, false)]
		private string _changedField;
		[PropertyName(CHANGEDVALUETYPE_PROPERTYNAME),
			ColumnInfo(false, false)]
		private string _changedValueType;
		/// <summary>
		/// Nullable column, so a null or unreadable property value can still be stored.
		/// </summary>
		[PropertyName(CHANGEDVALUE_PROPERTYNAME),
			ColumnInfo(false, true)]
		private string _changedValue;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates an instance and initializes the private key field.
		/// </summary>
		public ProjectTrace()
		{
			//initialize defaults
			_projectTraceId = Guid.NewGuid();
		}

		///<summary>
		/// Creates an instance of the <see cref="T:ProjectTrace"/> class and sets the
		/// Parent business object.
		///</summary>
		///<param name="parent">Parent business object of this instance.</param>
		public ProjectTrace(BusinessObject parent) : this()
		{
			SetParentBusinessObject(parent);
		}

		///<summary>
		/// Creates an instance of the <see cref="T:ProjectTrace"/> class during deserialization.
		///</summary>
		///<param name="info">Serialization info object used during serialization</param>
		///<param name="context">Context serialization object used during serialization.</param>
		public ProjectTrace(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A deserialized trace is treated as an existing, unchanged record.
			ObjectState = BusinessObjectState.ExistingUnchanged;
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Returns a <see cref="BusinessObjectDataLoader{ProjectTrace}"/> for loading instances of this class.
		/// </summary>
		/// <returns>Object loader for business objects of type BusinessObject.</returns>
		public static BusinessObjectDataLoader<ProjectTrace> GetLoader()
		{
			// Each call builds a new model to obtain the loader, as in ProjectStatus.
			GarraToPMModel model = new GarraToPMModel();
			return model.GetLoader<ProjectTrace>();
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets a global, unique identifier (<see cref="System.Guid"/>) for the new event in the project trace. This is the table's primary key.
		/// </summary>
		[FieldName("_projectTraceId"),
		PromptName(PROJECTTRACEID_PROPERTYNAME),
		ColumnInfo(true, false)]
		public virtual Guid ProjectTraceId
		{
			get
			{
				return _projectTraceId;
			}
			private set
			{
				Guid oldValue = _projectTraceId;
				// Events fire only when attached and the key actually changes; a cancelled change
				// keeps the old key.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(PROJECTTRACEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_projectTraceId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(PROJECTTRACEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets or sets a global, unique identifier (<see cref="System.Guid"/>) for the Project, which this event applies to.
		/// </summary>
		[FieldName("_projectId"),
		PromptName(PROJECTID_PROPERTYNAME),
		ColumnInfo(false, false)]
		public virtual Guid ProjectId
		{
			get
			{
				return _projectId;
			}
			set
			{
				Guid oldValue = _projectId;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_projectId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets or sets a global, unique identifier (<see cref="System.Guid"/>) for the Business Object, which this event applies to.
		/// </summary>
		[FieldName("_businessObjectId"),
		PromptName(BUSINESSOBJECTID_PROPERTYNAME),
		ColumnInfo(false, true)]
		public virtual Guid? BusinessObjectId
		{
			get
			{
				return _businessObjectId;
			}
			set
			{
				Guid? oldValue = _businessObjectId;
				// Nullable comparison: null to null raises no events, while null to a Guid or a
				// Guid to null does.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_businessObjectId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets or sets a global, unique identifier (<see cref="System.Guid"/>) for the Contact, which has provoked the change to this event.
		/// </summary>
		[FieldName("_changedByContactId"),
		PromptName(CHANGEDBYCONTACTID_PROPERTYNAME),
		ColumnInfo(false, false)]
		public virtual Guid ChangedByContactId
		{
			get
			{
				return _changedByContactId;
			}
			set
			{
				Guid oldValue = _changedByContactId;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedByContactId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets the date and time of this change on the business object. Coordinated Universal Time (UTC) is used.
		/// </summary>
		[FieldName("_changedDateTime"),
		PromptName(CHANGEDDATETIME_PROPERTYNAME),
		ColumnInfo(false, false)]
		public virtual DateTime ChangedDateTime
		{
			get
			{
				return _changedDateTime;
			}
			set
			{
				DateTime oldValue = _changedDateTime;
				// Any change in ticks counts as a change, including one that differs only in
				// Kind-independent value comparison.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedDateTime = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets the type of the business object that has changed.
		/// </summary>
		[FieldName("_changedObject"),
		PromptName(CHANGEDOBJECT_PROPERTYNAME),
		ColumnInfo(false, false, 255)]
		public virtual string ChangedObject
		{
			get
			{
				return _changedObject;
			}
			set
			{
				string oldValue = _changedObject;
				// String comparison is by value, so assigning identical text raises no events. The
				// column holds up to 255 characters.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDOBJECT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedObject = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDOBJECT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets the name of the business object field that has changed.
		/// </summary>
		[FieldName("_changedField"),
		PromptName(CHANGEDFIELD_PROPERTYNAME),
		ColumnInfo(false, false, 255)]
		public virtual string ChangedField
		{
			get
			{
				return _changedField;
			}
			set
			{
				string oldValue = _changedField;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDFIELD_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedField = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDFIELD_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets the type of field that has changed.
		/// </summary>
		[FieldName("_changedValueType"),
		PromptName(CHANGEDVALUETYPE_PROPERTYNAME),
		ColumnInfo(false, false, 255)]
		public virtual string ChangedValueType
		{
			get
			{
				return _changedValueType;
			}
			set
			{
				string oldValue = _changedValueType;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDVALUETYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedValueType = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDVALUETYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// Gets the value of the business object field that has changed.
		/// </summary>
		[FieldName("_changedValue"),
		PromptName(CHANGEDVALUE_PROPERTYNAME),
		ColumnInfo(false, true)]
		public virtual string ChangedValue
		{
			get
			{
				return _changedValue;
			}
			set
			{
				string oldValue = _changedValue;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(CHANGEDVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_changedValue = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(CHANGEDVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Creates an event for the business object's property and sets the changer automatically.
		/// </summary>
		/// <param name="pInfo">Property that has changed.</param>
		/// <param name="businessObject">Business object that has the changed property.</param>
		public ProjectTrace(PropertyInfo pInfo, object businessObject)
			: this()
		{
			// The ReflectedType name and property name recorded below are what Equals later
			// matches against a PropertyInfo, so these two stores and Equals must stay in step.
			this._changedValueType = pInfo.PropertyType.ToString();

			// For a CustomExpand, the object and field names come from the expand itself and
			// BusinessObjectId stays null; every other object must be a BusinessObject or the cast
			// below throws InvalidCastException.
			if (businessObject is CustomExpand)
			{
				CustomExpand expand = businessObject as CustomExpand;
				this._changedObject = expand.ExpandObject;
				this._changedField = expand.DisplayName;
			}
			else
			{
				this._changedObject = pInfo.ReflectedType.Name;
				this._changedField = pInfo.Name;
				// Set through the property, not the field, so the changing and changed events fire
				// if this new trace is already attached.
				this.BusinessObjectId = ((BusinessObject)businessObject).PrimaryKeyValue;
			}

			// Stored in UTC, as ChangedDateTime documents; with no current contact,
			// ChangedByContactId stays Guid.Empty.
			this._changedDateTime = DateTime.Now.ToUniversalTime();

			Contact changer = Contact.CurrentContact;
			if (changer != null)
				this._changedByContactId = changer.ContactId;

			// The value is captured last, after the property has been assigned, so the trace
			// records the new value, not the old one.
			SetValue(pInfo, businessObject);

		}


		/// <summary>
		/// Overridden only to keep the base hash code together with the Equals override; a trace
		/// equal to a PropertyInfo under Equals does not share its hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current
		/// <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see
		/// cref="T:System.Object"/>.
		/// </param>
		public override bool Equals(object obj)
		{
			// A trace counts as equal to a PropertyInfo when it records a change to that same
			// property on the same reflected type, which lets a list find an existing trace for a
			// property. A CustomExpand trace matches only if its ExpandObject and DisplayName
			// happen to equal those names.
			if (obj is PropertyInfo)
			{
				PropertyInfo pInfo = obj as PropertyInfo;
				return ChangedField == pInfo.Name && ChangedObject == pInfo.ReflectedType.Name;
			}
			return base.Equals(obj);
		}
		#endregion
		#region	Internal Methods

		/// <summary>
		/// Stores the current value of the business object's property as the changed value.
		/// </summary>
		internal void SetValue(PropertyInfo pInfo, object businessObject)
		{
			// A property without a getter, or one whose value is null, is stored as a null
			// ChangedValue, which the column allows; every other value is kept as its ToString
			// text.
			object currentValue = pInfo.CanRead
				? pInfo.GetValue(businessObject, null)
				: null;

			this._changedValue = currentValue != null ? currentValue.ToString() : null;
		}
		#endregion
	}
}
