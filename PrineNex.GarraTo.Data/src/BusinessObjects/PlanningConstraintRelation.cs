/*
 * Stores a dependency between two Planning activities as a table row and also acts as a Gantt
 * constraint. The Guid, type, lag and lock fields map to columns. The activity objects are
 * resolved lazily from the attached Gantt model using the stored ids. Mapped setters raise a
 * cancellable changing event and a changed event, but only while the object is attached and the
 * value actually differs. Lag is kept as a raw number that LagDuration and LagText turn into days,
 * hours and minutes. A SchedulingPlanningDependency wrapper is built on the first implicit
 * conversion and cached until SetGanttModel finds that it points at other activities.
 */
#region Using Directives
using System;
using System.Runtime.Serialization;
using PrineNex.GarraTo.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.Gantt;
#endregion
namespace PrineNex.GarraTo.Data.BusinessObjects {
  [Serializable()]
  [DoNotObfuscateType]
  [TableInfo(typeof(PlanningConstraintRelation), true)]
  public class PlanningConstraintRelation : BusinessObjectBase, IConstraint {
    #region Public Constants
    /// <summary>
    /// Property names passed in the change-event args; they match the PropertyName attributes on
    /// the fields and the PromptName attributes on the properties.
    /// </summary>
    public const string PLANNINGCONSTRAINTRELATIONID_PROPERTYNAME = "PlanningConstraintRelationId";
    public const string TOPLANNINGID_PROPERTYNAME = "ToPlanningId";
    public const string FROMPLANNINGID_PROPERTYNAME = "FromPlanningId";
    public const string DEPENDENCYTYPE_PROPERTYNAME = "DependencyType";
    public const string LAG_PROPERTYNAME = "Lag";
    public const string LAGFORMAT_PROPERTYNAME = "LagFormat";
    public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
    public const string DEPENDENCYTYPENAME_PROPERTYNAME = "DependencyTypeName";
    public const string FROMACTIVITYNAME_PROPERTYNAME = "FromActivityName";
    public const string TOACTIVITYNAME_PROPERTYNAME = "ToActivityName";
    public const string LAGTEXT_PROPERTYNAME = "LagText";
    #endregion
    #region Fields
    /// <summary>
    /// Key column, filled with a new Guid by each constructor that chains to the default one; its
    /// property setter is private.
    /// </summary>
    [PropertyName("PlanningConstraintRelationId")]
    [ColumnInfo(true, false)]
    private Guid _planningConstraintRelationId;
    [PropertyName("ToPlanningId")]
    [ColumnInfo(false, false)]
    private Guid _toPlanningId;
    [PropertyName("FromPlanningId")]
    [ColumnInfo(false, false)]
    private Guid _fromPlanningId;
    /// <summary>
    /// Integer form of ConstraintType; both the DependencyType property and the Type property read
    /// and write this field.
    /// </summary>
    [PropertyName("DependencyType")]
    [ColumnInfo(false, false)]
    private int _dependencyType;
    /// <summary>
    /// Lag in internal units: LagDuration treats 10 units as one minute and 600 units as one hour.
    /// </summary>
    [PropertyName("Lag")]
    [ColumnInfo(false, false)]
    private double _lag;
    [PropertyName("LagFormat")]
    [ColumnInfo(false, false)]
    private int _lagFormat;
    /// <summary>
    /// Its property's ColumnInfo gives a length of 255; the overriding setter raises no change
    /// events.
    /// </summary>
    [PropertyName("LockedBySid")]
    [ColumnInfo(false, true)]
    private String _lockedBySid;
    /// <summary>
    /// Cached activity objects; null means not yet resolved, and FromActivity and ToActivity then
    /// look the activity up by id in the model.
    /// </summary>
    private Planning _fromActivity;
    private Planning _toActivity;
    /// <summary>
    /// Set only by the model constructor or by SetGanttModel, so objects built any other way
    /// resolve no activities until SetGanttModel is called.
    /// </summary>
    private IGanttModel _model;
    /// <summary>
    /// Backs IsInModel and is changed only through SetIsInModel.
    /// </summary>
    private bool _inModel = false;
    /// <summary>
    /// Text behind Info; it carries no column attributes and stays null unless the model
    /// constructor or the Info setter sets it.
    /// </summary>
    private string _info;
    #endregion
    #region Ctors
    public PlanningConstraintRelation() {
      _planningConstraintRelationId = Guid.NewGuid();
    }
    /// <summary>
    /// Sets the parent through the base class; IsLocked then reports that parent's lock state.
    /// </summary>
    public PlanningConstraintRelation(BusinessObject parent) : this() { this.SetParentBusinessObject(parent); }
    /// <summary>
    /// Rejects null arguments and a self-link; the self-link check compares references. The
    /// activity setters store each object and copy its PlanningId. The type and the empty Info are
    /// written straight to their fields with no events. Lag and LagFormat go through setters that
    /// raise events only when attached.
    /// </summary>
    public PlanningConstraintRelation(IGanttModel model, Planning fromActivity, Planning toActivity, ConstraintType type, double lag, int lagFormat)
      : this() {
      if (model == null) throw new ArgumentNullException("model", "The model of a constraint cannot be null !");
      if (fromActivity == null) throw new ArgumentNullException("fromActivity", "The source activity of the constraint cannot be null !");
      if (toActivity == null) throw new ArgumentNullException("toActivity", "The destination activity of the constraint cannot be null !");
      if (fromActivity == toActivity) throw new ArgumentException("The source and destination activities of the constraint are the same !");
      this._model = model;
      this.FromActivity = fromActivity;
      this.ToActivity = toActivity;
      SetConstraintType(type);
      SetInfo(string.Empty);
      this.Lag = lag;
      this.LagFormat = lagFormat;
    }
    /// <summary>
    /// Does not chain to the default constructor, so no new key is made. Values come from the base
    /// restore, and the object is marked Unchanged.
    /// </summary>
    public PlanningConstraintRelation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
      ObjectState = BusinessObjectState.Unchanged;
    }
    #endregion
    #region misc
    /// <summary>
    /// Builds a new GarraToPMModel on every call and asks it for a loader of this type.
    /// </summary>
    public static BusinessObjectDataLoader<PlanningConstraintRelation> GetLoader() {
      return new GarraToPMModel().GetLoader<PlanningConstraintRelation>();
    }
    protected override void Init() {
      base.Init();
    }
    /// <summary>
    /// Internal, so only code in the same assembly can change IsInModel.
    /// </summary>
    internal void SetIsInModel(bool isInModel) {
      this._inModel = isInModel;
    }
    /// <summary>
    /// Clears both cached activities so the getters re-resolve them by id in the new model. The
    /// cached wrapper is dropped only when both activities resolve and either one differs from the
    /// wrapper's. If an activity does not resolve, the wrapper is kept.
    /// </summary>
    public void SetGanttModel(IGanttModel model) {
      if (model == null) throw new ArgumentNullException("model");
      this._model = model;
      this._toActivity = null;
      this._fromActivity = null;
      if (_innerSchedulingPlanningDependency != null && this.FromActivity != null && this.ToActivity != null) {
        // Direct casts: each resolved Planning must be a SchedulingPlanning, or an
        // InvalidCastException is thrown.
        SchedulingPlanning newCurrent = (SchedulingPlanning)(this.FromActivity as Planning);
        SchedulingPlanning newCurrent2 = (SchedulingPlanning)(this.ToActivity as Planning);
        if (_innerSchedulingPlanningDependency.FromActivity != newCurrent || _innerSchedulingPlanningDependency.ToActivity != newCurrent2) {
          _innerSchedulingPlanningDependency = null;
        }
      }
    }
    #endregion

