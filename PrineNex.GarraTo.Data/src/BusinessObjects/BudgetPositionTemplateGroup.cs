using System;
using System.Runtime.Serialization;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Entity type for BudgetPositionTemplateGroup.
	/// This class was automatically generated and should not be modified.
	/// You should overwrite the ToString () method for a more meaningful text value.
	/// </summary>
	[TableInfo(typeof(BudgetPositionTemplateGroup), true)]
	[Serializable]
	[DoNotObfuscateType]
	public class BudgetPositionTemplateGroup : BusinessObjectBase
	{

		#region Properties

		#region BudgetPositionTemplateGroupId

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplateGroupId"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATEGROUPID_PROPERTYNAME = "BudgetPositionTemplateGroupId";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(BUDGETPOSITIONTEMPLATEGROUPID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private System.Guid _budgetPositionTemplateGroupId;

		/// <summary>
		/// Gets or sets the value of <see cref="BudgetPositionTemplateGroupId" />.
		/// </summary>
		[FieldName("_budgetPositionTemplateGroupId")]
		[PromptName(BUDGETPOSITIONTEMPLATEGROUPID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		public virtual System.Guid BudgetPositionTemplateGroupId
		{
			// The key is set in the default constructor and the setter is private, so once built
			// the key changes only through the data layer.
			get { return _budgetPositionTemplateGroupId; }
			private set {

				System.Guid oldValue = _budgetPositionTemplateGroupId;
				// Notifications fire only while attached and only when the key really changes.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATEGROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					// A cancelled change leaves the old key in place and raises no changed
					// notification.
					if (e.Cancel)
						return;
				}

				_budgetPositionTemplateGroupId = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATEGROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region BudgetPositionTemplateId

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplateId"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATEID_PROPERTYNAME = "BudgetPositionTemplateId";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.Guid _budgetPositionTemplateId;

		/// <summary>
		/// Gets or sets the value of <see cref="BudgetPositionTemplateId" />.
		/// </summary>
		[FieldName("_budgetPositionTemplateId")]
		[PromptName(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.Guid BudgetPositionTemplateId
		{
			get { return _budgetPositionTemplateId; }
			set {

				System.Guid oldValue = _budgetPositionTemplateId;
				// The template id is what ties the relation to its template; changing it while
				// attached raises the notifications, which a handler can cancel.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_budgetPositionTemplateId = value;
				// The field is written between the two notifications, so changing handlers read
				// the old id and changed handlers read the new one.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region GroupId

		/// <summary>
		/// The name of the <see cref="GroupId"/> property.
		/// </summary>
		public const string GROUPID_PROPERTYNAME = "GroupId";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.Guid _groupId;

		/// <summary>
		/// Gets or sets the value of <see cref="GroupId" />.
		/// </summary>
		[FieldName("_groupId")]
		[PromptName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.Guid GroupId
		{
			get { return _groupId; }
			// The group id is the other half of the relation; removing a group from a template
			// finds relations by this value.
			set {

				System.Guid oldValue = _groupId;
				// An equal group id raises no notification, so reassigning the same group is not
				// recorded as a change.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_groupId = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region LockedBySid

		/// <summary>
		/// The name of the <see cref="LockedBySid"/> property.
		/// </summary>
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _lockedBySid;

		/// <summary>
		/// Gets or sets the value of <see cref="LockedBySid" />.
		/// </summary>
		[FieldName("_lockedBySid")]
		[PromptName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(false,true,255)]
		public override string LockedBySid
		{
			// This lock field has no change notifications, so setting it never marks the relation
			// as changed.
			get { return _lockedBySid; }
			set { _lockedBySid = value; }
		}

		#endregion

		#region BudgetPositionTemplate

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplate"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATE_PROPERTYNAME = "BudgetPositionTemplate";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		private BudgetPositionTemplate _budgetPositionTemplate;

		/// <summary>
		/// Gets or sets the value of
		/// <see cref="BudgetPositionTemplate" />.
		/// </summary>
		[FieldName("_budgetPositionTemplate")]
		[NavigationInfo("BudgetPositionTemplate")]
		public virtual BudgetPositionTemplate BudgetPositionTemplate
		{
			// This reference is separate from BudgetPositionTemplateId; setting one does not
			// update the other.
			get { return _budgetPositionTemplate; }
			set {

				BudgetPositionTemplate oldValue = _budgetPositionTemplate;
				// Objects compare by reference here, so assigning another instance with the same
				// key still counts as a change.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATE_PROPERTYNAME, oldValue, value);
					// The navigation variants of the notifications are used here, so handlers can
					// tell a reference change from a column change.
					OnNavigationPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_budgetPositionTemplate = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATE_PROPERTYNAME, oldValue, value);
					OnNavigationPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplateGroup"/> class. 
		/// This is the default constructor.
		/// </summary>
		public BudgetPositionTemplateGroup()
		{

			// Every new relation gets its own key; the deserializing constructor keeps the stored
			// key.
			_budgetPositionTemplateGroupId = Guid.NewGuid();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplateGroup"/> class.
		/// </summary>
		/// <param name="parent">The parent business object.</param>
		public BudgetPositionTemplateGroup(BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplateGroup"/> class.
		/// </summary>
		public BudgetPositionTemplateGroup(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// A deserialized relation is marked unchanged, so it is not saved again as new.
			ObjectState = BusinessObjectState.Unchanged;
		}

		#endregion

		#region Methods - public

		/// <summary>
		/// Returns the data loader for this business object.
		/// </summary>
		/// <returns>The data loader for this business object.</returns>
		public static BusinessObjectDataLoader<BudgetPositionTemplateGroup> GetLoader()
		{
			// A new model instance is created on every call to get the loader.
			GarraToPMModel model = new GarraToPMModel();
			return model.GetLoader<BudgetPositionTemplateGroup>();
		}
		#endregion

	}
}
