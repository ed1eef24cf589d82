/*
 * Represents one row linking a skill to a contact, identified by its own Guid key and holding the
 * two linked Guids. The key is generated by the parameterless constructor and has only a private
 * setter. The SkillId and ContactId setters raise a cancellable changing event and then a changed
 * event whenever the object is attached and the value differs. Deserialized instances are marked
 * Clean, and GetLoader returns a loader over this table. The class has no display or comparison
 * logic.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region Usings
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using System;
    using System.Runtime.Serialization;
    #endregion

    [Serializable, DoNotObfuscateType, TableInfo(typeof(SkillContactRelation))]
    public class SkillContactRelation : BusinessObjectBase
    {
        #region Data Code - by CodeSmith.

        #region Constants
        #region SkillContactRelationId
        /// <summary>
        /// Each constant is shared by the field attribute, the property attribute and the event
        /// arguments for its property.
        /// </summary>
        public const string SKILLCONTACTRELATIONID_PROPERTYNAME = "SkillContactRelationId";
        [
        PropertyName(SKILLCONTACTRELATIONID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        private Guid _skillContactRelationId;
        #endregion
        #region SkillId
        public const string SKILLID_PROPERTYNAME = "SkillId";
        [
        PropertyName(SKILLID_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        private Guid _skillId;
        #endregion
        #region ContactId
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [
        PropertyName(CONTACTID_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        private Guid _contactId;
        #endregion
        #endregion

        #region Constructors
        public SkillContactRelation()
        {
            // A new relation gets its own key, while SkillId and ContactId stay at the Guid
            // default until assigned.
            this._skillContactRelationId = Guid.NewGuid();
        }

        public SkillContactRelation(BusinessObject parent)
            : this()
        {
            // The key is created by the chained constructor before the parent is attached.
            this.SetParentBusinessObject(parent);
        }

        public SkillContactRelation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // No new key is generated on this path. The base constructor restores state, and Clean
            // means the restored object has no pending changes.
            this.ObjectState = BusinessObjectState.Clean;
        }
        #endregion
        
        #region Loader
        /// <summary>
        /// Creates and returns a DataLoader to access data from table SkillContactRelation.
        /// </summary>
        public static BusinessObjectDataLoader<SkillContactRelation> GetLoader()
        {
            // Each call constructs a new GarraToPMModel to obtain the loader.
            return new GarraToPMModel().GetLoader<SkillContactRelation>();
        }
        #endregion

        #region BusinessObject Properties
        #region SkillContactRelationId
        [
        FieldName("_skillContactRelationId"),
        PromptName(SKILLCONTACTRELATIONID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        public virtual Guid SkillContactRelationId
        {
            get { return this._skillContactRelationId; }

            // Private, so the relation's key cannot be reassigned from outside the class.
            private set
            {
                Guid oldValue = this._skillContactRelationId;

                // Guid equality decides whether anything happened. An equal value, or any value
                // while detached, raises no events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SKILLCONTACTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    // Cancelling keeps the old key and skips the changed event.
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._skillContactRelationId = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SKILLCONTACTRELATIONID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region SkillId
        [
        FieldName("_skillId"),
        PromptName(SKILLID_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        public virtual Guid SkillId
        {
            get { return this._skillId; }

            set
            {
                Guid oldValue = this._skillId;

                // The value is stored as given once handlers allow it. Nothing here checks that it
                // refers to an existing skill.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SKILLID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        // A cancelling handler leaves the previous SkillId in place.
                        return;
                    }
                }

                this._skillId = value;

                if (this.IsAttached && oldValue != value)
                {
                    // Raised only after the field holds the new value.
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SKILLID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region ContactId
        [
        FieldName("_contactId"),
        PromptName(CONTACTID_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        public virtual Guid ContactId
        {
            get { return this._contactId; }

            set
            {
                Guid oldValue = this._contactId;

                // Same guarded pattern as SkillId, applied to the contact side of the link.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                // Reached either when detached or when no handler cancelled.
                this._contactId = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
