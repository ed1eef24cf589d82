using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.UserDefaults;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Repräsentiert eine Gruppe (Sparte).
    /// </summary>
    [Serializable]
    [MemberVisibility(promptNames: new[] {"Visible", "OrdinalPosition"})]
    [DoNotObfuscateType]
    [TableInfo(typeof (Group))]
    public class Group : BusinessObjectBase, IComparable<Group>
    {
        #region Properties

        #region GroupId

        /// <summary>
        /// Internal name of property <see cref="GroupId"/> 
        /// </summary>
        public const string GROUPID_PROPERTYNAME = "GroupId";

        #endregion

        // Primary key column. The public constructors fill it with a fresh Guid, so two new groups
        // never share a key.
        [PropertyName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
        private Guid _groupId;

        /// <summary>
        /// Gets the ID of the group.
        /// </summary>
        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
        public virtual Guid GroupId
        {
            // The setter is private, so after construction the key changes only from inside this
            // class.
            get { return _groupId; }
            private set
            {
                // Every setter in this class follows the same pattern. A value-changing event can
                // veto the write, and a value-changed event follows it. Both fire only when the
                // object is attached and the value really differs.
                var originalValue = _groupId;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, 
                          originalValue, value);
                    OnPropertyValueChanging(e);
                    // A cancelled change leaves the field untouched and raises no changed event,
                    // so listeners never see a value that was not stored.
                    if (e.Cancel) return;
                }

                _groupId = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, 
                          originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region Name

        /// <summary>
        /// Internal name of property <see cref="Name"/> 
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        #endregion

        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private string _name;

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false, maxLength: 50)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                var originalValue = _name;

                // String != compares contents, so assigning an equal string raises no events.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _name = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region PurchasePrice

        /// <summary>
        /// Internal name of property <see cref="PurchasePrice"/> 
        /// </summary>
        public const string PURCHASEPRICE_PROPERTYNAME = "PurchasePrice";

        #endregion

        [PropertyName(PURCHASEPRICE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private Double? _purchasePrice;

        /// <summary>
        /// Gets or sets the default purchase price for the specified group.
        /// </summary>
        [FieldName("_purchasePrice")]
        [PromptName(PURCHASEPRICE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        public virtual Double? PurchasePrice
        {
            get { return _purchasePrice; }
            set
            {
                var originalValue = _purchasePrice;

                // The comparison is lifted over Nullable, so null and 0.0 count as different
                // values. Clearing a price therefore raises events even when the old price was 0.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PURCHASEPRICE_PROPERTYNAME, originalValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _purchasePrice = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PURCHASEPRICE_PROPERTYNAME, originalValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region DispositionPrice

        /// <summary>
        /// Internal name of property <see cref="DispositionPrice"/> 
        /// </summary>
        public const string DISPOSITIONPRICE_PROPERTYNAME = "DispositionPrice";

        #endregion

        [PropertyName(DISPOSITIONPRICE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private Double? _dispositionPrice;

        /// <summary>
        /// Gets or sets the default disposition price for the specified group.
        /// </summary>
        [FieldName("_dispositionPrice")]
        [PromptName(DISPOSITIONPRICE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        public virtual Double? DispositionPrice
        {
            get { return _dispositionPrice; }
            set
            {
                var originalValue = _dispositionPrice;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DISPOSITIONPRICE_PROPERTYNAME,
                                                                             originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _dispositionPrice = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DISPOSITIONPRICE_PROPERTYNAME,
                                                                            originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region OrdinalPosition

        /// <summary>
        /// Internal name of property <see cref="OrdinalPosition"/> 
        /// </summary>
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

        #endregion

        // Not nullable, so a group created without an explicit position sorts with position 0.
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Int32 _ordinalPosition;

        /// <summary>
        /// Gets or sets the ordinal position of the group. Used for sorting.
        /// </summary>
        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                var originalValue = _ordinalPosition;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, originalValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _ordinalPosition = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, originalValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region Visible

        /// <summary>
        /// Internal name of property <see cref="Visible"/> 
        /// </summary>
        public const string VISIBLE_PROPERTYNAME = "Visible";

        #endregion

        [PropertyName(VISIBLE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private Boolean? _visible;

        /// <summary>
        /// Should that group be visible. 
        /// </summary>
        [FieldName("_visible")]
        [PromptName(VISIBLE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        public virtual bool? Visible
        {
            get { return _visible; }
            set
            {
                var originalValue = _visible;

                // Nullable bool: null, false and true are three distinct states. Moving between
                // null and false raises change events.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(VISIBLE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _visible = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(VISIBLE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #endregion

        #region Relations
        
        #region BudgetPositionTemplates

        private BusinessObjectList<BudgetPositionTemplate> _budgetPositionTemplates;

        /// <summary>
        /// Gets the <see cref="BusinessObjectList{T}"/> of all <see cref="BudgetPositionTemplate"/>s that are in this group.
        /// </summary>
        public BusinessObjectList<BudgetPositionTemplate> BudgetPositionTemplates
        {
            get
            {
                // The list is built once per instance and then reused for every later read of this
                // property.
                if (_budgetPositionTemplates == null)
                {
                    // The query is built while holding the lock on DataModel, so it does not
                    // overlap with other code that locks the same model.
                    lock (DataModel)
                    {
                        var innerQuery = DataModel.GetQueryable<BudgetPositionTemplate>();
                        var grQuery = DataModel.GetQueryable<BudgetPositionTemplateGroup>();
                        // The join goes through the BudgetPositionTemplateGroup link rows rather
                        // than a column on the template. A template can therefore belong to
                        // several groups. The query stays deferred until the list evaluates it.
                        var query = innerQuery
                                    .Join(grQuery, template => 
                                          template.BudgetPositionTemplateId, templateGoup => templateGoup.BudgetPositionTemplateId, 
                                          (template, templateGoup) => new { template, templateGoup })
                                    .Where(joined => (joined.templateGoup.GroupId == GroupId))
                                    .Select(joined => joined.template);
                        // The list receives this group as its owner together with the unexecuted
                        // query.
                        _budgetPositionTemplates = new BusinessObjectList<BudgetPositionTemplate>(query, this);
                    }
                }
                return _budgetPositionTemplates;
            }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        public Group()
        {
            // Each new group gets its own key here. The deserialization constructor skips this and
            // takes the key from the serialized data instead.
            _groupId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class and specifies its parent <see cref="BusinessObject"/>.
        /// </summary>
        /// <param name="parent">The parent <see cref="BusinessObject"/>.</param>
        public Group(BusinessObject parent)
            : this()
        {
            // this() runs first, so the key already exists before the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class. Is used on deserialization, never called explicitly.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
        public Group(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // When the object is deserialized, it must not be marked as new.
            ObjectState = BusinessObjectState.Unchanged;
        }
        #endregion

        #region Methods

        #region GetLoader

        /// <summary>
        /// Gets a <see cref="BusinessObjectDataLoader{T}"/> that is used to load provider entities.
        /// </summary>
        /// <returns>A loader that is bound to the <see cref="GarraToPMModel"/>.</returns>
        public static BusinessObjectDataLoader<Group> GetLoader()
        {
            // Each call creates a new GarraToPMModel, so loaders from separate calls do not share
            // a model instance.
            return new GarraToPMModel().GetLoader<Group>();
        }

        #endregion

        /// <summary>
        /// Gets the first <see cref="Group"/>.
        /// </summary>
        /// <returns>The first <see cref="Group"/> in the database. Null if there is no <see cref="Group"/>.</returns>
        public static Group GetFirstGroup()
        {
            // Reads from the cache rather than the database. It returns null when the cache holds
            // no groups.
            return BusinessObjectCache.Groups.FirstOrDefault();
        }
        
        /// <summary>
        /// Gets the default <see cref="Group"/>.
        /// </summary>
        public static Group GetDefaultGroup()
        {
            // The id is read from the user defaults only once and then kept in a static for all
            // later calls. When nothing is stored, the supplied fallback is Guid.Empty.
            if (!_defaultGroupId.HasValue)
            {
                _defaultGroupId = UserDefaultManager.Instance.GetGuid(StorageType.User, "DefaultGroupId", Guid.Empty);
            }

            // The id is looked up in the group cache. If the lookup returns null, for example
            // because the stored group was deleted, the first cached group is used instead.
            var group = _defaultGroupId != null ? BusinessObjectCache.Groups[_defaultGroupId.Value] : null;

            // With no groups at all, this method returns null as well.
            if (group == null) group = GetFirstGroup();

            return group;
        }
        
        /// <summary>
        /// Sets the default <see cref="Group"/>.
        /// </summary>
        /// <param name="groupId">The <see cref="Group.GroupId"/> of the <see cref="Group"/> to set as default.</param>
        public static void SetDefaultGroup(Guid groupId)
        {
            // The static is updated before persisting, so GetDefaultGroup returns the new group
            // right away without rereading the user defaults.
            _defaultGroupId = groupId;

            //Saving changes to the default group.
            UserDefaultManager.Instance.SetValue(StorageType.User, "DefaultGroupId", groupId);
        }
        #endregion

        #region Events

        // Called on every state transition. Only the move to Deleted triggers the cleanup below.
        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            base.OnStateChanged(e);
            // A deleted group must not leave link rows behind that point to its key. Division
            // links and template links are removed here. The templates themselves are not deleted.
            if (e.CurrentState == BusinessObjectState.Deleted)
            {
                // Delete all relations.
                var divisionGroups = DataModel.GetLoader<DivisionGroupRelation>().Where(relation => relation.GroupId == GroupId);
                // The first link set deleted is the division relations that reference this group.
                DataModel.Delete(divisionGroups);

                // Delete all BudgetPositionTemplateGroups.
                var templateGroups = DataModel.GetLoader<BudgetPositionTemplateGroup>().Where(template => template.GroupId == GroupId);
                // Removes only the link rows, so templates that are also linked to other groups
                // stay in those groups.
                DataModel.Delete(templateGroups);
            }
        }

        // Groups sort by OrdinalPosition alone, so two groups with the same position compare as
        // equal. Example: positions 2 and 5 give a negative result. The method is implemented
        // explicitly, so it is reached only through the IComparable<Group> interface.
        int IComparable<Group>.CompareTo(Group obj)
        {
            if (obj == null)
            {
                // A null group sorts before any real group.
                return 1;
            }

            return OrdinalPosition.CompareTo(obj.OrdinalPosition);
        }
        #endregion

        #region StaticProperties

        /// <summary>
        /// Key of the user default that stores the ID of the default group.
        /// </summary>
        public const string DEFAULTGROUPID_PROPERTYNAME = "DefaultGroupId";

        // Process-wide cache of the default group id, shared by all callers. Null means it has not
        // yet been read from the user defaults.
        private static Guid? _defaultGroupId;

        #endregion
    }
} 
