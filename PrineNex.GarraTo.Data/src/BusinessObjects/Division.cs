/*
 * Models a division as a persisted business object whose column fields are set through
 * change-notifying property setters. It also exposes three lazily built collections: child
 * divisions, contact resources and working-time rows. Each collection is filled once on first
 * access and only then subscribes Inserted/Removed handlers. Those handlers turn later list edits
 * into DataModel adds and deletes, or into parent-id updates for child divisions. Static and
 * instance helpers search a division tree or a flat list, and divisions order among themselves by
 * PositionNumber.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Drawing;
using System.Linq.Expressions;
using System.Collections.Generic;
using PrineNex.Common.Collections.Comparer;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Represents Division. Class is auto generated.
	/// </summary>
	[Serializable, DoNotObfuscateType, TableInfo(typeof(Division))]
	public class Division : BusinessObjectBase, IComparable<Division> 
	{
		#region Public Constants

		/// <summary>
		/// The name of the DivisionId property.
		/// </summary>
		public const string DIVISIONID_PROPERTYNAME = "DivisionId";

		/// <summary>
		/// The name of the ParentDivisionId property.
		/// </summary>
		public const string PARENTDIVISIONID_PROPERTYNAME = "ParentDivisionId";

		/// <summary>
		/// The name of the DisplayName property.
		/// </summary>
		public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";

		/// <summary>
		/// The name of the PositionNumber property.
		/// </summary>
		public const string POSITIONNUMBER_PROPERTYNAME = "PositionNumber";

		/// <summary>
		/// The name of the Description property.
		/// </summary>
		public const string DESCRIPTION_PROPERTYNAME = "Description";

		/// <summary>
		/// The name of the IsChecked property.
		/// </summary>
		public const string ISCHECKED_PROPERTYNAME = "IsChecked";
		/// <summary>
		/// The name of the ResourcesNames property.
		/// </summary>
		public const string RESOURCESNAMES_PROPERTYNAME = "ResourcesNames";

		#endregion // Public Constants

		#region Private Fields

		/// <summary>
		/// Holds the value of the _divisionId property.
		/// </summary>
		[PropertyName(DIVISIONID_PROPERTYNAME), ColumnInfo(true, false)]
		private Guid _divisionId;

		/// <summary>
		/// Holds the value of the _parentDivisionId property.
		/// </summary>
		[PropertyName(PARENTDIVISIONID_PROPERTYNAME), ColumnInfo(false, true)]
		private Guid? _parentDivisionId;

		/// <summary>
		/// Holds the value of the _displayName property.
		/// </summary>
		[PropertyName(DISPLAYNAME_PROPERTYNAME), ColumnInfo(false, false)]
		private string _displayName;

		/// <summary>
		/// Holds the value of the _positionNumber property.
		/// </summary>
		[PropertyName(POSITIONNUMBER_PROPERTYNAME), ColumnInfo(false, false)]
		private int _positionNumber;

		/// <summary>
		/// Holds the value of the _description property.
		/// </summary>
		[PropertyName(DESCRIPTION_PROPERTYNAME), ColumnInfo(false, true)]
		private string _description;

        #region Private Fields
        /// <summary>
        /// Backing lists for the lazy collections; each stays null until its property is first read
        /// and is never rebuilt afterwards, so later changes made elsewhere are not reflected in an
        /// already built list.
        /// </summary>
        private BusinessObjectList<Division> _childDivisions;
	    private BusinessObjectList<Contact> _resources;
        private BusinessObjectList<DivisionWorkingTime> _workingTimes;
		#endregion // Private Fields

		#endregion

        #region Public Properties  [unstored values]

        /// <summary>
        /// Indicates an expansion or contraction of the given node.
        /// </summary>
        public bool Collapsed  { get; set; }

        public bool IsResourceFavorite { get; set; }

		/// <summary>
		/// Indicates that the division is selected.
		/// </summary>
        [PromptName("IsChecked")]
        public bool IsChecked { get; set; }

        /// <summary>
        /// List of child divisions.
        /// </summary>
        public BusinessObjectList<Division> ChildDivisions
        {
            get
            {
                if (_childDivisions == null)
                {
                    // Loads only divisions whose ParentDivisionId equals this DivisionId; a root
                    // division is one whose ParentDivisionId is null.
                    _childDivisions = DataModel.GetLoader<Division>().Where(division => division.ParentDivisionId == DivisionId);
                    _childDivisions.Sort();
                    // Handlers are attached after the list is loaded and sorted, so the initial
                    // fill does not pass through _childDivisions_Inserted.
                    _childDivisions.Inserted += _childDivisions_Inserted;
                    _childDivisions.Removed += _childDivisions_Removed;
                }

                return _childDivisions;
            }
        }

        /// <summary>
        /// The resources names
        /// </summary>
        [PromptName("ResourcesNames")]
        public string ResourcesNames
        {
            get
            {
                // Builds the name list from Resources, which triggers its lazy load; for contacts
                // named "Bo" and "Al" the result is "Al; Bo", and an empty resource list yields an
                // empty string.
                IEnumerable<Contact> resources = Resources.OrderBy(d => d.DisplayName);
                return string.Join("; ", resources.Select(r => r.DisplayName));
            }
        }

        public BusinessObjectList<Contact> Resources
        {
            get
            {
                if (_resources == null)
                {
                    _resources = new BusinessObjectList<Contact>();

                    // Relations come from BusinessObjectCache rather than the loader, and the
                    // matching contacts are fetched in one batch keyed by ContactId.
                    var relations = BusinessObjectCache.DivisionContactRelations.Where(r => r.DivisionId == DivisionId);
                    var contacts = BusinessObjectCache.GetContactsById(relations.Select(r => r.ContactId));

                    foreach (DivisionContactRelation rel in relations)
                    {
                        Contact contact = contacts[rel.ContactId];
                        // Skips relations whose contact lookup yields null, contacts flagged
                        // IsCreated, and contacts already added, so duplicate relation rows
                        // produce a single entry.
                        if (contact == null || contact.IsCreated || _resources.Contains(contact))
                            continue;

                        _resources.Add(contact);
                    }

                    //get new outlook exchange contacts by added outlook exchange user
                    var exchangecons = BusinessObjectCache.GetContactsBySid(_resources.Select(c => c.Sid)).Where(con => con.Sid != null);
                    foreach (var exchangecon in exchangecons)
                    {
                        if (!_resources.Contains(exchangecon.ContactId))
                            _resources.Add(exchangecon);
                    }

                    // Subscribing only after the list is filled keeps the initial adds from
                    // creating new DivisionContactRelation rows through _resources_Inserted.
                    _resources.Inserted += _resources_Inserted;
                    _resources.Removed += _resources_Removed;

                    // Resources are ordered by DisplayName, unlike child divisions, which use Sort
                    // with no comparer argument.
                    _resources.Sort(new IQLinqComparer<Contact>((c => c.DisplayName)));
                }
                return _resources;
            }
        }


        /// <summary>
        /// The deviations from the standard work time
        /// </summary>
        public BusinessObjectList<DivisionWorkingTime> WorkingTimes
        {
            get
            {
                if (_workingTimes == null)
                {
                    // Handlers are attached after the query, so loaded rows are not re-added to
                    // DataModel by _workingTime_Inserted.
                    _workingTimes = DataModel.GetLoader<DivisionWorkingTime>().Where(workingTime => workingTime.DivisionId == DivisionId);
                    _workingTimes.Inserted += _workingTime_Inserted;
                    _workingTimes.Removed += _workingTime_Removed;
                }

                return _workingTimes;
            }
        }
        #endregion


        #region Constructors

		/// <summary>
		/// Constructs a _divisionId object.
		/// </summary>
		public Division()
		{
            // Each new division gets a fresh key; the deserialization constructor does not chain
            // here and takes its key from the serialized data instead.
            _divisionId = Guid.NewGuid();
		}

        /// <summary>
        /// Constructs a _divisionId object.
        /// </summary>
        public Division(BusinessObject parent)
            : this()
        {
            // Runs after the parameterless constructor, so the new key already exists when the
            // parent link is set.
            SetParentBusinessObject(parent);
        }

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		public Division(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A deserialized division is marked PERSISTED so that it is treated as already stored
			// rather than as newly created.
			ObjectState=BusinessObjectState.PERSISTED;
		}

        #endregion

		#region Public Methods

		/// <summary>
		/// Gets the type-safe loader for this object.
		/// </summary>
		/// <returns>The generic data loader.</returns>
		public static BusinessObjectDataLoader<Division> GetLoader()
		{
			// Creates a new GarraToPMModel on every call instead of using this instance's
			// DataModel.
			return new GarraToPMModel().GetLoader<Division>();
		}

		#endregion

        #region Public Properties

        /// <summary>
        /// The value of the _divisionId property.
        /// </summary>
        /// <remarks>Gets the Pkey for this object.</remarks>
        [FieldName("_divisionId"), PromptName(DIVISIONID_PROPERTYNAME), ColumnInfo(true, false)]
		public virtual Guid DivisionId
		{
			get
			{	
				return _divisionId;
			}
			private set
			{
				Guid oldValue=_divisionId;
				// Events fire only for an attached object and a real change; a cancelled Changing
				// event leaves the old value, while a detached object stores the value silently.
				// The other setters below follow the same pattern.
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(DIVISIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_divisionId=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		/// The value of the _parentDivisionId property.
		/// </summary>
		[FieldName("_parentDivisionId"), PromptName(PARENTDIVISIONID_PROPERTYNAME), ColumnInfo(false, true)]
		public virtual Guid? ParentDivisionId
		{
			get
			{	
				return _parentDivisionId;
			}
			set
			{
				Guid? oldValue=_parentDivisionId;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(PARENTDIVISIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_parentDivisionId=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(PARENTDIVISIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		/// The value of the _displayName property.
		/// </summary>
		[FieldName("_displayName"), PromptName(DISPLAYNAME_PROPERTYNAME), ColumnInfo(false, false, 255)]
		public virtual string DisplayName
		{
			get
			{	
				return _displayName;
			}
			set
			{
				string oldValue=_displayName;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_displayName=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		/// The value of the _positionNumber property.
		/// </summary>
		[FieldName("_positionNumber"), PromptName(POSITIONNUMBER_PROPERTYNAME), ColumnInfo(false, false)]
		public virtual int PositionNumber
		{
			get
			{	
				return _positionNumber;
			}
			set
			{
				int oldValue=_positionNumber;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(POSITIONNUMBER_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_positionNumber=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(POSITIONNUMBER_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		/// The value of the _description property.
		/// </summary>
		[FieldName("_description"), PromptName(DESCRIPTION_PROPERTYNAME), ColumnInfo(false, true)]
		public virtual string Description
		{
			get
			{	
				return _description;
			}
			set
			{
				string oldValue=_description;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTION_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_description=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTION_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

	    #endregion

        #region Public Methods  [other methods]

        public override Image GetMemberIcon(Size size)
        {
            // The shared division icon is scaled to the requested size on each call.
            return ImageUtils.ResizeImage(BusinessObjectIcons.division, size, true);
        }

        void _resources_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Deletes only the first relation linking this division to the removed contact and
            // then stops, so any duplicate relation rows for that contact remain.
            var relations =
                DataModel.GetLoader<DivisionContactRelation>().Where(relation => relation.DivisionId == DivisionId);
            foreach (DivisionContactRelation rel in relations)
            {
                if (rel.ContactId != e.Item.ContactId) continue;
                DataModel.Delete(rel);
                break;
            }
        }

	    void _resources_Inserted(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Adding a contact to Resources creates a relation row for this division and that
            // contact and hands it to DataModel.
            var rel = new DivisionContactRelation(this);
            rel.ContactId = e.Item.ContactId;
            rel.DivisionId = DivisionId;
            DataModel.Add(rel);
        }
        #endregion


        private void _workingTime_Removed(object sender, ObserverListRemoveEventArgs<DivisionWorkingTime> e)
        {
            // Removing a working time from the list deletes that row from the model.
            DataModel.Delete(e.Item);
        }

        private void _workingTime_Inserted(object sender, ObserverListInsertEventArgs<DivisionWorkingTime> e)
        {
            // The DivisionId is stamped before the add, so a working time inserted into this list
            // always belongs to this division.
            e.Item.DivisionId = DivisionId;
            DataModel.Add(e.Item);
        }

        private void _childDivisions_Inserted(object sender, ObserverListInsertEventArgs<Division> e)
        {
            // Inserting only re-points ParentDivisionId; no DataModel.Add is issued here, so a
            // brand-new division is added to the model elsewhere.
            e.Item.ParentDivisionId = DivisionId;
        }

        private void _childDivisions_Removed(object sender, ObserverListRemoveEventArgs<Division> e)
        {
            // Removing each grandchild fires the child's own _childDivisions_Removed, which
            // recurses down the subtree and deletes every descendant before the child itself.
            // Iterating from the end keeps the remaining indices valid while items are removed.
            if (e.Item.ChildDivisions.Count > 0)
            {
                for (int i = e.Item.ChildDivisions.Count - 1; i >= 0; i--)
                {
                    e.Item.ChildDivisions.RemoveAt(i);
                }
            }
            DataModel.Delete(e.Item);
        }

        public static Division GetDivisionById(Guid divisionId, BusinessObjectList<Division> divisions)
        {
            // Searches depth-first and returns the first match, or null if none is found; reading
            // ChildDivisions lazily loads children for every division visited.
            foreach (Division div in divisions)
            {
                if (div.DivisionId == divisionId)
                {
                    return div;
                }
                
                Division div2 = GetDivisionById(divisionId, div.ChildDivisions);

                if (div2 != null)
                {
                    return div2;
                }
            }

            return null;
        }


        public BusinessObjectList<Division> GetChildDivision(BusinessObjectList<Division> divisions)
        {
            // Unlike ChildDivisions, this filters a caller-supplied flat list one level deep and
            // returns a new list without any handlers attached.
            var childList = new BusinessObjectList<Division>();

            foreach (Division div in divisions)
            {
                if (div.ParentDivisionId == DivisionId)
                {
                    childList.Add(div);
                }
            }

            return childList;
        }

        int IComparable<Division>.CompareTo(Division obj)
        {
            // A null division sorts before any division, and divisions with equal PositionNumber
            // compare as 0, so their relative order is not defined by this method.
            if (obj == null) return 1;
                return PositionNumber.CompareTo(obj.PositionNumber);
        }

	}
}
