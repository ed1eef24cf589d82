/*
 * Records how a group is tied to a division working time, together with the group's name and an
 * integer percentage, as a persisted business object. The default constructor gives each new
 * instance a fresh relation id, and every other value starts at its default: Guid.Empty, null or
 * 0. Setters raise a cancelable changing notification and then a changed notification, but only
 * when the object is attached and the value differs. Init subscribes the object to its own changed
 * notification, so any such change sets ValueChanged, a plain flag without the column attributes
 * that callers can read or clear. GetLoader returns a loader for this type from a freshly built
 * model.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Windows.Forms;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region DivisionGroupRelation

    /// <summary>
    /// Contains information about relations between divisions and groups
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(DivisionGroupRelation))]
    public class DivisionGroupRelation : BusinessObjectBase
    {
        #region DivisionGroupRelationId

        /// <summary>
        /// Used as the name in the attributes and in both change notifications of the id property.
        /// </summary>
        public const string DIVISIONGROUPRELATIONID_PROPERTYNAME = "DivisionGroupRelationId";

        [PropertyName(DIVISIONGROUPRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _divisionGroupRelationId;

        /// <summary>
        /// Gets DivisionGroupRelationId
        /// </summary>
        [FieldName("_divisionGroupRelationId")]
        [PromptName(DIVISIONGROUPRELATIONID_PROPERTYNAME, null)]
        [ColumnInfo(true, false)]
        public virtual Guid DivisionGroupRelationId
        {
            get { return _divisionGroupRelationId; }
            // Private, so only this class can replace the id; the constructor bypasses it by
            // writing the field.
            private set
            {
                var oldValue = _divisionGroupRelationId;
                // Detached objects or equal Guids get a silent write with no notification.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONGROUPRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    // A vetoing listener leaves the old id in place and suppresses the changed
                    // notification.
                    if (args.Cancel)
                        return;
                }
                _divisionGroupRelationId = value;
                // Tested against oldValue because the field now equals value and would always
                // compare equal.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONGROUPRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion
        #region DivisionWorkingTimeId

        public const string DIVISIONWORKINGTIMEID_PROPERTYNAME = "DivisionWorkingTimeId";

        [PropertyName(DIVISIONWORKINGTIMEID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _divisionWorkingTimeId;

        /// <summary>
        /// Gets or sets DivisionWorkingTimeId
        /// </summary>
        [FieldName("_divisionWorkingTimeId")]
        [PromptName(DIVISIONWORKINGTIMEID_PROPERTYNAME, null)]
        [ColumnInfo(false, false)]
        public virtual Guid DivisionWorkingTimeId
        {
            get { return _divisionWorkingTimeId; }
            set
            {
                var oldValue = _divisionWorkingTimeId;
                // Setting the same Guid again does nothing visible; a different one on an attached
                // object reaches the Init handler and sets ValueChanged.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONWORKINGTIMEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _divisionWorkingTimeId = value;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONWORKINGTIMEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion
        #region GroupId

        public const string GROUPID_PROPERTYNAME = "GroupId";

        [PropertyName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _groupId;

        /// <summary>
        /// Gets or sets GroupId
        /// </summary>
        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME, null)]
        [ColumnInfo(false, false)]
        public virtual Guid GroupId
        {
            get { return _groupId; }
            set
            {
                var oldValue = _groupId;
                // Same guard as the other setters: a detached object stores the new group id
                // without raising either notification.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _groupId = value;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion
        #region GroupName

        public const string GROUPNAME_PROPERTYNAME = "GroupName";

        [PropertyName(GROUPNAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _groupName;

        /// <summary>
        /// Gets or sets GroupName
        /// </summary>
        [FieldName("_groupName")]
        [PromptName(GROUPNAME_PROPERTYNAME, null)]
        [ColumnInfo(false, false, 50)]
        public virtual string GroupName
        {
            get { return _groupName; }
            set
            {
                var oldValue = _groupName;
                // String != compares contents, so "Sales" to "Sales" raises nothing, while null to
                // an empty string counts as a change and fires both notifications.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(GROUPNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                // No length or null check happens here; whatever passed the veto is stored as is.
                _groupName = value;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(GROUPNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion
        #region Percentage

        public const string PERCENTAGE_PROPERTYNAME = "Percentage";

        [PropertyName(PERCENTAGE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _percentage;

        /// <summary>
        /// Gets or sets Percentage
        /// </summary>
        [FieldName("_percentage")]
        [PromptName(PERCENTAGE_PROPERTYNAME, null)]
        [ColumnInfo(false, false)]
        public virtual int Percentage
        {
            get { return _percentage; }
            set
            {
                var oldValue = _percentage;
                // Any int is accepted, including negatives or values over 100; moving from 40 to
                // 60 on an attached object fires both notifications and thereby sets ValueChanged.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PERCENTAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _percentage = value;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PERCENTAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
        #endregion

        /// <summary>
        /// Defaults to false; only the handler below and callers of the setter change it, and
        /// nothing in this class sets it back to false.
        /// </summary>
        private bool _valueChanged;
        public bool ValueChanged
        {
            get { return _valueChanged; }
            // Writing it raises no notification, so clearing the flag does not itself mark the
            // object changed.
            set { _valueChanged = value; }
        }

        #region CTOR

        /// <summary>
        /// Initializes a new instance of the DivisionGroupRelation class.
        /// </summary>
        public DivisionGroupRelation()
            :
                base()
        {
            // Assigned to the field directly, so the new id raises no changed notification and
            // cannot set ValueChanged.
            _divisionGroupRelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the DivisionGroupRelation class.
        /// </summary>
        public DivisionGroupRelation(BusinessObject parent)
            : this()
        {
            // The chained this() has already created the id before the parent is attached.
            SetParentBusinessObject(parent);
        }

        #endregion

        #region Init

        protected override void Init()
        {
            // Base initialization runs first, and only then is the handler attached.
            base.Init();
            // From here on every changed notification this object raises, for any property, sets
            // the flag; changing notifications and vetoed writes do not reach it.
            PropertyValueChanged += DivisionGroupRelation_PropertyValueChanged;
        }

        void DivisionGroupRelation_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Ignores which property changed and its old and new values; the flag only records
            // that at least one change happened.
            ValueChanged = true;
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Initializes a new instance of the DivisionGroupRelation class.
        /// </summary>
        /// <param name="info">Die zu deserialisierenden Daten.</param>
        /// <param name="context">Der Zielkontext der Deserialisierung.</param>
        public DivisionGroupRelation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            :
                base(info, context)
        {
            // No new id is generated here; the object is marked Clean after the base has read the
            // serialized data.
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion
        #region GetLoader
        public static BusinessObjectDataLoader<DivisionGroupRelation> GetLoader()
        {
            // A new model is built on every call; no loader is kept on the class.
            var model = new GarraToPMModel();

            return model.GetLoader<DivisionGroupRelation>();
        }
        #endregion
    }

    #endregion
}
