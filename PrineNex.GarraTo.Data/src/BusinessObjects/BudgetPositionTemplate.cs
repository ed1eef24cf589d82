using System;
using System.Linq;
using System.Runtime.Serialization;

using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Entity type for BudgetPositionTemplate.
	/// This class was automatically generated and should not be modified.
	/// You should overwrite the ToString () method for a more meaningful text value.
	/// </summary>
	[TableInfo(typeof(BudgetPositionTemplate), true)]
	[Serializable]
	[DoNotObfuscateType]
	public class BudgetPositionTemplate : BusinessObjectBase, IComparable<BudgetPositionTemplate>
	{

		#region Properties

		#region BudgetPositionTemplateId

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplateId"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATEID_PROPERTYNAME = "BudgetPositionTemplateId";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private System.Guid _budgetPositionTemplateId;

		/// <summary>
		/// Gets or sets the value of <see cref="BudgetPositionTemplateId" />.
		/// </summary>
		[FieldName("_budgetPositionTemplateId")]
		[PromptName(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		public virtual System.Guid BudgetPositionTemplateId
		{
			// The key is set once in the default constructor and the setter is private, so the key
			// only changes through the data layer, which sees the changing and changed
			// notifications.
			get { return _budgetPositionTemplateId; }
			private set {

				System.Guid oldValue = _budgetPositionTemplateId;
				// Notifications fire only while attached and only on a real change, so setting the
				// same value again or editing a detached object raises nothing.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					// A handler can veto the change by setting Cancel; the field then keeps its
					// old value and no changed notification follows.
					if (e.Cancel)
						return;
				}

				// The field is written between the two notifications so changing handlers still
				// read the old value and changed handlers read the new one.
				_budgetPositionTemplateId = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region ShortDescription

		/// <summary>
		/// The name of the <see cref="ShortDescription"/> property.
		/// </summary>
		public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(SHORTDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private string _shortDescription;

		/// <summary>
		/// Gets or sets the value of <see cref="ShortDescription" />.
		/// </summary>
		[FieldName("_shortDescription")]
		[PromptName(SHORTDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(false,false,255)]
		public virtual string ShortDescription
		{
			get { return _shortDescription; }
			set {

				string oldValue = _shortDescription;
				// Strings compare by value here, so assigning an equal string raises no
				// notification; null to empty and back does count as a change.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_shortDescription = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region LongDescription

		/// <summary>
		/// The name of the <see cref="LongDescription"/> property.
		/// </summary>
		public const string LONGDESCRIPTION_PROPERTYNAME = "LongDescription";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(LONGDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _longDescription;

		/// <summary>
		/// Gets or sets the value of <see cref="LongDescription" />.
		/// </summary>
		[FieldName("_longDescription")]
		[PromptName(LONGDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(false,true)]
		public virtual string LongDescription
		{
			get { return _longDescription; }
			set {

				string oldValue = _longDescription;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LONGDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_longDescription = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LONGDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region Quantity

		/// <summary>
		/// The name of the <see cref="Quantity"/> property.
		/// </summary>
		public const string QUANTITY_PROPERTYNAME = "Quantity";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(QUANTITY_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private double _quantity;

		/// <summary>
		/// Gets or sets the value of <see cref="Quantity" />.
		/// </summary>
		[FieldName("_quantity")]
		[PromptName(QUANTITY_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual double Quantity
		{
			get { return _quantity; }
			set {

				double oldValue = _quantity;
				// Doubles compare exactly, so a value that differs only in the last bit still
				// raises notifications; NaN never equals itself and always counts as a change.
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}

				_quantity = value;
				if (IsAttached && oldValue != value)
				{

					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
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
			// This lock field bypasses the change notifications entirely, so taking or releasing
			// the lock never marks the object as changed or can be cancelled.
			get { return _lockedBySid; }
			set { _lockedBySid = value; }
		}

		#endregion

		#region BudgetPositionTemplateGroup

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplateGroup"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATEGROUP_PROPERTYNAME = "BudgetPositionTemplateGroup";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(BUDGETPOSITIONTEMPLATEGROUP_PROPERTYNAME)]
		private BusinessObjectList<BudgetPositionTemplateGroup> _budgetPositionTemplateGroup;

		/// <summary>
		/// Gets or sets the value of
		/// <see cref="BudgetPositionTemplateGroup" />.
		/// </summary>
		[NavigationInfo("BudgetPositionTemplateGroup")]
		public virtual BusinessObjectList<BudgetPositionTemplateGroup> BudgetPositionTemplateGroup
		{
			get
			{
				BusinessObjectNavigationPropertyBeforeAcessEventArgs e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(BUDGETPOSITIONTEMPLATEGROUP_PROPERTYNAME);
				OnNavigationPropertyBeforeAccess(e);
				// When access is denied a fresh empty list is returned and not cached, so items
				// added to it are lost and a later allowed access still builds the real list.
				if (!e.AllowAccess)
					return new BusinessObjectList<BudgetPositionTemplateGroup>();
				// The list is created lazily on first allowed access, with handlers attached once;
				// the private setter replaces the list without attaching them.
				if (_budgetPositionTemplateGroup == null)
				{
					_budgetPositionTemplateGroup = new BusinessObjectList<BudgetPositionTemplateGroup>();
					_budgetPositionTemplateGroup.Inserted += BudgetPositionTemplateGroup_Inserted;
					_budgetPositionTemplateGroup.Removed += BudgetPositionTemplateGroup_Removed;
				}
				return _budgetPositionTemplateGroup;
			}
			private set { _budgetPositionTemplateGroup = value; }
		}

		private void BudgetPositionTemplateGroup_Inserted(object sender, ObserverListInsertEventArgs<BudgetPositionTemplateGroup> e)
		{

		}

		private void BudgetPositionTemplateGroup_Removed(object sender, ObserverListRemoveEventArgs<BudgetPositionTemplateGroup> e)
		{

		}

		
		#endregion

		#region BudgetPositionTemplatePrice

		/// <summary>
		/// The name of the <see cref="BudgetPositionTemplatePrice"/> property.
		/// </summary>
		public const string BUDGETPOSITIONTEMPLATEPRICE_PROPERTYNAME = "BudgetPositionTemplatePrice";

		/// <summary>
		/// The data store value associated with this business object property.
		/// </summary>
		[PropertyName(BUDGETPOSITIONTEMPLATEPRICE_PROPERTYNAME)]
		private BusinessObjectList<BudgetPositionTemplatePrice> _budgetPositionTemplatePrice;

		/// <summary>
		/// Gets or sets the value of
		/// <see cref="BudgetPositionTemplatePrice" />.
		/// </summary>
		[NavigationInfo("BudgetPositionTemplatePrice")]
		public virtual BusinessObjectList<BudgetPositionTemplatePrice> BudgetPositionTemplatePrice
		{
			get
			{
				BusinessObjectNavigationPropertyBeforeAcessEventArgs e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(BUDGETPOSITIONTEMPLATEPRICE_PROPERTYNAME);
				OnNavigationPropertyBeforeAccess(e);
				if (!e.AllowAccess)
					return new BusinessObjectList<BudgetPositionTemplatePrice>();
				if (_budgetPositionTemplatePrice == null)
				{
					_budgetPositionTemplatePrice = new BusinessObjectList<BudgetPositionTemplatePrice>();
					_budgetPositionTemplatePrice.Inserted += BudgetPositionTemplatePrice_Inserted;
					_budgetPositionTemplatePrice.Removed += BudgetPositionTemplatePrice_Removed;
				}
				return _budgetPositionTemplatePrice;
			}
			private set { _budgetPositionTemplatePrice = value; }
		}

		private void BudgetPositionTemplatePrice_Inserted(object sender, ObserverListInsertEventArgs<BudgetPositionTemplatePrice> e)
		{

		}

		private void BudgetPositionTemplatePrice_Removed(object sender, ObserverListRemoveEventArgs<BudgetPositionTemplatePrice> e)
		{

		}

		#endregion

		#endregion


		private BusinessObjectList<BudgetPositionTemplateGroup> _groupRelations;
		private BusinessObjectList<BudgetPositionTemplatePrice> _pricing; 
		private BusinessObjectList<Group> _groups;


		#region Groups Merge
		/// <summary>
		/// Builds the group list once from the stored relation records, resolving each through the
		/// group cache; relations whose group is not in the cache are silently left out.
		/// </summary>
		public BusinessObjectList<Group> Groups
		{
			get
			{
				if (_groups == null)
				{
					_groups = new BusinessObjectList<Group>();
					foreach (BudgetPositionTemplateGroup relation in GroupRelations)
					{
						Group group = GarraTo.Data.BusinessObjects.Caching.BusinessObjectCache.Groups[relation.GroupId];
						if (group != null)
							_groups.Add(group);
					}
					// Handlers are attached only after filling the list, so loading existing
					// groups does not create duplicate relation records.
					_groups.Inserted += _groups_Inserted;
					_groups.Removed += _groups_Removed;
				}
				return _groups;
			}
		}

		private BusinessObjectList<BudgetPositionTemplateGroup> GroupRelations
		{
			get
			{
				if (_groupRelations == null)
				{
					// Relation records are loaded once per instance by matching template id; later
					// changes in the store are not seen until a new instance is used.
					_groupRelations = DataModel.GetLoader<BudgetPositionTemplateGroup>().Where(template => template.BudgetPositionTemplateId == BudgetPositionTemplateId);
				}

				return _groupRelations;
			}
		}

		/// <summary>
		/// Adding a group creates a relation record, keeps it in the cached relations so a later
		/// removal can find it, and hands it to the data model to store.
		/// </summary>
		public void _groups_Inserted(object sender, ObserverListInsertEventArgs<Group> e)
		{
			BudgetPositionTemplateGroup relation = new BudgetPositionTemplateGroup();
			relation.BudgetPositionTemplateId = BudgetPositionTemplateId;
			relation.GroupId = e.Item.GroupId;
			GroupRelations.Add(relation);
			DataModel.Add(relation);
		}

		private void _groups_Removed(object sender, ObserverListRemoveEventArgs<Group> e)
		{
			// The matches are copied into a new list before deleting, so the deletion does not run
			// while the cached relation list is being enumerated; every relation for that group is
			// deleted, including duplicates.
			BusinessObjectList<BudgetPositionTemplateGroup> relations = new BusinessObjectList<BudgetPositionTemplateGroup>(
				GroupRelations.Where(relation => relation.BudgetPositionTemplateId == BudgetPositionTemplateId && relation.GroupId == e.Item.GroupId));
			DataModel.Delete(relations);
		}


		#endregion

		#region Pricing Merge

		public BusinessObjectList<BudgetPositionTemplatePrice> Pricing
		{
			get
			{
				// Prices are loaded once and their handlers fire before each insert or removal, so
				// the store is updated before the list itself changes.
				if (_pricing == null)
				{
					_pricing = DataModel.GetLoader<BudgetPositionTemplatePrice>().Where(template => template.BudgetPositionTemplateId == BudgetPositionTemplateId);
					_pricing.Inserting += _pricing_Inserting;
					_pricing.Removing += _pricing_Removing;
				}

				return _pricing;
			}
		}

		private void _pricing_Removing(object sender, ObserverListRemoveEventArgs<BudgetPositionTemplatePrice> e)
		{
			// Removing a price from the list deletes its record from the data model.
			DataModel.Delete(e.Item);
		}

		/// <summary>
		/// Each inserted price is bound to this template before being stored; a null item is let
		/// into the list but nothing is stored.
		/// </summary>
		private void _pricing_Inserting(object sender, ObserverListInsertEventArgs<BudgetPositionTemplatePrice> e)
		{
			var BudgetPositionTemplatePrice = e.Item;
			if (BudgetPositionTemplatePrice != null)
			{
				BudgetPositionTemplatePrice.BudgetPositionTemplateId = BudgetPositionTemplateId;
				DataModel.Add(BudgetPositionTemplatePrice);
			}
		}


		#endregion







		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplate"/> class. 
		/// This is the default constructor.
		/// </summary>
		public BudgetPositionTemplate()
		{

			// A new key is made for every new instance; the deserializing constructor does not
			// call this one and keeps the stored key.
			_budgetPositionTemplateId = Guid.NewGuid();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplate"/> class.
		/// </summary>
		/// <param name="parent">The parent business object.</param>
		public BudgetPositionTemplate(BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BudgetPositionTemplate"/> class.
		/// </summary>
		public BudgetPositionTemplate(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Objects restored from a serialized stream are marked unchanged, so they are not
			// treated as new or modified when next saved.
			ObjectState = BusinessObjectState.Unchanged;
		}

		#endregion

		#region Methods - public

		/// <summary>
		/// Returns the data loader for this business object.
		/// </summary>
		/// <returns>The data loader for this business object.</returns>
		public static BusinessObjectDataLoader<BudgetPositionTemplate> GetLoader()
		{
			// Each call builds a new model instance just to get the loader.
			GarraToPMModel model = new GarraToPMModel();
			return model.GetLoader<BudgetPositionTemplate>();
		}
		#endregion
		
		#region Methods - explicit
		int IComparable<BudgetPositionTemplate>.CompareTo(BudgetPositionTemplate obj)
		{
			// A null other object sorts before this one; a null ShortDescription here sorts first,
			// and two null descriptions compare as equal.
			if (obj == null) return 1;
			if (ShortDescription == null) return obj.ShortDescription == null ? 0 : -1;
			// String CompareTo uses culture-sensitive ordering, and a null description on the
			// other side sorts before a non-null one.
			return ShortDescription.CompareTo(obj.ShortDescription);
		}
		#endregion
	}
}
