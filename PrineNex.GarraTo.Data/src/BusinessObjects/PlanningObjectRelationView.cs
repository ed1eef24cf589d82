/*
 * Maps a database view that pairs each Planning row's id and project with its document count and
 * its work package count. The ViewMetaData SQL left-joins two count views on PlanningId. So a
 * planning with no matching row in either view still appears, with a null in that count.
 * Properties raise cancellable changing events and changed events, only while attached and when
 * the value differs. GetLoader supplies a loader for this type.
 */
#region Using Directives
using System;
using System.Runtime.Serialization;
using PrineNex.GarraTo.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common;
#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects {
  /// <summary>
  /// Class which contains the get methods for <see cref="PlanningObjectRelationView"/>.
  /// </summary>
  [Serializable()]
  [DoNotObfuscateType]
  [ViewMetaData(@"VIEW $PlanningObjectRelationView$ AS
         SELECT $Planning$.$PlanningId$, $Planning$.$ProjectId$, $DocumentCountView$.$DocumentCount$, $PlanningReservationCountView$.$WorkPackageCount$ FROM $Planning$ 
         LEFT JOIN $DocumentCountView$ ON $DocumentCountView$.$PlanningId$ = $Planning$.$PlanningId$
         LEFT JOIN $PlanningReservationCountView$ ON $PlanningReservationCountView$.$PlanningId$ = $Planning$.$PlanningId$", 1)]
  [TableInfo(typeof(PlanningObjectRelationView), false, true)]
  public class PlanningObjectRelationView : BusinessObjectBase {
    #region Public Constants
    /// <summary>
    /// Names passed in change-event args; they match the column names selected in the view SQL.
    /// </summary>
    public const string PLANNINGID_PROPERTYNAME = "PlanningId";
    public const string PROJECTID_PROPERTYNAME = "ProjectId";
    public const string DOCUMENTCOUNT_PROPERTYNAME = "DocumentCount";
    public const string WORKPACKAGECOUNT_PROPERTYNAME = "WorkPackageCount";
    #endregion
    #region Fields
    /// <summary>
    /// Key column, taken from the Planning table's PlanningId in the view.
    /// </summary>
    [PropertyName("PlanningId")]
    [ColumnInfo(true, false)]
    private Guid _planningId;
    [PropertyName("ProjectId")]
    [ColumnInfo(false, false)]
    private Guid _projectId;
    /// <summary>
    /// Nullable because the count comes from a LEFT JOIN. A planning with no row in
    /// DocumentCountView yields null rather than 0.
    /// </summary>
    [PropertyName("DocumentCount")]
    [ColumnInfo(false, true)]
    private int? _documentCount;
    /// <summary>
    /// Nullable for the same reason: no matching row in PlanningReservationCountView yields null.
    /// </summary>
    [PropertyName("WorkPackageCount")]
    [ColumnInfo(false, true)]
    private int? _workPackageCount;
    #endregion
    #region Ctors
    /// <summary>
    /// Gives each new instance a fresh Guid as its PlanningId.
    /// </summary>
    public PlanningObjectRelationView() {
      _planningId = Guid.NewGuid();
    }
    /// <summary>
    /// Sets the parent through the base class before any values are assigned.
    /// </summary>
    public PlanningObjectRelationView(BusinessObject parent) : this() { this.SetParentBusinessObject(parent); }
    /// <summary>
    /// Skips the default constructor, so no Guid is generated; the restored object is marked
    /// Unchanged.
    /// </summary>
    public PlanningObjectRelationView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
      ObjectState = BusinessObjectState.Unchanged;
    }
    #endregion
    #region misc
    /// <summary>
    /// Returns an instance of the BusinessObjectDataLoader class for PlanningObjectRelationView.
    /// </summary>
    public static BusinessObjectDataLoader<PlanningObjectRelationView> GetLoader() {
      // Creates a new GarraToPMModel on each call and asks it for a loader of this view type.
      return new GarraToPMModel().GetLoader<PlanningObjectRelationView>();
    }
    #endregion

    #region PlanningId
    [PromptName("PlanningId", null, false, false)]
    [FieldName("_planningId")]
    [ColumnInfo(true, false)]
    public virtual Guid PlanningId {
      get { return _planningId; }
      // Private, so only this class can change the key through it; it raises the same events as
      // the public setters.
      private set {
        Guid oldValue = _planningId;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _planningId = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region ProjectId
    [PromptName("ProjectId", null, false, false)]
    [FieldName("_projectId")]
    [ColumnInfo(false, false)]
    public virtual Guid ProjectId {
      get { return _projectId; }
      // A cancelled changing event keeps the old value; no events fire while detached or when the
      // value is unchanged.
      set {
        Guid oldValue = _projectId;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _projectId = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region DocumentCount
    [PromptName("DocumentCount", null, false, false)]
    [FieldName("_documentCount")]
    [ColumnInfo(false, true)]
    public virtual int? DocumentCount {
      get { return _documentCount; }
      set {
        int? oldValue = _documentCount;
        // Nullable comparison: null to 0 and 0 to null both count as changes and raise events.
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTCOUNT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _documentCount = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTCOUNT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region  WorkPackageCount
    [PromptName("WorkPackageCount", null, false, false)]
    [FieldName("_workPackageCount")]
    [ColumnInfo(false, true)]
    public virtual int?  WorkPackageCount {
      get { return _workPackageCount; }
      set {
        int? oldValue = _workPackageCount;
        // Same pattern as DocumentCount: a change between null and a number raises both events
        // when attached.
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGECOUNT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _workPackageCount = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGECOUNT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion
  }
}
