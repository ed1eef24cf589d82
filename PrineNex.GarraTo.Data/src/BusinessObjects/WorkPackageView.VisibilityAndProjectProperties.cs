/*
 * Declares fifteen string or nullable value properties on one part of the partial WorkPackageView
 * business object, each read from and written to its own private field. Every setter follows one
 * protocol: when the object is attached and the value differs, a changing event is raised first
 * and may cancel the write; then the field is stored; then a changed event reports the old and new
 * values. Detached objects take writes silently, with no events and no veto. The class attribute
 * lists members for Section.Default through nameof, so removing or renaming a listed member breaks
 * the build instead of leaving a stale name.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

// ReSharper disable once CheckNamespace
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region WorkPackageView
	
    [MemberVisibility(Section.Default, new[]
        {
            nameof(EndReminderDateTime),
            nameof(StartReminderDateTime),
            nameof(IsCollapsed),
            nameof(DurationTicks),
            nameof(UnreadNotesCount),
            nameof(CostPerHour),
            nameof(SecondaryCostPerHour),
            nameof(DivisionName),
            nameof(FirstAdditionalContact),
            nameof(FirstCustomer),
            nameof(FirstManager),
            nameof(FirstName),
            nameof(FirstPartner),
            nameof(FirstTeamMember),
            nameof(GroupName),
            nameof(LastName),
            nameof(Location),
            nameof(ContactDisplayName),
            nameof(Address),
            nameof(ContactImageId),
            nameof(ContactName),
            nameof(PositionOrderedByContact),
            nameof(ClientName),
            nameof(ClientNumber),
            nameof(ProjectName),
            nameof(ProjectNumber),
            nameof(ProjectStatusName),
            nameof(ProjectStatusProgress),
            nameof(IsArchived),
            nameof(IsRequest),
            nameof(IsRecycled),
            nameof(IsFixed),
            nameof(IsProjectGrouping),
            nameof(IsEndDateFixed),
            nameof(ComputedProgress)
        })]
	public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, ICalendarContractor
	{
		#region DisplayName

		// The FieldName string must match the backing field the accessors below use; it is a plain
		// string, so the compiler will not catch a mismatch after a rename.
		[FieldName("_displayName")]
		[PromptName("DisplayName")]
		[ColumnInfo(false, true, 255)]
		public virtual string DisplayName
		{
			get
			{
				// The getter has no side effects and raises no events, so reading is allowed
				// whether or not the object is attached.
				return _displayName;
			}
			set
			{
				// Captured before any event runs, so both events report the value that was in
				// place when this write began.
				var oldVal = _displayName;
				// Detached objects skip both events and take the value directly, so nothing can
				// veto a write made before attachment.
				if(IsAttached)
				{
					// String != compares by value, so assigning an equal string, or null over
					// null, raises no events even though the new reference is still stored below.
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldVal, value);
						// Handlers see the proposed value before it is stored and may set Cancel
						// on the arguments to refuse it.
						OnPropertyValueChanging(e);
						// Returning here leaves the field untouched and also suppresses the
						// changed event, because the method exits before the store.
						if(e.Cancel)
							return;
					}
				}
				// This runs even when the value is unchanged; in that case only the events are
				// skipped.
				_displayName = value;
				// Attachment is read again after the store, so whether the changed event fires
				// depends on the state at this point, not at the start.
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldVal, value);
						// Fires only after a real change has been stored, carrying the same old
						// and new values the changing event carried.
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region ParentPlanningId

		[FieldName("_parentPlanningId")]
		[PromptName("ParentPlanningId")]
		[ColumnInfo(false, true)]
		public virtual Guid? ParentPlanningId
		{
			get
			{
				return _parentPlanningId;
			}
			set
			{
				var oldVal = _parentPlanningId;
				if(IsAttached)
				{
					// The lifted != on Guid? treats two nulls as equal and null against any Guid
					// as different, so clearing an id that is already empty raises nothing.
					if(oldVal != value)
					{
						// Old and new values are boxed into the arguments; an empty Guid? boxes to
						// null, so handlers receive null rather than an empty nullable.
						var e = new BusinessObjectPropertyValueChangingEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_parentPlanningId = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region ProjectName

		[FieldName("_projectName")]
		[PromptName("ProjectName")]
		[ColumnInfo(false, true, 255)]
		public virtual string ProjectName
		{
			get
			{
				return _projectName;
			}
			set
			{
				// Same protocol as DisplayName, with its own field and name constant.
				var oldVal = _projectName;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_projectName = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region ProjectNumber

		// Same attribute pattern as the other strings, but the third ColumnInfo argument is 50
		// here rather than 255.
		[FieldName("_projectNumber")]
		[PromptName("ProjectNumber")]
		[ColumnInfo(false, true, 50)]
		public virtual string ProjectNumber
		{
			get
			{
				return _projectNumber;
			}
			set
			{
				var oldVal = _projectNumber;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_projectNumber = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region Priority

		[FieldName("_priority")]
		[PromptName("Priority")]
		[ColumnInfo(false, true)]
		public virtual int? Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				var oldVal = _priority;
				if(IsAttached)
				{
					// Lifted int comparison keeps null and 0 apart: going from null to 0 counts as
					// a change and raises both events.
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PRIORITY_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				// A value that a changing handler refused never reaches this line, so the field
				// keeps the earlier priority, null included.
				_priority = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PRIORITY_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region FirstManager

		[FieldName("_firstManager")]
		[PromptName("FirstManager")]
		[ColumnInfo(false, true, 255)]
		public virtual string FirstManager
		{
			get
			{
				return _firstManager;
			}
			set
			{
				var oldVal = _firstManager;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						// Each property passes its own name constant; a copied block needs the
						// constant, the field and the FieldName string changed together, or events
						// will report the wrong property.
						var e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTMANAGER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_firstManager = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTMANAGER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region FirstTeamMember

		[FieldName("_firstTeamMember")]
		[PromptName("FirstTeamMember")]
		[ColumnInfo(false, true, 255)]
		public virtual string FirstTeamMember
		{
			get
			{
				return _firstTeamMember;
			}
			set
			{
				var oldVal = _firstTeamMember;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				// Stored whether or not the object is attached; attachment only controls the
				// events around the store.
				_firstTeamMember = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region FirstCustomer

		[FieldName("_firstCustomer")]
		[PromptName("FirstCustomer")]
		[ColumnInfo(false, true, 255)]
		public virtual string FirstCustomer
		{
			get
			{
				return _firstCustomer;
			}
			set
			{
				var oldVal = _firstCustomer;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						// The event arguments hold the raw strings, so handlers comparing values
						// should expect null as well as empty text.
						var e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_firstCustomer = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region FirstPartner

		[FieldName("_firstPartner")]
		[PromptName("FirstPartner")]
		[ColumnInfo(false, true, 255)]
		public virtual string FirstPartner
		{
			get
			{
				return _firstPartner;
			}
			set
			{
				var oldVal = _firstPartner;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTPARTNER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				// Reached either without attachment, with no change, or after handlers allowed the
				// change.
				_firstPartner = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTPARTNER_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region FirstAdditionalContact

		[FieldName("_firstAdditionalContact")]
		[PromptName("FirstAdditionalContact")]
		[ColumnInfo(false, true, 255)]
		public virtual string FirstAdditionalContact
		{
			get
			{
				return _firstAdditionalContact;
			}
			set
			{
				var oldVal = _firstAdditionalContact;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						// The proposed value is passed as given; no trimming or length check
						// against the ColumnInfo figure happens in this setter.
						var e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_firstAdditionalContact = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region ComputedProgress

		[FieldName("_computedProgress")]
		[PromptName("ComputedProgress")]
		[ColumnInfo(false, true)]
		public virtual double? ComputedProgress
		{
			get
			{
				return _computedProgress;
			}
			set
			{
				var oldVal = _computedProgress;
				if(IsAttached)
				{
					// For double? a stored NaN never equals a new NaN, so assigning NaN again
					// raises both events each time; null over null raises none.
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				// The value is stored as given, with no clamping; for example 1.5 or -0.2 would be
				// kept unchanged.
				_computedProgress = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region IsEndDateFixed

		[FieldName("_isEndDateFixed")]
		[PromptName("IsEndDateFixed")]
		[ColumnInfo(false, true)]
		public virtual bool? IsEndDateFixed
		{
			get
			{
				return _isEndDateFixed;
			}
			set
			{
				var oldVal = _isEndDateFixed;
				if(IsAttached)
				{
					// Three states stay distinct: null, false and true; moving from null to false
					// is a change and raises both events.
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(ISENDDATEFIXED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_isEndDateFixed = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(ISENDDATEFIXED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region IsRecycled

		[FieldName("_isRecycled")]
		[PromptName("IsRecycled")]
		[ColumnInfo(false, true)]
		public virtual bool? IsRecycled
		{
			get
			{
				return _isRecycled;
			}
			set
			{
				var oldVal = _isRecycled;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						// A cancelled change here leaves the flag at its old value, which may be
						// null, and no changed event follows.
						if(e.Cancel)
							return;
					}
				}
				_isRecycled = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region IsArchived

		[FieldName("_isArchived")]
		[PromptName("IsArchived")]
		[ColumnInfo(false, true)]
		public virtual bool? IsArchived
		{
			get
			{
				return _isArchived;
			}
			set
			{
				var oldVal = _isArchived;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				// Like the other flags, null is stored as its own state and is not folded into
				// false.
				_isArchived = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
		#region IsRequest

		[FieldName("_isRequest")]
		[PromptName("IsRequest")]
		[ColumnInfo(false, true)]
		public virtual bool? IsRequest
		{
			get
			{
				return _isRequest;
			}
			set
			{
				var oldVal = _isRequest;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						// Built only for a real change while attached; a handler that cancels
						// stops the store below and the changed event.
						var e = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanging(e);
						if(e.Cancel)
							return;
					}
				}
				_isRequest = value;
				if(IsAttached)
				{
					if(oldVal != value)
					{
						// Last step of the setter: listeners learn of the new flag only after the
						// field already holds it.
						var e = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldVal, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion
	}
	
	#endregion
}
