/*
 * Creates one row per calendar day from an SQL Server view, for ten years on either side of the
 * current date. Its CTEs cross-join a ten-row set into 100 and then 10,000 rows. TOP keeps
 * DATEDIFF plus one of them, about 7,306 rows for twenty years. ROW_NUMBER() minus one is added to
 * the start day, which gives consecutive dates. Setters send vetoable changing and changed
 * notifications while the object is attached.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary> calendar view that shows a sequential row over a specified timespan.</summary>
	[Serializable()]
	[DoNotObfuscateType()]
	[TableInfo(typeof(SequentialCalendarView), false, true)]
	[ViewMetaData(@"VIEW $SequentialCalendarView$ 
                    AS
                    WITH $N1$ ($N$) AS (SELECT 1 FROM (VALUES (1), (1), (1), (1), (1), (1), (1), (1), (1), (1)) n ($N$)),
                    $N2$($N$) AS(SELECT 1 FROM $N1$ AS $N1$ CROSS JOIN $N1$ AS $N2$),
                    $N3$($N$) AS(SELECT 1 FROM $N2$ AS $N1$ CROSS JOIN $N2$ AS $N2$)
                    SELECT TOP(DATEDIFF(DAY, DATEADD(Year, -10, GETDATE()), DATEADD(Year, 10, GETDATE())) + 1)
                            $SequentialCalendarViewId$ = NEWID(),
                            $Day$ = CONVERT(DATE, DATEADD(DAY, ROW_NUMBER() OVER(ORDER BY $N$) - 1, DATEADD(Year, -10, GETDATE())))
                    FROM $N3$", DBMSType.MsSql)]
public class SequentialCalendarView : BusinessObjectBase
{
    #region SequentialCalendarViewId
    /// <summary>
    /// Passed as the property name in the change event arguments raised by the
    /// SequentialCalendarViewId setter.
    /// </summary>
    public const string SEQUENTIALCALENDARVIEWID_PROPERTYNAME = "SequentialCalendarViewId";

    [PropertyName("SequentialCalendarViewId")]
    [ColumnInfo(true, false)]
	private System.Guid _sequentialCalendarViewId;
	#endregion SequentialCalendarViewId
    
    #region Day
    public const string DAY_PROPERTYNAME = "Day";

    [PropertyName("Day")]
    [ColumnInfo(false, false)]
	private System.DateTime _day;
	#endregion Day

	#region constructor
		/// <summary>Konstruktor</summary>
		public SequentialCalendarView()
		{
			// Every construction gets a fresh id. Rows read from the view carry the NEWID() drawn
			// at query time, so a day's id differs between loads.
			_sequentialCalendarViewId = System.Guid.NewGuid();
		}
		/// <summary>Konstruktor</summary>
		public SequentialCalendarView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}
		/// <summary>Konstruktor</summary>
		public SequentialCalendarView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
			// After the base class restores its state, this marks the object as coming from a
			// serialized stream rather than from a fresh construction.
			base.ObjectState = BusinessObjectState.Deserialized;
		}
	#endregion constructor

	#region static methods
		/// <summary>
		/// Liefert einen Loader für BusinessObjects zurück.
		/// </summary>
		/// <returns>Ein Loader for BusinessObjects.</returns>
        public static BusinessObjectDataLoader<SequentialCalendarView> GetLoader()
		{
            // A new GarraToPMModel is created on every call, and the loader comes from that
            // instance.
            return new GarraToPMModel().GetLoader<SequentialCalendarView>();
		}
    #endregion static methods

    #region SequentialCalendarViewId
	[FieldName("_sequentialCalendarViewId")]
	[PromptName("SequentialCalendarViewId")]
	[ColumnInfo(true, false)]
    public virtual System.Guid SequentialCalendarViewId
    {
        get
        {
            return _sequentialCalendarViewId;
        }
        // Only this class can assign the id. The constructors write the field directly, so no
        // events are raised there.
        private set
        {
            var oldvalue = _sequentialCalendarViewId;
            // Events fire only while the object is attached and the value really changes. A
            // detached object, or an equal value, is stored without any notification.
            if( IsAttached && !(oldvalue == value) )
            {
			    var propertyValueChaningArgs = new BusinessObjectPropertyValueChangingEventArgs(SEQUENTIALCALENDARVIEWID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanging(propertyValueChaningArgs);
				// A listener that sets Cancel stops the update here, which leaves the old value in
				// place and skips the changed event.
				if(propertyValueChaningArgs.Cancel) return;
			}

            _sequentialCalendarViewId = value;

            if( IsAttached && !(oldvalue == value) )
            {
			    var args = new BusinessObjectPropertyValueChangedEventArgs(SEQUENTIALCALENDARVIEWID_PROPERTYNAME, oldvalue, value);
			    OnPropertyValueChanged(args);
            }
        }
    }
    #endregion SequentialCalendarViewId
    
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
            // When loaded from the view, Day has no time part, because the SQL converts it to
            // DATE.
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
}
}
