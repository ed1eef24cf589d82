/*
 * Maps a database view whose SQL is given in ViewMetaData, with table and column names written
 * between $ signs. The two private fields carry the PropertyName and ColumnInfo attributes that
 * bind them to the view's PlanningId key and its count column. The public properties expose these
 * fields. A property raises Changing and Changed events only while the object is attached and the
 * value really differs, and a handler that cancels the Changing event keeps the old value.
 * GetLoader hands out a data loader built from a new GarraToPMModel.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region DocumentCountView

	/// <summary>
	/// View on the table DocumentObjectRelation: the number of documents related to each planning
	/// (COUNT, inner join with Planning on ObjectId).
	/// </summary>
	[Serializable(), DoNotObfuscateType, TableInfo(typeof(DocumentCountView), false, true)]
	[ViewMetaData(@"VIEW $DocumentCountView$ AS 
        SELECT $Planning$.$PlanningId$, COUNT(*) AS $DocumentCount$
        FROM $DocumentObjectRelation$
        INNER JOIN $Planning$ ON $Planning$.$PlanningId$ = $DocumentObjectRelation$.$ObjectId$
        GROUP BY $Planning$.$PlanningId$")]
	public class DocumentCountView : PrineNex.GarraTo.Data.BusinessObjects.BusinessObjectBase
	{
		#region Property Metadata
		/// <summary>Internal name of the PlanningId persistence property.</summary>
		public const string PLANNINGID_PROPERTYNAME = "PlanningId";
		/// <summary>Internal name of the DocumentCount persistence property.</summary>
		public const string DOCUMENTCOUNT_PROPERTYNAME = "DocumentCount";
		#endregion

		#region Property Fields
		/// <summary>
		/// Key column of the view; the grouping yields one row per planning that has documents.
		/// </summary>
		[PropertyName(PLANNINGID_PROPERTYNAME), ColumnInfo(true, false)]
		private System.Guid _planningId;
		/// <summary>
		/// Declared nullable, although a grouped COUNT(*) row always holds at least one; a planning
		/// without documents has no row at all rather than a null or zero count.
		/// </summary>
		[PropertyName(DOCUMENTCOUNT_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Int32> _documentCount;
		#endregion

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public DocumentCountView()
		{
			// Gives every newly constructed instance its own key, so two unsaved instances never
			// share a PlanningId.
			_planningId = System.Guid.NewGuid();
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="parent">Parent business object.</param>
		public DocumentCountView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent): this()
		{
			// Runs after the parameterless constructor through this(), so the key is already set
			// when the parent is attached.
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		public DocumentCountView(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		#region DataLoader

		/// <summary>
		/// The new modifier hides the base GetLoader; each call builds a fresh GarraToPMModel to
		/// create the loader.
		/// </summary>
		public static new PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<DocumentCountView> GetLoader()
		{
			return new GarraToPMModel().GetLoader<DocumentCountView>();
		}
		#endregion

		[FieldName("_planningId"), PromptName(PLANNINGID_PROPERTYNAME, null, false, false), ColumnInfo(true, false)]
		public virtual System.Guid PlanningId
		{
			get {return _planningId;}
			// The setter is private, so PlanningId can be changed only from inside this class.
			private set
			{
				System.Guid oldValue = _planningId;
				// Events are raised only when attached and only for a real change; if a Changing
				// handler sets Cancel, the field keeps its old value and no Changed event follows.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				// The field is written between the two events, so Changing handlers still see the
				// old value and Changed handlers see the new one.
				_planningId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}

		[FieldName("_documentCount"), PromptName(DOCUMENTCOUNT_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Int32> DocumentCount
		{
			get {return _documentCount;}
			set
			{
				System.Nullable<System.Int32> oldValue = _documentCount;
				// The nullable comparison treats null to 5 as a change and null to null as no
				// change.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTCOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_documentCount = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTCOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}

	}
	#endregion
}
