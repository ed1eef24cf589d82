using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Xml.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a link between a <see cref="Team"/> and a <see cref="Contact"/>.
    /// </summary>
    [DoNotObfuscateType]
    [TableInfo(typeof(TeamContactRelation))]
    [Serializable]
    public class TeamContactRelation : BusinessObjectBase
    {
        #region Constructors

        /// <summary>
        /// Called from the object-relational mapper when an instance of <see cref="TeamContactRelation"/> is to be materialized from data
        /// in permanent storage.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Represents a link between a <see cref="Team"/> and a <see cref="Contact"/>.
        /// </para>
        /// <para>
        /// Do not call this constructor explicitly. Use the static TeamContactRelation.GetLoader() method instead.
        /// </para></remarks>
        public TeamContactRelation()
        {
            // Every instance starts with a fresh identifier. The setter is private, so the id can
            // only change from inside this class.
            _teamContactRelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Called from the object-relational mapper when an instance of <see cref="TeamContactRelation"/> is to be materialized from data
        /// in permanent storage.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Represents a link between a <see cref="Team"/> and a <see cref="Contact"/>.
        /// </para>
        /// <para>
        /// Do not call this constructor explicitly. Use the static TeamContactRelation.GetLoader() method instead.
        /// </para></remarks>
        public TeamContactRelation(BusinessObject parent) : this()
        {
            // The parameterless constructor runs first, so the new id is already assigned before
            // the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Called during deserialization (e.g. Clipboard copy/paste) 
        /// when an instance of <see cref="TeamContactRelation"/> is to be initialized from a store.
        /// </summary>
        /// <param name="info">A holder for a serialized object's data.</param>
        /// <param name="context">The source and destination of a given serialized stream.</param>
        public TeamContactRelation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the fields from the stream. The restored object is
            // then marked Clean, so it is not treated as new or modified until a property is
            // changed.
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion //Constructors

        #region Data Access Methods

        /// <summary>
        /// Creates a loader of <see cref="TeamContactRelation"/> Objects. 
        /// This is the recommended factory method to fetch <see cref="TeamContactRelation"/> objects from the underlying data source.
        /// </summary>
        /// <returns>A loader of <see cref="TeamContactRelation"/> objects</returns>
        public static BusinessObjectDataLoader<TeamContactRelation> GetLoader()
        {
            // Each call builds a new model, and the returned loader comes from that model. Callers
            // that need one shared context should keep the loader rather than call this again.
            var model = new GarraToPMModel();
            return model.GetLoader<TeamContactRelation>();
        }
        #endregion //Data Access Methods

        #region Distinct & Identity Property Definitions

        #region TeamContactRelationId

        /// <summary>
        /// Property name of <see cref="TeamContactRelationId"/>
        /// </summary>
        public const string TEAMCONTACTRELATIONID_PROPERTYNAME = "TeamContactRelationId";

        [PropertyName(TEAMCONTACTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _teamContactRelationId;

        /// <summary>
        /// Gets the TeamContactRelation_ID.
        /// </summary>
        [FieldName("_teamContactRelationId")]
        [PromptName(TEAMCONTACTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid TeamContactRelationId
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _teamContactRelationId;
            }
            private set
            {
                var oldValue = _teamContactRelationId;
                // Events are raised only while the object is attached and the value really
                // differs. A detached object takes the new id silently.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(TEAMCONTACTRELATIONID_PROPERTYNAME, oldValue, value);
                    // Handlers see the old and new values before the field is written. Setting
                    // Cancel leaves the old id in place, and no changed event follows.
                    OnPropertyValueChanging(e); //raises Event
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _teamContactRelationId = value;
                // The change is checked again against the captured old value, so the changed event
                // fires only after an actual write.
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(TEAMCONTACTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //TeamContactRelationId

        #region TeamId

        /// <summary>
        /// Property name of <see cref="TeamId"/>
        /// </summary>
        public const string TEAMID_PROPERTYNAME = "TeamId";

        [PropertyName(TEAMID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _teamId;

        /// <summary>
        /// Gets or sets the Team_ID.
        /// </summary>
        [FieldName("_teamId")]
        [PromptName(TEAMID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid TeamId
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _teamId;
            }
            set
            {
                var oldValue = _teamId;
                // While attached, a changing handler may veto the new team id. Detached objects,
                // and assignments that keep the same id, raise no events.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(TEAMID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e); //raises Event
                    // On cancel the field keeps its old value and the changed event is skipped, so
                    // listeners never see a rejected id.
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Assigning Guid.Empty is not rejected here. It is stored like any other value.
                _teamId = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(TEAMID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //TeamId

        #region ContactId

        /// <summary>
        /// Property name of <see cref="ContactId"/>
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";

        [PropertyName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _contactId;

        /// <summary>
        /// Gets or sets the Contact_ID.
        /// </summary>
        [FieldName("_contactId")]
        [PromptName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _contactId;
            }
            set
            {
                var oldValue = _contactId;
                // While attached, a changing handler may veto the new contact id. Detached
                // objects, and assignments that keep the same id, raise no events.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e); //raises Event
                    // On cancel the field keeps its old value and the changed event is skipped.
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Assigning Guid.Empty is not rejected here. It is stored like any other value.
                _contactId = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //ContactId

        #endregion //Distinct & Identity Property Definitions
    }
}
