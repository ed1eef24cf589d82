/*
 * Represents a link between a project and a contact as a stored business object. It is keyed by
 * its own Guid and holds the contact and project ids, an int contact type and an ordinal position.
 * The scalar properties and the Contact, Project and ProjectView navigation properties share one
 * sequence: skip notifications unless attached and changed, raise a cancelable changing
 * notification, store the field, then raise the changed notification. Scalar properties report
 * through the property-value methods and navigation properties through the navigation-property
 * methods, and nothing here is loaded lazily, so navigation values are only what has been
 * assigned.
 */
using System;
using System.Data.Common;
using PrineNex.Common.Data.BusinessObjects;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Through IComparable these relations sort by OrdinalPosition alone; the implementation is
    /// explicit, so it is reached only through an IComparable reference.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectContactRelation))]
    public class ProjectContactRelation : BusinessObjectBase, IComparable
    {
        #region Properties


        #region ProjectContactRelationId
        /// <summary>
        /// Each change event argument carries this name, so any listener that matches on it depends
        /// on the exact string.
        /// </summary>
        public const string PROJECTCONTACTRELATIONID_PROPERTYNAME = "ProjectContactRelationId";
        [PropertyName(PROJECTCONTACTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectContactRelationId;
        #endregion

        #region ContactId
        /// <summary>
        /// The contact id is stored on its own; it is kept separately from the Contact navigation
        /// field below.
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [PropertyName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _contactId;
        #endregion

        #region ProjectId
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _projectId;
        #endregion

        #region ContactType
        /// <summary>
        /// No range or meaning is enforced on the int contact type here; any int is stored.
        /// </summary>
        public const string CONTACTTYPE_PROPERTYNAME = "ContactType";
        [PropertyName(CONTACTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _contactType;
        #endregion

        #region OrdinalPosition
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _ordinalPosition;
        #endregion

        #region Contact
        /// <summary>
        /// Contact, Project and ProjectView have name constants and fields but no ColumnInfo
        /// attribute, unlike the id and value fields above.
        /// </summary>
        public const string CONTACT_PROPERTYNAME = "Contact";
        private Contact _contact;
        #endregion

        #region Project
        public const string PROJECT_PROPERTYNAME = "Project";
        private Project _project;
        #endregion

        #region ProjectView
        public const string PROJECTVIEW_PROPERTYNAME = "ProjectView";
        private ProjectView _projectView;
        #endregion


        #endregion


        #region Constructors

        ///-------------------------------------------------------------------
        /// <summary>
        /// Create a new instance of <see cref="ProjectContactRelation"/>.
        /// </summary>
        ///-------------------------------------------------------------------
        public ProjectContactRelation()
        {
            // A parameterless construction gets a fresh Guid identity; neither the deserialization
            // constructor nor the primary-key constructor chains here.
            _projectContactRelationId = Guid.NewGuid();
        }

        public ProjectContactRelation(BusinessObject parent)
            : this()
        {
            // Running this() first assigns the new id before the parent is set.
            SetParentBusinessObject(parent);
        }


        ///-------------------------------------------------------------------
        /// <summary>
        /// Deserialization ctor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        ///-------------------------------------------------------------------
        public ProjectContactRelation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized object is put into the Unchanged state after base construction.
            ObjectState = BusinessObjectState.Unchanged;
        }


        ///-------------------------------------------------------------------
        /// <summary>
        /// Get an instance of <see cref="BusinessObjectDataLoader"/>.<br />
        /// Use this method instead of using
        /// the <see cref="BusinessObjectDataLoader"/> ctor.
        /// </summary>
        /// <returns>A <see cref="BusinessObjectDataLoader"/></returns>
        ///-------------------------------------------------------------------
        public static BusinessObjectDataLoader<ProjectContactRelation>
            GetLoader()
        {
            // A new GarraToPMModel is created on every call, so each loader comes from its own
            // model.
            return new GarraToPMModel().GetLoader<ProjectContactRelation>();
        }

        #endregion

        #region Public Properties



        #region ProjectContactRelationId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectContactRelationId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectContactRelationId")]
        [PromptName(PROJECTCONTACTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectContactRelationId
        {
            get
            {
                return _projectContactRelationId;
            }
            // The setter is private, so the id cannot be changed from outside once a constructor
            // has assigned it.
            private set
            {
                Guid oldProjectContactRelationId = _projectContactRelationId;
                // Notifications flow only when IsAttached is true and the value differs; otherwise
                // the assignment below happens silently.
                if (IsAttached && oldProjectContactRelationId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTCONTACTRELATIONID_PROPERTYNAME,
                        oldProjectContactRelationId, value);
                    OnPropertyValueChanging(cArgs);
                    // Cancel from a changing listener leaves the old id in place and skips the
                    // changed notification.
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                // The field is written between the two notifications, so changing listeners see
                // the old value and changed listeners see the new one.
                _projectContactRelationId = value;
                if (IsAttached && oldProjectContactRelationId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTCONTACTRELATIONID_PROPERTYNAME,
                        oldProjectContactRelationId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ContactId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ContactId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_contactId")]
        [PromptName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get
            {
                return _contactId;
            }
            set
            {
                Guid oldContactId = _contactId;
                // Setting ContactId does not touch Contact; the id and the navigation object are
                // kept separately, so updating one does not update the other.
                if (IsAttached && oldContactId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        CONTACTID_PROPERTYNAME,
                        oldContactId, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _contactId = value;
                if (IsAttached && oldContactId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        CONTACTID_PROPERTYNAME,
                        oldContactId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ProjectId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                Guid oldProjectId = _projectId;
                // The same holds for ProjectId and Project: neither setter updates the other
                // field.
                if (IsAttached && oldProjectId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTID_PROPERTYNAME,
                        oldProjectId, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _projectId = value;
                if (IsAttached && oldProjectId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTID_PROPERTYNAME,
                        oldProjectId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ContactType
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ContactType.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_contactType")]
        [PromptName(CONTACTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int ContactType
        {
            get
            {
                return _contactType;
            }
            set
            {
                int oldContactType = _contactType;
                // A cancelled change keeps the previous contact type, and no changed notification
                // is raised for it.
                if (IsAttached && oldContactType != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        CONTACTTYPE_PROPERTYNAME,
                        oldContactType, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _contactType = value;
                if (IsAttached && oldContactType != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        CONTACTTYPE_PROPERTYNAME,
                        oldContactType, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region OrdinalPosition
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for OrdinalPosition.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int OrdinalPosition
        {
            get
            {
                return _ordinalPosition;
            }
            set
            {
                int oldOrdinalPosition = _ordinalPosition;
                // Equal values skip both notifications, so reassigning the current position raises
                // nothing.
                if (IsAttached && oldOrdinalPosition != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        ORDINALPOSITION_PROPERTYNAME,
                        oldOrdinalPosition, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _ordinalPosition = value;
                if (IsAttached && oldOrdinalPosition != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        ORDINALPOSITION_PROPERTYNAME,
                        oldOrdinalPosition, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion
        #endregion

        #region Navigation Properties


        #region Contact
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for Contact.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_contact")]
        [NavigationInfo(CONTACT_PROPERTYNAME)]
        public virtual Contact Contact
        {
            get
            {
                return _contact;
            }
            set
            {
                Contact oldContact = _contact;
                // Navigation values are compared with !=, which is reference inequality unless
                // these types define their own operator; assigning null over a set contact counts
                // as a change.
                if (IsAttached && oldContact != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        CONTACT_PROPERTYNAME,
                        oldContact, value);
                    // Navigation changes go through the navigation-specific notification methods
                    // rather than OnPropertyValueChanging and OnPropertyValueChanged.
                    OnNavigationPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                // The new contact is stored even while detached; only the notifications depend on
                // IsAttached.
                _contact = value;
                if (IsAttached && oldContact != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        CONTACT_PROPERTYNAME,
                        oldContact, value);
                    OnNavigationPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region Project
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for Project.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_project")]
        [NavigationInfo(PROJECT_PROPERTYNAME)]
        public virtual Project Project
        {
            get
            {
                return _project;
            }
            set
            {
                Project oldProject = _project;
                // Replacing Project with another instance raises notifications even if it carries
                // the same ProjectId, as long as != reports the two as different.
                if (IsAttached && oldProject != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECT_PROPERTYNAME,
                        oldProject, value);
                    OnNavigationPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                // Only the navigation field changes here; ProjectId keeps its previous value.
                _project = value;
                if (IsAttached && oldProject != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECT_PROPERTYNAME,
                        oldProject, value);
                    OnNavigationPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ProjectView
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectView.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectView")]
        [NavigationInfo(PROJECTVIEW_PROPERTYNAME)]
        public virtual ProjectView ProjectView
        {
            get
            {
                return _projectView;
            }
            set
            {
                ProjectView oldProjectView = _projectView;
                // ProjectView follows the same notify, store, notify order, and changing it leaves
                // Project and ProjectId as they were.
                if (IsAttached && oldProjectView != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTVIEW_PROPERTYNAME,
                        oldProjectView, value);
                    // A changing listener can cancel here, which keeps the previous view object
                    // and suppresses the changed notification.
                    OnNavigationPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _projectView = value;
                if (IsAttached && oldProjectView != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTVIEW_PROPERTYNAME,
                        oldProjectView, value);
                    OnNavigationPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion
        #endregion



        #region IComparable Member

        int IComparable.CompareTo(object obj)
        {
            // For null, or an object of another exact runtime type, the method returns 1, placing
            // this relation after it.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            ProjectContactRelation arg = (ProjectContactRelation)obj;

            // Comparison uses OrdinalPosition only: positions 1 and 4 give a negative result, and
            // equal positions tie regardless of contact, type or ids.
            return OrdinalPosition.CompareTo(arg.OrdinalPosition);
        }

        #endregion

        #region Old Ctors
        /// <summary>
        /// Builds a relation around a supplied id instead of a new Guid; it does not chain to
        /// this(), sets no parent and leaves every other field at its default.
        /// </summary>
        public ProjectContactRelation(Guid primaryKey)
        {
            _projectContactRelationId = primaryKey;
        }
        #endregion

    }
}
