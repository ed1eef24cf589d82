/*
 * Defines a check-list column business object whose fields each carry a property-name constant,
 * and whose public properties wrap those fields. Every setter runs the same sequence: when the
 * object is attached and the value differs, a cancellable changing notification is raised, then
 * the field is stored, then a changed notification follows. ColumnType drives the Type, CLRType
 * and LocalizedDefaultType views, and each assignment to it resets the cached localized label. The
 * three button-image properties create their bitmaps lazily and, on every read, recompute a
 * boolean in the image Tag from the parent or OrdinalPosition. CompareTo orders columns by
 * OrdinalPosition, and NewDefault builds a text column for a given checklist.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Implements IComparable so that a list of columns can be sorted by OrdinalPosition through
    /// CompareTo below.
    /// </summary>
    [DoNotObfuscateType]
    [TableInfo(typeof(CheckListColumn))]
    [Serializable]
    public class CheckListColumn : BusinessObjectBase, IComparable<CheckListColumn>
    {
        #region CheckListColumnId - Primary key

        /// <summary>
        /// Each *_PROPERTYNAME constant is used in the attributes on its field and property and as
        /// the name passed in the changing and changed event arguments, so renaming one changes
        /// what listeners receive.
        /// </summary>
        public const string CHECKLISTCOLUMNID_PROPERTYNAME = "CheckListColumnId";

        /// <summary>
        /// The parameterless constructor overwrites this initializer, and every non-serialization
        /// constructor reaches it, so a new column always gets a fresh Guid.
        /// </summary>
        [PropertyName(CHECKLISTCOLUMNID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _checkListColumnId = new Guid();

        #endregion

        #region Name

        public const string NAME_PROPERTYNAME = "Name";

        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo]
        private string _name;

        #endregion

        #region OrdinalPosition

        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

        /// <summary>
        /// Position among the parent's columns: MoveUpButtonImage treats 0 as the first column and
        /// MoveDownButtonImage treats Columns.Count - 1 as the last.
        /// </summary>
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo]
        private int _ordinalPosition = 0;

        #endregion

        #region CreatedByContactId

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo]
        private Guid _createdByContactId = new Guid();

        #endregion

        #region CreatedDate

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo]
        private DateTime _createdDate;

        #endregion

        #region cat_checklist_ID

        public const string CHECKLISTID_PROPERTYNAME = "CheckListId";

        [PropertyName(CHECKLISTID_PROPERTYNAME)]
        [ColumnInfo]
        private Guid _checkListId = new Guid();

        #endregion

        #region ColumnType

        public const string COLUMNTYPE_PROPERTYNAME = "ColumnType";

        /// <summary>
        /// Stored as an int; the Type property reinterprets it as a DataTypes value, and the setter
        /// accepts any int, including ones with no matching enum member.
        /// </summary>
        [PropertyName(COLUMNTYPE_PROPERTYNAME)]
        [ColumnInfo]
        private int _columnType;

        #endregion

        #region LocalizedDefaultType

        public const string LOCALIZEDDEFAULTTYPE_PROPERTYNAME = "LocalizedDefaultType";

        /// <summary>
        /// Cache for the localized type label; it carries a PromptName but no ColumnInfo, and the
        /// ColumnType setter resets it to null.
        /// </summary>
        [PromptName(LOCALIZEDDEFAULTTYPE_PROPERTYNAME)]
        private string _localizedDefaultType;

        #endregion

        #region DeleteButtonImage

        /// <summary>
        /// Each of the three image fields holds a bitmap created on first read and reused
        /// afterwards; only its Tag is refreshed on each read.
        /// </summary>
        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        private Image _deleteButtonImage;

        #endregion
        #region MoveDownButtonImage

        public const string MOVEDOWNBUTTONIMAGE_PROPERTYNAME = "MoveDownButtonImage";
        private Image _moveDownButtonImage;

        #endregion
        #region MoveUpButtonImage

        public const string MOVEUPBUTTONIMAGE_PROPERTYNAME = "MoveUpButtonImage";
        private Image _moveUpButtonImage;

        #endregion

        #region Constructor

        public CheckListColumn()
        {
            // Writes the field directly rather than through the private setter, so no change
            // events are raised for the new id.
            _checkListColumnId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the id exists before the parent is
        /// set.
        /// </summary>
        public CheckListColumn(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Used when deserializing; the base constructor restores the state, and the object is then
        /// marked Unpersisted, whatever state it had when it was serialized.
        /// </summary>
        public CheckListColumn(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unpersisted;
        }

        #endregion

        #region LoadBOs

        /// <summary>
        /// Creates a new GarraToPMModel on each call and returns its loader for this type, so
        /// callers get a fresh model every time.
        /// </summary>
        public static BusinessObjectDataLoader<CheckListColumn> GetLoader()
        {
            return new GarraToPMModel().GetLoader<CheckListColumn>();
        }

        #endregion
        #region CheckListColumnId

        [FieldName("_checkListColumnId")]
        [PromptName(CHECKLISTCOLUMNID_PROPERTYNAME)]
        [ColumnInfo(true)]
        public virtual Guid CheckListColumnId
        {
            get { return _checkListColumnId; }
            // Private setter: outside code cannot change the id, and the constructors assign the
            // field directly instead of going through here.
            private set
            {
                Guid oldValue = _checkListColumnId;
                // Events are raised only when the object is attached and the value actually
                // changes; for a detached object or an equal value the field is written silently.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTCOLUMNID_PROPERTYNAME, oldValue, value);
                    // A listener can set Cancel on these arguments; the check below then leaves
                    // the field at its old value and raises no changed event.
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _checkListColumnId = value;

                // oldValue was captured before the assignment, so this comparison still tells
                // whether the value changed.
                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTCOLUMNID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region Name

        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                string oldValue = _name;
                // Same cancellable sequence as CheckListColumnId; string != compares content, so
                // assigning an equal string raises no events, and null is stored like any other
                // value.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _name = value;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region OrdinalPosition

        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                int oldValue = _ordinalPosition;
                // Changing the position reorders nothing by itself; CompareTo and the move-button
                // Tags only read this value later.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _ordinalPosition = value;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region CreatedByContactId

        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                // Same pattern as the other setters; NewDefault fills this with the contact id
                // passed to it.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region CreatedDate

        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                DateTime oldValue = _createdDate;
                // DateTime != compares ticks only, so two values that differ only in Kind count as
                // equal and raise no events.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _createdDate = value;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region CheckListId

        [FieldName("_checkListId")]
        [PromptName(CHECKLISTID_PROPERTYNAME)]
        [ColumnInfo]
        public virtual Guid CheckListId
        {
            get { return _checkListId; }
            set
            {
                Guid oldValue = _checkListId;
                // Holds the id of the owning checklist as a plain Guid; this setter does not touch
                // Parent, which the image properties read.
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _checkListId = value;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion
        #region ColumnType

        [FieldName("_columnType")]
        [PromptName(COLUMNTYPE_PROPERTYNAME)]
        [ColumnInfo]
        public virtual int ColumnType
        {
            get { return _columnType; }
            set
            {
                int oldValue = _columnType;
                if (IsAttached && oldValue != value)
                {
                    // first we notify that the property changing
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(COLUMNTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // if the change was cancled we do not proceed
                    if (changingArgs.Cancel)
                        return;
                }

                // finally set the value
                _columnType = value;
                // Clears the cached label on every assignment, even when the value is unchanged or
                // the object is detached, so LocalizedDefaultType looks the label up again on its
                // next read.
                _localizedDefaultType = null;

                if (IsAttached && oldValue != value)
                {
                    // notify listeners of changed value
                    BusinessObjectPropertyValueChangedEventArgs changingArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(COLUMNTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changingArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gibt den Datentyp in einem CLR-Datentyp zurück.
        /// </summary>
        public Type CLRType
        {
            get
            {
                // Switches on Type, so Text, or an int with no DataTypes member, falls to the
                // default and yields string. Example: ColumnType holding the int of
                // DataTypes.Money yields double, the same as Decimal.
                switch (Type)
                {
                    case DataTypes.Date:
                         return typeof (DateTime);
                    case DataTypes.Number:
                         return typeof(int);
                    case DataTypes.Decimal:
                    case DataTypes.Money:
                         return typeof (double);
                    case DataTypes.YesNo:
                         return typeof(bool);
                    default:
                        return typeof (string);
                }

            }
        }

        /// <summary>
        /// Gibt den Datentyp zurück.
        /// </summary>
        public DataTypes Type
        {
            // Plain casts: reading never fails for an out-of-range int, and writing goes through
            // the ColumnType setter, so events fire and the label cache is cleared.
            get { return (DataTypes) ColumnType; }
            set { ColumnType = (int)value; }
        }

        [PromptName(LOCALIZEDDEFAULTTYPE_PROPERTYNAME)]
        public string LocalizedDefaultType
        {
            get
            {
                // Without a parent the label is empty and nothing is cached, so the first read
                // after a parent is set performs the lookup.
                if (Parent == null)
                    return string.Empty;

                // The label is looked up once and cached. A change of ColumnType clears the cache,
                // so the next read looks up the label of the new type.
                if (_localizedDefaultType == null)
                    _localizedDefaultType = ResourceManager.GetString("CustomExpandType_" + Type);

                // The key is built from the enum name of Type: DataTypes.Date gives
                // "CustomExpandType_Date", while an int with no enum member appends its digits. If
                // the lookup yields null, the field stays null and the next read tries again.
                return _localizedDefaultType;
            }
        }

        #region DeleteButtonImage
        [PromptName(DELETEBUTTONIMAGE_PROPERTYNAME)]
        public virtual Image DeleteButtonImage
        {
            get
            {
                // The bitmap is created once from the DELETE resource image and kept, so later
                // reads return the same instance.
                if (_deleteButtonImage == null)
                {
                    _deleteButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("DELETE"));
                }

                // Tag is rewritten on every read: true while the column has a parent, false
                // otherwise, so it reflects the state at the time of the read.
                if (_deleteButtonImage != null)
                    _deleteButtonImage.Tag = Parent != null;

                return _deleteButtonImage;
            }
        }
        #endregion
        #region MoveDownButtonImage
        [PromptName(MOVEDOWNBUTTONIMAGE_PROPERTYNAME)]
        public Image MoveDownButtonImage
        {
            get
            {
                if (_moveDownButtonImage == null)
                {
                    _moveDownButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_DOWN"));
                }

                // Tag als Flag nutzen, um zu erkennen, ob das Bild enabled oder disabled sein soll
                if (_moveDownButtonImage != null)
                    _moveDownButtonImage.Tag = (Parent is CheckList ? (OrdinalPosition < ((Parent as CheckList).Columns).Count - 1) : false);

                // The Tag is true only when the parent is a CheckList and this is not the last
                // position. Example: with three columns, positions 0 and 1 give true and position
                // 2 gives false, since 2 < 3 - 1 fails; without a CheckList parent it is always
                // false.
                return _moveDownButtonImage;
            }
        }
        #endregion
        #region MoveUpButtonImage
        [PromptName(MOVEUPBUTTONIMAGE_PROPERTYNAME)]
        public Image MoveUpButtonImage
        {
            get
            {
                if (_moveUpButtonImage == null)
                {
                    _moveUpButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_UP"));
                }

                // Tag als Flag nutzen, um zu erkennen, ob das Bild enabled oder disabled sein soll
                if (_moveUpButtonImage != null)
                    _moveUpButtonImage.Tag = (OrdinalPosition > 0);

                // Unlike the move-down flag this one ignores Parent: position 0 gives false and
                // any position above 0 gives true, even for a column with no parent.
                return _moveUpButtonImage;
            }
        }
        #endregion

        /// <summary>
        /// A null other ranks below this column, since the method returns 1; columns with equal
        /// OrdinalPosition compare as 0.
        /// </summary>
        public int CompareTo(CheckListColumn other)
        {
            if (other == null) return 1;
            return OrdinalPosition.CompareTo(other.OrdinalPosition);
        }

        /// <summary>
        /// Uses the parameterless constructor, so the column gets a new id and no parent is set
        /// here; the initializer then runs the public setters in the listed order. CreatedDate is
        /// local time from DateTime.Now, and ColumnType is Text, which CLRType maps to string.
        /// </summary>
        public static CheckListColumn NewDefault(Guid contactId, int ordinal, Guid checkListId)
        {
            return new CheckListColumn
                       {
                           Name = "Textfield",
                           CreatedByContactId = contactId,
                           CreatedDate = DateTime.Now,
                           OrdinalPosition = ordinal,
                           ColumnType = (int) DataTypes.Text,
                           CheckListId = checkListId
                       };
        }
    }
}
