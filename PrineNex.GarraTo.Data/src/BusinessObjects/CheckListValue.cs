/*
 * Holds one cell of a check list. The cell is identified by its own key, a column id, a row id and
 * an ordinal position, and it has separate nullable slots for text, integer, boolean, double, byte
 * and date content. Every property setter follows one pattern: when the object is attached and the
 * value really changes, it raises a cancellable changing event, stores the value, then raises a
 * changed event. Column is found lazily through the parent CheckList, and its Type decides which
 * slot GetValue and SetValue use. Text is kept as RTF, with plain-text and HTML views converted
 * through TextConverter.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Controls.Utils;
using TextConverter = PrineNex.Common.Windows.Controls.Utils.TextConverter;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The CheckListValue object is used to save a value in a check list
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(CheckListValue))]
    public class CheckListValue : BusinessObjectBase
    {
        //private fields
        [PropertyName(CHECKLISTVALUEID_PROPERTYNAME), ColumnInfo(isPK: true, isNullable: false)]
        private Guid _checkListValueId;
        /// <summary>
        /// Each field carries PropertyName and ColumnInfo attributes that tie it to its property
        /// constant and column. Only _checkListValueId is marked as primary key, and the key,
        /// column, position, creator, creation date and row are the non-nullable columns.
        /// </summary>
        [PropertyName(CHECKLISTCOLUMNID_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: false)]
        private Guid _checkListColumnId;
        [PropertyName(ORDINALPOSITION_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: false)]
        private int _ordinalPosition;
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: false)]
        private Guid _createdByContactId;
        [PropertyName(CREATEDDATE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: false)]
        private DateTime _createdDate;
        /// <summary>
        /// The six nullable slots below hold the cell content. GetValue and SetValue pick one of
        /// them by Column.Type, and ByteValue is not reached through either method.
        /// </summary>
        [PropertyName(STRINGVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private string _stringValue;
        [PropertyName(INTVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private Int32? _intValue;
        [PropertyName(BOOLVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private Boolean? _boolValue;
        [PropertyName(DECIMALVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private Double? _decimalValue;
        [PropertyName(BYTEVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private byte[] _byteValue;
        [PropertyName(DATETIMEVALUE_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: true)]
        private DateTime? _dateTimeValue;
        [PropertyName(ROWID_PROPERTYNAME), ColumnInfo(isPK: false, isNullable: false)]
        private Guid _rowId;

        /// <summary>
        /// Each *_PROPERTYNAME constant names its property both in the attributes and in the
        /// changing and changed event arguments, so a renamed property must keep its constant in
        /// step.
        /// </summary>
        public const string CHECKLISTVALUEID_PROPERTYNAME = "CheckListValueId";

        /// <summary>
        /// Gets or sets the unique primary key identifier for this CheckListValue object
        /// </summary>
        [FieldName("_checkListValueId"), PromptName(CHECKLISTVALUEID_PROPERTYNAME), ColumnInfo(isPK:true, isNullable:false)]
        public virtual Guid CheckListValueId
        {
            get { return _checkListValueId; }
            // The key can only be set from inside the class, and the constructors write
            // _checkListValueId directly, which raises no events.
            private set
            {
                // The old value is captured first so both events can report it. If the object is
                // detached, or the new value equals the old one, no events fire and the field is
                // simply written.
                Guid oldValue = _checkListValueId;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTVALUEID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    // A changing handler that sets Cancel stops the update here: the field keeps
                    // its old value and no changed event is raised.
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _checkListValueId = value;

                // The same attached-and-different test is repeated after the write, so the changed
                // event fires only for a change that was not cancelled.
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTVALUEID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string CHECKLISTCOLUMNID_PROPERTYNAME = "CheckListColumnId";

        /// <summary>
        /// Gets or sets the CheckListColumnId
        /// </summary>
        [FieldName("_checkListColumnId"), PromptName(CHECKLISTCOLUMNID_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:false)]
        public virtual Guid CheckListColumnId
        {
            get { return _checkListColumnId; }
            set
            {
                // Column finds its column by looking up this id in CheckList.Columns.
                Guid oldValue = _checkListColumnId;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTCOLUMNID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _checkListColumnId = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTCOLUMNID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

        /// <summary>
        /// Gets or sets the OrdinalPosition
        /// </summary>
        [FieldName("_ordinalPosition"), PromptName(ORDINALPOSITION_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:false)]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                // Integers compare by value, so setting 3 over 3 raises no events.
                int oldValue = _ordinalPosition;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _ordinalPosition = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        /// <summary>
        /// Gets or sets the CreatedByContactId
        /// </summary>
        [FieldName("_createdByContactId"), PromptName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _createdByContactId = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        /// <summary>
        /// Gets or sets the CreatedDate
        /// </summary>
        [FieldName("_createdDate"), PromptName(CREATEDDATE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as unchanged and raises no events.
                DateTime oldValue = _createdDate;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _createdDate = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string STRINGVALUE_PROPERTYNAME = "StringValue";

        /// <summary>
        /// Gets or sets the StringValue
        /// </summary>
        [FieldName("_stringValue"), PromptName(STRINGVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual string StringValue
        {
            get { return _stringValue; }
            set
            {
                // String inequality compares content, so assigning an equal string held in a
                // different instance raises no events. Null against empty text counts as a change.
                string oldValue = _stringValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STRINGVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _stringValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STRINGVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string INTVALUE_PROPERTYNAME = "IntValue";

        /// <summary>
        /// Gets or sets the IntValue
        /// </summary>
        [FieldName("_intValue"), PromptName(INTVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual Int32? IntValue
        {
            get { return _intValue; }
            set
            {
                // Nullable comparison treats null and 0 as different, so moving from null to 0
                // raises both events, while null to null raises none.
                Int32? oldValue = _intValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(INTVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _intValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(INTVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string BOOLVALUE_PROPERTYNAME = "BoolValue";

        /// <summary>
        /// Gets or sets the BoolValue
        /// </summary>
        [FieldName("_boolValue"), PromptName(BOOLVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual Boolean? BoolValue
        {
            get { return _boolValue; }
            set
            {
                Boolean? oldValue = _boolValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BOOLVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _boolValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(BOOLVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string DECIMALVALUE_PROPERTYNAME = "DecimalValue";

        /// <summary>
        /// Gets or sets the DecimalValue
        /// </summary>
        [FieldName("_decimalValue"), PromptName(DECIMALVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual Double? DecimalValue
        {
            get { return _decimalValue; }
            set
            {
                // Double comparison treats NaN as unequal to itself, so assigning NaN over NaN
                // raises the events each time.
                Double? oldValue = _decimalValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DECIMALVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _decimalValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DECIMALVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string BYTEVALUE_PROPERTYNAME = "ByteValue";

        /// <summary>
        /// Gets or sets the ByteValue
        /// </summary>
        [FieldName("_byteValue"), PromptName(BYTEVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual byte[] ByteValue
        {
            get { return _byteValue; }
            set
            {
                // Arrays compare by reference. A new array with the same bytes counts as a change,
                // and editing the stored array in place raises nothing.
                byte[] oldValue = _byteValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BYTEVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _byteValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(BYTEVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string DATETIMEVALUE_PROPERTYNAME = "DateTimeValue";

        /// <summary>
        /// Gets or sets the DateTimeValue
        /// </summary>
        [FieldName("_dateTimeValue"), PromptName(DATETIMEVALUE_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:true)]
        public virtual DateTime? DateTimeValue
        {
            get { return _dateTimeValue; }
            set
            {
                // Null and a date are unequal, so clearing a date or setting one over null raises
                // both events.
                DateTime? oldValue = _dateTimeValue;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DATETIMEVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _dateTimeValue = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DATETIMEVALUE_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string ROWID_PROPERTYNAME = "RowId";

        /// <summary>
        /// Gets or sets the RowId
        /// </summary>
        [FieldName("_rowId"), PromptName(ROWID_PROPERTYNAME), ColumnInfo(isPK:false, isNullable:false)]
        public virtual Guid RowId
        {
            get { return _rowId; }
            set
            {
                // NewDefault fills this from its rowId argument. Values from the same row share
                // it.
                Guid oldValue = _rowId;
                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ROWID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                    {
                        return;
                    }
                }

                _rowId = value;

                if (IsAttached == true && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ROWID_PROPERTYNAME,
                      oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when Column is null. ToString also uses this, so list displays
        /// show the column name.
        /// </summary>
        [MemberVisibility(section: Section.ListView)]
        public string ColumnName => Column == null ? string.Empty : Column.Name;
        /// <summary>
        /// Returns CheckList object this value belongs to
        /// </summary>
        public CheckList CheckList => Parent as CheckList;

        /// <summary>
        /// Caches the column found by the Column getter.
        /// </summary>
        private CheckListColumn _column = null;

        /// <summary>
        /// Returns the column for this value
        /// </summary>
        public CheckListColumn Column
        {
            get
            {
                // Requires a parent that is a CheckList, because CheckList is null otherwise and
                // the indexer call throws. A null lookup result is not cached, so the next read
                // looks it up again.
                if (_column == null)
                    _column = CheckList.Columns[CheckListColumnId];
                return _column;
            }
        }

        [MemberVisibility(section: Section.NoteView)]
        public string StringValuePlainText
        {
            // StringValue holds RTF, so this view strips the formatting on each read.
            get { return TextConverter.RTFToPlainText(StringValue); }
            set
            {
                // The incoming value is treated as HTML. StringValue is assigned twice, first with
                // the plain-text conversion and then with the RTF, so the stored value ends as
                // RTF. While attached, each assignment raises its own events, and cancelling the
                // first does not stop the second.
                var htmlText = TextConverter.HTMLToRTF(value);
                StringValue = TextConverter.HTMLToPlainText(value);
                StringValue = htmlText;
            }
        }

        [MemberVisibility(section: Section.NoteView)]
        public string StringValueHtml
        {
            // Converts the stored RTF to HTML on each read.
            get { return TextConverter.RTFToHTML(StringValue); }
            set
            {
                // Same two-step write as StringValuePlainText: the plain text is stored first,
                // then replaced by the RTF converted from the HTML input.
                string htmlText = TextConverter.HTMLToRTF(value);
                StringValue = TextConverter.HTMLToPlainText(value);
                StringValue = htmlText;
            }
        }

        public CheckListValue()
        {
            // Each new instance gets a fresh key. It is written to the field, so no events fire.
            _checkListValueId = Guid.NewGuid();
        }

        public CheckListValue(BusinessObject parent)
            : this()
        {
            // Attaches the parent first. CheckList and Column rely on that parent being a
            // CheckList.
            SetParentBusinessObject(parent);
        }

        public CheckListValue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Instances rebuilt from serialization are marked Unchanged once the base constructor
            // has restored their state.
            ObjectState = BusinessObjectState.Unchanged;
        }

        public static BusinessObjectDataLoader<CheckListValue> GetLoader()
        {
            // A new model is created on each call, and the loader comes from that model.
            GarraToPMModel model = new GarraToPMModel();
            return model.GetLoader<CheckListValue>();
        }

        public object GetValue()
        {
            // Returns the slot chosen by the column type, boxed. Decimal and Money share
            // DecimalValue. For Boolean, a null slot is reported as false, so null gives false and
            // true gives true. Types not listed return null.
            switch (Column.Type)
            {
                case DataTypes.Text: return StringValue;
                case DataTypes.Date: return DateTimeValue;
                case DataTypes.Integer: return IntValue;
                case DataTypes.Decimal:
                case DataTypes.Money: return DecimalValue;
                case DataTypes.Boolean: return BoolValue.HasValue ? BoolValue.Value : false;
            }
            return null;
        }

        public object SetValue(object value)
        {
            // Casts are explicit. A boxed int works for Integer, but a boxed long or a string
            // throws InvalidCastException. Null is accepted in every case because each target is a
            // string or nullable. For types not listed, every slot is left as it was.
            switch (Column.Type)
            {
                case DataTypes.Text: StringValue = (string)value; break;
                case DataTypes.Date: DateTimeValue = (DateTime?)value; break;
                case DataTypes.Integer: IntValue = (int?)value; break;
                case DataTypes.Decimal:
                case DataTypes.Money: DecimalValue = (double?)value; break;
                case DataTypes.Boolean: BoolValue = (bool?)value; break;
            }
            // The result is always null, whatever the column type.
            return null;
        }

        public override string ToString()
        {
            // Shows the column name, or an empty string when there is no column.
            return ColumnName;
        }

        public override System.Drawing.Image GetMemberIcon(System.Drawing.Size size)
        {
            // Uses the same icon as the check list, resized to the requested size.
            return ImageUtils.ResizeImage(Resources.BusinessObjectIcons.CheckList, size, true);
        }

        protected override string ValidateSearchValue(PropertyInfo info, string value)
        {
            // Search text for StringValue is reduced to plain text so it can match stored RTF
            // content as text. If the conversion throws, the value is returned unchanged.
            if (info.Name == STRINGVALUE_PROPERTYNAME)
            {
                try
                {
                    value = TextConverter.RTFToPlainText(value);
                }
                catch (Exception)
                { }
            }
            return value;
        }

        public static CheckListValue NewDefault(Guid contactId, Guid columnId, DataTypes type, int ordinalPosition, Guid rowId)
        {
            // Starts from the parameterless constructor, so the value has a fresh key and no
            // parent.
            CheckListValue csv = new CheckListValue();
            // Sets the starting slot by type. For example, Integer gives IntValue 0 with the other
            // slots left null, and Date leaves DateTimeValue null. Any type not listed takes the
            // default branch, where an empty string goes through StringValuePlainText and
            // StringValue ends up holding the RTF converted from empty HTML.
            switch (type)
            {
                case DataTypes.Boolean: csv.BoolValue = false; break;
                case DataTypes.Date: csv.DateTimeValue = null; break;
                case DataTypes.Decimal: csv.DecimalValue = 0; break;
                case DataTypes.Integer: csv.IntValue = 0; break;
                default: csv.StringValuePlainText = ""; break;
            };
            // Uses local time, taken when the object is built. These writes go through the setters
            // and raise events only if the object is attached.
            csv.CreatedDate = DateTime.Now;
            csv.CreatedByContactId = contactId;
            csv.OrdinalPosition = ordinalPosition;
            csv.CheckListColumnId = columnId;
            csv.RowId = rowId;
            return csv;
        }
    }
}
