/*
 * Holds a group of project values as virtual properties, each over its own backing field: audit
 * names and dates for the last change and the closing, privacy, recycled and archived flags,
 * document storage settings, a set of first named people, and planned money amounts. Every getter
 * returns its field directly. Every setter follows one pattern. When the object is attached and
 * the new value differs from the old one, it raises a cancellable changing notification, stores
 * the value only if that was not cancelled, then raises a changed notification carrying the old
 * and new values. When the object is not attached, or the value is equal, the field is written
 * with no notifications at all.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
#pragma warning disable 1591
	
	/// <summary>
	/// Represents a business object of type 'Project'.
	/// </summary>
	public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
	{
		#region Public Properties

		#region LastChangedByName

		/// <summary>
		/// The FieldName attribute names the backing field as text, which the compiler never checks
		/// against the real field, so it must be edited by hand if the field is renamed.
		/// </summary>
		[FieldName("_lastChangedByName")]
		[PromptName("LastChangedByName")]
		[ColumnInfo(false, true, 100)]
		public virtual string LastChangedByName
		{
			get
			{
				return _lastChangedByName;
			}
			set
			{
				// The old value is captured first so that both notifications report the value held
				// when the setter was entered.
				string oldValue = _lastChangedByName;

				// String != compares content, so assigning an equal string held in another
				// instance raises nothing. Null and the empty string count as different, so
				// replacing null with "" raises both notifications and stores the empty string.
				if (IsAttached && (oldValue != value))
				{
					// The changing notification passes this property's name constant plus the old
					// and proposed values, so a handler can inspect the change before it is
					// applied.
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					// A handler that sets Cancel makes the setter return here, silently and with
					// no exception. The field keeps its old value and no changed notification
					// follows, so callers cannot assume the assignment took effect.
					if (e.Cancel)
						return;
				}
					
				// This store also runs for detached objects and for equal values, in both cases
				// with no notification.
				_lastChangedByName = value;

				// IsAttached is read again rather than reused, so if the changing handler attaches
				// or detaches the object, the changed notification follows the state at this
				// point.
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region LastChangedDateTime

		/// <summary>
		/// ColumnInfo here has two arguments. Across these properties the second is true on every
		/// type that admits null (strings and nullable types) and false on bool and double.
		/// </summary>
		[FieldName("_lastChangedDateTime")]
		[PromptName("LastChangedDateTime")]
		[ColumnInfo(false, true)]
		public virtual DateTime? LastChangedDateTime
		{
			get
			{
				return _lastChangedDateTime;
			}
			set
			{
				DateTime? oldValue = _lastChangedDateTime;

				// For DateTime? the lifted != treats two nulls as equal and null versus any date
				// as different. Clearing a set date with null raises notifications, while null
				// over null raises none. Two dates with the same ticks but a different Kind
				// compare equal, since DateTime equality uses ticks only.
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_lastChangedDateTime = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region ClosedByName

		/// <summary>
		/// Same pattern as LastChangedByName, with its own field and name constant. Pairing this
		/// setter with the wrong constant would report the change under another property's name.
		/// </summary>
		[FieldName("_closedByName")]
		[PromptName("ClosedByName")]
		[ColumnInfo(false, true, 100)]
		public virtual string ClosedByName
		{
			get
			{
				return _closedByName;
			}
			set
			{
				string oldValue = _closedByName;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CLOSEDBYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_closedByName = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(CLOSEDBYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region ClosedDateTime

		/// <summary>
		/// This setter writes only _closedDateTime and never touches ClosedByName, so the two are
		/// set and notified independently.
		/// </summary>
		[FieldName("_closedDateTime")]
		[PromptName("ClosedDateTime")]
		[ColumnInfo(false, true)]
		public virtual DateTime? ClosedDateTime
		{
			get
			{
				return _closedDateTime;
			}
			set
			{
				DateTime? oldValue = _closedDateTime;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CLOSEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_closedDateTime = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(CLOSEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region Private

		/// <summary>
		/// Private is a plain bool, so unlike IsRecycled it has no third, unset state.
		/// </summary>
		[FieldName("_private")]
		[PromptName("Private")]
		[ColumnInfo(false, false)]
		public virtual bool Private
		{
			get
			{
				return _private;
			}
			set
			{
				bool oldValue = _private;

				// Example with the object attached and _private false: assigning true raises
				// changing(false, true), stores true, then raises changed(false, true). Assigning
				// true a second time raises nothing.
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PRIVATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_private = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PRIVATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region IsRecycled

		/// <summary>
		/// IsRecycled is bool?, so it has three states. Moving between null and false counts as a
		/// change and raises notifications, even though code testing == true treats both the same.
		/// </summary>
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
				bool? oldValue = _isRecycled;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_isRecycled = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region IsArchived

		/// <summary>
		/// IsArchived is a non-nullable bool, unlike IsRecycled, so it cannot hold an unknown state
		/// and ColumnInfo gives it false as the second argument.
		/// </summary>
		[FieldName("_isArchived")]
		[PromptName("IsArchived")]
		[ColumnInfo(false, false)]
		public virtual bool IsArchived
		{
			get
			{
				return _isArchived;
			}
			set
			{
				bool oldValue = _isArchived;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_isArchived = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region DocumentFolder

		/// <summary>
		/// DocumentFolder carries no third ColumnInfo argument, unlike the other string properties
		/// here, which carry 100 or 255.
		/// </summary>
		[FieldName("_documentFolder")]
		[PromptName("DocumentFolder")]
		[ColumnInfo(false, true)]
		public virtual string DocumentFolder
		{
			get
			{
				return _documentFolder;
			}
			set
			{
				string oldValue = _documentFolder;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_documentFolder = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region IsSPSDocumentStore

		/// <summary>
		/// This setter never reads or changes SPSSite, SPSDocumentLibrary or SPSSubfolders. Keeping
		/// those consistent with this flag is left to callers or to notification handlers.
		/// </summary>
		[FieldName("_isSPSDocumentStore")]
		[PromptName("IsSPSDocumentStore")]
		[ColumnInfo(false, true)]
		public virtual bool? IsSPSDocumentStore
		{
			get
			{
				return _isSPSDocumentStore;
			}
			set
			{
				bool? oldValue = _isSPSDocumentStore;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_isSPSDocumentStore = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region SPSSite

		/// <summary>
		/// SPSSite, SPSDocumentLibrary and SPSSubfolders each carry 255 as the third ColumnInfo
		/// argument. The setter does not check string length, so no such limit is enforced here.
		/// </summary>
		[FieldName("_sPSSite")]
		[PromptName("SPSSite")]
		[ColumnInfo(false, true, 255)]
		public virtual string SPSSite
		{
			get
			{
				return _sPSSite;
			}
			set
			{
				string oldValue = _sPSSite;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_sPSSite = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region SPSDocumentLibrary

		/// <summary>
		/// An unattached object takes any string here, including null, with no notifications, just
		/// as in SPSSite.
		/// </summary>
		[FieldName("_sPSDocumentLibrary")]
		[PromptName("SPSDocumentLibrary")]
		[ColumnInfo(false, true, 255)]
		public virtual string SPSDocumentLibrary
		{
			get
			{
				return _sPSDocumentLibrary;
			}
			set
			{
				string oldValue = _sPSDocumentLibrary;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_sPSDocumentLibrary = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region SPSSubfolders

		[FieldName("_sPSSubfolders")]
		[PromptName("SPSSubfolders")]
		[ColumnInfo(false, true, 255)]
		public virtual string SPSSubfolders
		{
			get
			{
				return _sPSSubfolders;
			}
			set
			{
				string oldValue = _sPSSubfolders;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_sPSSubfolders = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region FirstNotCompletedPlanningDate

		/// <summary>
		/// The setter stores this date as given and derives nothing from planning data. As with the
		/// other DateTime? properties, null over null raises no notifications.
		/// </summary>
		[FieldName("_firstNotCompletedPlanningDate")]
		[PromptName("FirstNotCompletedPlanningDate")]
		[ColumnInfo(false, true)]
		public virtual DateTime? FirstNotCompletedPlanningDate
		{
			get
			{
				return _firstNotCompletedPlanningDate;
			}
			set
			{
				DateTime? oldValue = _firstNotCompletedPlanningDate;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstNotCompletedPlanningDate = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region FirstManager

		/// <summary>
		/// FirstManager, FirstTeamMember, FirstCustomer, FirstPartner and FirstAdditionalContact
		/// are plain strings with 255 as the third ColumnInfo argument. Each setter writes only its
		/// own field.
		/// </summary>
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
				string oldValue = _firstManager;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTMANAGER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstManager = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTMANAGER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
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
				string oldValue = _firstTeamMember;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstTeamMember = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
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
				string oldValue = _firstCustomer;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstCustomer = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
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
				string oldValue = _firstPartner;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTPARTNER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstPartner = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTPARTNER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region FirstAdditionalContact

		/// <summary>
		/// As with the other first-person fields, a cancelled change here leaves the field as it
		/// was and the setter simply returns.
		/// </summary>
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
				string oldValue = _firstAdditionalContact;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_firstAdditionalContact = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region PlannedRevenues

		/// <summary>
		/// The planned money amounts are non-nullable doubles, so they cannot express "not set"
		/// except through some chosen number.
		/// </summary>
		[FieldName("_plannedRevenues")]
		[PromptName("PlannedRevenues")]
		[ColumnInfo(false, false)]
		public virtual double PlannedRevenues
		{
			get
			{
				return _plannedRevenues;
			}
			set
			{
				double oldValue = _plannedRevenues;

				// Double != is exact. Assigning 0.1 + 0.2 over a stored 0.3 counts as a change,
				// because the sum is 0.30000000000000004. NaN never equals itself, so NaN over NaN
				// raises both notifications on every assignment, while 0.0 over -0.0 raises none
				// because they compare equal.
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDREVENUES_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_plannedRevenues = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDREVENUES_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region PlannedCostsResources

		/// <summary>
		/// PlannedCostsResources and PlannedCostsOther are separate fields. No setter here
		/// recomputes a total from them or from PlannedRevenues, so any combined figure has to be
		/// computed elsewhere.
		/// </summary>
		[FieldName("_plannedCostsResources")]
		[PromptName("PlannedCostsResources")]
		[ColumnInfo(false, false)]
		public virtual double PlannedCostsResources
		{
			get
			{
				return _plannedCostsResources;
			}
			set
			{
				double oldValue = _plannedCostsResources;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDCOSTSRESOURCES_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_plannedCostsResources = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDCOSTSRESOURCES_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		#endregion

		#region PlannedCostsOther

		/// <summary>
		/// Same setter pattern as PlannedCostsResources, so the exact double comparison and NaN
		/// behaviour described for PlannedRevenues apply here too.
		/// </summary>
		[FieldName("_plannedCostsOther")]
		[PromptName("PlannedCostsOther")]
		[ColumnInfo(false, false)]
		public virtual double PlannedCostsOther
		{
			get
			{
				return _plannedCostsOther;
			}
			set
			{
				double oldValue = _plannedCostsOther;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDCOSTSOTHER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					
					if (e.Cancel)
						return;
				}
					
				_plannedCostsOther = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDCOSTSOTHER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		#endregion
		#endregion
	}
#pragma warning restore 1591
}
