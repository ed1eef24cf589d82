/*
 * Stores one email exclusion pattern and tests addresses against it. It is an attribute-mapped
 * business object with a Guid key, an Enabled flag, an Email pattern and optional creator and
 * creation-date columns. New instances receive a fresh key, while deserialized ones are marked
 * Restored. Property setters raise cancellable changing events and changed events through the base
 * class only while the object is attached. Match reads Enabled and turns the Email text into an
 * anchored, case-insensitive regular expression through RegexPattern, where * stands for any run
 * of characters and ? for exactly one.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>Represents the NotificationEmailExclusion Business Object.</summary>
    [System.Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(NotificationEmailExclusion))]
    public class NotificationEmailExclusion : BusinessObjectBase
    {
        #region Private Variables (with Attributes)

        /// <summary>
        /// Each *_PROPERTYNAME constant is used twice: once in the PropertyName attribute on its
        /// field and once in the event arguments raised by the matching setter. Renaming one means
        /// both stay in step.
        /// </summary>
        public const string NOTIFICATIONEMAILEXCLUSIONID_PROPERTYNAME = "NotificationEmailExclusionId";
        [PropertyName(NOTIFICATIONEMAILEXCLUSIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true)]
        private Guid _notificationEmailExclusionId;

        public const string ENABLED_PROPERTYNAME = "Enabled";
        [PropertyName(ENABLED_PROPERTYNAME)]
        [ColumnInfo()]
        private bool _enabled;

        public const string EMAIL_PROPERTYNAME = "Email";
        [PropertyName(EMAIL_PROPERTYNAME)]
        [ColumnInfo()]
        private string _email;

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        /// <summary>
        /// This column and CreatedDate are flagged isExtended in ColumnInfo, unlike Enabled and
        /// Email, and the flag is repeated on the public property.
        /// </summary>
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(isExtended: true)]
        private Guid? _createdByContactId;

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(isExtended: true)]
        private DateTime? _createdDate;

        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="NotificationEmailExclusion" /> class.</summary>
        public NotificationEmailExclusion()
        {
            // The key is written straight to the field, not through the property, so no changing
            // or changed event fires during construction.
            _notificationEmailExclusionId = Guid.NewGuid();
        }

        /// <summary>Initializes a new instance of the <see cref="NotificationEmailExclusion" /> class.</summary>
        /// <param name="parent">Parent BusinessObject of the new instance.</param>
        public NotificationEmailExclusion(BusinessObject parent)
            : this()
        {
            // This runs after the parameterless constructor through : this(), so the new key is
            // already set when the parent is attached.
            base.SetParentBusinessObject(parent);
        }

        /// <summary>Initializes a new instance of the <see cref="NotificationEmailExclusion" /> class.</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public NotificationEmailExclusion(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // A deserialized instance keeps whatever key and field values the base serialization
            // constructor restored; only its state is set to Restored here.
            ObjectState = BusinessObjectState.Restored;
        }
        #endregion

        #region Standard Methods
        /// <summary>Returns a BusinessObjectDataLoader for NotificationEmailExclusion instances.</summary>
        /// <returns>New BusinessObjectDataLoader for NotificationEmailExclusion instances.</returns>
        public static BusinessObjectDataLoader<NotificationEmailExclusion> GetLoader()
        {
            // A new GarraToPMModel is created on each call, and its generic loader is returned for
            // this type.
            return new GarraToPMModel().GetLoader<NotificationEmailExclusion>();
        }
        #endregion

        #region Public Properties
        /// <summary>(Key) Gets or sets NotificationEmailExclusionId.</summary>
        [FieldName("_notificationEmailExclusionId")]
        [PromptName("NotificationEmailExclusionId")]
        [ColumnInfo(isPrimaryKey: true)]
        public virtual Guid NotificationEmailExclusionId
        {
            get
            {
                return _notificationEmailExclusionId;
            }
            // The setter is private, so the key can only change from inside this class or through
            // the reflection-based FieldName/PropertyName metadata.
            private set
            {
                Guid oldValue = _notificationEmailExclusionId;
                // Unlike the other setters, the key setter does not check for equality before
                // assigning. A detached object always takes the new value, and an attached one
                // skips events when the value is unchanged.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONEMAILEXCLUSIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel)
                        return;
                }
                // If a changing handler set Cancel, execution returned above and the key keeps its
                // old value; otherwise the field is updated before the changed event fires.
                _notificationEmailExclusionId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONEMAILEXCLUSIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }

        /// <summary>Gets or sets Enabled.</summary>
        [FieldName("_enabled")]
        [PromptName("Enabled")]
        [ColumnInfo()]
        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                bool oldValue = _enabled;
                // Setting the same value does nothing and raises no events. A bool setter
                // therefore fires at most once per real flip.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ENABLED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        // A handler on the changing event can veto the update. The field then
                        // keeps oldValue and no changed event is raised.
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _enabled = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ENABLED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets Email.</summary>
        [FieldName("_email")]
        [PromptName("Email")]
        [ColumnInfo()]
        public virtual string Email
        {
            get
            {
                return _email;
            }
            set
            {
                string oldValue = _email;
                // String inequality here is ordinal and case-sensitive, so "A@b" to "a@b" counts
                // as a change and raises events even though Match ignores case.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(EMAIL_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _email = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(EMAIL_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets CreatedByContactId.</summary>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [ColumnInfo(isExtended: true)]
        public virtual Guid? CreatedByContactId
        {
            get
            {
                return _createdByContactId;
            }
            set
            {
                Guid? oldValue = _createdByContactId;
                // Lifted nullable comparison treats null to null as equal and null to any Guid as
                // different, so clearing a set value raises events.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _createdByContactId = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets CreatedDate.</summary>
        [FieldName("_createdDate")]
        [PromptName("CreatedDate")]
        [ColumnInfo(isExtended: true)]
        public virtual DateTime? CreatedDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                DateTime? oldValue = _createdDate;
                // The DateTime? comparison works like the Guid? one: two nulls are equal, and two
                // dates are compared by their values.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _createdDate = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }



        #endregion

        #region Implement pattern matching

        /// <summary>
        /// Regex representation based on the email pattern.
        /// </summary>
        public string RegexPattern
        {
            get
            {
                // Regex.Escape turns * into \* and ? into \?, and the two Replace calls turn these
                // back into wildcards while every other character stays literal. For example,
                // "*@host.local" becomes ^.*@host\.local$. Email must not be null here, because
                // Regex.Escape rejects null.
                return "^" + System.Text.RegularExpressions.Regex.Escape(Email).Replace("\\*", ".*").Replace("\\?",".") + "$";
            }
        }

        /// <summary>
        /// Returns true, if the given email address does match the exclusion.
        /// </summary>
        /// <param name="emailaddress">The email address to check.</param>
        /// <returns>True, if the given email address does match the exclusion.</returns>
        public bool Match(string emailaddress)
        {
            // A disabled exclusion never matches, and a null or empty address is rejected before
            // any regex is built. In those cases Email is not read.
            if (!Enabled || string.IsNullOrEmpty(emailaddress))
                return false;

            // A new Regex is compiled from RegexPattern on every call, so a change to Email takes
            // effect on the next Match call.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(RegexPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return regex.IsMatch(emailaddress);
        }

        #endregion

    }
}
