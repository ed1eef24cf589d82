/*
 * Gives WorkPackageView a set of nullable planning and display properties, each kept in its own
 * backing field. Every setter but one follows the same cancellable pattern. While the object is
 * attached and the value really differs, the setter raises OnPropertyValueChanging, then stores
 * the value, then raises OnPropertyValueChanged. Both events carry the property-name constant plus
 * the old and new values, so one handler can serve every property. A detached object simply stores
 * whatever it is given and raises no events. LockedBySid is the exception: it overrides a base
 * member and always stores directly.
 */
using System;
using System.Data.Common;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, ICalendarContractor
	{

		#region DurationTicks

		#region Property

		[FieldName("_durationTicks")]
		[PromptName("DurationTicks", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual long? DurationTicks
		{
			get
			{
				return _durationTicks;
			}
			set
			{
				// The old value is captured before anything changes, so both events report the
				// prior value. After a cancelled change, the field still holds this value.
				long? oldValue = _durationTicks;
				// Nullable comparison is lifted. With null and null the values count as equal, so
				// no events are raised. With null and 0 they differ, so both events fire.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					// A changing handler that sets Cancel ends the setter here. The field is left
					// as it was and no changed event follows.
					if (e.Cancel)
						return;
				}
				// This assignment also runs when the object is detached or the value is unchanged.
				// In those cases it happens silently.
				_durationTicks = value;

				// IsAttached and the comparison are evaluated a second time, after the assignment.
				// The changed event therefore fires only if the object is still attached at this
				// point.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region PlanningStartDateTime

		#region Property

		[FieldName("_planningStartDateTime")]
		[PromptName("PlanningStartDateTime", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual DateTime? PlanningStartDateTime
		{
			get
			{
				return _planningStartDateTime;
			}
			set
			{
				DateTime? oldValue = _planningStartDateTime;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSTARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_planningStartDateTime = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSTARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region PlanningEndDateTime

		#region Property

		[FieldName("_planningEndDateTime")]
		[PromptName("PlanningEndDateTime", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual DateTime? PlanningEndDateTime
		{
			get
			{
				return _planningEndDateTime;
			}
			set
			{
				// This setter does not compare the value with PlanningStartDateTime. An end
				// earlier than the start is stored unless a changing handler cancels it.
				DateTime? oldValue = _planningEndDateTime;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_planningEndDateTime = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsFixed

		#region Property

		[FieldName("_isFixed")]
		[PromptName("IsFixed", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsFixed
		{
			get
			{
				return _isFixed;
			}
			set
			{
				// A bool? has three states. Going from true to null, or from null to false, counts
				// as a change and raises both events.
				bool? oldValue = _isFixed;
				if (IsAttached && oldValue != value)
				{
					// ISFIXED_PROPERTYNAME is the value handlers see as the property name. The
					// same constant is passed to both events so they can be paired.
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				_isFixed = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsMilestone

		#region Property

		[FieldName("_isMilestone")]
		[PromptName("IsMilestone", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsMilestone
		{
			get
			{
				return _isMilestone;
			}
			set
			{
				// Same sequence as the other setters: capture the old value, notify changing,
				// store, then notify changed.
				bool? oldValue = _isMilestone;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Reached either with no handler cancelling, or with the object detached, or with
				// the value unchanged.
				_isMilestone = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsGrouping

		#region Property

		[FieldName("_isGrouping")]
		[PromptName("IsGrouping", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsGrouping
		{
			get
			{
				return _isGrouping;
			}
			set
			{
				// Setting a value that equals the current one, including null over null, skips
				// both notifications.
				bool? oldValue = _isGrouping;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Stored even when unchanged, which leaves the field identical.
				_isGrouping = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsCollapsed

		#region Property

		[FieldName("_isCollapsed")]
		[PromptName("IsCollapsed", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsCollapsed
		{
			get
			{
				return _isCollapsed;
			}
			set
			{
				// A handler on the changing event sees the proposed value before it is stored.
				// Reading IsCollapsed inside that handler still returns the old value.
				bool? oldValue = _isCollapsed;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Once stored, a handler on the changed event reads the new value through the
				// getter.
				_isCollapsed = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsCritical

		#region Property

		[FieldName("_isCritical")]
		[PromptName("IsCritical", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsCritical
		{
			get
			{
				return _isCritical;
			}
			set
			{
				// Nulls follow the same lifted rules as the other bool? properties.
				bool? oldValue = _isCritical;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Assignment happens between the two events. Handlers on each event therefore
				// observe opposite states of the field.
				_isCritical = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region PlanningSnapshotId

		#region Property

		[FieldName("_planningSnapshotId")]
		[PromptName("PlanningSnapshotId", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual Guid? PlanningSnapshotId
		{
			get
			{
				return _planningSnapshotId;
			}
			set
			{
				// Guid? compares by value. Guid.Empty and null are different values, so switching
				// between them raises both events.
				Guid? oldValue = _planningSnapshotId;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// The stored Guid is not checked against anything here.
				_planningSnapshotId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region LockedBySid

		#region Property

		[FieldName("_lockedBySid")]
		[PromptName("LockedBySid", null, false, false)]
		[ColumnInfo(false, true, 255)]
		public override string LockedBySid
		{
			get
			{
				return _lockedBySid;
			}
			// Unlike the other setters, this one does no comparison and raises no changing or
			// changed event. The change cannot be cancelled and subscribers are not told about it.
			set
			{
				_lockedBySid = value;
			}
		}
		#endregion

		#endregion

		#region OriginalPlanningId

		#region Property

		[FieldName("_originalPlanningId")]
		[PromptName("OriginalPlanningId", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual Guid? OriginalPlanningId
		{
			get
			{
				return _originalPlanningId;
			}
			set
			{
				// Identical in flow to PlanningSnapshotId. A cancel from the changing handler
				// keeps the existing identifier.
				Guid? oldValue = _originalPlanningId;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Stored only after the changing event has had its chance to cancel.
				_originalPlanningId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsProjectGrouping

		#region Property

		[FieldName("_isProjectGrouping")]
		[PromptName("IsProjectGrouping", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsProjectGrouping
		{
			get
			{
				return _isProjectGrouping;
			}
			set
			{
				// Shares the three-state rules of the other bool? properties. A move from false to
				// null counts as a change.
				bool? oldValue = _isProjectGrouping;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// A detached object reaches this line without any notification.
				_isProjectGrouping = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region IsVIP

		#region Property

		[FieldName("_isVIP")]
		[PromptName("IsVIP", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual bool? IsVIP
		{
			get
			{
				return _isVIP;
			}
			set
			{
				// The changing event fires only for a real change. Assigning true twice in a row
				// produces notifications the first time only.
				bool? oldValue = _isVIP;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// When the value is unchanged, the field is rewritten with the same value.
				_isVIP = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

		#region PlanningPositionNumber

		#region Property

		[FieldName("_planningPositionNumber")]
		[PromptName("PlanningPositionNumber", null, false, false)]
		[ColumnInfo(false, true)]
		public virtual int? PlanningPositionNumber
		{
			get
			{
				return _planningPositionNumber;
			}
			set
			{
				// There is no range check here. Zero, negative or duplicate position numbers are
				// stored as given unless a changing handler cancels.
				int? oldValue = _planningPositionNumber;
				if (IsAttached && oldValue != value)
				{
					// The boxed old and new int? values travel in the event arguments, so handlers
					// can compare the previous and proposed positions.
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel)
						return;
				}
				// Assigned after the cancel check, so a rejected position never reaches the field.
				_planningPositionNumber = value;

				if (IsAttached && oldValue != value)
				{
					// The changed event reports the old and new positions only after the field
					// already holds the new one.
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}

			}
		}

		#endregion

		#endregion

	}
}
