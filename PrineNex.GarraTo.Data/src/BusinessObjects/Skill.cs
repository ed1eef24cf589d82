/*
 * Represents one Skill table row as a change-tracked business object with a Guid key, a name and a
 * description. Each property setter follows one pattern: while the object is attached and the
 * value actually changes, it raises a cancellable changing event, writes the field, then raises a
 * changed event. New instances get a fresh key at construction, while deserialized instances are
 * marked Clean. GetLoader supplies a loader for the table, and ToString and CompareTo both work
 * from Name, so display text and sort order use the same value.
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

    /// <summary>
    /// Implements the non-generic IComparable, so CompareTo receives an object and has to check its
    /// runtime type itself.
    /// </summary>
    [Serializable, DoNotObfuscateType, TableInfo(typeof(Skill))]
    public class Skill : BusinessObjectBase, IComparable
    {
        #region Data Code - by CodeSmith.

        #region Constants
        #region SkillId
        /// <summary>
        /// The same constant names the property in the field attribute, the property attribute and
        /// the event arguments, so these places stay in agreement.
        /// </summary>
        public const string SKILLID_PROPERTYNAME = "SkillId";
        [
        PropertyName(SKILLID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        private Guid _skillId;
        #endregion
        #region Name
        public const string NAME_PROPERTYNAME = "Name";
        [
        PropertyName(NAME_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        private string _name;
        #endregion
        #region Description
        public const string DESCRIPTION_PROPERTYNAME = "Description";
        [
        PropertyName(DESCRIPTION_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        private string _description;
        #endregion
        #endregion

        #region Constructors
        public Skill()
        {
            // The key is written straight to the field, so no change events fire during
            // construction.
            this._skillId = Guid.NewGuid();
        }

        public Skill(BusinessObject parent)
            : this()
        {
            // Chains to the parameterless constructor first, so the key already exists when the
            // parent link is set.
            this.SetParentBusinessObject(parent);
        }

        public Skill(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Does not chain to the parameterless constructor, so no new key is generated here.
            // Restoring state is left to the base constructor, and the object is marked Clean so
            // it starts with no pending changes.
            this.ObjectState = BusinessObjectState.Clean;
        }
        #endregion
        
        #region Loader
        /// <summary>
        /// Creates and returns a DataLoader to access data from table Skill.
        /// </summary>
        public static BusinessObjectDataLoader<Skill> GetLoader()
        {
            // Each call constructs a new GarraToPMModel and asks it for a loader of Skill rows.
            return new GarraToPMModel().GetLoader<Skill>();
        }
        #endregion

        #region BusinessObject Properties
        #region SkillId
        [
        FieldName("_skillId"),
        PromptName(SKILLID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        public virtual Guid SkillId
        {
            get { return this._skillId; }

            // Private, so code outside this class cannot replace the key after construction.
            private set
            {
                Guid oldValue = this._skillId;

                // Events fire only while attached and only for a real change. Assigning the same
                // Guid does nothing, and a detached object simply takes the new value.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SKILLID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    // A cancelling handler leaves the old key in place and also suppresses the
                    // changed event.
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._skillId = value;

                if (this.IsAttached && oldValue != value)
                {
                    // Raised after the write, so handlers already see the new value on the object.
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SKILLID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region Name
        [
        FieldName("_name"),
        PromptName(NAME_PROPERTYNAME),
        ColumnInfo(false, false, 255)
        ]
        public virtual string Name
        {
            get { return this._name; }

            set
            {
                string oldValue = this._name;

                // String != compares contents, so assigning an equal string, or null over null,
                // raises no events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        // For example, changing "Design" to "Test" while a handler cancels leaves
                        // Name as "Design".
                        return;
                    }
                }

                this._name = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region Description
        [
        FieldName("_description"),
        PromptName(DESCRIPTION_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        public virtual string Description
        {
            get { return this._description; }

            set
            {
                string oldValue = this._description;

                // Same guarded pattern as Name: no events for equal text or while detached.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._description = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTION_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Overwrites
        /// <summary>
        /// Used to display the Skill.
        /// </summary>
        /// <returns>A string representation of this Skill object.</returns>
        public override string ToString()
        {
            // Display text is exactly Name, the same value CompareTo orders by.
            return this.Name;
        }
        #endregion

        #region ~IComparable
        public int CompareTo(Object obj)
        {
            // Anything that is not a Skill, including null, is rejected with an ArgumentException
            // rather than ordered.
            if (obj is Skill && obj != null)
            {
                Skill aSkill = (Skill)obj;
                // Uses the culture-sensitive string.CompareTo. This instance's Name must be
                // non-null, while a null Name on the other skill sorts before any non-null name.
                return this.Name.CompareTo(aSkill.Name);
            }
            else
            {
                throw new ArgumentException("object is not a Skill");
            }
        }
        #endregion
    }
}
