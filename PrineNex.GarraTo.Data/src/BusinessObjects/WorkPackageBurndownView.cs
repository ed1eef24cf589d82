/*
 * Loads one row per calendar day and project from an SQL Server view, carrying the summed work
 * amount and the count of work packages that are open on that day. The view left-joins the day
 * rows of SequentialCalendarView to planning reservations and groups them by day, project id and
 * project name. A package is open from its created day up to and including its done day. The class
 * itself only holds the loaded values. Each setter sends vetoable changing and then changed
 * notifications through the base class while the object is attached.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary> View that sums the open work amounts per day and project. used for burndown charts.</summary>
	[Serializable()]
	[DoNotObfuscateType()]
	[TableInfo(typeof(WorkPackageBurndownView), false, true)]
	[ViewMetaData(@"VIEW $WorkPackageBurndownView$
                    AS
                    SELECT
                      $WorkPackageBurndownViewId$ = NEWID()
                     ,$Day$ = $C5$.$Day$
                     ,$SumWorkAmount$ = SUM($C4$.$WorkAmount$)
                     ,$CountWorkPackages$ = COUNT($C4$.$WorkAmount$)
                     ,$ProjectId$ = $C4$.$ProjectId$
                     ,$ProjectName$ = $C4$.$ProjectName$
                    FROM $SequentialCalendarView$ AS $C5$
                    LEFT OUTER JOIN (SELECT
                        $C0$.$CreatedDate$ AS $CreatedDate$
                       ,$C0$.$WorkAmount$ AS $WorkAmount$
                       ,$C0$.$ProjectId$ AS $ProjectId$
                       ,$C2$.$Name$ AS $ProjectName$
                       ,CASE
                          WHEN $C0$.$DoneDate$ IS NULL THEN (CASE
                          WHEN $C1$.$DoneDate$ IS NULL THEN $C2$.$ClosedDateTime$
                          ELSE $C1$.$DoneDate$ END)
                          ELSE $C0$.$DoneDate$
                        END AS $DoneDate$
                      FROM $PlanningReservation$ AS $C0$
                      LEFT OUTER JOIN $Planning$ AS $C1$
                        ON $C1$.$PlanningId$ = $C0$.$PlanningId$
                      LEFT OUTER JOIN $Project$ AS $C2$
                        ON $C2$.$ProjectId$ = $C0$.$ProjectId$
                      WHERE ($C2$.$IsRecycled$ <> 1 OR $C2$.$IsRecycled$ IS NULL) AND 
                            ($C2$.$IsArchived$ <> 1 OR $C2$.$IsArchived$ IS NULL)) AS $C4$
                      ON (CONVERT(DATE, $C4$.$DoneDate$) >= $C5$.$Day$
                      OR $C4$.$DoneDate$ IS NULL)
                      AND (CONVERT(DATE, $C4$.$CreatedDate$) <= $C5$.$Day$)
                    GROUP BY $C5$.$Day$
                            ,$C4$.$ProjectId$
                            ,$C4$.$ProjectName$", 1, DBMSType.MsSql)]
public class WorkPackageBurndownView : BusinessObjectBase
{
    #region WorkPackageBurndownViewId
    public const string WORKPACKAGEBURNDOWNVIEWID_PROPERTYNAME = "WorkPackageBurndownViewId";

    [PropertyName("WorkPackageBurndownViewId")]
    [ColumnInfo(true, false)]
	private System.Guid _workPackageBurndownViewId;
	#endregion WorkPackageBurndownViewId
    
    #region Day
    public const string DAY_PROPERTYNAME = "Day";

    // A package counts for a day when its created date is on or before that day, and its done
    // date, reduced to a date, is on or after that day or is absent. The done date used is the
    // reservation's own, else that of its planning, else the project's closed date time.
    [PropertyName("Day")]
    [ColumnInfo(false, false)]
	private System.DateTime _day;
	#endregion Day
    
    #region SumWorkAmount
    public const string SUMWORKAMOUNT_PROPERTYNAME = "SumWorkAmount";

    // Null on a day with no open package. The LEFT OUTER JOIN then yields one row for that day
    // with null project columns, and SUM over no values returns NULL.
    [PropertyName("SumWorkAmount")]
    [ColumnInfo(false, true)]
	private System.Nullable<System.Double> _sumWorkAmount;
	#endregion SumWorkAmount
    
    #region CountWorkPackages
    public const string COUNTWORKPACKAGES_PROPERTYNAME = "CountWorkPackages";

    // COUNT over WorkAmount only counts non-null amounts. A day with no open package therefore
    // gets 0 here rather than null, and reservations with a null WorkAmount are left out of both
    // the count and the sum.
    [PropertyName("CountWorkPackages")]
    [ColumnInfo(false, true)]
	private System.Nullable<System.Int32> _countWorkPackages;
	#endregion CountWorkPackages
    
    #region ProjectId
    public const string PROJECTID_PROPERTYNAME = "ProjectId";

    // Packages of projects flagged as recycled or archived are filtered out. A null flag, or a
    // reservation with no matching project, passes that filter.
    [PropertyName("ProjectId")]
    [ColumnInfo(false, true)]
	private System.Nullable<System.Guid> _projectId;
	#endregion ProjectId
    
    #region ProjectName
    public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

    [PropertyName("ProjectName")]
    [ColumnInfo(false, true)]
	private System.String _projectName;
	#endregion ProjectName

	#region constructor
		/// <summary>Konstruktor</summary>
		public WorkPackageBurndownView()
		{
			// Every construction gets a fresh id. Rows from the view get the NEWID() drawn when
			// the view is queried, so the id of a day and project pair changes between loads.
			_workPackageBurndownViewId = System.Guid.NewGuid();
		}
		/// <summary>Konstruktor</summary>
		public WorkPackageBurndownView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}
		/// <summary>Konstruktor</summary>
		public WorkPackageBurndownView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
			// After the base class restores its state, this marks the object as coming from a
			// serialized stream.
			base.ObjectState = BusinessObjectState.Deserialized;
		}
	#endregion constructor

	#region static methods
		/// <summary>
		/// Liefert einen Loader für BusinessObjects zurück.
		/// </summary>
		/// <returns>Ein Loader for BusinessObjects.</returns>
        public static BusinessObjectDataLoader<WorkPackageBurndownView> GetLoader()
		{
            // A new GarraToPMModel is created on each call, and the loader comes from that
            // instance.
            return new GarraToPMModel().GetLoader<WorkPackageBurndownView>();
		}
    #endregion static methods

    #region WorkPackageBurndownViewId
	[FieldName("_workPackageBurndownViewId")]
	[PromptName("WorkPackageBurndownViewId")]
	[ColumnInfo(true, false)]
    public virtual System.Guid WorkPackageBurndownViewId
    {
        get
        {
            return _workPackageBurndownViewId;
        }
        // Only this class can assign the id. The constructors write the field directly, so no
        // events are raised there.
        private set
        {
            var oldvalue = _workPackageBurndownViewId;
            // Events fire only while the object is attached and the value really changes. A
            // detached object, or an equal value, is stored silently.
            if( IsAttached && !(oldvalue == value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEBURNDOWNVIEWID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				// A listener that sets Cancel stops the update here, which leaves the old value in
				// place and skips the changed event.
				if(propertyValueChaningArgs.Cancel) return;
			}

            _workPackageBurndownViewId = value;

            if( IsAttached && !(oldvalue == value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEBURNDOWNVIEWID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion WorkPackageBurndownViewId
    
    #region Day
	[FieldName("_day")]
	[PromptName("Day")]
	[ColumnInfo(false, false)]
    public virtual System.DateTime Day
    {
        get
        {
            return _day;
        }
        set
        {
            var oldvalue = _day;
            if( IsAttached && !(oldvalue == value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(DAY_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				if(propertyValueChaningArgs.Cancel) return;
			}

            _day = value;

            if( IsAttached && !(oldvalue == value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(DAY_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion Day
    
    #region SumWorkAmount
	// Example: package A is created on day 3, done on day 5, with amount 4, and package B is
	// created on day 4, never done, with amount 2. Day 4 gives a sum of 6 and a count of 2. Day 5
	// still gives 6, since the done day counts as open. Day 6 gives 2 and 1.
	[FieldName("_sumWorkAmount")]
	[PromptName("SumWorkAmount")]
	[ColumnInfo(false, true)]
    public virtual System.Nullable<System.Double> SumWorkAmount
    {
        get
        {
            return _sumWorkAmount;
        }
        set
        {
            var oldvalue = _sumWorkAmount;
            if( IsAttached && !(oldvalue == value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(SUMWORKAMOUNT_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				if(propertyValueChaningArgs.Cancel) return;
			}

            _sumWorkAmount = value;

            if( IsAttached && !(oldvalue == value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(SUMWORKAMOUNT_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion SumWorkAmount
    
    #region CountWorkPackages
	[FieldName("_countWorkPackages")]
	[PromptName("CountWorkPackages")]
	[ColumnInfo(false, true)]
    public virtual System.Nullable<System.Int32> CountWorkPackages
    {
        get
        {
            return _countWorkPackages;
        }
        set
        {
            var oldvalue = _countWorkPackages;
            // Nullable values are compared with object.Equals here, which, like ==, treats two
            // nulls as equal and otherwise compares the wrapped values.
            if( IsAttached && !Equals(oldvalue , value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(COUNTWORKPACKAGES_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				if(propertyValueChaningArgs.Cancel) return;
			}

            _countWorkPackages = value;

            if( IsAttached && !Equals(oldvalue , value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(COUNTWORKPACKAGES_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion CountWorkPackages
    
    #region ProjectId
	[FieldName("_projectId")]
	[PromptName("ProjectId")]
	[ColumnInfo(false, true)]
    public virtual System.Nullable<System.Guid> ProjectId
    {
        get
        {
            return _projectId;
        }
        set
        {
            var oldvalue = _projectId;
            if( IsAttached && !Equals(oldvalue , value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				if(propertyValueChaningArgs.Cancel) return;
			}

            _projectId = value;

            if( IsAttached && !Equals(oldvalue , value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion ProjectId
    
    #region ProjectName
	[FieldName("_projectName")]
	[PromptName("ProjectName")]
	[ColumnInfo(false, true, 255)]
    public virtual System.String ProjectName
    {
        get
        {
            return _projectName;
        }
        set
        {
            var oldvalue = _projectName;
            // String == compares contents ordinally, so assigning an equal but separate string
            // raises no events.
            if( IsAttached && !(oldvalue == value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				if(propertyValueChaningArgs.Cancel) return;
			}

            _projectName = value;

            if( IsAttached && !(oldvalue == value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion ProjectName
}
}
