using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region PlanningReservationCountView

	/// <summary>
	/// Vordefinierte Ansicht auf die Datenbankfelder (ColumnInfoAttribute) der Tabelle PlanningReservation. Zul&auml;ssige Aggregatfunktion: COUNT (InnerJoin mit Planning)
	/// </summary>
	[Serializable(), DoNotObfuscateType, TableInfo(typeof(PlanningReservationCountView), false, true)]
	[ViewMetaData(@"VIEW $PlanningReservationCountView$ AS 
        SELECT $Planning$.$PlanningId$, COUNT(*) AS $WorkPackageCount$
        FROM $PlanningReservation$
        INNER JOIN $Planning$ ON $Planning$.$PlanningId$ = $PlanningReservation$.$PlanningId$
        GROUP BY $Planning$.$PlanningId$")]
	public class PlanningReservationCountView : PrineNex.GarraTo.Data.BusinessObjects.BusinessObjectBase
	{
		#region Property Metadata
		/// <summary>Internal name of the PlanningId persistence property.</summary>
		public const string PLANNINGID_PROPERTYNAME = "PlanningId";
		/// <summary>Internal name of the WorkPackageCount persistence property.</summary>
		public const string WORKPACKAGECOUNT_PROPERTYNAME = "WorkPackageCount";
		#endregion

		#region Property Fields
		/// <summary>
		/// Key column of the view; the grouping in the view SQL yields exactly one row per plan, so
		/// this identifies the row.
		/// </summary>
		[PropertyName(PLANNINGID_PROPERTYNAME), ColumnInfo(true, false)]
		private System.Guid _planningId;
		/// <summary>
		/// Marked nullable although COUNT(*) over an inner join always gives at least 1 for any
		/// plan that appears; a plan without reservations produces no row at all rather than a zero
		/// count.
		/// </summary>
		[PropertyName(WORKPACKAGECOUNT_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Int32> _workPackageCount;
		#endregion

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public PlanningReservationCountView()
		{
			#region Preset Property Fields
			// A fresh Guid is only a placeholder for objects built in code; rows loaded from the
			// view carry the plan's real id, so no new plan is implied.
			_planningId = System.Guid.NewGuid();
			#endregion
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="parent">Parent business object.</param>
		public PlanningReservationCountView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent): this()
		{
			#region Init Parent Object
			// Runs after the parameterless constructor, so the placeholder id is already set when
			// the parent is attached.
			SetParentBusinessObject(parent);
			#endregion
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data. </param>
		/// <param name="context">The destination (see StreamingContext) for this serialization.</param>
		public PlanningReservationCountView(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		#region DataLoader

		/// <summary>
		/// Lade-Komponente f&uuml;r gemappte Entit&auml;ten. 
		/// </summary>
		/// <remarks>Unabh&auml;ngig von der tats&auml;chlichen Typ-Zuweisung muss diese Methode &uuml;berschrieben werden!</remarks>
		public static new PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<PlanningReservationCountView> GetLoader()
		{
			// The static loader is redeclared with new so callers get a loader typed to this view;
			// the base version would not return this type.
			return new GarraToPMModel().GetLoader<PlanningReservationCountView>();
		}
		#endregion

		/// <summary>
		/// Persistence properties:
		/// Internal name of the PlanningId persistence property.
		/// </summary>
		[FieldName("_planningId"), PromptName(PLANNINGID_PROPERTYNAME, null, false, false), ColumnInfo(true, false)]
		public virtual System.Guid PlanningId
		{
			get {return _planningId;}
			// Private setter: the key comes only from loading, so callers cannot repoint a row to
			// another plan.
			private set
			{
				System.Guid oldValue = _planningId;
				// Notifications fire only while attached and only on a real change; setting the
				// same value or setting it while detached changes the field silently.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					// A handler that cancels the Changing event leaves the old value in place and
					// no Changed event follows.
					if (e0.Cancel)
						return;
				}

				// The field is written only after the Changing handlers have run, so they still
				// see the old value through the getter.
				_planningId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}

		/// <summary>
		/// Persistence properties:
		/// Internal name of the WorkPackageCount persistence property.
		/// </summary>
		[FieldName("_workPackageCount"), PromptName(WORKPACKAGECOUNT_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Int32> WorkPackageCount
		{
			get {return _workPackageCount;}
			set
			{
				System.Nullable<System.Int32> oldValue = _workPackageCount;
				// Nullable comparison: null to null counts as unchanged, while null to 0 counts as
				// a change and raises both events.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGECOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_workPackageCount = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGECOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}

	}
	#endregion
}
