/*
 * Represents one Team table row as a change-tracked business object and adds a lazily built member
 * list kept in step with TeamContactRelation rows. The generated properties raise cancellable
 * changing and changed events while attached. On first read, Members loads this team's relation
 * rows, resolves their contacts through BusinessObjectCache, sorts them by DisplayName, and only
 * then subscribes to the list's Inserted and Removed events. From then on, inserting a contact
 * into Members adds a relation row to the data model, and removing one deletes the matching rows.
 * Callers therefore change membership through the list rather than by handling relations directly.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Collections.Comparer;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region Usings
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using System;
    using System.Runtime.Serialization;
    #endregion

    /// <summary>
    /// IComparable is implemented explicitly further down, so CompareTo is reachable only through
    /// the interface.
    /// </summary>
    [Serializable, DoNotObfuscateType, TableInfo(typeof(Team))]
    public class Team : BusinessObjectBase, IComparable
    {
        #region Data Code - by CodeSmith.

        #region Constants
        #region TeamId
        /// <summary>
        /// Each constant names its property for the attributes and for the change event arguments.
        /// </summary>
        public const string TEAMID_PROPERTYNAME = "TeamId";
        [
        PropertyName(TEAMID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        private Guid _teamId;
        #endregion
        #region Name
        public const string NAME_PROPERTYNAME = "Name";
        [
        PropertyName(NAME_PROPERTYNAME),
        ColumnInfo(false, false)
        ]
        private string _name;
        #endregion
        #region IsGlobal
        public const string ISGLOBAL_PROPERTYNAME = "IsGlobal";
        [
        PropertyName(ISGLOBAL_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        private bool? _isGlobal;
        #endregion
        #region CreatedByContactId
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [
        PropertyName(CREATEDBYCONTACTID_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        private Guid? _createdByContactId;
        #endregion
        #region CreatedDateTime
        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
        [
        PropertyName(CREATEDDATETIME_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        private DateTime? _createdDateTime;
        #endregion
        #endregion

        #region Constructors
        public Team()
        {
            // A new team gets its key here, written to the field without raising events.
            this._teamId = Guid.NewGuid();
        }

        public Team(BusinessObject parent)
            : this()
        {
            // The parent is set after the chained constructor has created the key.
            this.SetParentBusinessObject(parent);
        }

        public Team(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // No key is generated on this path. The base constructor restores state, and the team
            // is marked Clean.
            this.ObjectState = BusinessObjectState.Clean;
        }
        #endregion
        
        #region Loader
        /// <summary>
        /// Creates and returns a DataLoader to access data from table Team.
        /// </summary>
        public static BusinessObjectDataLoader<Team> GetLoader()
        {
            // Each call constructs a new GarraToPMModel for the loader.
            return new GarraToPMModel().GetLoader<Team>();
        }
        #endregion

        #region BusinessObject Properties
        #region TeamId
        [
        FieldName("_teamId"),
        PromptName(TEAMID_PROPERTYNAME),
        ColumnInfo(true, false)
        ]
        public virtual Guid TeamId
        {
            get { return this._teamId; }
			
			// Private; outside code sets the key through CustomTeamId instead, which goes through
			// this setter and its events.
			private set
			{
			    Guid oldValue = this._teamId;

			    // Events fire only while attached and only when the Guid actually differs.
			    if (this.IsAttached && oldValue != value)
			    {
			        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(TEAMID_PROPERTYNAME, oldValue, value);
			        OnPropertyValueChanging(e);

			        // Cancelling keeps the old key and skips the changed event.
			        if (e.Cancel)
			        {
			            return;
			        }
			    }

			    this._teamId = value;

			    if (this.IsAttached && oldValue != value)
			    {
			        OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(TEAMID_PROPERTYNAME, oldValue, value));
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

                // String contents are compared, so equal text raises no events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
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

        #region IsGlobal
        [
        FieldName("_isGlobal"),
        PromptName(ISGLOBAL_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        public virtual bool? IsGlobal
        {
            get { return this._isGlobal; }

            set
            {
                bool? oldValue = this._isGlobal;

                // Nullable != is lifted: null over null is no change, but null to false or false
                // to true is a change and raises both events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._isGlobal = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ISGLOBAL_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region CreatedByContactId
        [
        FieldName("_createdByContactId"),
        PromptName(CREATEDBYCONTACTID_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        public virtual Guid? CreatedByContactId
        {
            get { return this._createdByContactId; }

            set
            {
                Guid? oldValue = this._createdByContactId;

                // A change from null to a Guid, or back to null, counts as a change here.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._createdByContactId = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion

        #region CreatedDateTime
        [
        FieldName("_createdDateTime"),
        PromptName(CREATEDDATETIME_PROPERTYNAME),
        ColumnInfo(false, true)
        ]
        public virtual DateTime? CreatedDateTime
        {
            get { return this._createdDateTime; }

            set
            {
                DateTime? oldValue = this._createdDateTime;

                // Compared as nullable DateTime values, so only a different instant or a switch to
                // or from null raises events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                // Reached either when detached or when no handler cancelled.
                this._createdDateTime = value;

                if (this.IsAttached && oldValue != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value));
                }
            }
        }
        #endregion
        #endregion
        #endregion
        #region Fields
        /// <summary>
        /// Stays null until Members is first read, then holds the same list instance for the rest
        /// of the object's life.
        /// </summary>
        private BusinessObjectList<Contact> _members;

        /// <summary>
        /// A plain field with no change events and no column attributes, so it is not handled like
        /// the generated properties.
        /// </summary>
        private bool _isResourceFavorite;
        /// <summary>
        /// Starts true, so a new or loaded team begins collapsed.
        /// </summary>
        private bool _colappsed = true;

        #endregion

        #region Properties
        /// <summary>
        /// Unlike the generated properties, setting this raises no change events.
        /// </summary>
        public bool IsResourceFavorite
        {
            get { return this._isResourceFavorite; }
            set { this._isResourceFavorite = value; }
        }

        /// <summary>
        /// Backed by a field that defaults to true and raises no change events when set.
        /// </summary>
        public bool Collapsed
        {
            get { return this._colappsed; }
            set { this._colappsed = value; }
        }

        /// <summary>
        /// Built once on first access. Later reads return the same list, including any changes made
        /// through it.
        /// </summary>
        public BusinessObjectList<Contact> Members
        {
            get
            {
                if (_members == null)
                {
                    _members = new BusinessObjectList<Contact>();

                    // When IsCreated is true, no relation rows are queried and the list starts
                    // empty.
                    if (!this.IsCreated)
                    {
                        // Only relations whose TeamId equals this team's key are selected.
                        var teamRelations = this.DataModel.GetLoader<TeamContactRelation>().Where(teamRelation => teamRelation.TeamId == TeamId);
                        // All contact ids go to the cache in one call, and each one is then looked
                        // up by id in the loop below.
                        var contacts = BusinessObjectCache.GetContactsById(teamRelations.Select(teamRelation => teamRelation.ContactId));

                        foreach (TeamContactRelation relation in teamRelations)
                        {
                            Contact contact = contacts[relation.ContactId];

                            // Skips contacts the lookup did not resolve, contacts whose IsCreated
                            // is true, and contacts already added, so two relation rows for the
                            // same contact produce one member.
                            if (contact != null && !contact.IsCreated && !_members.Contains(contact))
                            {
                                _members.Add(contact);
                            }
                        }
                    }

                    // Sorting uses DisplayName, so members appear in name order rather than
                    // relation order.
                    _members.Sort(new IQLinqComparer<Contact>(contact => contact.DisplayName));

                    // Subscribing only after the initial fill and sort keeps the loaded contacts
                    // from reaching _member_Inserted and adding relation rows that already exist.
                    _members.Removed += _member_Removed;
                    _members.Inserted += _member_Inserted;
                }

                return _members;
            }
        }


        #endregion
        #region Overwrites

		/// <summary>
		/// Sets the private backed field teamId. Do not use this method during normal run time, because its for EF compatabilty.
		/// </summary>
		/// <value>The custom team id.</value>
		public Guid CustomTeamId { set { this.TeamId = value; } }

        public override Image GetMemberIcon(Size size)
        {
            // Every team returns the same Team icon, resized to the requested size.
            return ImageUtils.ResizeImage(BusinessObjectIcons.Team, size, true);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Runs for each contact inserted into Members after loading, and records the membership as
        /// a new relation row.
        /// </summary>
        void _member_Inserted(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            var relation = new TeamContactRelation();
            // The contact's PrimaryKeyValue becomes the relation's ContactId, and this team's key
            // becomes its TeamId.
            relation.ContactId = e.Item.PrimaryKeyValue;
            relation.TeamId = TeamId;

            // The row goes to the data model. Whether and when it is stored depends on that model.
            this.DataModel.Add(relation);
        }

        void _member_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Matches on both contact and team, so only this team's links to the removed contact
            // are selected, including any duplicates.
            var relations = this.DataModel.GetLoader<TeamContactRelation>().Where(relation => relation.ContactId == e.Item.PrimaryKeyValue && relation.TeamId == TeamId);

            // All matched rows are deleted together.
            this.DataModel.Delete(relations);
        }

        #endregion

        #region ~IComparable
        int IComparable.CompareTo(Object obj)
        {
            // Null and objects of any other type sort before this team (the result is 1) instead
            // of causing an exception.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            Team aTeam = (Team)obj;
            // Culture-sensitive name comparison; this team's Name must be non-null, while a null
            // Name on the other team sorts first.
            return this.Name.CompareTo(aTeam.Name);
        }
        #endregion
    }
}
