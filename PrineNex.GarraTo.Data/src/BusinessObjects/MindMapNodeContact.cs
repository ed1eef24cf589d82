/*
 * Holds one persisted link from a mind map node to a contact, keyed by Guids, with an ordinal
 * position and a nullable lock-holder string of at most 255 characters. When the object is
 * attached and a property's value actually changes, that property's setter raises a cancellable
 * changing event, stores the value, then raises a changed event. The key gets a fresh Guid at
 * construction. The dependent constructor then attaches a parent, and the deserialization
 * constructor marks the restored object clean.
 */
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects {
	/// <summary>
	/// This class represents the entity "MindMapNodeContact".<br/>
	/// DoNotEdit: False
	/// </summary>
	[System.Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(MindMapNodeContact), true)]
	public class MindMapNodeContact: BusinessObjectBase {

		/// <summary>
		/// "MindMapNodeContactId"<br/>
		/// CanBeNull: false; SystemProperty: true
		/// </summary>
		public const string MINDMAPNODECONTACTID_PROPERTYNAME = "MindMapNodeContactId";
		[PropertyName(MINDMAPNODECONTACTID_PROPERTYNAME), ColumnInfo(true, false)]
		private System.Guid _mindMapNodeContactId;
		/// <summary>
		/// "MindMapNodeId"<br/>
		/// CanBeNull: false; SystemProperty: false
		/// </summary>
		public const string MINDMAPNODEID_PROPERTYNAME = "MindMapNodeId";
		[PropertyName(MINDMAPNODEID_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Guid _mindMapNodeId;
		/// <summary>
		/// "ContactId"<br/>
		/// CanBeNull: false; SystemProperty: false
		/// </summary>
		public const string CONTACTID_PROPERTYNAME = "ContactId";
		[PropertyName(CONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Guid _contactId;
		/// <summary>
		/// "OrdinalPosition"<br/>
		/// CanBeNull: false; SystemProperty: false
		/// </summary>
		public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
		[PropertyName(ORDINALPOSITION_PROPERTYNAME), ColumnInfo(false, false)]
		private int _ordinalPosition;
		/// <summary>
		/// "LockedBySid"<br/>
		/// CanBeNull: true; SystemProperty: false; MaxSize: 255
		/// </summary>
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
		[PropertyName(LOCKEDBYSID_PROPERTYNAME), ColumnInfo(false, true)]
		private string _lockedBySid;
		/// <summary>
		/// Create a new instance and initialize all non-nullable collections and
		/// instantiate new BusinessObjects.
		/// </summary>
		public MindMapNodeContact() {
			// The new Guid goes straight into the field rather than through the private setter, so
			// construction never raises change events.
			_mindMapNodeContactId = System.Guid.NewGuid();
		}
		/// <summary>
		/// Instantiate a new dependent BusinessObject.
		/// </summary>
		public MindMapNodeContact(BusinessObject parent)
			: this() {
			// Chaining to this() first means the object already owns its key by the time the
			// parent is set.
			SetParentBusinessObject(parent);
		}
		/// <summary>
		/// Deserialization Ctor
		/// </summary>
		public MindMapNodeContact(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// After the base restores state from the serialization info, the object is forced to
			// Clean, so a deserialized instance does not start out as modified.
			ObjectState = BusinessObjectState.Clean;
		}
		/// <summary>
		/// Returns the loader for the current class.
		/// </summary>
		public static BusinessObjectDataLoader<MindMapNodeContact> GetLoader() {
			// Each call builds a new GarraToPMModel and asks it for a loader of this type.
			return new GarraToPMModel().GetLoader<MindMapNodeContact>();
		}
		/// <summary>
		/// MindMapNodeContactId
		/// </summary>
		[FieldName("_mindMapNodeContactId"), PromptName("MindMapNodeContactId", null, false, false), ColumnInfo(true, false)]
		public virtual System.Guid MindMapNodeContactId {
			get {
				return _mindMapNodeContactId;
			}
			// Being private, the key can only be reassigned from inside this class.
			private set {
				System.Guid old = _mindMapNodeContactId;
				// Events fire only when attached and the value differs: assigning the same Guid,
				// or any value while detached, just stores it with no notification.
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODECONTACTID_PROPERTYNAME, old, value);
					OnPropertyValueChanging(e);
					// A handler that sets Cancel leaves the old value in place, and no changed
					// event follows.
					if (e.Cancel) {
						return;
					}
				}
				_mindMapNodeContactId = value;
				if (IsAttached
						&& old != value) {
					// The changed event reports the same old and new values that the changing
					// event offered.
					var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODECONTACTID_PROPERTYNAME, old, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// MindMapNodeId
		/// </summary>
		[FieldName("_mindMapNodeId"), PromptName("MindMapNodeId", null, false, false), ColumnInfo(false, false)]
		public virtual System.Guid MindMapNodeId {
			get {
				return _mindMapNodeId;
			}
			set {
				// The foreign key to the node follows the same attached-and-different rule as the
				// key, but with a public setter.
				System.Guid old = _mindMapNodeId;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODEID_PROPERTYNAME, old, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) {
						return;
					}
				}
				_mindMapNodeId = value;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODEID_PROPERTYNAME, old, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// ContactId
		/// </summary>
		[FieldName("_contactId"), PromptName("ContactId", null, false, false), ColumnInfo(false, false)]
		public virtual System.Guid ContactId {
			get {
				return _contactId;
			}
			set {
				// The contact link behaves the same way, so a cancelled change keeps the previous
				// ContactId.
				System.Guid old = _contactId;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, old, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) {
						return;
					}
				}
				_contactId = value;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, old, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// OrdinalPosition
		/// </summary>
		[FieldName("_ordinalPosition"), PromptName("OrdinalPosition", null, false, false), ColumnInfo(false, false)]
		public virtual int OrdinalPosition {
			get {
				return _ordinalPosition;
			}
			set {
				// Integers are compared by value, so, for example, moving from 3 to 3 raises
				// nothing, while 3 to 4 on an attached object raises both events unless cancelled.
				int old = _ordinalPosition;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, old, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) {
						return;
					}
				}
				_ordinalPosition = value;
				if (IsAttached
						&& old != value) {
					var e = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, old, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		/// <summary>
		/// LockedBySid
		/// </summary>
		[FieldName("_lockedBySid"), PromptName("LockedBySid", null, false, false), ColumnInfo(false, true, 255)]
		public override string LockedBySid {
			get {
				return _lockedBySid;
			}
			set {
				// Unlike the other properties, this override stores the value without comparing it
				// or raising events, so handlers never see or cancel lock changes. Null is
				// accepted, and the 255-character limit is not checked here.
				_lockedBySid = value;
			}
		}
	}
}
