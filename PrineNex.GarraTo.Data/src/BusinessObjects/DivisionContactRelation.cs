/*
 * Holds one link between a division and a contact as a persisted business object with three Guid
 * values. The default constructor gives each new instance a fresh relation id, while the division
 * and contact ids start as Guid.Empty until a caller sets them. Each property setter raises a
 * changing notification that can veto the write, then a changed notification, but only when the
 * object is attached and the value really differs. GetLoader hands out a data loader for this type
 * from a newly built model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region DivisionContactRelation
	/// <summary>
	/// Represents a DivisionContactRelation object.
	/// </summary>
	[Serializable()]
	[DoNotObfuscateType]
	[TableInfo(typeof(DivisionContactRelation))]
	public class DivisionContactRelation : BusinessObjectBase
	{

		#region DivisionContactRelationId
		public const string DIVISIONCONTACTRELATIONID_PROPERTYNAME = "DivisionContactRelationId";

		[PropertyName(DIVISIONCONTACTRELATIONID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private Guid _divisionContactRelationId;

		[FieldName("_divisionContactRelationId")]
		[PromptName(DIVISIONCONTACTRELATIONID_PROPERTYNAME, null)]
		[ColumnInfo(true, false)]
		public virtual Guid DivisionContactRelationId
		{
			get { return _divisionContactRelationId; }
			// Private, so outside code cannot replace the id; the constructor writes the field
			// directly, which skips both notifications.
			private set
			{
				var oldValue = _divisionContactRelationId;
				// Guids compare by value, so assigning the same id again raises nothing, and while
				// detached the write happens with no notification at all.
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONCONTACTRELATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					// A listener that sets Cancel stops the write here: the field keeps its old
					// value and no changed notification follows.
					if (args.Cancel)
						return;
				}
				_divisionContactRelationId = value;
				// Compared against oldValue rather than the field, because the field already
				// equals value at this point and would make the test always false.
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONCONTACTRELATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}
		#endregion
		#region DivisionId
		public const string DIVISIONID_PROPERTYNAME = "DivisionId";

		[PropertyName(DIVISIONID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _divisionId;

		[FieldName("_divisionId")]
		[PromptName(DIVISIONID_PROPERTYNAME, null)]
		[ColumnInfo(false, false)]
		public virtual Guid DivisionId
		{
			get { return _divisionId; }
			set
			{
				var oldValue = _divisionId;
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if (args.Cancel)
						return;
				}
				_divisionId = value;
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}
		#endregion
		#region ContactId
		public const string CONTACTID_PROPERTYNAME = "ContactId";

		[PropertyName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _contactId;

		[FieldName("_contactId")]
		[PromptName(CONTACTID_PROPERTYNAME, null)]
		[ColumnInfo(false, false)]
		public virtual Guid ContactId
		{
			get { return _contactId; }
			set
			{
				var oldValue = _contactId;
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if (args.Cancel)
						return;
				}
				_contactId = value;
				if (IsAttached && oldValue != value)
				{
					var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}
		#endregion
		#region ValueInDB

		/// <summary>
		/// Starts true for instances made by every constructor in this class, and its setter raises
		/// no change notification.
		/// </summary>
		private bool _valueInDB = true;
		public bool ValueInDB
		{
			get { return _valueInDB; }
			set { _valueInDB = value; }
		}
		#endregion

		#region CTOR

		/// <summary>
		/// Initializes a new instance of the DivisionContactRelation class.
		/// </summary>
        public DivisionContactRelation()
        {
            // Written to the field, not the property, so a new object gets its id without any
            // changing or changed notification.
            _divisionContactRelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the DivisionContactRelation class.
        /// </summary>
        public DivisionContactRelation(BusinessObject parent)
            : this()
        {
            // The chained this() has already assigned the new id before the parent is set.
            SetParentBusinessObject(parent);
        }

        #endregion

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the DivisionContactRelation class.
		/// </summary>
		public DivisionContactRelation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
			// Unlike the default constructor this path creates no new Guid; once the base has read
			// the serialized data the object is marked Clean.
			ObjectState = BusinessObjectState.Clean;
		}

		#endregion

		#region GetLoader
		/// <summary>
		/// Each call creates a new GarraToPMModel and asks it for a loader of this type.
		/// </summary>
		public static BusinessObjectDataLoader<DivisionContactRelation> GetLoader()
		{
			// Each call builds a new model, so nothing is cached between calls.
			var model = new GarraToPMModel();
			return model.GetLoader<DivisionContactRelation>();
		}
		#endregion
    }
	#endregion
}
