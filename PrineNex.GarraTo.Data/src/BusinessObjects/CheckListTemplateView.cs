/*
 * Maps a database view that selects only the template id and name from the checklist template
 * table, so lists of templates can be loaded without their XML data. GetLoader supplies the loader
 * for these rows. Both properties follow the same change-event pattern: a setter on an attached
 * object raises a changing event that can cancel the write, stores the value, then raises a
 * changed event. CompareTo orders views by Name.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The view's SQL selects the same two columns that the fields below map, CheckListTemplateId
    /// and Name.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(CheckListTemplateView), false, true)]
    [ViewMetaData(@"
            VIEW $CheckListTemplateView$ AS 
            SELECT        $CheckListTemplateId$, $Name$
            FROM          $CheckListTemplate$")]
    public class CheckListTemplateView : BusinessObjectBase, IComparable
    {
        #region Fields
        /// <summary>
        /// Each constant matches its field's PropertyName attribute and is passed as the property
        /// name in the change event args.
        /// </summary>
        public const string CHECKLISTTEMPLATEID_PROPERTYNAME = "CheckListTemplateId";
        [PropertyName("CheckListTemplateId")]
        [ColumnInfo(true, false)]
        private Guid _checkListTemplateId;

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;
        #endregion

        #region Properties
        [FieldName("_checkListTemplateId")]
        [PromptName("CheckListTemplateId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid CheckListTemplateId
        {
            get
            {
                return _checkListTemplateId;
            }
            // The id is set only in the constructor or by the data loader. Change events fire only
            // while the object is attached.
            private set
            {
                Guid oldValue = _checkListTemplateId;
                // Events fire only when the value actually differs, so assigning the same id
                // raises nothing.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    // A handler that sets Cancel leaves the field unchanged and suppresses the
                    // changed event.
                    if (changingArgs.Cancel)
                    { return; }
                }

                // Reached when the object is detached, the value is unchanged, or no handler
                // cancelled.
                _checkListTemplateId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        /// <summary>
        /// The 50 in ColumnInfo is the same as on CheckListTemplate.Name.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, false, 50)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                string oldValue = _name;
                // Strings compare by value here, so setting an equal name raises no events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    { return; }
                }

                _name = value;

                if (IsAttached && oldValue != value)
                {
                    // The changed event carries both the old and the new name.
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckListTemplateView()
        {
            // A new id is generated here. Rows loaded from the view replace it with the stored id.
            _checkListTemplateId = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckListTemplateView(BusinessObject parent)
            : this()
        {
            // this() runs first, so the object already has its new id when the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public CheckListTemplateView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialized views start detached, so no change events are raised until they are
            // attached.
            ObjectState = BusinessObjectState.Detached;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get the loader for checklist template views
        /// </summary>
        public static BusinessObjectDataLoader<CheckListTemplateView> GetLoader()
        {
            // Each call creates a new GarraToPMModel to obtain the loader.
            return new GarraToPMModel().GetLoader<CheckListTemplateView>();
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(Object obj)
        {
            // Null and other types sort before this object. A null Name throws in the comparison
            // below.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            // The exact-type check above means this cast cannot fail.
            CheckListTemplateView other = (CheckListTemplateView)obj;

            // String.CompareTo uses the current culture, and a null other.Name returns 1, so views
            // with a null name sort first.
            return this.Name.CompareTo(other.Name);
        }
        #endregion
    }
}
