using System;
using System.Drawing;
using System.Linq;
using DevExpress.Data.Filtering;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	///  The <strong>WorkPackageView</strong> is a wrapper around the <see cref="PlanningReservation"/> (Work Package).
	/// </summary>
	/// <remarks>
	/// Users of GarraTo can, in a planning element, group the available resources into individual work packages.
	/// 
	/// The <strong>WorkPackageView</strong> wraps these objects and provides additional details. It is therefore possible to access the details directly without first having to access the relations.
	/// </remarks>
	[Serializable()]
	[DoNotObfuscateType]
	[TableInfo(typeof(WorkPackageView), true, true)]
	[ViewMetaData(@" VIEW $WorkPackageView$ AS SELECT
                    $PlanningReservation$.$DoneDate$,
                    $PlanningReservation$.$PlanningReservationId$,
                    $PlanningReservation$.$WorkAmount$,
                    $PlanningReservation$.$IsDone$,
                    $PlanningReservation$.$Name$,
                    $PlanningReservation$.$StartReminderDateTime$,
                    $PlanningReservation$.$EndReminderDateTime$,
                    $PlanningReservation$.$ProjectId$,
                    $PlanningReservation$.$ContactId$,
                    $PlanningReservation$.$ChangedDate$,
                    $PlanningReservation$.$CreatedDate$,
                    $PlanningReservation$.$PositionNumber$,
                    $PlanningReservation$.$CardPositionNumber$,
                    $PlanningReservation$.$PositionOrderedByContact$,
                    $PlanningReservation$.$PlanningId$,
                    $PlanningReservation$.$GroupId$,
                    $PlanningReservation$.$CreatedByContactId$,
                    $PlanningReservation$.$StartDateTime$ AS $WorkPackageStartDateTime$,
                    $PlanningReservation$.$EndDateTime$ AS $WorkPackageEndDateTime$,
                    $PlanningReservation$.$IsBillable$,
                    $PlanningReservation$.$IsBilled$,
                    $PlanningReservation$.$CostPerHour$,
                    $PlanningReservation$.$SecondaryCostPerHour$,
                    $PlanningReservation$.$CustomColor$,
                    $PlanningReservation$.$IsRead$,
                    $PlanningReservation$.$AssignedByContactId$,
                    #BOOLEANCASE#$PlanningReservation$.$StartDateTime$;$Planning$.$StartDateTime$;$HasStartDate$,
                    #BOOLEANCASE#$PlanningReservation$.$EndDateTime$;$Planning$.$EndDateTime$;$HasEndDate$,
                    #CASE#$PlanningReservation$.$StartDateTime$;$Planning$.$StartDateTime$;$StartDateTime$,
                    #CASE#$PlanningReservation$.$EndDateTime$;$Planning$.$EndDateTime$;$EndDateTime$,
                    $PlanningReservationStatus$.$Name$ AS $PlanningReservationStatusName$,
                    $PlanningReservationStatus$.$PlanningReservationStatusId$,
                    $Planning$.$MindMapNodeId$,
                    $Planning$.$PlanningTypeId$,
                    $Planning$.$Location$,
                    $Planning$.$PSPCode$,
                    $Planning$.$ColorFlag$,
                    $Planning$.$CustomColor$ as $PlanningCustomColor$,
                    $Planning$.$Progress$ AS $PlanningProgress$,
                    $Planning$.$CalendarId$,
                    $Planning$.$ConstraintType$,
                    $Planning$.$ConstraintDate$,
                    $Planning$.$DurationTicks$,
                    $Planning$.$StartDateTime$ AS $PlanningStartDateTime$,
                    $Planning$.$EndDateTime$ AS $PlanningEndDateTime$,
                    $Planning$.$IsFixed$,
                    $Planning$.$IsMilestone$,
                    $Planning$.$IsGrouping$,
                    $Planning$.$IsCollapsed$,
                    $Planning$.$IsCritical$,
                    $Planning$.$PlanningSnapshotId$,
                    $Planning$.$LockedBySid$,
                    $Planning$.$OriginalPlanningId$,
                    $Planning$.$IsProjectGrouping$,
                    $Planning$.$IsVIP$,
                    $Planning$.$PositionNumber$ AS $PlanningPositionNumber$,
                    $Planning$.$DisplayName$,
                    $Planning$.$ParentPlanningId$,
                    $Project$.$Name$ AS $ProjectName$,
                    $Project$.$Number$ AS $ProjectNumber$,
                    $Project$.$Priority$,
                    $Project$.$FirstManager$,
                    $Project$.$FirstTeamMember$,
                    $Project$.$FirstCustomer$,
                    $Project$.$FirstPartner$,
                    $Project$.$FirstAdditionalContact$,
                    $Project$.$ComputedProgress$,
                    $Project$.$IsEndDateFixed$,
                    $Project$.$IsRecycled$,
                    $Project$.$IsArchived$,
                    $Project$.$IsRequest$,
                    $Project$.$ImageId$ AS $ProjectImageId$,
                    $Client$.$Name$ AS $ClientName$,
                    $Client$.$Number$ AS $ClientNumber$,
                    $ProjectStatus$.$Name$ AS $ProjectStatusName$,
                    $ProjectStatus$.$Progress$ AS $ProjectStatusProgress$,
                    $Division$.$DisplayName$ AS $DivisionName$,
                    $Contact$.$Name$ AS $ContactName$,
                    $Contact$.$FirstName$,
                    $Contact$.$LastName$,
                    $Contact$.$DisplayName$ AS $ContactDisplayName$,
                    $Contact$.$Address$,
                    $Contact$.$ImageId$ AS $ContactImageId$,
                    $AContact$.$DisplayName$ AS $AssignedByDisplayName$,
                    $AContact$.$ImageId$ AS $AssignedByImageId$,
                    $Group$.$Name$ AS $GroupName$

                    FROM $PlanningReservation$
                    LEFT OUTER JOIN $PlanningReservationStatus$
		                    ON $PlanningReservationStatus$.$PlanningReservationStatusId$ = $PlanningReservation$.$PlanningReservationStatusId$
                    LEFT OUTER JOIN $Group$ ON $PlanningReservation$.$GroupId$ = $Group$.$GroupId$
                    LEFT OUTER JOIN $Contact$ ON $PlanningReservation$.$ContactId$ = $Contact$.$ContactId$
                    LEFT JOIN $Contact$ #AS# $AContact$ ON $PlanningReservation$.$AssignedByContactId$ = $AContact$.$ContactId$
                    LEFT OUTER JOIN $Planning$ ON $PlanningReservation$.$PlanningId$ = $Planning$.$PlanningId$
                    LEFT OUTER JOIN $Project$ ON $PlanningReservation$.$ProjectId$ = $Project$.$ProjectId$
                    LEFT OUTER JOIN $Division$ ON $Project$.$DivisionId$ = $Division$.$DivisionId$
                    LEFT OUTER JOIN $Client$ ON $Project$.$ClientId$ = $Client$.$ClientId$
                    LEFT OUTER JOIN $ProjectStatus$ ON $Project$.$ProjectStatusId$ = $ProjectStatus$.$ProjectStatusId$")]
	[ExpandTableName("CustomExpand", typeof(PlanningReservation))]
[MemberVisibility(Section.Default, "EndReminderDateTime", "StartReminderDateTime", "IsCollapsed", "DurationTicks", "UnreadNotesCount", "CostPerHour", "SecondaryCostPerHour", "DivisionName", "FirstAdditionalContact", "FirstCustomer", "FirstManager", "FirstName", "FirstPartner", "FirstTeamMember", "GroupName", "LastName", "Location", "ContactDisplayName", "Address", "ContactImageId", "ContactName", "PositionOrderedByContact", "ClientName", "ClientNumber", "ProjectName", "ProjectNumber", "ProjectStatusName", "ProjectStatusProgress", "IsArchived", "IsRequest", "IsRecycled", "IsFixed", "IsProjectGrouping", "IsEndDateFixed", "ComputedProgress")]
	public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, ICalendarContractor
	{
		#region "Properties"

// ReSharper disable InconsistentNaming

		#region "WorkPackageView"

		#region "DoneDate"

		/// <summary>
		/// Proprety name of the DoneDate.
		/// </summary>
		public const string DONEDATE_PROPERTYNAME = @"DoneDate";
		/// <summary>
		/// This property contains the done date.
		/// </summary>
		[PropertyName(DONEDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _doneDate;
		#endregion

		#region "PlanningReservationId"

		/// <summary>
        /// Proprety name of the PlanningReservationId.
		/// </summary>
		public const string PLANNINGRESERVATIONID_PROPERTYNAME = @"PlanningReservationId";
		/// <summary>
		/// This property contains the unique identifier of the work package object.
		/// </summary>
		[PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private Guid _planningReservationId;
		#endregion

		#region "WorkAmount"

		/// <summary>
		/// Proprety name of the WorkAmount.
		/// </summary>
		public const string WORKAMOUNT_PROPERTYNAME = @"WorkAmount";
		/// <summary>
		/// This property contains the Planned Hours.
		/// </summary>
		[PropertyName(WORKAMOUNT_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private double _workAmount;
		#endregion

		#region "IsDone"

		/// <summary>
		/// Proprety name of the IsDone.
		/// </summary>
		public const string ISDONE_PROPERTYNAME = @"IsDone";
		/// <summary>
		/// This property contains the is the work package finished state
		/// </summary>
		[PropertyName(ISDONE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isDone;
		#endregion

		#region "Name"

		/// <summary>
		/// Proprety name of the Name.
		/// </summary>
		public const string NAME_PROPERTYNAME = @"Name";
		/// <summary>
		/// This property contains the name.
		/// </summary>
		[PropertyName(NAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _name;
		#endregion

		#region "StartReminderDateTime"

		/// <summary>
		/// Proprety name of the StartReminderDateTime.
		/// </summary>
		public const string STARTREMINDERDATETIME_PROPERTYNAME = @"StartReminderDateTime";
		/// <summary>
		/// This property contains the start reminder overview field.
		/// </summary>
		[PropertyName(STARTREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _startReminderDateTime;
		#endregion

		#region "EndReminderDateTime"

		/// <summary>
		/// Proprety name of the EndReminderDateTime.
		/// </summary>
		public const string ENDREMINDERDATETIME_PROPERTYNAME = @"EndReminderDateTime";
		/// <summary>
		/// This property contains the end reminder overview field.
		/// </summary>
		[PropertyName(ENDREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _endReminderDateTime;
		#endregion

		#region "ProjectId"

		/// <summary>
		/// Proprety name of the ProjectId.
		/// </summary>
		public const string PROJECTID_PROPERTYNAME = @"ProjectId";
		/// <summary>
		/// This property contains the project id foreign key.
		/// </summary>
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _projectId;
		#endregion

		#region "ContactId"

		/// <summary>
		/// Proprety name of the ContactId.
		/// </summary>
		public const string CONTACTID_PROPERTYNAME = @"ContactId";
		/// <summary>
		/// This property contains the contact id foreign key.
		/// </summary>
		[PropertyName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _contactId;
		#endregion

		#region "ChangedDate"

		/// <summary>
		/// Proprety name of the ChangedDate.
		/// </summary>
		public const string CHANGEDDATE_PROPERTYNAME = @"ChangedDate";
		/// <summary>
		/// This property contains the changed date.
		/// </summary>
		[PropertyName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private DateTime _changedDate;
		#endregion

		#region "CreatedDate"

		/// <summary>
		/// Proprety name of the CreatedDate.
		/// </summary>
		public const string CREATEDDATE_PROPERTYNAME = @"CreatedDate";
		/// <summary>
		/// This property contains the creation date.
		/// </summary>
		[PropertyName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private DateTime _createdDate;
		#endregion

		#region "PositionNumber"

		/// <summary>
		/// Proprety name of the PositionNumber.
		/// </summary>
		public const string POSITIONNUMBER_PROPERTYNAME = @"PositionNumber";
		/// <summary>
		/// This property contains the position number overview field.
		/// </summary>
		[PropertyName(POSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private int _positionNumber;
		#endregion

		#region "CardPositionNumber"

		/// <summary>
		/// Proprety name of the CardPositionNumber.
		/// </summary>
		public const string CARDPOSITIONNUMBER_PROPERTYNAME = @"CardPositionNumber";
		/// <summary>
		/// This property contains the card position number overview field.
		/// </summary>
		[PropertyName(CARDPOSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private int _cardPositionNumber;
		#endregion

		#region "PositionOrderedByContact"

		/// <summary>
		/// Proprety name of the PositionOrderedByContact.
		/// </summary>
		public const string POSITIONORDEREDBYCONTACT_PROPERTYNAME = @"PositionOrderedByContact";
		/// <summary>
		/// This property contains the position ordered by contact overview field.
		/// </summary>
		[PropertyName(POSITIONORDEREDBYCONTACT_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _positionOrderedByContact;
		#endregion

		#region "PlanningId"

		/// <summary>
		/// Proprety name of the PlanningId.
		/// </summary>
		public const string PLANNINGID_PROPERTYNAME = @"PlanningId";
		/// <summary>
		/// This property contains the planning id foreign key.
		/// </summary>
		[PropertyName(PLANNINGID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _planningId;
		#endregion

		#region "GroupId"

		/// <summary>
		/// Proprety name of the GroupId.
		/// </summary>
		public const string GROUPID_PROPERTYNAME = @"GroupId";
		/// <summary>
		/// This property contains the group id foreign key.
		/// </summary>
		[PropertyName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _groupId;
		#endregion

		#region "CreatedByContactId"

		/// <summary>
		/// Proprety name of the CreatedByContactId.
		/// </summary>
		public const string CREATEDBYCONTACTID_PROPERTYNAME = @"CreatedByContactId";
		/// <summary>
		/// This property contains the created by contact id foreign key.
		/// </summary>
		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _createdByContactId;
		#endregion

		#region "WorkPackageStartDateTime"

		/// <summary>
		/// Proprety name of the WorkPackageStartDateTime.
		/// </summary>
		public const string WORKPACKAGESTARTDATETIME_PROPERTYNAME = @"WorkPackageStartDateTime";
		/// <summary>
		/// This property contains the start date from the work package.
		/// </summary>
		[PropertyName(WORKPACKAGESTARTDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _workPackageStartDateTime;
		#endregion

		#region "WorkPackageEndDateTime"

		/// <summary>
		/// Proprety name of the WorkPackageEndDateTime.
		/// </summary>
		public const string WORKPACKAGEENDDATETIME_PROPERTYNAME = @"WorkPackageEndDateTime";
		/// <summary>
		/// This property contains the end date from the work package.
		/// </summary>
		[PropertyName(WORKPACKAGEENDDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _workPackageEndDateTime;
		#endregion

		#region "IsBillable"

		/// <summary>
		/// Proprety name of the IsBillable.
		/// </summary>
		public const string ISBILLABLE_PROPERTYNAME = @"IsBillable";
		/// <summary>
		/// This property contains the is billable field.
		/// </summary>
		[PropertyName(ISBILLABLE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private bool _isBillable;
		#endregion

		#region "IsBilled"

		/// <summary>
		/// Proprety name of the IsBilled.
		/// </summary>
		public const string ISBILLED_PROPERTYNAME = @"IsBilled";
		/// <summary>
		/// This property contains the is billed field.
		/// </summary>
		[PropertyName(ISBILLED_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private bool _isBilled;
		#endregion

		#region "CostPerHour"

		/// <summary>
		/// Proprety name of the CostPerHour.
		/// </summary>
		public const string COSTPERHOUR_PROPERTYNAME = @"CostPerHour";
		/// <summary>
		/// This property contains the cost per hour.
		/// </summary>
		[PropertyName(COSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private double? _costPerHour;
		#endregion

		#region "SecondaryCostPerHour"

		/// <summary>
		/// Proprety name of the SecondaryCostPerHour.
		/// </summary>
		public const string SECONDARYCOSTPERHOUR_PROPERTYNAME = @"SecondaryCostPerHour";
		/// <summary>
		/// This property contains the alternative cost per hour.
		/// </summary>
		[PropertyName(SECONDARYCOSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private double? _secondaryCostPerHour;
		#endregion

		#region "CustomColor"

		/// <summary>
		/// Proprety name of the CustomColor.
		/// </summary>
		public const string CUSTOMCOLOR_PROPERTYNAME = @"CustomColor";
		/// <summary>
		/// This property contains the custom color of the element .
		/// </summary>
		[PropertyName(CUSTOMCOLOR_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _customColor;
		#endregion

		#region "IsRead"

		/// <summary>
		/// Proprety name of the IsRead.
		/// </summary>
		public const string ISREAD_PROPERTYNAME = @"IsRead";
		/// <summary>
		/// This property contains the if work package is read.
		/// </summary>
		[PropertyName(ISREAD_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isRead;
		#endregion

		#region "AssignedByContactId"

		/// <summary>
        /// Proprety name of the AssignedByContactId.
		/// </summary>
        public const string ASSIGNEDBYCONTACTID_PROPERTYNAME = @"AssignedByContactId";
		/// <summary>
		/// This property contains the assigned by contact id foreign key.
		/// </summary>
		[PropertyName(ASSIGNEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _assignedByContactId;
		#endregion


		#region "HasStartDate"

		/// <summary>
		/// Proprety name of the HasStartDate.
		/// </summary>
		public const string HASSTARTDATE_PROPERTYNAME = @"HasStartDate";
		/// <summary>
		/// This property contains the has start date overview field (Work package has a start date).
		/// </summary>
		[PropertyName(HASSTARTDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _hasStartDate;
		#endregion

		#region "HasEndDate"

		/// <summary>
		/// Proprety name of the HasEndDate.
		/// </summary>
		public const string HASENDDATE_PROPERTYNAME = @"HasEndDate";
		/// <summary>
		/// This property contains the has end date overview field (Work package has an end date).
		/// </summary>
		[PropertyName(HASENDDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _hasEndDate;
		#endregion

		#region "StartDateTime"

		/// <summary>
		/// Proprety name of the StartDateTime.
		/// </summary>
		public const string STARTDATETIME_PROPERTYNAME = @"StartDateTime";
		/// <summary>
		/// This property contains the start date overview field.
		/// </summary>
		[PropertyName(STARTDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _startDateTime;
		#endregion

		#region "EndDateTime"

		/// <summary>
		/// Proprety name of the EndDateTime.
		/// </summary>
		public const string ENDDATETIME_PROPERTYNAME = @"EndDateTime";
		/// <summary>
		/// This property contains the end date overview field.
		/// </summary>
		[PropertyName(ENDDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _endDateTime;
		#endregion

		#region "PlanningReservationStatusName"

		/// <summary>
		/// Proprety name of the PlanningReservationStatusName.
		/// </summary>
		public const string PLANNINGRESERVATIONSTATUSNAME_PROPERTYNAME = @"PlanningReservationStatusName";
		/// <summary>
		/// This property contains the name of the <see cref="PlanningReservationStatus"/> object.
		/// </summary>
		[PropertyName(PLANNINGRESERVATIONSTATUSNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _planningReservationStatusName;
		#endregion

		#region "PlanningReservationStatusId"

		/// <summary>
		/// Proprety name of the PlanningReservationStatusId.
		/// </summary>
		public const string PLANNINGRESERVATIONSTATUSID_PROPERTYNAME = @"PlanningReservationStatusId";
		/// <summary>
		/// This property contains the unique identifier of the <see cref="PlanningReservationStatus"/> object.
		/// </summary>
		[PropertyName(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _planningReservationStatusId;
		#endregion

		#endregion

		#region "PlanningView"
		#region "MindMapNodeId"

		/// <summary>
		/// Proprety name of the MindMapNodeId.
		/// </summary>
		public const string MINDMAPNODEID_PROPERTYNAME = @"MindMapNodeId";
		/// <summary>
		/// This property contains the mind map node id foreign key.
		/// </summary>
		[PropertyName(MINDMAPNODEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _mindMapNodeId;
		#endregion

		#region "PlanningTypeId"

		/// <summary>
		/// Proprety name of the PlanningTypeId.
		/// </summary>
		public const string PLANNINGTYPEID_PROPERTYNAME = @"PlanningTypeId";
		/// <summary>
		/// This property contains the planning type id foreign key.
		/// </summary>
		[PropertyName(PLANNINGTYPEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _planningTypeId;
		#endregion

		#region "Location"

		/// <summary>
		/// Proprety name of the Location.
		/// </summary>
		public const string LOCATION_PROPERTYNAME = @"Location";
		/// <summary>
		/// This property contains the location.
		/// </summary>
		[PropertyName(LOCATION_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _location;
		#endregion

		#region "PSPCode"

		/// <summary>
		/// Proprety name of the PSPCode.
		/// </summary>
		public const string PSPCODE_PROPERTYNAME = @"PSPCode";
		/// <summary>
		/// This property contains the PSP code overview field.
		/// </summary>
		[PropertyName(PSPCODE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _pSPCode;
		#endregion

		#region "ColorFlag"

		/// <summary>
		/// Proprety name of the ColorFlag.
		/// </summary>
		public const string COLORFLAG_PROPERTYNAME = @"ColorFlag";
		/// <summary>
		/// This property contains the color flag.
		/// </summary>
		[PropertyName(COLORFLAG_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _colorFlag;
		#endregion

		#region "PlanningCustomColor"

		/// <summary>
		/// Proprety name of the PlanningCustomColor.
		/// </summary>
		public const string PLANNINGCUSTOMCOLOR_PROPERTYNAME = @"PlanningCustomColor";
		/// <summary>
		/// This property contains the custom color of the planning object.
		/// </summary>
		[PropertyName(PLANNINGCUSTOMCOLOR_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _planningCustomColor;
		#endregion

		#region "PlanningProgress"

		/// <summary>
		/// Proprety name of the PlanningProgress.
		/// </summary>
		public const string PLANNINGPROGRESS_PROPERTYNAME = @"PlanningProgress";
		/// <summary>
		/// This property contains the planning progress overview field.
		/// </summary>
		[PropertyName(PLANNINGPROGRESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _planningProgress;
		#endregion

		#region "CalendarId"

		/// <summary>
		/// Proprety name of the CalendarId.
		/// </summary>
		public const string CALENDARID_PROPERTYNAME = @"CalendarId";
		/// <summary>
		/// This property contains the calendar id foreign key.
		/// </summary>
		[PropertyName(CALENDARID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _calendarId;
		#endregion

		#region "ConstraintType"

		/// <summary>
		/// Proprety name of the ConstraintType.
		/// </summary>
		public const string CONSTRAINTTYPE_PROPERTYNAME = @"ConstraintType";
		/// <summary>
		/// This property contains the constraint type.
		/// </summary>
		[PropertyName(CONSTRAINTTYPE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _constraintType;
		#endregion

		#region "ConstraintDate"

		/// <summary>
		/// Proprety name of the ConstraintDate.
		/// </summary>
		public const string CONSTRAINTDATE_PROPERTYNAME = @"ConstraintDate";
		/// <summary>
		/// This property contains the constraint date overview field.
		/// </summary>
		[PropertyName(CONSTRAINTDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _constraintDate;
		#endregion

		#region "DurationTicks"

		/// <summary>
		/// Proprety name of the DurationTicks.
		/// </summary>
		public const string DURATIONTICKS_PROPERTYNAME = @"DurationTicks";
		/// <summary>
		/// This property contains the duration ticks.
		/// </summary>
		[PropertyName(DURATIONTICKS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private long? _durationTicks;
		#endregion

		#region "PlanningStartDateTime"

		/// <summary>
		/// Proprety name of the PlanningStartDateTime.
		/// </summary>
		public const string PLANNINGSTARTDATETIME_PROPERTYNAME = @"PlanningStartDateTime";
		/// <summary>
		/// This property contains the start date of the planning object.
		/// </summary>
		[PropertyName(PLANNINGSTARTDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _planningStartDateTime;
		#endregion

		#region "PlanningEndDateTime"

		/// <summary>
		/// Proprety name of the PlanningEndDateTime.
		/// </summary>
		public const string PLANNINGENDDATETIME_PROPERTYNAME = @"PlanningEndDateTime";
		/// <summary>
		/// This property contains the end date of the planning object.
		/// </summary>
		[PropertyName(PLANNINGENDDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _planningEndDateTime;
		#endregion

		#region "IsFixed"

		/// <summary>
		/// Proprety name of the IsFixed.
		/// </summary>
		public const string ISFIXED_PROPERTYNAME = @"IsFixed";
		/// <summary>
		/// This property contains the is fixed state.
		/// </summary>
		[PropertyName(ISFIXED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isFixed;
		#endregion

		#region "IsMilestone"

		/// <summary>
		/// Proprety name of the IsMilestone.
		/// </summary>
		public const string ISMILESTONE_PROPERTYNAME = @"IsMilestone";
		/// <summary>
		/// This property contains the is milestone state.
		/// </summary>
		[PropertyName(ISMILESTONE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isMilestone;
		#endregion

		#region "IsGrouping"

		/// <summary>
		/// Proprety name of the IsGrouping.
		/// </summary>
		public const string ISGROUPING_PROPERTYNAME = @"IsGrouping";
		/// <summary>
		/// This property contains the is grouping state.
		/// </summary>
		[PropertyName(ISGROUPING_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isGrouping;
		#endregion

		#region "IsCollapsed"

		/// <summary>
		/// Proprety name of the IsCollapsed.
		/// </summary>
		public const string ISCOLLAPSED_PROPERTYNAME = @"IsCollapsed";
		/// <summary>
		/// This property contains the is collapsed state.
		/// </summary>
		[PropertyName(ISCOLLAPSED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isCollapsed;
		#endregion

		#region "IsCritical"

		/// <summary>
		/// Proprety name of the IsCritical.
		/// </summary>
		public const string ISCRITICAL_PROPERTYNAME = @"IsCritical";
		/// <summary>
		/// This property contains the is critical state task .
		/// </summary>
		[PropertyName(ISCRITICAL_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isCritical;
		#endregion

		#region "PlanningSnapshotId"

		/// <summary>
		/// Proprety name of the PlanningSnapshotId.
		/// </summary>
		public const string PLANNINGSNAPSHOTID_PROPERTYNAME = @"PlanningSnapshotId";
		/// <summary>
		/// This property contains the planning snapshot id foreign key.
		/// </summary>
		[PropertyName(PLANNINGSNAPSHOTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _planningSnapshotId;
		#endregion

		#region "LockedBySid"

		/// <summary>
		/// Proprety name of the LockedBySid.
		/// </summary>
		public const string LOCKEDBYSID_PROPERTYNAME = @"LockedBySid";
		/// <summary>
		/// <para>This property contains the SID of the owner of the lock</para>
		/// </summary>
		[PropertyName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _lockedBySid;
		#endregion

		#region "OriginalPlanningId"

		/// <summary>
		/// Proprety name of the OriginalPlanningId.
		/// </summary>
		public const string ORIGINALPLANNINGID_PROPERTYNAME = @"OriginalPlanningId";
		/// <summary>
		/// This property contains the original id of the linked planning object.
		/// </summary>
		[PropertyName(ORIGINALPLANNINGID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _originalPlanningId;
		#endregion

		#region "IsProjectGrouping"

		/// <summary>
		/// Proprety name of the IsProjectGrouping.
		/// </summary>
		public const string ISPROJECTGROUPING_PROPERTYNAME = @"IsProjectGrouping";
		/// <summary>
		/// This property contains the is project grouping state.
		/// </summary>
		[PropertyName(ISPROJECTGROUPING_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isProjectGrouping;
		#endregion

		#region "IsVIP"

		/// <summary>
		/// Proprety name of the IsVIP.
		/// </summary>
		public const string ISVIP_PROPERTYNAME = @"IsVIP";
		/// <summary>
		/// This property contains the if planning is VIP (very important project)
		/// </summary>
		[PropertyName(ISVIP_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isVIP;
		#endregion

		#region "PlanningPositionNumber"

		/// <summary>
		/// Proprety name of the PlanningPositionNumber.
		/// </summary>
		public const string PLANNINGPOSITIONNUMBER_PROPERTYNAME = @"PlanningPositionNumber";
		/// <summary>
		/// This property contains the position number overview field.
		/// </summary>
		[PropertyName(PLANNINGPOSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _planningPositionNumber;
		#endregion

		#region "DisplayName"

		/// <summary>
		/// Proprety name of the DisplayName.
		/// </summary>
		public const string DISPLAYNAME_PROPERTYNAME = @"DisplayName";
		/// <summary>
		/// This property contains the display name overview field.
		/// </summary>
		[PropertyName(DISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _displayName;
		#endregion

		#region "ParentPlanningId"

		/// <summary>
		/// Proprety name of the ParentPlanningId.
		/// </summary>
		public const string PARENTPLANNINGID_PROPERTYNAME = @"ParentPlanningId";
		/// <summary>
		/// This property contains the parent planning id foreign key.
		/// </summary>
		[PropertyName(PARENTPLANNINGID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _parentPlanningId;
		#endregion
		#endregion

		#region "ProjectView"
		#region "ProjectName"

		/// <summary>
		/// Proprety name of the ProjectName.
		/// </summary>
		public const string PROJECTNAME_PROPERTYNAME = @"ProjectName";
		/// <summary>
		/// This property contains the name of the <see cref="Project"/> object.
		/// </summary>
		[PropertyName(PROJECTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _projectName;
		#endregion

		#region "ProjectNumber"

		/// <summary>
		/// Proprety name of the ProjectNumber.
		/// </summary>
		public const string PROJECTNUMBER_PROPERTYNAME = @"ProjectNumber";
		/// <summary>
		/// This property contains the number of the <see cref="Project"/> object.
		/// </summary>
		[PropertyName(PROJECTNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _projectNumber;
		#endregion

		#region "Priority"

		/// <summary>
		/// Proprety name of the Priority.
		/// </summary>
		public const string PRIORITY_PROPERTYNAME = @"Priority";
		/// <summary>
		/// This property contains the priority overview field: 0-none, 1-low, 2-medium, 3-high
		/// </summary>
		[PropertyName(PRIORITY_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _priority;
		#endregion

		#region "FirstManager"

		/// <summary>
		/// Proprety name of the FirstManager.
		/// </summary>
		public const string FIRSTMANAGER_PROPERTYNAME = @"FirstManager";
		/// <summary>
		/// This property contains the first manager overview field.
		/// </summary>
		[PropertyName(FIRSTMANAGER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstManager;
		#endregion

		#region "FirstTeamMember"

		/// <summary>
		/// Proprety name of the FirstTeamMember.
		/// </summary>
		public const string FIRSTTEAMMEMBER_PROPERTYNAME = @"FirstTeamMember";
		/// <summary>
		/// This property contains the first team member overview field.
		/// </summary>
		[PropertyName(FIRSTTEAMMEMBER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstTeamMember;
		#endregion

		#region "FirstCustomer"

		/// <summary>
		/// Proprety name of the FirstCustomer.
		/// </summary>
		public const string FIRSTCUSTOMER_PROPERTYNAME = @"FirstCustomer";
		/// <summary>
		/// This property contains the first customer overview field.
		/// </summary>
		[PropertyName(FIRSTCUSTOMER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstCustomer;
		#endregion

		#region "FirstPartner"

		/// <summary>
		/// Proprety name of the FirstPartner.
		/// </summary>
		public const string FIRSTPARTNER_PROPERTYNAME = @"FirstPartner";
		/// <summary>
		/// This property contains the first partner overview field.
		/// </summary>
		[PropertyName(FIRSTPARTNER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstPartner;
		#endregion

		#region "FirstAdditionalContact"

		/// <summary>
		/// Proprety name of the FirstAdditionalContact.
		/// </summary>
		public const string FIRSTADDITIONALCONTACT_PROPERTYNAME = @"FirstAdditionalContact";
		/// <summary>
		/// This property contains the first additional contact overview field.
		/// </summary>
		[PropertyName(FIRSTADDITIONALCONTACT_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstAdditionalContact;
		#endregion

		#region "ComputedProgress"

		/// <summary>
		/// Proprety name of the ComputedProgress.
		/// </summary>
		public const string COMPUTEDPROGRESS_PROPERTYNAME = @"ComputedProgress";
		/// <summary>
		/// This property contains the computed progress overview field.
		/// </summary>
		[PropertyName(COMPUTEDPROGRESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private double? _computedProgress;
		#endregion

		#region "IsEndDateFixed"

		/// <summary>
		/// Proprety name of the IsEndDateFixed.
		/// </summary>
		public const string ISENDDATEFIXED_PROPERTYNAME = @"IsEndDateFixed";
		/// <summary>
		/// This property contains the is end date fixed state.
		/// </summary>
		[PropertyName(ISENDDATEFIXED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isEndDateFixed;
		#endregion

		#region "IsRecycled"

		/// <summary>
		/// Proprety name of the IsRecycled.
		/// </summary>
		public const string ISRECYCLED_PROPERTYNAME = @"IsRecycled";
		/// <summary>
		/// This property contains the is recycled state.
		/// </summary>
		[PropertyName(ISRECYCLED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isRecycled;
		#endregion

		#region "IsArchived"

		/// <summary>
		/// Proprety name of the IsArchived.
		/// </summary>
		public const string ISARCHIVED_PROPERTYNAME = @"IsArchived";
		/// <summary>
		/// This property contains the is archived state.
		/// </summary>
		[PropertyName(ISARCHIVED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isArchived;
		#endregion

		#region "IsRequest"

		/// <summary>
		/// Proprety name of the IsRequest.
		/// </summary>
		public const string ISREQUEST_PROPERTYNAME = @"IsRequest";
		/// <summary>
		/// This property contains the is project request state.
		/// </summary>
		[PropertyName(ISREQUEST_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isRequest;
		#endregion

		#region "ProjectImageId"

		/// <summary>
		/// Proprety name of the ProjectImageId.
		/// </summary>
		public const string PROJECTIMAGEID_PROPERTYNAME = @"ProjectImageId";
		/// <summary>
		/// This property contains the project image id foreign key.
		/// </summary>
		[PropertyName(PROJECTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _projectImageId;
		#endregion
		#endregion

		#region "ClientView"
		#region "ClientName"

		/// <summary>
		/// Proprety name of the ClientName.
		/// </summary>
		public const string CLIENTNAME_PROPERTYNAME = @"ClientName";
		/// <summary>
		/// This property contains the client name overview field.
		/// </summary>
		[PropertyName(CLIENTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _clientName;
		#endregion

		#region "ClientNumber"

		/// <summary>
		/// Proprety name of the ClientNumber.
		/// </summary>
		public const string CLIENTNUMBER_PROPERTYNAME = @"ClientNumber";
		/// <summary>
		/// This property contains the client number overview field.
		/// </summary>
		[PropertyName(CLIENTNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _clientNumber;
		#endregion
		#endregion

		#region "ProjectStatusView"
		#region "ProjectStatusName"

		/// <summary>
		/// Proprety name of the ProjectStatusName.
		/// </summary>
		public const string PROJECTSTATUSNAME_PROPERTYNAME = @"ProjectStatusName";
		/// <summary>
		/// This property contains the project status name overview field.
		/// </summary>
		[PropertyName(PROJECTSTATUSNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _projectStatusName;
		#endregion

		#region "ProjectStatusProgress"

		/// <summary>
		/// Proprety name of the ProjectStatusProgress.
		/// </summary>
		public const string PROJECTSTATUSPROGRESS_PROPERTYNAME = @"ProjectStatusProgress";
		/// <summary>
		/// This property contains the project status progress overview field.
		/// </summary>
		[PropertyName(PROJECTSTATUSPROGRESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private int? _projectStatusProgress;
		#endregion
		#endregion

		#region "DivisionView"
		#region "DivisionName"

		/// <summary>
		/// Proprety name of the DivisionName.
		/// </summary>
		public const string DIVISIONNAME_PROPERTYNAME = @"DivisionName";
		/// <summary>
		/// This property contains the division name overview field.
		/// </summary>
		[PropertyName(DIVISIONNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _divisionName;
		#endregion
		#endregion

		#region "ContactView"
		#region "ContactName"

		/// <summary>
		/// Proprety name of the ContactName.
		/// </summary>
		public const string CONTACTNAME_PROPERTYNAME = @"ContactName";
		/// <summary>
		/// This property contains the contact name overview field.
		/// </summary>
		[PropertyName(CONTACTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _contactName;
		#endregion

		#region "FirstName"

		/// <summary>
		/// Proprety name of the FirstName.
		/// </summary>
		public const string FIRSTNAME_PROPERTYNAME = @"FirstName";
		/// <summary>
		/// This property contains the contacts first name overview field.
		/// </summary>
		[PropertyName(FIRSTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _firstName;
		#endregion

		#region "LastName"

		/// <summary>
		/// Proprety name of the LastName.
		/// </summary>
		public const string LASTNAME_PROPERTYNAME = @"LastName";
		/// <summary>
		/// This property contains the contacts last name overview field.
		/// </summary>
		[PropertyName(LASTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _lastName;
		#endregion

		#region "ContactDisplayName"

		/// <summary>
		/// Proprety name of the ContactDisplayName.
		/// </summary>
		public const string CONTACTDISPLAYNAME_PROPERTYNAME = @"ContactDisplayName";
		/// <summary>
		/// This property contains the contact display name overview field.
		/// </summary>
		[PropertyName(CONTACTDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _contactDisplayName;
		#endregion

		#region "Address"

		/// <summary>
		/// Proprety name of the Address.
		/// </summary>
		public const string ADDRESS_PROPERTYNAME = @"Address";
		/// <summary>
		/// This property contains the address overview field.
		/// </summary>
		[PropertyName(ADDRESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _address;
		#endregion

		#region "ContactImageId"

		/// <summary>
		/// Proprety name of the ContactImageId.
		/// </summary>
		public const string CONTACTIMAGEID_PROPERTYNAME = @"ContactImageId";
		/// <summary>
		/// This property contains the contact image id foreign key.
		/// </summary>
		[PropertyName(CONTACTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _contactImageId;
		#endregion
		#endregion

		#region "%EXPORT_INTERFACE_PROPERTIES%"


		#region "AssignedByDisplayName"

		/// <summary>
		/// Proprety name of the AssignedByDisplayName.
		/// </summary>
		public const string ASSIGNEDBYDISPLAYNAME_PROPERTYNAME = @"AssignedByDisplayName";
		/// <summary>
		/// This property contains the assigned by contact display name overview field.
		/// </summary>
		[PropertyName(ASSIGNEDBYDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _assignedByDisplayName;
		#endregion

		#region "AssignedByImageId"

		/// <summary>
        /// Proprety name of the AssignedByImageId.
		/// </summary>
        public const string ASSIGNEDBYIMAGEID_PROPERTYNAME = @"AssignedByImageId";
		/// <summary>
		/// This property contains the assigned by contact image id foreign key.
		/// </summary>
		[PropertyName(ASSIGNEDBYIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _assignedByImageId;
		#endregion

		#region "UnreadNotesCount"

		/// <summary>
		/// Proprety name of the UnreadNotesCount.
		/// </summary>
		public const string UNREADNOTESCOUNT_PROPERTYNAME = @"UnreadNotesCount";
		// UnreadNotesCount has neither a PropertyName nor a ColumnInfo attribute, and the view's
		// SELECT list has no column for it. Loading a row from the view does not set it, and it
		// stays null until something else assigns it. The class-level MemberVisibility attribute
		// still lists "UnreadNotesCount" by name. Keep that string in step with the constant above
		// if either one changes.
		private int? _unreadNotesCount;

		#endregion

		#region "GroupName"

		/// <summary>
		/// Proprety name of the GroupName.
		/// </summary>
		public const string GROUPNAME_PROPERTYNAME = @"GroupName";
		/// <summary>
		/// This property contains the group name overview field.
		/// </summary>
		[PropertyName(GROUPNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _groupName;
		#endregion

		#region "CustomExpand"

		/// <summary>
		/// Proprety name of the CustomExpand.
		/// </summary>
		public const string CUSTOMEXPAND_PROPERTYNAME = @"CustomExpand";
		// CustomExpand carries a PropertyName but no ColumnInfo, so the view does not fill it. The
		// class-level ExpandTableName attribute ties the name "CustomExpand" to
		// PlanningReservation. Any custom expand data for a row is therefore keyed against the
		// underlying work package rather than this view. Renaming the constant would break that
		// pairing, because the attribute spells out the same string.
		[PropertyName(CUSTOMEXPAND_PROPERTYNAME)]
		private BusinessObjectList<CustomExpand> _customExpand;
		#endregion

		#region "DocumentObjectRelation"

		/// <summary>
		/// Proprety name of the DocumentObjectRelation.
		/// </summary>
		public const string DOCUMENTOBJECTRELATION_PROPERTYNAME = @"DocumentObjectRelation";
		// Like CustomExpand, this list has a PropertyName but no ColumnInfo. It is not one of the
		// selected view columns, so a freshly loaded row does not fill it from the SELECT.
		[PropertyName(DOCUMENTOBJECTRELATION_PROPERTYNAME)]
		private BusinessObjectList<DocumentObjectRelation> _documentObjectRelation;
		#endregion

		#endregion


		#region "DueDate"

		/// <summary>
		/// Proprety name of the DueDate.
		/// </summary>
		public const string DUEDATE_PROPERTYNAME = @"DueDate";

		#endregion

		#region "IsOverdue"

		/// <summary>
		/// Proprety name of the IsOverdue.
		/// </summary>
		public const string ISOVERDUE_PROPERTYNAME = @"IsOverdue";

		#endregion

		#region "WarningImage"

		// The warning image has no property name constant or mapping attribute, so it is never
		// read from the view. The related WorkPackageStartDateTimeWarning and
		// WorkPackageEndDateTimeWarning constants above have no backing field here.
		private Image _warningImage;

		#endregion

		#region "WorkPackageStartDateTimeWarning"

		/// <summary>
		/// Proprety name of the WorkPackageStartDateTimeWarning.
		/// </summary>
		public const string WORKPACKAGESTARTDATETIMEWARNING_PROPERTYNAME = @"WorkPackageStartDateTimeWarning";

		#endregion

		#region "WorkPackageEndDateTimeWarning"

		/// <summary>
		/// Proprety name of the WorkPackageEndDateTimeWarning.
		/// </summary>
		public const string WORKPACKAGEENDDATETIMEWARNING_PROPERTYNAME = @"WorkPackageEndDateTimeWarning";

		#endregion

		#region "OutlookSync"

		/// <summary>
		/// Proprety name of the OutlookSync.
		/// </summary>
		public const string OUTLOOKSYNC_PROPERTYNAME = @"OutlookSync";
		// PromptName is given the OutlookSync constant, with null and two false flags. The field
		// is an int? with no ColumnInfo, so it is not read from the view and is null on a newly
		// loaded row.
		[PromptName(OUTLOOKSYNC_PROPERTYNAME, null, false, false)]
		private int? _outlookSync;
		#endregion

		#region "OutlookSyncImage"

		/// <summary>
		/// Proprety name of the OutlookSyncImage.
		/// </summary>
		public const string OUTLOOKSYNCIMAGE_PROPERTYNAME = @"OutlookSyncImage";
		// This is the image counterpart of OutlookSync, registered the same way through
		// PromptName. It is not a view column and starts as null.
		[PromptName(OUTLOOKSYNCIMAGE_PROPERTYNAME, null, false, false)]
		private Image _outlookSyncImage;

		#endregion

		#region "PriorityImage"

		/// <summary>
		/// Proprety name of the PriorityImage.
		/// </summary>
		public const string PRIORITYIMAGE_PROPERTYNAME = @"PriorityImage";

		#endregion
		#region "Status"

		/// <summary>
		/// Proprety name of the Status.
		/// </summary>
		public const string STATUS_PROPERTYNAME = @"Status";
		// The status text is not a view column. The view selects the reservation status name as
		// PlanningReservationStatusName, which is a separate field. This field has no mapping
		// attribute and is null until assigned.
		private string _status;
		#endregion

		#region "StartToEndDate"

		/// <summary>
		/// Proprety name of the StartToEndDate.
		/// </summary>
		public const string STARTTOENDDATE_PROPERTYNAME = @"StartToEndDate";
		// The start-to-end text has no column in the view and no mapping attribute. Anything shown
		// through it has to be built from the date fields after loading. It is null until then.
		private string _startToEndDate;
		#endregion

		#region "ColorFlagImage"

		/// <summary>
		/// Proprety name of the ColorFlagImage.
		/// </summary>
		public const string COLORFLAGIMAGE_PROPERTYNAME = @"ColorFlagImage";
		#endregion

		#region "_cache"

		// This per-instance cache field has no mapping attribute, so it is not part of the view
		// row.
		private BusinessObjectViewCache _cache;

		#endregion

		#region "ResourceDivisions"

		/// <summary>
		/// Proprety name of the ResourceDivisions.
		/// </summary>
		public const string RESOURCEDIVISIONS_PROPERTYNAME = @"ResourceDivisions";

		#endregion

		#region "Actions"

		// This attribute names the Actions constant, which is declared just below it. A const can
		// be used anywhere in its class, so the order does not matter. If the constant is renamed,
		// this attribute must change with it. The field has no ColumnInfo attribute, so it does
		// not map to any column in the view's SELECT list. It is a list attached by property name
		// rather than a value read from the row.
		[PropertyName(ACTIONS_PROPERTYNAME)]
		private BusinessObjectList<Action> _actions;
		/// <summary>
		/// Proprety name of the Actions.
		/// </summary>
		public const string ACTIONS_PROPERTYNAME = @"Actions";
		// The resource contact is not a view column. The row only carries ContactId and the
		// contact's name, image and address fields from the joined Contact table. Because of the
		// LEFT OUTER JOIN, those fields are null when no contact matches.
		private Contact _resource;
		// The group object is not loaded from the view. The row holds GroupId and GroupName, and
		// GroupName is null when the LEFT OUTER JOIN finds no matching group.
		private Group _group;
		#endregion

// ReSharper restore InconsistentNaming

		#endregion

		private static IQDataGridViewDefaultLayout _defaultLayout;
		// Both this field and _defaultLayout are static, so all WorkPackageView instances share
		// one grid layout and one column format. They belong to the type, so they are not part of
		// a serialized instance.
		private static IQDataGridViewFormat _formatColumns;
	}
}
