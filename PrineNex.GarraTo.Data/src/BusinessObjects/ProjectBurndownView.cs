/*
 * Maps each row of a SQL Server view that gives, for every calendar day, how many projects were
 * open on that day, leaving out recycled and archived projects. Each field is tied to a view
 * column by its property name, and each property reaches its field by the field name. Setters
 * raise a changing event, which a handler can cancel, and then a changed event, but only while the
 * object is attached. Rows are read through the loader that GetLoader returns.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.BusinessObjects {
    /// <summary>
    /// A read-only view row: one per calendar day with the number of projects open on that day.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectBurndownView), false, true)]
    [ViewMetaData(@"VIEW $ProjectBurndownView$
                    AS
                    SELECT
                      $ProjectBurndownViewId$ = NEWID()
                     ,$Day$ = $C1$.$Day$
                     ,$CountProjects$ = COUNT($C2$.$ProjectId$)
                    FROM $SequentialCalendarView$ AS $C1$
                    LEFT OUTER JOIN $Project$ AS $C2$
                      ON (CONVERT(DATE, $C2$.$ClosedDateTime$) >= $C1$.$Day$
                      OR $C2$.$ClosedDateTime$ IS NULL)
                      AND (CONVERT(DATE, $C2$.$CreatedDateTime$) <= $C1$.$Day$)
                      AND ISNULL($C2$.$IsRecycled$, 0) <> 1 AND ISNULL($C2$.$IsArchived$, 0) <> 1
                    GROUP BY $C1$.$Day$", 1, DBMSType.MSSQLServer)]
    public class ProjectBurndownView : BusinessObjectBase {

        /// <summary>
        /// The view fills this column with NEWID(), so each query gives every row a new id. The
        /// same day therefore does not keep its id across loads.
        /// </summary>
        public const string PROJECTBURNDOWNVIEWID_PROPERTYNAME = "ProjectBurndownViewId";
        [PropertyName(PROJECTBURNDOWNVIEWID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectBurndownViewId;

        public const string DAY_PROPERTYNAME = "Day";
        [PropertyName(DAY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _day;
 
        /// <summary>
        /// A project counts on a day if it was created on or before that day and was closed on or
        /// after it or not at all. For example, a project created on the 3rd and closed on the 5th
        /// counts on the 3rd, 4th and 5th. A day with no matching project still gets a row from the
        /// outer join, and COUNT gives 0 for it.
        /// </summary>
        public const string COUNTPROJECTS_PROPERTYNAME = "CountProjects";
        [PropertyName(COUNTPROJECTS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _countProjects;

        //===================================================================================================

        public ProjectBurndownView() {
            // Objects built in code get their own id here, in the same way the view assigns a new
            // id per row.
            _projectBurndownViewId = Guid.NewGuid();
        }
        public ProjectBurndownView(BusinessObject parent)
            : this() {
            // Runs after this() has set the id, so a child row already has its key when it is
            // linked to its parent.
            SetParentBusinessObject(parent);
        }
        public ProjectBurndownView(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // Rows rebuilt from serialization are marked Fixed, as they mirror the view and are
            // not meant to be saved.
            ObjectState = BusinessObjectState.Fixed;
        }
        /// <summary>
        /// Each call builds a new GarraToPMModel just to obtain the loader for this type.
        /// </summary>
        public static BusinessObjectDataLoader<ProjectBurndownView> GetLoader() {
            return new GarraToPMModel().GetLoader<ProjectBurndownView>();
        }

        #region Properties

        [FieldName("_projectBurndownViewId")]
        [PromptName(PROJECTBURNDOWNVIEWID_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectBurndownViewId {
            get { return _projectBurndownViewId; }
            // Private setter: the id is only set by the constructor or by the loader through its
            // field name.
            private set {
                Guid oldValue = _projectBurndownViewId;
                // Events fire only for attached objects and real changes; a handler that cancels
                // leaves the old value in place and suppresses the changed event.
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTBURNDOWNVIEWID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if(e.Cancel)
                        return;
                }
                // The changing event is raised while the field still holds the old value. The
                // changed event comes only after the assignment.
                _projectBurndownViewId = value;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTBURNDOWNVIEWID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// The view converts project dates to DATE before comparing them with this day, so the time
        /// of day a project was created or closed does not change which days it counts on.
        /// </summary>
        [FieldName("_day")]
        [PromptName(DAY_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime Day {
            get { return _day; }
            set {
                DateTime oldValue = _day;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DAY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if(e.Cancel)
                        return;
                }
                _day = value;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DAY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_countProjects")]
        [PromptName(COUNTPROJECTS_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(false, true)]
        public virtual int? CountProjects {
            get { return _countProjects; }
            set {
                int? oldValue = _countProjects;
                // The comparison is lifted over int?. Two nulls compare equal and raise no events,
                // but null against 0 counts as a change.
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(COUNTPROJECTS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if(e.Cancel)
                        return;
                }
                _countProjects = value;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(COUNTPROJECTS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        #endregion
    }
}
