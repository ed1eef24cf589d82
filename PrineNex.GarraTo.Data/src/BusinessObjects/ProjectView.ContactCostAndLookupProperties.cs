/*
 * Declares the data properties of ProjectView: contact names, planned and actual cost and revenue
 * figures, billing and status values, division and client details, and an image. Each one is
 * backed by a private field, and the FieldNameAttribute above each property names that field.
 * Every setter except LockedBySid follows the same sequence. It captures the old value. If the
 * object is attached and the value differs, it raises a changing notification through
 * OnPropertyValueChanging, which a listener may cancel. It then stores the value and raises
 * OnPropertyValueChanged. A detached object only stores the value, and LockedBySid always does.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public partial class ProjectView : BusinessObjectBase, IPermissionObject, IDisposable
	{

		/// <summary>
		/// FirstManager is the model for every notifying setter below. Notifications fire only when
		/// IsAttached is true and the new value differs from the stored one. A listener on the
		/// changing notification can veto the write. Because the property is virtual, an override
		/// that does not call this setter also skips both notifications.
		/// </summary>
		[FieldNameAttribute("_firstManager")]
		[PromptNameAttribute("FirstManager")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String FirstManager
		{
			// Returns the stored field directly. Reading raises no events and does no work.
			get
			{
				return _firstManager;
			}
			set
			{
				// The previous value is captured first. Both argument objects must report the same
				// old value, and the field is overwritten between the two notifications.
				String oldFirstManager = _firstManager;
				// String != compares contents. Assigning "Smith" over an equal "Smith" raises
				// nothing, while null over "" counts as a change and raises both notifications.
				// When IsAttached is false, the block is skipped and the value is stored silently.
				if ((IsAttached)
							&& (oldFirstManager != value))
				{
					// The property-name constant travels with the old and new values, so one
					// shared handler can tell which property is changing.
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.FIRSTMANAGER_PROPERTYNAME,
						 oldFirstManager,
						 value);
					// Runs before the field changes, so a handler that reads FirstManager here
					// still sees the old value.
					OnPropertyValueChanging(valueChangingArgs);
					// When a listener sets Cancel, the setter returns at once. The field keeps its
					// old value, and no changed notification follows.
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// This is reached when the object is detached, when the value is equal, or when
				// the change was not cancelled. With an equal value, the write leaves the field as
				// it was.
				_firstManager = value;
				// The condition is repeated so that a changed notification only follows a changing
				// notification that was raised and not cancelled.
				if ((IsAttached)
							&& (oldFirstManager != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.FIRSTMANAGER_PROPERTYNAME,
							oldFirstManager,
							value);
					// Raised after the field holds the new value, so handlers reading the property
					// see the update.
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}


		#region FirstTeamMember
		/// <summary>
		/// FirstTeamMember uses the same sequence as FirstManager, keyed by
		/// FIRSTTEAMMEMBER_PROPERTYNAME. When a block like this is copied for a new property, the
		/// constant must be changed in both argument objects. Otherwise handlers receive the wrong
		/// property name for one of the two notifications.
		/// </summary>
		[FieldNameAttribute("_firstTeamMember")]
		[PromptNameAttribute("FirstTeamMember")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String FirstTeamMember
		{
			get
			{
				return _firstTeamMember;
			}
			set
			{
				String oldFirstTeamMember = _firstTeamMember;
				if ((IsAttached)
							&& (oldFirstTeamMember != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.FIRSTTEAMMEMBER_PROPERTYNAME,
						 oldFirstTeamMember,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					// A cancelled change leaves FirstTeamMember unchanged and suppresses the
					// matching changed notification.
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_firstTeamMember = value;
				if ((IsAttached)
							&& (oldFirstTeamMember != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.FIRSTTEAMMEMBER_PROPERTYNAME,
							oldFirstTeamMember,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region FirstCustomer
		/// <summary>
		/// FirstCustomer is a string property with the same attach-and-compare rule. Null, empty
		/// and differing text each count as distinct values. Setting the same text again is
		/// therefore silent, while switching between null and "" notifies.
		/// </summary>
		[FieldNameAttribute("_firstCustomer")]
		[PromptNameAttribute("FirstCustomer")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String FirstCustomer
		{
			get
			{
				return _firstCustomer;
			}
			set
			{
				String oldFirstCustomer = _firstCustomer;
				if ((IsAttached)
							&& (oldFirstCustomer != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.FIRSTCUSTOMER_PROPERTYNAME,
						 oldFirstCustomer,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					// On a veto, this setter exits before the field is written. Callers get no
					// exception and cannot tell from the setter alone that the value was refused.
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_firstCustomer = value;
				if ((IsAttached)
							&& (oldFirstCustomer != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.FIRSTCUSTOMER_PROPERTYNAME,
							oldFirstCustomer,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region FirstPartner
		/// <summary>
		/// FirstPartner is a string property using the same notify-cancel-store-notify sequence.
		/// The key is FIRSTPARTNER_PROPERTYNAME.
		/// </summary>
		[FieldNameAttribute("_firstPartner")]
		[PromptNameAttribute("FirstPartner")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String FirstPartner
		{
			get
			{
				return _firstPartner;
			}
			set
			{
				String oldFirstPartner = _firstPartner;
				if ((IsAttached)
							&& (oldFirstPartner != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.FIRSTPARTNER_PROPERTYNAME,
						 oldFirstPartner,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Assigned only after a possible veto has been checked, so the stored partner
				// never differs from what the changing listeners approved.
				_firstPartner = value;
				if ((IsAttached)
							&& (oldFirstPartner != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.FIRSTPARTNER_PROPERTYNAME,
							oldFirstPartner,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region FirstAdditionalContact
		/// <summary>
		/// FirstAdditionalContact follows the same rules as the other contact strings.
		/// Notifications fire only while attached and only for a real change of text.
		/// </summary>
		[FieldNameAttribute("_firstAdditionalContact")]
		[PromptNameAttribute("FirstAdditionalContact")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String FirstAdditionalContact
		{
			get
			{
				return _firstAdditionalContact;
			}
			set
			{
				String oldFirstAdditionalContact = _firstAdditionalContact;
				if ((IsAttached)
							&& (oldFirstAdditionalContact != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.FIRSTADDITIONALCONTACT_PROPERTYNAME,
						 oldFirstAdditionalContact,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_firstAdditionalContact = value;
				if ((IsAttached)
							&& (oldFirstAdditionalContact != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.FIRSTADDITIONALCONTACT_PROPERTYNAME,
							oldFirstAdditionalContact,
							value);
					// Fires after the store, with the same captured old value that the changing
					// notification reported.
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region PlannedRevenues
		/// <summary>
		/// PlannedRevenues is a double compared with the floating-point != operator. For example,
		/// 0.0 and -0.0 compare equal, so switching between them stores the new value silently. NaN
		/// never equals itself, so assigning NaN over NaN raises both notifications every time.
		/// </summary>
		[FieldNameAttribute("_plannedRevenues")]
		[PromptNameAttribute("PlannedRevenues")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double PlannedRevenues
		{
			get
			{
				return _plannedRevenues;
			}
			set
			{
				double oldPlannedRevenues = _plannedRevenues;
				if ((IsAttached)
							&& (oldPlannedRevenues != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.PLANNEDREVENUES_PROPERTYNAME,
						 oldPlannedRevenues,
						 value);
					// The changing notification receives the old and new numbers, letting a
					// listener inspect the proposed figure and set Cancel to reject it.
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_plannedRevenues = value;
				if ((IsAttached)
							&& (oldPlannedRevenues != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.PLANNEDREVENUES_PROPERTYNAME,
							oldPlannedRevenues,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region PlannedCostsResources
		/// <summary>
		/// PlannedCostsResources is a double with the same floating-point comparison rules as
		/// PlannedRevenues. An unchanged number raises nothing.
		/// </summary>
		[FieldNameAttribute("_plannedCostsResources")]
		[PromptNameAttribute("PlannedCostsResources")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double PlannedCostsResources
		{
			get
			{
				return _plannedCostsResources;
			}
			set
			{
				double oldPlannedCostsResources = _plannedCostsResources;
				if ((IsAttached)
							&& (oldPlannedCostsResources != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.PLANNEDCOSTSRESOURCES_PROPERTYNAME,
						 oldPlannedCostsResources,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Stored only when the object is detached, the number is equal, or no listener
				// cancelled.
				_plannedCostsResources = value;
				if ((IsAttached)
							&& (oldPlannedCostsResources != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.PLANNEDCOSTSRESOURCES_PROPERTYNAME,
							oldPlannedCostsResources,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region PlannedCostsOther
		/// <summary>
		/// PlannedCostsOther is a double following the same sequence. Its notifications are keyed
		/// by PLANNEDCOSTSOTHER_PROPERTYNAME.
		/// </summary>
		[FieldNameAttribute("_plannedCostsOther")]
		[PromptNameAttribute("PlannedCostsOther")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double PlannedCostsOther
		{
			get
			{
				return _plannedCostsOther;
			}
			set
			{
				double oldPlannedCostsOther = _plannedCostsOther;
				if ((IsAttached)
							&& (oldPlannedCostsOther != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.PLANNEDCOSTSOTHER_PROPERTYNAME,
						 oldPlannedCostsOther,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_plannedCostsOther = value;
				if ((IsAttached)
							&& (oldPlannedCostsOther != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.PLANNEDCOSTSOTHER_PROPERTYNAME,
							oldPlannedCostsOther,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region ActivityCostAmount
		/// <summary>
		/// ActivityCostAmount is a double. Like the other amounts, a cancelled change keeps the
		/// previous number and suppresses the changed notification.
		/// </summary>
		[FieldNameAttribute("_activityCostAmount")]
		[PromptNameAttribute("ActivityCostAmount")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double ActivityCostAmount
		{
			get
			{
				return _activityCostAmount;
			}
			set
			{
				double oldActivityCostAmount = _activityCostAmount;
				if ((IsAttached)
							&& (oldActivityCostAmount != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.ACTIVITYCOSTAMOUNT_PROPERTYNAME,
						 oldActivityCostAmount,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_activityCostAmount = value;
				if ((IsAttached)
							&& (oldActivityCostAmount != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.ACTIVITYCOSTAMOUNT_PROPERTYNAME,
							oldActivityCostAmount,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region CostsOther
		/// <summary>
		/// CostsOther is a double using the same attach-and-compare rule. Assigning 12.5 over 12.5
		/// is silent, while assigning 12.5 over 12.0 raises changing and then changed.
		/// </summary>
		[FieldNameAttribute("_costsOther")]
		[PromptNameAttribute("CostsOther")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double CostsOther
		{
			get
			{
				return _costsOther;
			}
			set
			{
				double oldCostsOther = _costsOther;
				if ((IsAttached)
							&& (oldCostsOther != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.COSTSOTHER_PROPERTYNAME,
						 oldCostsOther,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_costsOther = value;
				if ((IsAttached)
							&& (oldCostsOther != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.COSTSOTHER_PROPERTYNAME,
							oldCostsOther,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region Revenues
		/// <summary>
		/// Revenues is a double with the same notify-cancel-store-notify sequence and
		/// floating-point equality rules as the other amounts.
		/// </summary>
		[FieldNameAttribute("_revenues")]
		[PromptNameAttribute("Revenues")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, false)]
		public virtual double Revenues
		{
			get
			{
				return _revenues;
			}
			set
			{
				double oldRevenues = _revenues;
				if ((IsAttached)
							&& (oldRevenues != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.REVENUES_PROPERTYNAME,
						 oldRevenues,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Reached even when Revenues is detached, in which case no listener sees the
				// change.
				_revenues = value;
				if ((IsAttached)
							&& (oldRevenues != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.REVENUES_PROPERTYNAME,
							oldRevenues,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region AllPositionsBilled
		/// <summary>
		/// AllPositionsBilled is a nullable bool compared with the lifted != operator. Null and
		/// false are different values, so clearing false to null notifies. Null over null and true
		/// over true are silent.
		/// </summary>
		[FieldNameAttribute("_allPositionsBilled")]
		[PromptNameAttribute("AllPositionsBilled")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true)]
		public virtual System.Nullable<bool> AllPositionsBilled
		{
			get
			{
				return _allPositionsBilled;
			}
			set
			{
				System.Nullable<bool> oldAllPositionsBilled = _allPositionsBilled;
				if ((IsAttached)
							&& (oldAllPositionsBilled != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.ALLPOSITIONSBILLED_PROPERTYNAME,
						 oldAllPositionsBilled,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// The field may legitimately hold null, meaning no value is set. Readers must
				// handle that case rather than assume true or false.
				_allPositionsBilled = value;
				if ((IsAttached)
							&& (oldAllPositionsBilled != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.ALLPOSITIONSBILLED_PROPERTYNAME,
							oldAllPositionsBilled,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region LockedBySid
		/// <summary>
		/// LockedBySid overrides a base member. Unlike every other setter here, it ignores
		/// IsAttached and raises no changing or changed notification. Listeners are never told
		/// about the assignment and cannot cancel it.
		/// </summary>
		[FieldNameAttribute("_lockedBySid")]
		[PromptNameAttribute("LockedBySid")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public override string LockedBySid
		{
			get
			{
				return _lockedBySid;
			}
			set
			{
				// Direct assignment: equal values, null and changes on an attached object are all
				// stored the same way.
				_lockedBySid = value;
			}
		}
		#endregion

		#region StatusName
		/// <summary>
		/// StatusName is a string following the standard sequence. Its notifications are keyed by
		/// STATUSNAME_PROPERTYNAME.
		/// </summary>
		[FieldNameAttribute("_statusName")]
		[PromptNameAttribute("StatusName")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String StatusName
		{
			get
			{
				return _statusName;
			}
			set
			{
				String oldStatusName = _statusName;
				if ((IsAttached)
							&& (oldStatusName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.STATUSNAME_PROPERTYNAME,
						 oldStatusName,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// A vetoed change returned earlier, so reaching this line means the new status
				// text is accepted.
				_statusName = value;
				if ((IsAttached)
							&& (oldStatusName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.STATUSNAME_PROPERTYNAME,
							oldStatusName,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region StatusProgress
		/// <summary>
		/// StatusProgress is a nullable int compared with the lifted != operator. For example, null
		/// to 0 notifies, 40 to 40 is silent and 40 to null notifies.
		/// </summary>
		[FieldNameAttribute("_statusProgress")]
		[PromptNameAttribute("StatusProgress")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true)]
		public virtual System.Nullable<int> StatusProgress
		{
			get
			{
				return _statusProgress;
			}
			set
			{
				System.Nullable<int> oldStatusProgress = _statusProgress;
				if ((IsAttached)
							&& (oldStatusProgress != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.STATUSPROGRESS_PROPERTYNAME,
						 oldStatusProgress,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// The stored value may be null. Nothing in this setter limits the range of a
				// non-null number.
				_statusProgress = value;
				if ((IsAttached)
							&& (oldStatusProgress != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.STATUSPROGRESS_PROPERTYNAME,
							oldStatusProgress,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region DivisionName
		/// <summary>
		/// DivisionName is a string with the same attach-and-compare rule and cancellable changing
		/// notification.
		/// </summary>
		[FieldNameAttribute("_divisionName")]
		[PromptNameAttribute("DivisionName")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String DivisionName
		{
			get
			{
				return _divisionName;
			}
			set
			{
				String oldDivisionName = _divisionName;
				if ((IsAttached)
							&& (oldDivisionName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.DIVISIONNAME_PROPERTYNAME,
						 oldDivisionName,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_divisionName = value;
				if ((IsAttached)
							&& (oldDivisionName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.DIVISIONNAME_PROPERTYNAME,
							oldDivisionName,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region DivisionDescription
		/// <summary>
		/// DivisionDescription is a string following the same sequence. Its ColumnInfoAttribute
		/// passes only two arguments, unlike the other string properties here, which pass a third.
		/// </summary>
		[FieldNameAttribute("_divisionDescription")]
		[PromptNameAttribute("DivisionDescription")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true)]
		public virtual String DivisionDescription
		{
			get
			{
				return _divisionDescription;
			}
			set
			{
				String oldDivisionDescription = _divisionDescription;
				if ((IsAttached)
							&& (oldDivisionDescription != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.DIVISIONDESCRIPTION_PROPERTYNAME,
						 oldDivisionDescription,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Stored only after the changing listeners have had their chance to cancel.
				_divisionDescription = value;
				if ((IsAttached)
							&& (oldDivisionDescription != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.DIVISIONDESCRIPTION_PROPERTYNAME,
							oldDivisionDescription,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region ClientName
		/// <summary>
		/// ClientName is a string using the standard sequence, keyed by CLIENTNAME_PROPERTYNAME.
		/// </summary>
		[FieldNameAttribute("_clientName")]
		[PromptNameAttribute("ClientName")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 255)]
		public virtual String ClientName
		{
			get
			{
				return _clientName;
			}
			set
			{
				String oldClientName = _clientName;
				if ((IsAttached)
							&& (oldClientName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.CLIENTNAME_PROPERTYNAME,
						 oldClientName,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				_clientName = value;
				if ((IsAttached)
							&& (oldClientName != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.CLIENTNAME_PROPERTYNAME,
							oldClientName,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region ClientNumber
		/// <summary>
		/// ClientNumber is a string using the standard sequence. Its ColumnInfoAttribute passes 50
		/// as the third argument, where the other string properties pass 255.
		/// </summary>
		[FieldNameAttribute("_clientNumber")]
		[PromptNameAttribute("ClientNumber")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true, 50)]
		public virtual String ClientNumber
		{
			get
			{
				return _clientNumber;
			}
			set
			{
				String oldClientNumber = _clientNumber;
				if ((IsAttached)
							&& (oldClientNumber != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.CLIENTNUMBER_PROPERTYNAME,
						 oldClientNumber,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Whatever text passes the changing notification is stored unchanged. This setter
				// does not trim or check length.
				_clientNumber = value;
				if ((IsAttached)
							&& (oldClientNumber != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.CLIENTNUMBER_PROPERTYNAME,
							oldClientNumber,
							value);
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

		#region Image
		/// <summary>
		/// Image is a byte array compared with !=, which compares references, not contents. A new
		/// array with identical bytes raises both notifications. Changing bytes inside the stored
		/// array and assigning the same array again raises nothing.
		/// </summary>
		[FieldNameAttribute("_image")]
		[PromptNameAttribute("Image")]
		[PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(false, true)]
		public virtual byte[] Image
		{
			get
			{
				return _image;
			}
			set
			{
				byte[] oldImage = _image;
				if ((IsAttached)
							&& (oldImage != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs valueChangingArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(
						 ProjectView.IMAGE_PROPERTYNAME,
						 oldImage,
						 value);
					OnPropertyValueChanging(valueChangingArgs);
					if (valueChangingArgs.Cancel)
					{
						return;
					}
				}
				// Stores the array reference that the caller passed in. Later changes the caller
				// makes to that array are visible through Image.
				_image = value;
				if ((IsAttached)
							&& (oldImage != value))
				{
					PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs valueChangedEventArgs = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(
							ProjectView.IMAGE_PROPERTYNAME,
							oldImage,
							value);
					// The changed notification reports the previous and new array references
					// captured around the store.
					OnPropertyValueChanged(valueChangedEventArgs);
				}
			}
		}
		#endregion

	}
}