    #region PlanningConstraintRelationId
    [PromptName("PlanningConstraintRelationId", null, false, false)]
    [FieldName("_planningConstraintRelationId")]
    [ColumnInfo(true, false)]
    public virtual Guid PlanningConstraintRelationId {
      get { return _planningConstraintRelationId; }
      // Private, so only this class can change the key through it. Like each mapped setter here,
      // it fires a cancellable changing event before storing and a changed event after. Both fire
      // only when attached and the value differs. A cancelled change keeps the old value.
      private set {
        Guid oldValue = _planningConstraintRelationId;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGCONSTRAINTRELATIONID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _planningConstraintRelationId = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGCONSTRAINTRELATIONID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region ToPlanningId
    [PromptName("ToPlanningId", null, false, false)]
    [FieldName("_toPlanningId")]
    [ColumnInfo(false, false)]
    public virtual Guid ToPlanningId {
      get { return _toPlanningId; }
      // Changing the id does not clear the cached _toActivity, so ToActivity keeps returning the
      // old object until SetGanttModel clears the cache.
      set {
        Guid oldValue = _toPlanningId;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(TOPLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _toPlanningId = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(TOPLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region FromPlanningId
    [PromptName("FromPlanningId", null, false, false)]
    [FieldName("_fromPlanningId")]
    [ColumnInfo(false, false)]
    public virtual Guid FromPlanningId {
      get { return _fromPlanningId; }
      // Changing the id leaves any cached _fromActivity in place; only SetGanttModel clears it.
      set {
        Guid oldValue = _fromPlanningId;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FROMPLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _fromPlanningId = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FROMPLANNINGID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region DependencyType
    [PromptName("DependencyType", null, false, false)]
    [FieldName("_dependencyType")]
    [ColumnInfo(false, false)]
    public virtual int DependencyType {
      get { return _dependencyType; }
      // Writes that bypass this setter, such as SetConstraintType through Type or the model
      // constructor, raise none of these events.
      set {
        int oldValue = _dependencyType;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DEPENDENCYTYPE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _dependencyType = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DEPENDENCYTYPE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region Lag
    [PromptName("Lag", null, false, false)]
    [FieldName("_lag")]
    [ColumnInfo(false, false)]
    public virtual double Lag {
      get { return _lag; }
      // Doubles are compared exactly, so any numeric difference counts as a change and raises
      // events.
      set {
        double oldValue = _lag;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LAG_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _lag = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LAG_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region LagFormat
    [PromptName("LagFormat", null, false, false)]
    [FieldName("_lagFormat")]
    [ColumnInfo(false, false)]
    public virtual int LagFormat {
      get { return _lagFormat; }
      set {
        int oldValue = _lagFormat;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LAGFORMAT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);
          if (e.Cancel) return;
        }
        _lagFormat = value;
        if (IsAttached && oldValue != value) {
          BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LAGFORMAT_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }
    #endregion

    #region LockedBySid
    [PromptName("LockedBySid", null, false, false)]
    [FieldName("_lockedBySid")]
    [ColumnInfo(false, true, 255)]
    public override string LockedBySid {
      get { return _lockedBySid; }
      set { _lockedBySid = value; }
    }
    #endregion

    #region Info
    protected string GetInfo() {
      return this._info;
    }
    protected void SetInfo(string info) {
      this._info = info;
    }
    #endregion
    #region ConstraintType
    /// <summary>
    /// Casts the stored int without a range check, so an unknown value becomes an undefined
    /// ConstraintType.
    /// </summary>
    protected ConstraintType GetConstraintType() {
      return (ConstraintType)this._dependencyType;
    }
    protected void SetConstraintType(ConstraintType type) {
      this._dependencyType = (int)type;
    }
    #endregion
    #region Planning
    /// <summary>
    /// Uses the event-raising setters; the second id write repeats the value the FromActivity
    /// setter just stored. A null planning is ignored by FromActivity and then throws on the
    /// PlanningId read.
    /// </summary>
    public void SetFromPlanning(Planning planning) {
      FromActivity = planning;
      FromPlanningId = planning.PlanningId;
    }
    /// <summary>
    /// The ToActivity setter already writes the id through ToPlanningId; the direct field write
    /// after it stores the same value without events.
    /// </summary>
    public void SetToPlanning(Planning planning) {
      ToActivity = planning;
      this._toPlanningId = planning.PlanningId;
    }
    public Planning FromPlanning {
      get { return this.FromActivity as Planning; }
    }
    /// <summary>
    /// When the cache is empty and the model is a SchedulingBaseModel, looks up _fromPlanningId
    /// there and caches the result. A null result is looked up again on each read. With any other
    /// model, or none, it returns null.
    /// </summary>
    public IActivity FromActivity {
      get {
        if (this._fromActivity == null) {
          var m = this.GanttModel as SchedulingBaseModel;
          if (m != null) _fromActivity = m.FindPlanning(_fromPlanningId);
        }
        return this._fromActivity;
      }
      // Ignores values that are not Planning, including null, so it can never clear the cache.
      private set {
        var planning = value as Planning;
        if (planning != null) {
          this._fromActivity = planning;
          this.FromPlanningId = planning.PlanningId;
        }
      }
    }
    /// <summary>
    /// A relation with a parent reports the parent's lock state and ignores its own.
    /// </summary>
    public override bool IsLocked {
      get {
        if (this.Parent != null)
          return Parent.IsLocked;
        return base.IsLocked;
      }
    }
    #endregion
    #region Model
    [GanttProperty(false)]
    public IGanttModel GanttModel {
      get { return this._model; }
    }
    #endregion
    [System.ComponentModel.DefaultValue("")]
    public string Info {
      get { return GetInfo(); }
      // Equal values are skipped; otherwise the value carried by the change args is stored unless
      // the args are marked cancelled.
      set {
        string oldValue = GetInfo();
        if (oldValue != value) {
          var args = new ConstraintsChangeEventArgs(this, "Info", value, oldValue);
          if (!args.Cancel) SetInfo((string)args.Value);
        }
      }
    }
    public bool IsInModel {
      get { return this._inModel; }
    }
    public Planning ToPlanning {
      get { return this.ToActivity as Planning; }
    }
    public IActivity ToActivity {
      get {
        if (this._toActivity == null) {
          var m=this.GanttModel as SchedulingBaseModel;
          if (m != null) _toActivity = m.FindPlanning(_toPlanningId);
        }
        return this._toActivity;
      }
      private set {
        var planning = value as Planning;
        if (planning != null) {
          this._toActivity = planning;
          this.ToPlanningId = planning.PlanningId;
        }
      }
    }
    public ConstraintType Type {
      get { return GetConstraintType(); }
      // Same pattern as Info: the args decide whether and what is written, and the write goes
      // straight to _dependencyType without property events.
      set {
        ConstraintType oldValue = GetConstraintType();
        if (oldValue != value) {
          var args = new ConstraintsChangeEventArgs(this, "Type", value, oldValue);
          if (!args.Cancel) { SetConstraintType((ConstraintType)args.Value); }
        }
      }
    }
    [PromptName("DependencyTypeName", null, false, false)]
    public string DependencyTypeName
    {
      // The resource key is built from the enum name: a Type whose ToString gives X looks up
      // DependencyType_X.
      get { return ResourceManager.GetString("DependencyType_" + this.Type.ToString()); }
    }
    [PromptName("FromActivityName", null, false, false)]
    public string FromActivityName
    {
      // Returns empty rather than null when the activity cannot be resolved.
      get { return FromActivity == null ? string.Empty : FromActivity.Name; }
    }
    [PromptName("ToActivityName", null, false, false)]
    public string ToActivityName
    {
      get { return ToActivity == null ? string.Empty : ToActivity.Name; }
    }
    public string PhantomId { get; set; }

    #region Lag
    /// <summary>
    /// Not serialized, so after deserialization it is null and is rebuilt on the next conversion.
    /// </summary>
    [NonSerialized]
    private SchedulingPlanningDependency _innerSchedulingPlanningDependency = null;

    public SchedulingPlanningDependency InnerSchedulingPlanningDependency
    {
      get { return _innerSchedulingPlanningDependency; }
    }

    /// <summary>
    /// On the first call, creates the wrapper from this relation and the model cast to
    /// SchedulingBaseModel, which is null for other model types. Later calls return the same cached
    /// instance.
    /// </summary>
    public static implicit operator SchedulingPlanningDependency(PlanningConstraintRelation constraint)
    {
      if (constraint.InnerSchedulingPlanningDependency == null)
      {
        constraint._innerSchedulingPlanningDependency = new SchedulingPlanningDependency(constraint.GanttModel as SchedulingBaseModel, constraint);
      }
      return constraint.InnerSchedulingPlanningDependency;
    }

    public TimeSpan LagDuration
    {
      get
      {
        if (Lag == 0)
        {
          return TimeSpan.Zero;
        }

        var lag = Convert.ToDouble(Lag);

        // Splits Lag into whole working days, then hours of 600 units, then minutes of 10 units; a
        // remainder under 10 is truncated. With 8 working hours and Lag 6150: days = 6150/4800 =
        // 1, remainder 1350, hours 2, minutes (1350-1200)/10 = 15, giving 1.02:15:00. One working
        // day becomes one TimeSpan day.
        var days = (int)(lag / (600 * WorkingTime.WorkingHoursPerDay));
        var val1 = (lag - (days * 600 * WorkingTime.WorkingHoursPerDay));
        var hours = (int)(val1 / 600);
        var minutes = (int)((val1 - (hours * 600)) / 10);

        return new TimeSpan(days, hours, minutes, 0);
      }
      set
      {
        // This branch does not return; the formula below also gives 0 for a zero span.
        if (value == TimeSpan.Zero)
        {
          this.Lag = 0;
        }

        // Inverse of the getter, using TimeSpan Days, Hours and Minutes; seconds are dropped.
        // Hours beyond the working day are stored as they are, so a read can roll over into an
        // extra day. With 8 working hours, 0.10:00:00 stores 6000, which reads back as 1 day 2
        // hours.
        var daysLag = value.Days * (600 * WorkingTime.WorkingHoursPerDay);
        var hoursLag = value.Hours * 600;
        var minutesLag = value.Minutes * 10;

        this.Lag = daysLag + hoursLag + minutesLag;
      }
    }

    [PromptName("LagText", null, false, false)]
    public string LagText
    {
      get
      {
        // Each read of LagDuration recomputes it from Lag.
        var days = LagDuration.Days;
        var hours = LagDuration.Hours;
        var minutes = LagDuration.Minutes;

        // Each number prints with at least one digit, and each is followed by its resource text.
        // For example, 1 day 2 hours 15 minutes gives "1 Days 2 Hours 15 Minutes", with the
        // looked-up texts in place of the words.
        const string formatString = "{0:##0} {1} {2:#0} {3} {4:#0} {5}";

        var daysText = ResourceManager.GetString("Days");
        var hoursText = ResourceManager.GetString("Hours");
        var minutesText = ResourceManager.GetString("Minutes");

        return string.Format(formatString, days, daysText, hours, hoursText, minutes, minutesText);
      }
    }
    #endregion
  }
}
