/*
 * Maps a SQL Server view of daily cumulative budget costs onto a business object that the shared
 * business-object framework can load. The fields carry column metadata, and the public properties
 * wrap them. While the object is attached, each setter raises a cancellable changing event before
 * the write and a changed event after it, but only when the value really differs. New instances
 * get a fresh key in the constructor, and deserialized ones are marked unchanged. GetLoader hands
 * out the framework loader used to read rows of this view.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	using System;
	using PrineNex.Common.Data.BusinessObjects;
	using PrineNex.Common.Data.BusinessObjects.MetaData;
	using PrineNex.Common.Data.SQL;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// Read-only running total per calendar day, project and budget type. Each day joins every
	/// budget position charged on or before it, so SumAmount on a day is the cumulative amount up
	/// to that day, for example charges of 100 on the 1st and 50 on the 3rd give 100 on the 1st and
	/// 2nd and 150 from the 3rd on. NULL project flags count as not set, so days with no
	/// matching position are kept.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType()]
	[ViewMetaData(@"VIEW $BudgetPositionCostsView$
                    AS
                    SELECT
                      $BudgetPositionCostsViewId$ = NEWID()
                     ,$Day$ = $C0$.$Day$
                     ,$BudgetType$ = $C1$.$BudgetType$
                     ,$SumAmount$ = SUM($C1$.$Amount$)
                     ,$ProjectId$ = $C1$.$ProjectId$
                     ,$ProjectName$ = $C2$.$Name$
                    FROM $SequentialCalendarView$ AS $C0$
                    LEFT OUTER JOIN $BudgetPositionSummaryView$ AS $C1$
                    LEFT OUTER JOIN $Project$ AS $C2$
                      ON $C1$.ProjectId = $C2$.ProjectId
                      ON (CONVERT(DATE, $C1$.$ChargeDate$) <= $C0$.$Day$)
                    WHERE ISNULL($C2$.$IsRecycled$, 0) <> 1
                    AND ISNULL($C2$.$IsArchived$, 0) <> 1
                    GROUP BY $C0$.$Day$
                            ,$C1$.$ProjectId$
                            ,$C1$.$BudgetType$
                            ,$C2$.$Name$", 2, DBMSType.SqlServer)]
	[TableInfo(typeof(BudgetPositionCostsView), false, true)]
	public class BudgetPositionCostsView 
		: BusinessObjectBase
	{
		/// <summary>
		/// 
		/// <para>Name in Database: BudgetPositionCostsViewId</para>
		/// </summary>
		public const string BUDGETPOSITIONCOSTSVIEWID_PROPERTYNAME = "BudgetPositionCostsViewId";
		/// <summary>
		/// Key column. The view fills it with NEWID() on every query, so the same day and project
		/// get a different key on each read, and it cannot match rows across loads.
		/// </summary>
		[PropertyName(BUDGETPOSITIONCOSTSVIEWID_PROPERTYNAME)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:true, allowNulls:false)]
		private System.Guid _budgetPositionCostsViewId;
		/// <summary>
		/// 
		/// <para>Name in Database: Day</para>
		/// </summary>
		public const string DAY_PROPERTYNAME = "Day";
		/// <summary>
		/// The view takes the day from the calendar side of the outer join, so this column is never
		/// null, unlike the position columns below.
		/// </summary>
		[PropertyName(DAY_PROPERTYNAME)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:false)]
		private System.DateTime _day;
		/// <summary>
		/// 
		/// <para>Name in Database: BudgetType</para>
		/// </summary>
		public const string BUDGETTYPE_PROPERTYNAME = "BudgetType";
		/// <summary>
		/// Nullable because the left outer join gives NULL budget type, project and sum for a day
		/// with no position charged on or before it.
		/// </summary>
		[PropertyName(BUDGETTYPE_PROPERTYNAME)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		private int? _budgetType;
		/// <summary>
		/// 
		/// <para>Name in Database: SumAmount</para>
		/// </summary>
		public const string SUMAMOUNT_PROPERTYNAME = "SumAmount";
		/// <summary>
		/// SQL SUM over no matched rows yields NULL, not 0, so callers must treat null as no cost
		/// yet. The view also returns ProjectName, which has no field in this class.
		/// </summary>
		[PropertyName(SUMAMOUNT_PROPERTYNAME)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		private double? _sumAmount;
		/// <summary>
		/// 
		/// <para>Name in Database: ProjectId</para>
		/// </summary>
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		private System.Guid? _projectId;

		/// <summary>
		/// Writes the field directly instead of through the private setter, so no change events
		/// fire while the object is built.
		/// </summary>
		public BudgetPositionCostsView()
		{
			_budgetPositionCostsViewId = System.Guid.NewGuid();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the key already exists when the parent
		/// is attached.
		/// </summary>
		public BudgetPositionCostsView(BusinessObject parent)
			: this()
		{
			base.SetParentBusinessObject(parent);
		}

		/// <summary>
		/// The base restores field values from the stream. Setting the state to Unchanged
		/// afterwards keeps a deserialized object from counting as modified.
		/// </summary>
		public BudgetPositionCostsView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ObjectState = BusinessObjectState.Unchanged;
		}

		/// <summary>
		/// Each call builds a new GarraToPMModel just to obtain the loader.
		/// </summary>
		public static BusinessObjectDataLoader<BudgetPositionCostsView> GetLoader()
		{
			return new GarraToPMModel().GetLoader<BudgetPositionCostsView>();
		}

		/// <summary>
		/// 
		/// <para>Name in Database: BudgetPositionCostsViewId</para>
		/// </summary>
		[FieldName("_budgetPositionCostsViewId")]
		[PromptName(BUDGETPOSITIONCOSTSVIEWID_PROPERTYNAME, null)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:true, allowNulls:false)]
		public virtual System.Guid BudgetPositionCostsViewId
		{
			get
			{
				return _budgetPositionCostsViewId;
			}
			// Private, so only this class can replace the key, and it does so only in the
			// constructor.
			private set
			{
				System.Guid oldValue = _budgetPositionCostsViewId;

				// Events fire only for attached objects and real changes. Detached objects and
				// same-value writes update silently.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = 
						new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONCOSTSVIEWID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);

					// A handler that cancels makes the setter return before the field write, so
					// the old value stays and no changed event is raised.
					if(e.Cancel)
					{
						return;
					}
				}

				_budgetPositionCostsViewId = value;

				// Raised after the write, so changed handlers see the new value already stored.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = 
						new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONCOSTSVIEWID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// 
		/// <para>Name in Database: Day</para>
		/// </summary>
		[FieldName("_day")]
		[PromptName(DAY_PROPERTYNAME, null)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:false)]
		public virtual System.DateTime Day
		{
			get
			{
				return _day;
			}
			set
			{
				System.DateTime oldValue = _day;

				// DateTime != also compares the time of day, so 2024-01-01 00:00 and 2024-01-01
				// 12:00 count as different and raise both events.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = 
						new BusinessObjectPropertyValueChangingEventArgs(DAY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);

					if(e.Cancel)
					{
						return;
					}
				}

				_day = value;

				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = 
						new BusinessObjectPropertyValueChangedEventArgs(DAY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// 
		/// <para>Name in Database: BudgetType</para>
		/// </summary>
		[FieldName("_budgetType")]
		[PromptName(BUDGETTYPE_PROPERTYNAME, null)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		public virtual int? BudgetType
		{
			get
			{
				return _budgetType;
			}
			set
			{
				int? oldValue = _budgetType;

				// Nullable comparison: null to 3 is a change, but null to null is not, so clearing
				// an already-empty value raises nothing.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = 
						new BusinessObjectPropertyValueChangingEventArgs(BUDGETTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);

					if(e.Cancel)
					{
						return;
					}
				}

				_budgetType = value;

				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = 
						new BusinessObjectPropertyValueChangedEventArgs(BUDGETTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// 
		/// <para>Name in Database: SumAmount</para>
		/// </summary>
		[FieldName("_sumAmount")]
		[PromptName(SUMAMOUNT_PROPERTYNAME, null)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		public virtual double? SumAmount
		{
			get
			{
				return _sumAmount;
			}
			set
			{
				double? oldValue = _sumAmount;

				// Exact double comparison: 0.1 + 0.2 differs from 0.3, so a recomputed total with
				// rounding noise still counts as a change and raises events.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = 
						new BusinessObjectPropertyValueChangingEventArgs(SUMAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);

					if(e.Cancel)
					{
						return;
					}
				}

				_sumAmount = value;

				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = 
						new BusinessObjectPropertyValueChangedEventArgs(SUMAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// 
		/// <para>Name in Database: ProjectId</para>
		/// </summary>
		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME, null)]
		[global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfoAttribute(isPrimaryKey:false, allowNulls:true)]
		public virtual System.Guid? ProjectId
		{
			get
			{
				return _projectId;
			}
			set
			{
				System.Guid? oldValue = _projectId;

				// Same nullable rule as BudgetType: moving between no project and a project raises
				// events, but writing null over null does not.
				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = 
						new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);

					if(e.Cancel)
					{
						return;
					}
				}

				_projectId = value;

				if(IsAttached &&
					oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = 
						new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
	}
}
