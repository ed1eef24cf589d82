/*
 * Holds one saved set of report filter settings: a persisted business object with a Guid key, an
 * owner SID and a display name, whose flags, search texts, date ranges and ids decide which
 * projects, budgets, actions, planning items and work packages a report includes. Every stored
 * property writes through the same setter shape. When the object is attached, that setter raises a
 * cancellable changing event before it assigns and a changed event after. SetDefaults fills the
 * common flags and picks the first cached report view and group. The Apply overloads turn the
 * current flag values into Where chains over a list, and the static helpers map ReportType values
 * to short lowercase codes and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Every stored member below follows one pattern: a public name constant, a private field and a
    /// virtual property. The field and property carry PropertyName, FieldName, PromptName and
    /// ColumnInfo attributes, and the setter reports changes under that constant. Filters compare
    /// with each other through IComparable, ordered by Name. A new stored property needs its own
    /// constant, because the change events identify the property only by that string.
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(ReportFilter))]
    public class ReportFilter : BusinessObjectBase, IComparable
    {
        /// <summary>
        /// Represents the name of the <see cref="ReportFilterId" /> property for data binding.
        /// </summary>
        public const string REPORTFILTERID_PROPERTYNAME = "ReportFilterId";
        /// <summary>
        /// Primary key storage. The parameterless constructor writes a fresh Guid straight into
        /// this field, which skips the setter, so creating a filter never raises change events for
        /// the key.
        /// </summary>
        [PropertyName(REPORTFILTERID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _reportFilterId;
        /// <summary>
        /// Exposes the key. The setter is private, so code outside ReportFilter can read the key
        /// but cannot replace it.
        /// </summary>
        [FieldName("_reportFilterId")]
        [PromptName(REPORTFILTERID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ReportFilterId
        {
            get { return _reportFilterId; }
            // Template for every stored setter in the class: capture the old value, ask listeners
            // for permission, assign, then announce. Later setters repeat these steps with only
            // the field and the name constant changed.
            private set
            {
                // The old value is captured before anything else, so both events can still report
                // the previous value after the field has been overwritten.
                Guid old = _reportFilterId;
                // Events are raised only when the object is attached and the value really differs.
                // An unattached object, such as one still in its constructor, takes the new value
                // silently. Assigning the same Guid again never raises anything.
                if (IsAttached && old != value)
                {
                    // The event args carry the name constant together with the old and new values,
                    // so one handler on the base class can tell which property is changing and to
                    // what.
                    var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTFILTERID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    // If a handler sets Cancel, the setter returns before the field is written.
                    // The old value stays, and no changed event follows.
                    if (e.Cancel)
                        return;
                }

                // The assignment runs on both paths, attached or not. Only the two event calls are
                // conditional.
                _reportFilterId = value;

                // IsAttached is read again here, not reused from the first check. If a changing
                // handler detached the object, the value is still stored but the changed event is
                // skipped.
                if (IsAttached && old != value)
                {
                    // The changed event is raised only after the field holds the new value, so
                    // handlers that read the property see the updated Guid.
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(REPORTFILTERID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="UserSid" /> property for data binding.
        /// </summary>
        public const string USERSID_PROPERTYNAME = "UserSid";
        /// <summary>
        /// Owner identifier storage. The one-argument constructor fills it through the public
        /// setter, not by writing this field directly.
        /// </summary>
        [PropertyName(USERSID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private String _userSid;
        /// <summary>
        /// Identifies the owner of the filter. It is the only value the UserSid constructor sets
        /// apart from the generated key.
        /// </summary>
        [FieldName("_userSid")]
        [PromptName(USERSID_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual String UserSid
        {
            get { return _userSid; }
            set
            {
                String old = _userSid;
                // For strings, != compares contents rather than references, so assigning an equal
                // but separate string raises no events. Going from null to an empty string does
                // count as a change and raises both events.
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(USERSID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _userSid = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(USERSID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="Name" /> property for data binding.
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";
        /// <summary>
        /// Display name storage. Along with the key and the owner SID, it is one of the three
        /// stored strings that are not search texts.
        /// </summary>
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private String _name;
        /// <summary>
        /// Display name of the filter. SetDefaults sets it to "Report". IComparable.CompareTo
        /// orders filters by it through String.CompareTo, which is culture-sensitive, so sort order
        /// can depend on the current culture.
        /// </summary>
        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false, 50)]
        public virtual String Name
        {
            get { return _name; }
            set
            {
                String old = _name;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _name = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="SelectedProjects" /> property for data binding.
        /// </summary>
        public const string SELECTEDPROJECTS_PROPERTYNAME = "SelectedProjects";
        [PropertyName(SELECTEDPROJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _selectedProjects;
        /// <summary>
        /// Project scope flag. SetDefaults sets it to false, together with AllProjects true and
        /// ProjectsMatching false, so a defaulted filter has exactly one of the three project scope
        /// flags switched on.
        /// </summary>
        [FieldName("_selectedProjects")]
        [PromptName(SELECTEDPROJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean SelectedProjects
        {
            get { return _selectedProjects; }
            set
            {
                Boolean old = _selectedProjects;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(SELECTEDPROJECTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _selectedProjects = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SELECTEDPROJECTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="AllProjects" /> property for data binding.
        /// </summary>
        public const string ALLPROJECTS_PROPERTYNAME = "AllProjects";
        [PropertyName(ALLPROJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _allProjects;
        /// <summary>
        /// Project scope flag that SetDefaults sets to true. Apply for projects decides on
        /// ProjectsMatching, not on this flag, whether the text filters run. Changing AllProjects
        /// alone therefore leaves the result of that method unchanged.
        /// </summary>
        [FieldName("_allProjects")]
        [PromptName(ALLPROJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean AllProjects
        {
            get { return _allProjects; }
            set
            {
                Boolean old = _allProjects;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLPROJECTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _allProjects = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ALLPROJECTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectsMatching" /> property for data binding.
        /// </summary>
        public const string PROJECTSMATCHING_PROPERTYNAME = "ProjectsMatching";
        [PropertyName(PROJECTSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _projectsMatching;
        /// <summary>
        /// Gate for the three project text filters. Apply(projects) looks at ProjectNumberContains,
        /// ProjectNameContains and ProjectCompanyContains only while this is true. While it is
        /// false, every non-null project passes, whatever the texts hold. SetDefaults sets it to
        /// false.
        /// </summary>
        [FieldName("_projectsMatching")]
        [PromptName(PROJECTSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ProjectsMatching
        {
            get { return _projectsMatching; }
            set
            {
                Boolean old = _projectsMatching;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTSMATCHING_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectsMatching = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTSMATCHING_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectNumberContains" /> property for data binding.
        /// </summary>
        public const string PROJECTNUMBERCONTAINS_PROPERTYNAME = "ProjectNumberContains";
        [PropertyName(PROJECTNUMBERCONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _projectNumberContains;
        /// <summary>
        /// With ProjectsMatching also true, keeps projects whose Number is non-null and contains
        /// ProjectNumberContainsText. The match is ordinal and case-sensitive because neither side
        /// is lower-cased. For example, text "12" keeps Number "A-123", while text "a-1" drops it.
        /// </summary>
        [FieldName("_projectNumberContains")]
        [PromptName(PROJECTNUMBERCONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ProjectNumberContains
        {
            get { return _projectNumberContains; }
            set
            {
                Boolean old = _projectNumberContains;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBERCONTAINS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectNumberContains = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBERCONTAINS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectNumberContainsText" /> property for data binding.
        /// </summary>
        public const string PROJECTNUMBERCONTAINSTEXT_PROPERTYNAME = "ProjectNumberContainsText";
        [PropertyName(PROJECTNUMBERCONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _projectNumberContainsText;
        /// <summary>
        /// Search text for the project number. The filter lambda reads this property when the query
        /// is enumerated, not when Apply builds it, so its value at enumeration time is the one
        /// that counts.
        /// </summary>
        [FieldName("_projectNumberContainsText")]
        [PromptName(PROJECTNUMBERCONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String ProjectNumberContainsText
        {
            get { return _projectNumberContainsText; }
            set
            {
                String old = _projectNumberContainsText;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBERCONTAINSTEXT_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectNumberContainsText = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBERCONTAINSTEXT_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectNameContains" /> property for data binding.
        /// </summary>
        public const string PROJECTNAMECONTAINS_PROPERTYNAME = "ProjectNameContains";
        [PropertyName(PROJECTNAMECONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _projectNameContains;
        /// <summary>
        /// Turns on a case-insensitive name match. Both project.Name and ProjectNameContainsText
        /// are lower-cased before Contains runs, so the text "Alpha" keeps a project named "ALPHA
        /// site". While this flag is on, projects with a null Name are dropped.
        /// </summary>
        [FieldName("_projectNameContains")]
        [PromptName(PROJECTNAMECONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ProjectNameContains
        {
            get { return _projectNameContains; }
            set
            {
                Boolean old = _projectNameContains;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAMECONTAINS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectNameContains = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAMECONTAINS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectNameContainsText" /> property for data binding.
        /// </summary>
        public const string PROJECTNAMECONTAINSTEXT_PROPERTYNAME = "ProjectNameContainsText";
        [PropertyName(PROJECTNAMECONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _projectNameContainsText;
        /// <summary>
        /// Search text for project names. An empty string is contained in every string, so an empty
        /// text with the flag on keeps every project whose Name is non-null.
        /// </summary>
        [FieldName("_projectNameContainsText")]
        [PromptName(PROJECTNAMECONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String ProjectNameContainsText
        {
            get { return _projectNameContainsText; }
            set
            {
                String old = _projectNameContainsText;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAMECONTAINSTEXT_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectNameContainsText = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAMECONTAINSTEXT_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectCompanyContains" /> property for data binding.
        /// </summary>
        public const string PROJECTCOMPANYCONTAINS_PROPERTYNAME = "ProjectCompanyContains";
        [PropertyName(PROJECTCOMPANYCONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _projectCompanyContains;
        /// <summary>
        /// Same case-insensitive pattern as the name filter, applied to project.ClientNumberName.
        /// The three text filters are chained Where calls, so a project must satisfy every enabled
        /// one. With number and company both on, it needs a matching number and a matching client.
        /// </summary>
        [FieldName("_projectCompanyContains")]
        [PromptName(PROJECTCOMPANYCONTAINS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ProjectCompanyContains
        {
            get { return _projectCompanyContains; }
            set
            {
                Boolean old = _projectCompanyContains;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCOMPANYCONTAINS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectCompanyContains = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTCOMPANYCONTAINS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ProjectCompanyContainsText" /> property for data binding.
        /// </summary>
        public const string PROJECTCOMPANYCONTAINSTEXT_PROPERTYNAME = "ProjectCompanyContainsText";
        [PropertyName(PROJECTCOMPANYCONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _projectCompanyContainsText;
        /// <summary>
        /// Search text compared against ClientNumberName after both sides are lower-cased. The
        /// project's value must be non-null for the comparison to run at all.
        /// </summary>
        [FieldName("_projectCompanyContainsText")]
        [PromptName(PROJECTCOMPANYCONTAINSTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String ProjectCompanyContainsText
        {
            get { return _projectCompanyContainsText; }
            set
            {
                String old = _projectCompanyContainsText;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCOMPANYCONTAINSTEXT_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectCompanyContainsText = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTCOMPANYCONTAINSTEXT_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ReportId" /> property for data binding.
        /// </summary>
        public const string REPORTID_PROPERTYNAME = "ReportId";
        [PropertyName(REPORTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _reportId;
        /// <summary>
        /// Id of the report this filter targets. SetDefaults copies it from the first cached report
        /// view when one exists. The Report property uses it on first access to load the report.
        /// </summary>
        [FieldName("_reportId")]
        [PromptName(REPORTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ReportId
        {
            get { return _reportId; }
            set
            {
                Guid old = _reportId;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _reportId = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(REPORTID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="AllActions" /> property for data binding.
        /// </summary>
        public const string ALLACTIONS_PROPERTYNAME = "AllActions";
        [PropertyName(ALLACTIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _allActions;
        /// <summary>
        /// Master switch for Apply(actions). When true, the list comes back unfiltered and the
        /// date, performer, group and billing settings are ignored. SetDefaults sets it to true, so
        /// a defaulted filter keeps every action.
        /// </summary>
        [FieldName("_allActions")]
        [PromptName(ALLACTIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean AllActions
        {
            get { return _allActions; }
            set
            {
                Boolean old = _allActions;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLACTIONS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _allActions = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ALLACTIONS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionsMatching" /> property for data binding.
        /// </summary>
        public const string ACTIONSMATCHING_PROPERTYNAME = "ActionsMatching";
        [PropertyName(ACTIONSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionsMatching;
        /// <summary>
        /// Action scope flag that SetDefaults sets to false. Apply(actions) branches on AllActions,
        /// so the action filters run whenever AllActions is false, whatever this flag holds.
        /// </summary>
        [FieldName("_actionsMatching")]
        [PromptName(ACTIONSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionsMatching
        {
            get { return _actionsMatching; }
            set
            {
                Boolean old = _actionsMatching;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONSMATCHING_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionsMatching = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONSMATCHING_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionDate" /> property for data binding.
        /// </summary>
        public const string ACTIONDATE_PROPERTYNAME = "ActionDate";
        [PropertyName(ACTIONDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionDate;
        /// <summary>
        /// Turns on the action date window in Apply(actions). An action is kept only if its start
        /// day is on or after ActionDateStart's day and its end day is on or before ActionDateEnd's
        /// day. The whole action has to fit inside the window.
        /// </summary>
        [FieldName("_actionDate")]
        [PromptName(ACTIONDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionDate
        {
            get { return _actionDate; }
            set
            {
                Boolean old = _actionDate;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONDATE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionDate = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONDATE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionDateStart" /> property for data binding.
        /// </summary>
        public const string ACTIONDATESTART_PROPERTYNAME = "ActionDateStart";
        [PropertyName(ACTIONDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _actionDateStart;
        /// <summary>
        /// Only the Date part of this value is compared, so its time of day has no effect. An
        /// action that starts at 00:01 or at 23:59 on this day passes either way.
        /// </summary>
        [FieldName("_actionDateStart")]
        [PromptName(ACTIONDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime ActionDateStart
        {
            get { return _actionDateStart; }
            set
            {
                DateTime old = _actionDateStart;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONDATESTART_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionDateStart = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONDATESTART_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionDateEnd" /> property for data binding.
        /// </summary>
        public const string ACTIONDATEEND_PROPERTYNAME = "ActionDateEnd";
        [PropertyName(ACTIONDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _actionDateEnd;
        /// <summary>
        /// Inclusive upper bound for the day of the action's EndDateTime. An action that starts
        /// inside the window but ends one day after this bound is dropped.
        /// </summary>
        [FieldName("_actionDateEnd")]
        [PromptName(ACTIONDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime ActionDateEnd
        {
            get { return _actionDateEnd; }
            set
            {
                DateTime old = _actionDateEnd;
                // DateTime != compares ticks only. Moving the value by even one tick within the
                // same day raises the change events, even though the filters look only at the Date
                // part.
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONDATEEND_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionDateEnd = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONDATEEND_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionPerformedBy" /> property for data binding.
        /// </summary>
        public const string ACTIONPERFORMEDBY_PROPERTYNAME = "ActionPerformedBy";
        [PropertyName(ACTIONPERFORMEDBY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionPerformedBy;
        /// <summary>
        /// When true, keeps actions whose PerformedByName contains ActionPerformedByText.
        /// String.Contains is ordinal and case-sensitive, so "smith" does not match "Smith".
        /// </summary>
        [FieldName("_actionPerformedBy")]
        [PromptName(ACTIONPERFORMEDBY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionPerformedBy
        {
            get { return _actionPerformedBy; }
            set
            {
                Boolean old = _actionPerformedBy;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONPERFORMEDBY_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionPerformedBy = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONPERFORMEDBY_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionPerformedByText" /> property for data binding.
        /// </summary>
        public const string ACTIONPERFORMEDBYTEXT_PROPERTYNAME = "ActionPerformedByText";
        [PropertyName(ACTIONPERFORMEDBYTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _actionPerformedByText;
        /// <summary>
        /// Text searched for in each action's PerformedByName. An empty text keeps every action
        /// reaching that step, because any string contains the empty string.
        /// </summary>
        [FieldName("_actionPerformedByText")]
        [PromptName(ACTIONPERFORMEDBYTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String ActionPerformedByText
        {
            get { return _actionPerformedByText; }
            set
            {
                String old = _actionPerformedByText;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONPERFORMEDBYTEXT_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionPerformedByText = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONPERFORMEDBYTEXT_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionGroup" /> property for data binding.
        /// </summary>
        public const string ACTIONGROUP_PROPERTYNAME = "ActionGroup";
        [PropertyName(ACTIONGROUP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionGroup;
        /// <summary>
        /// Restricts actions to those whose GroupId equals the GroupId property below. This is an
        /// exact Guid comparison, with no grouping hierarchy involved.
        /// </summary>
        [FieldName("_actionGroup")]
        [PromptName(ACTIONGROUP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionGroup
        {
            get { return _actionGroup; }
            set
            {
                Boolean old = _actionGroup;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONGROUP_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionGroup = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONGROUP_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="GroupId" /> property for data binding.
        /// </summary>
        public const string GROUPID_PROPERTYNAME = "GroupId";
        [PropertyName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _groupId;
        /// <summary>
        /// Group matched by the action group filter. SetDefaults sets this and WorkPackageGroupId
        /// to the first cached group's id. When the cache holds no groups, both keep their current
        /// values.
        /// </summary>
        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid GroupId
        {
            get { return _groupId; }
            set
            {
                Guid old = _groupId;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _groupId = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionBillable" /> property for data binding.
        /// </summary>
        public const string ACTIONBILLABLE_PROPERTYNAME = "ActionBillable";
        [PropertyName(ACTIONBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionBillable;
        /// <summary>
        /// Paired with ActionNotBillable. Apply(actions) filters on billing only when exactly one
        /// of the two is true. True/false keeps billable actions and false/true keeps non-billable
        /// ones. True/true and false/false add no billing filter, so both keep every action that
        /// reaches that step.
        /// </summary>
        [FieldName("_actionBillable")]
        [PromptName(ACTIONBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionBillable
        {
            get { return _actionBillable; }
            set
            {
                Boolean old = _actionBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="ActionNotBillable" /> property for data binding.
        /// </summary>
        public const string ACTIONNOTBILLABLE_PROPERTYNAME = "ActionNotBillable";
        [PropertyName(ACTIONNOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _actionNotBillable;
        /// <summary>
        /// Second half of the action billing pair. SetDefaults sets both halves to true, so a
        /// defaulted filter does not narrow actions by billing even after AllActions is cleared.
        /// </summary>
        [FieldName("_actionNotBillable")]
        [PromptName(ACTIONNOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean ActionNotBillable
        {
            get { return _actionNotBillable; }
            set
            {
                Boolean old = _actionNotBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONNOTBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _actionNotBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONNOTBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="AllPlanningObjects" /> property for data binding.
        /// </summary>
        public const string ALLPLANNINGOBJECTS_PROPERTYNAME = "AllPlanningObjects";
        [PropertyName(ALLPLANNINGOBJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _allPlanningObjects;
        /// <summary>
        /// When true, Apply(plannings) returns every planning. When false, the kind filter always
        /// runs, so at least one of PlanningMilestones, PlanningGroups or PlanningPhases must be
        /// true or nothing is kept.
        /// </summary>
        [FieldName("_allPlanningObjects")]
        [PromptName(ALLPLANNINGOBJECTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean AllPlanningObjects
        {
            get { return _allPlanningObjects; }
            set
            {
                Boolean old = _allPlanningObjects;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLPLANNINGOBJECTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _allPlanningObjects = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ALLPLANNINGOBJECTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningObjectsMatching" /> property for data binding.
        /// </summary>
        public const string PLANNINGOBJECTSMATCHING_PROPERTYNAME = "PlanningObjectsMatching";
        [PropertyName(PLANNINGOBJECTSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _planningObjectsMatching;
        /// <summary>
        /// Planning scope flag that SetDefaults sets to false. Apply(plannings) decides on
        /// AllPlanningObjects alone, so this value does not change which plannings it returns.
        /// </summary>
        [FieldName("_planningObjectsMatching")]
        [PromptName(PLANNINGOBJECTSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean PlanningObjectsMatching
        {
            get { return _planningObjectsMatching; }
            set
            {
                Boolean old = _planningObjectsMatching;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGOBJECTSMATCHING_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningObjectsMatching = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGOBJECTSMATCHING_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningGroups" /> property for data binding.
        /// </summary>
        public const string PLANNINGGROUPS_PROPERTYNAME = "PlanningGroups";
        [PropertyName(PLANNINGGROUPS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _planningGroups;
        /// <summary>
        /// Keeps plannings whose IsSummary is true. The three kind tests are OR-ed, so a planning
        /// that is both a milestone and a summary passes if either PlanningMilestones or
        /// PlanningGroups is on.
        /// </summary>
        [FieldName("_planningGroups")]
        [PromptName(PLANNINGGROUPS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean PlanningGroups
        {
            get { return _planningGroups; }
            set
            {
                Boolean old = _planningGroups;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGGROUPS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningGroups = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGGROUPS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningPhases" /> property for data binding.
        /// </summary>
        public const string PLANNINGPHASES_PROPERTYNAME = "PlanningPhases";
        [PropertyName(PLANNINGPHASES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _planningPhases;
        /// <summary>
        /// Keeps plannings that are neither a milestone nor a summary. Together the three kind
        /// flags cover every kind of planning. Example: with only PlanningPhases on, a summary item
        /// is dropped and a plain item is kept.
        /// </summary>
        [FieldName("_planningPhases")]
        [PromptName(PLANNINGPHASES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean PlanningPhases
        {
            get { return _planningPhases; }
            set
            {
                Boolean old = _planningPhases;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGPHASES_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningPhases = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGPHASES_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningMilestones" /> property for data binding.
        /// </summary>
        public const string PLANNINGMILESTONES_PROPERTYNAME = "PlanningMilestones";
        [PropertyName(PLANNINGMILESTONES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _planningMilestones;
        /// <summary>
        /// Keeps plannings whose Milestone is true. SetDefaults turns all three kind flags on, so
        /// clearing AllPlanningObjects alone still keeps every planning apart from the date check.
        /// </summary>
        [FieldName("_planningMilestones")]
        [PromptName(PLANNINGMILESTONES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean PlanningMilestones
        {
            get { return _planningMilestones; }
            set
            {
                Boolean old = _planningMilestones;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGMILESTONES_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningMilestones = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGMILESTONES_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningDate" /> property for data binding.
        /// </summary>
        public const string PLANNINGDATE_PROPERTYNAME = "PlanningDate";
        [PropertyName(PLANNINGDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _planningDate;
        /// <summary>
        /// Adds a date window after the kind filter, only while AllPlanningObjects is false. A
        /// planning's start day must be on or after PlanningDateStart and its end day on or before
        /// PlanningDateEnd, both compared as dates only.
        /// </summary>
        [FieldName("_planningDate")]
        [PromptName(PLANNINGDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean PlanningDate
        {
            get { return _planningDate; }
            set
            {
                Boolean old = _planningDate;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGDATE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningDate = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGDATE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningDateStart" /> property for data binding.
        /// </summary>
        public const string PLANNINGDATESTART_PROPERTYNAME = "PlanningDateStart";
        [PropertyName(PLANNINGDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _planningDateStart;
        /// <summary>
        /// Inclusive lower bound for the day of a planning's StartDateTime. The time of day stored
        /// here is ignored by Apply.
        /// </summary>
        [FieldName("_planningDateStart")]
        [PromptName(PLANNINGDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime PlanningDateStart
        {
            get { return _planningDateStart; }
            set
            {
                DateTime old = _planningDateStart;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGDATESTART_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningDateStart = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGDATESTART_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="PlanningDateEnd" /> property for data binding.
        /// </summary>
        public const string PLANNINGDATEEND_PROPERTYNAME = "PlanningDateEnd";
        [PropertyName(PLANNINGDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _planningDateEnd;
        /// <summary>
        /// Inclusive upper bound for the day of a planning's EndDateTime. If it lies before
        /// PlanningDateStart, no planning can meet both bounds, and the date filter keeps nothing.
        /// </summary>
        [FieldName("_planningDateEnd")]
        [PromptName(PLANNINGDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime PlanningDateEnd
        {
            get { return _planningDateEnd; }
            set
            {
                DateTime old = _planningDateEnd;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGDATEEND_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningDateEnd = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGDATEEND_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="AllBudgets" /> property for data binding.
        /// </summary>
        public const string ALLBUDGETS_PROPERTYNAME = "AllBudgets";
        [PropertyName(ALLBUDGETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _allBudgets;
        /// <summary>
        /// When true, Apply(budgets) returns the list unchanged. When false, the type filter runs,
        /// and the date and state filters may follow. SetDefaults sets it to true.
        /// </summary>
        [FieldName("_allBudgets")]
        [PromptName(ALLBUDGETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean AllBudgets
        {
            get { return _allBudgets; }
            set
            {
                Boolean old = _allBudgets;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLBUDGETS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _allBudgets = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ALLBUDGETS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsMatching" /> property for data binding.
        /// </summary>
        public const string BUDGETSMATCHING_PROPERTYNAME = "BudgetsMatching";
        [PropertyName(BUDGETSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsMatching;
        /// <summary>
        /// Budget scope flag that SetDefaults sets to false. Apply(budgets) decides on AllBudgets
        /// alone.
        /// </summary>
        [FieldName("_budgetsMatching")]
        [PromptName(BUDGETSMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsMatching
        {
            get { return _budgetsMatching; }
            set
            {
                Boolean old = _budgetsMatching;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSMATCHING_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsMatching = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSMATCHING_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsActivityCosts" /> property for data binding.
        /// </summary>
        public const string BUDGETSACTIVITYCOSTS_PROPERTYNAME = "BudgetsActivityCosts";
        [PropertyName(BUDGETSACTIVITYCOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsActivityCosts;
        /// <summary>
        /// Budget type flag that SetDefaults sets to true along with the other budget type flags.
        /// </summary>
        [FieldName("_budgetsActivityCosts")]
        [PromptName(BUDGETSACTIVITYCOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsActivityCosts
        {
            get { return _budgetsActivityCosts; }
            set
            {
                Boolean old = _budgetsActivityCosts;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSACTIVITYCOSTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsActivityCosts = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSACTIVITYCOSTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsCalculations" /> property for data binding.
        /// </summary>
        public const string BUDGETSCALCULATIONS_PROPERTYNAME = "BudgetsCalculations";
        [PropertyName(BUDGETSCALCULATIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsCalculations;
        /// <summary>
        /// Selects budgets of type PlannedRevenues in Apply(budgets) while AllBudgets is false.
        /// </summary>
        [FieldName("_budgetsCalculations")]
        [PromptName(BUDGETSCALCULATIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsCalculations
        {
            get { return _budgetsCalculations; }
            set
            {
                Boolean old = _budgetsCalculations;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSCALCULATIONS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsCalculations = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSCALCULATIONS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsExpenses" /> property for data binding.
        /// </summary>
        public const string BUDGETSEXPENSES_PROPERTYNAME = "BudgetsExpenses";
        [PropertyName(BUDGETSEXPENSES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsExpenses;
        /// <summary>
        /// Selects budgets of type ActualExpense. Each type flag adds one OR-ed alternative, so
        /// turning on more flags keeps more budgets.
        /// </summary>
        [FieldName("_budgetsExpenses")]
        [PromptName(BUDGETSEXPENSES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsExpenses
        {
            get { return _budgetsExpenses; }
            set
            {
                Boolean old = _budgetsExpenses;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSEXPENSES_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsExpenses = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSEXPENSES_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsPlannedCosts" /> property for data binding.
        /// </summary>
        public const string BUDGETSPLANNEDCOSTS_PROPERTYNAME = "BudgetsPlannedCosts";
        [PropertyName(BUDGETSPLANNEDCOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsPlannedCosts;
        /// <summary>
        /// Selects budgets of type PlannedExpense. It is kept apart from
        /// BudgetsPlannedResourceCosts, which selects PlannedResourceExpense.
        /// </summary>
        [FieldName("_budgetsPlannedCosts")]
        [PromptName(BUDGETSPLANNEDCOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsPlannedCosts
        {
            get { return _budgetsPlannedCosts; }
            set
            {
                Boolean old = _budgetsPlannedCosts;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSPLANNEDCOSTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsPlannedCosts = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSPLANNEDCOSTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsPlannedResourceCosts" /> property for data binding.
        /// </summary>
        public const string BUDGETSPLANNEDRESOURCECOSTS_PROPERTYNAME = "BudgetsPlannedResourceCosts";
        [PropertyName(BUDGETSPLANNEDRESOURCECOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsPlannedResourceCosts;
        /// <summary>
        /// Selects budgets of type PlannedResourceExpense in the OR-ed type test.
        /// </summary>
        [FieldName("_budgetsPlannedResourceCosts")]
        [PromptName(BUDGETSPLANNEDRESOURCECOSTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsPlannedResourceCosts
        {
            get { return _budgetsPlannedResourceCosts; }
            set
            {
                Boolean old = _budgetsPlannedResourceCosts;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSPLANNEDRESOURCECOSTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsPlannedResourceCosts = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSPLANNEDRESOURCECOSTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsInvoices" /> property for data binding.
        /// </summary>
        public const string BUDGETSINVOICES_PROPERTYNAME = "BudgetsInvoices";
        [PropertyName(BUDGETSINVOICES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsInvoices;
        /// <summary>
        /// Selects budgets of type ActualRevenues. Example: with only this type flag on, a budget
        /// of type ActualExpense is dropped and one of type ActualRevenues is kept.
        /// </summary>
        [FieldName("_budgetsInvoices")]
        [PromptName(BUDGETSINVOICES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsInvoices
        {
            get { return _budgetsInvoices; }
            set
            {
                Boolean old = _budgetsInvoices;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSINVOICES_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsInvoices = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSINVOICES_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsDate" /> property for data binding.
        /// </summary>
        public const string BUDGETSDATE_PROPERTYNAME = "BudgetsDate";
        [PropertyName(BUDGETSDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsDate;
        /// <summary>
        /// Adds a date window on BudgetDate after the type filter, only while AllBudgets is false.
        /// Both bounds are inclusive and compared as dates, so a budget dated on the BudgetsDateEnd
        /// day at 18:00 passes.
        /// </summary>
        [FieldName("_budgetsDate")]
        [PromptName(BUDGETSDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsDate
        {
            get { return _budgetsDate; }
            set
            {
                Boolean old = _budgetsDate;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSDATE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsDate = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSDATE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsDateStart" /> property for data binding.
        /// </summary>
        public const string BUDGETSDATESTART_PROPERTYNAME = "BudgetsDateStart";
        [PropertyName(BUDGETSDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _budgetsDateStart;
        /// <summary>
        /// Inclusive lower bound for a budget's date. Only its Date part is compared.
        /// </summary>
        [FieldName("_budgetsDateStart")]
        [PromptName(BUDGETSDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime BudgetsDateStart
        {
            get { return _budgetsDateStart; }
            set
            {
                DateTime old = _budgetsDateStart;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSDATESTART_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsDateStart = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSDATESTART_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsDateEnd" /> property for data binding.
        /// </summary>
        public const string BUDGETSDATEEND_PROPERTYNAME = "BudgetsDateEnd";
        [PropertyName(BUDGETSDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _budgetsDateEnd;
        /// <summary>
        /// Inclusive upper bound for a budget's date. Only its Date part is compared.
        /// </summary>
        [FieldName("_budgetsDateEnd")]
        [PromptName(BUDGETSDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime BudgetsDateEnd
        {
            get { return _budgetsDateEnd; }
            set
            {
                DateTime old = _budgetsDateEnd;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSDATEEND_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsDateEnd = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSDATEEND_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetState" /> property for data binding.
        /// </summary>
        public const string BUDGETSTATE_PROPERTYNAME = "BudgetState";
        [PropertyName(BUDGETSTATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetState;
        /// <summary>
        /// When true, drops budgets whose BudgetStateId equals BudgetStateId and keeps budgets in
        /// every other state. It excludes one state rather than selecting one.
        /// </summary>
        [FieldName("_budgetState")]
        [PromptName(BUDGETSTATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetState
        {
            get { return _budgetState; }
            set
            {
                Boolean old = _budgetState;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSTATE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetState = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSTATE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetStateId" /> property for data binding.
        /// </summary>
        public const string BUDGETSTATEID_PROPERTYNAME = "BudgetStateId";
        [PropertyName(BUDGETSTATEID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _budgetStateId;
        /// <summary>
        /// State id excluded by the BudgetState filter. It is compared with != against each
        /// budget's BudgetStateId.
        /// </summary>
        [FieldName("_budgetStateId")]
        [PromptName(BUDGETSTATEID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid BudgetStateId
        {
            get { return _budgetStateId; }
            set
            {
                Guid old = _budgetStateId;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSTATEID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetStateId = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSTATEID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsAlreadyBilled" /> property for data binding.
        /// </summary>
        public const string BUDGETSALREADYBILLED_PROPERTYNAME = "BudgetsAlreadyBilled";
        [PropertyName(BUDGETSALREADYBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsAlreadyBilled;
        /// <summary>
        /// One of the four billing flags that AllBudgetPositions combines. SetDefaults sets all
        /// four to true.
        /// </summary>
        [FieldName("_budgetsAlreadyBilled")]
        [PromptName(BUDGETSALREADYBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsAlreadyBilled
        {
            get { return _budgetsAlreadyBilled; }
            set
            {
                Boolean old = _budgetsAlreadyBilled;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSALREADYBILLED_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsAlreadyBilled = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSALREADYBILLED_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsNotYetBilled" /> property for data binding.
        /// </summary>
        public const string BUDGETSNOTYETBILLED_PROPERTYNAME = "BudgetsNotYetBilled";
        [PropertyName(BUDGETSNOTYETBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsNotYetBilled;
        /// <summary>
        /// Second of the four flags read by AllBudgetPositions. Clearing any one of the four makes
        /// that property false.
        /// </summary>
        [FieldName("_budgetsNotYetBilled")]
        [PromptName(BUDGETSNOTYETBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsNotYetBilled
        {
            get { return _budgetsNotYetBilled; }
            set
            {
                Boolean old = _budgetsNotYetBilled;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSNOTYETBILLED_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsNotYetBilled = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSNOTYETBILLED_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsBillable" /> property for data binding.
        /// </summary>
        public const string BUDGETSBILLABLE_PROPERTYNAME = "BudgetsBillable";
        [PropertyName(BUDGETSBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsBillable;
        /// <summary>
        /// Third flag combined by AllBudgetPositions.
        /// </summary>
        [FieldName("_budgetsBillable")]
        [PromptName(BUDGETSBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsBillable
        {
            get { return _budgetsBillable; }
            set
            {
                Boolean old = _budgetsBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="BudgetsNotBillable" /> property for data binding.
        /// </summary>
        public const string BUDGETSNOTBILLABLE_PROPERTYNAME = "BudgetsNotBillable";
        [PropertyName(BUDGETSNOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _budgetsNotBillable;
        /// <summary>
        /// Fourth flag combined by AllBudgetPositions.
        /// </summary>
        [FieldName("_budgetsNotBillable")]
        [PromptName(BUDGETSNOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean BudgetsNotBillable
        {
            get { return _budgetsNotBillable; }
            set
            {
                Boolean old = _budgetsNotBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSNOTBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _budgetsNotBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETSNOTBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="AllWorkPackages" /> property for data binding.
        /// </summary>
        public const string ALLWORKPACKAGES_PROPERTYNAME = "AllWorkPackages";
        [PropertyName(ALLWORKPACKAGES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _allWorkPackages;
        /// <summary>
        /// Master switch for Apply(workPackages). When true, the list is returned unchanged.
        /// SetDefaults sets it to true.
        /// </summary>
        [FieldName("_allWorkPackages")]
        [PromptName(ALLWORKPACKAGES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean AllWorkPackages
        {
            get { return _allWorkPackages; }
            set
            {
                Boolean old = _allWorkPackages;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ALLWORKPACKAGES_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _allWorkPackages = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ALLWORKPACKAGES_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackagesMatching" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGESMATCHING_PROPERTYNAME = "WorkPackagesMatching";
        [PropertyName(WORKPACKAGESMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackagesMatching;
        /// <summary>
        /// Work package scope flag. Apply for work packages decides on AllWorkPackages alone, and
        /// SetDefaults does not assign this flag.
        /// </summary>
        [FieldName("_workPackagesMatching")]
        [PromptName(WORKPACKAGESMATCHING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackagesMatching
        {
            get { return _workPackagesMatching; }
            set
            {
                Boolean old = _workPackagesMatching;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGESMATCHING_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackagesMatching = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGESMATCHING_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackagePerformedByText" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEPERFORMEDBYTEXT_PROPERTYNAME = "WorkPackagePerformedByText";
        [PropertyName(WORKPACKAGEPERFORMEDBYTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _workPackagePerformedByText;
        /// <summary>
        /// Text searched for in each work package's PerformedByName, with ordinal, case-sensitive
        /// Contains. It is read lazily when the query is enumerated inside Apply.
        /// </summary>
        [FieldName("_workPackagePerformedByText")]
        [PromptName(WORKPACKAGEPERFORMEDBYTEXT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String WorkPackagePerformedByText
        {
            get { return _workPackagePerformedByText; }
            set
            {
                String old = _workPackagePerformedByText;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEPERFORMEDBYTEXT_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackagePerformedByText = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEPERFORMEDBYTEXT_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageGroup" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEGROUP_PROPERTYNAME = "WorkPackageGroup";
        [PropertyName(WORKPACKAGEGROUP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackageGroup;
        /// <summary>
        /// When true, keeps work packages whose GroupId equals WorkPackageGroupId. SetDefaults
        /// initialises that id from the first cached group, the same one GroupId gets.
        /// </summary>
        [FieldName("_workPackageGroup")]
        [PromptName(WORKPACKAGEGROUP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackageGroup
        {
            get { return _workPackageGroup; }
            set
            {
                Boolean old = _workPackageGroup;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEGROUP_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageGroup = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEGROUP_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageBillable" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEBILLABLE_PROPERTYNAME = "WorkPackageBillable";
        [PropertyName(WORKPACKAGEBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackageBillable;
        /// <summary>
        /// Paired with WorkPackageNotBillable under the same exactly-one-true rule as the action
        /// pair. SetDefaults assigns neither flag, so a new filter starts with both false and
        /// applies no work package billing filter.
        /// </summary>
        [FieldName("_workPackageBillable")]
        [PromptName(WORKPACKAGEBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackageBillable
        {
            get { return _workPackageBillable; }
            set
            {
                Boolean old = _workPackageBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageNotBillable" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGENOTBILLABLE_PROPERTYNAME = "WorkPackageNotBillable";
        [PropertyName(WORKPACKAGENOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackageNotBillable;
        /// <summary>
        /// Second half of the work package billing pair. With WorkPackageBillable false and this
        /// true, only work packages whose IsBillable is false are kept.
        /// </summary>
        [FieldName("_workPackageNotBillable")]
        [PromptName(WORKPACKAGENOTBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackageNotBillable
        {
            get { return _workPackageNotBillable; }
            set
            {
                Boolean old = _workPackageNotBillable;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGENOTBILLABLE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageNotBillable = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGENOTBILLABLE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageDateStart" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEDATESTART_PROPERTYNAME = "WorkPackageDateStart";
        [PropertyName(WORKPACKAGEDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _workPackageDateStart;
        /// <summary>
        /// Inclusive lower bound for the day of a work package's PlanningStartDateTime.
        /// </summary>
        [FieldName("_workPackageDateStart")]
        [PromptName(WORKPACKAGEDATESTART_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime WorkPackageDateStart
        {
            get { return _workPackageDateStart; }
            set
            {
                DateTime old = _workPackageDateStart;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEDATESTART_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageDateStart = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEDATESTART_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageDateEnd" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEDATEEND_PROPERTYNAME = "WorkPackageDateEnd";
        [PropertyName(WORKPACKAGEDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _workPackageDateEnd;
        /// <summary>
        /// Inclusive upper bound for the day of a work package's PlanningEndDateTime.
        /// </summary>
        [FieldName("_workPackageDateEnd")]
        [PromptName(WORKPACKAGEDATEEND_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime WorkPackageDateEnd
        {
            get { return _workPackageDateEnd; }
            set
            {
                DateTime old = _workPackageDateEnd;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEDATEEND_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageDateEnd = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEDATEEND_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackagePerformedBy" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEPERFORMEDBY_PROPERTYNAME = "WorkPackagePerformedBy";
        [PropertyName(WORKPACKAGEPERFORMEDBY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackagePerformedBy;
        /// <summary>
        /// When true, Apply(workPackages) keeps entries whose PerformedByName contains
        /// WorkPackagePerformedByText.
        /// </summary>
        [FieldName("_workPackagePerformedBy")]
        [PromptName(WORKPACKAGEPERFORMEDBY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackagePerformedBy
        {
            get { return _workPackagePerformedBy; }
            set
            {
                Boolean old = _workPackagePerformedBy;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEPERFORMEDBY_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackagePerformedBy = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEPERFORMEDBY_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="IncludeProjectRequests" /> property for data binding.
        /// </summary>
        public const string INCLUDEPROJECTREQUESTS_PROPERTYNAME = "IncludeProjectRequests";
        [PropertyName(INCLUDEPROJECTREQUESTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _includeProjectRequests;
        /// <summary>
        /// Stored flag with the shared setter. SetDefaults leaves it alone, so a newly constructed
        /// filter holds false until it is set.
        /// </summary>
        [FieldName("_includeProjectRequests")]
        [PromptName(INCLUDEPROJECTREQUESTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean IncludeProjectRequests
        {
            get { return _includeProjectRequests; }
            set
            {
                Boolean old = _includeProjectRequests;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(INCLUDEPROJECTREQUESTS_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _includeProjectRequests = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(INCLUDEPROJECTREQUESTS_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageDate" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEDATE_PROPERTYNAME = "WorkPackageDate";
        [PropertyName(WORKPACKAGEDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _workPackageDate;
        /// <summary>
        /// Turns on the work package date window. Unlike the other date filters, it copes with
        /// nullable start and end values, and a work package missing either value is excluded.
        /// </summary>
        [FieldName("_workPackageDate")]
        [PromptName(WORKPACKAGEDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean WorkPackageDate
        {
            get { return _workPackageDate; }
            set
            {
                Boolean old = _workPackageDate;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEDATE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageDate = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEDATE_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="WorkPackageGroupId" /> property for data binding.
        /// </summary>
        public const string WORKPACKAGEGROUPID_PROPERTYNAME = "WorkPackageGroupId";
        [PropertyName(WORKPACKAGEGROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _workPackageGroupId;
        /// <summary>
        /// Group id compared with each work package's GroupId when WorkPackageGroup is on. It is
        /// separate from GroupId, so actions and work packages can target different groups.
        /// </summary>
        [FieldName("_workPackageGroupId")]
        [PromptName(WORKPACKAGEGROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid WorkPackageGroupId
        {
            get { return _workPackageGroupId; }
            set
            {
                Guid old = _workPackageGroupId;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEGROUPID_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _workPackageGroupId = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEGROUPID_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="IsGlobalView" /> property for data binding.
        /// </summary>
        public const string ISGLOBALVIEW_PROPERTYNAME = "IsGlobalView";
        [PropertyName(ISGLOBALVIEW_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _isGlobalView;
        /// <summary>
        /// Stored flag with the shared change-notification setter. SetDefaults does not assign it.
        /// </summary>
        [FieldName("_isGlobalView")]
        [PromptName(ISGLOBALVIEW_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean IsGlobalView
        {
            get { return _isGlobalView; }
            set
            {
                Boolean old = _isGlobalView;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBALVIEW_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _isGlobalView = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ISGLOBALVIEW_PROPERTYNAME, old, value));
                }
            }
        }

        /// <summary>
        /// Represents the name of the <see cref="OnlyForReportQueue" /> property for data binding.
        /// </summary>
        public const string ONLYFORREPORTQUEUE_PROPERTYNAME = "OnlyForReportQueue";
        [PropertyName(ONLYFORREPORTQUEUE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Boolean _onlyForReportQueue;
        /// <summary>
        /// Stored flag with the shared change-notification setter. A new filter keeps its default
        /// false, because neither the constructors nor SetDefaults assign it.
        /// </summary>
        [FieldName("_onlyForReportQueue")]
        [PromptName(ONLYFORREPORTQUEUE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean OnlyForReportQueue
        {
            get { return _onlyForReportQueue; }
            set
            {
                Boolean old = _onlyForReportQueue;
                if (IsAttached && old != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ONLYFORREPORTQUEUE_PROPERTYNAME, old, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _onlyForReportQueue = value;

                if (IsAttached && old != value)
                {
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ONLYFORREPORTQUEUE_PROPERTYNAME, old, value));
                }
            }
        }

        #region Constructors

        /// <summary>
        /// The parent and SID constructors chain here. Every filter made through them gets a new
        /// random key before any other member is set.
        /// </summary>
        public ReportFilter()
            : base()
        {
            // initialize primary key(s) of the current business object
            _reportFilterId = Guid.NewGuid();    
        }
        
		/// <summary>
		/// this() runs first, so the key already exists when SetParentBusinessObject is called.
		/// </summary>
		public ReportFilter(BusinessObject parent)
			: this()
        {
            SetParentBusinessObject(parent);
        }

        #endregion

        /// <summary>
        /// The parameter has the same name as the property, so this.UserSid is needed to reach the
        /// property. The value goes through the public setter rather than straight into the field.
        /// </summary>
        public ReportFilter(String UserSid) : this()
        {
            this.UserSid = UserSid;
        }

        /// <summary>
        /// Computed, not stored: there is no field or column attribute, so nothing is persisted for
        /// it. It is true only when all four budget billing flags are true. Example: with
        /// BudgetsNotBillable false and the other three true, it returns false.
        /// </summary>
        public bool AllBudgetPositions
        {
            get { return BudgetsAlreadyBilled && BudgetsNotYetBilled && BudgetsBillable && BudgetsNotBillable; }
        }

        #region Serialization

        /// <summary>
        /// Chains to the base serialization constructor instead of this(), so no new key is
        /// generated and the restored state comes from info.
        /// </summary>
        public ReportFilter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // After the base constructor restores the object, its state is forced to New. A
            // deserialized filter is therefore treated as new by code that checks ObjectState,
            // whatever state it had when it was serialized.
            ObjectState = BusinessObjectState.New;
        }

        #endregion

        /// <summary>
        /// Gets the loader.
        /// </summary>
        /// <returns>
        /// BusinessObjectDataLoader&lt;ReportFilter&gt;.
        /// </returns>
        public static BusinessObjectDataLoader<ReportFilter> GetLoader()
        {
            // Creates a new GarraToPMModel on every call and asks it for the ReportFilter loader.
            // Nothing is cached between calls.
            return new GarraToPMModel().GetLoader<ReportFilter>();
        }

        /// <summary>
        /// The report
        /// </summary>
        private Report _report;

        /// <summary>
        /// Lazy reference: the first get loads the report with id ReportId and keeps it in _report.
        /// If LoadSingle returns null, the next get tries again. Once a report is held, it is
        /// returned as is, because the ReportId setter does not clear _report.
        /// </summary>
        public Report Report
        {
            get
            {
                if (null == _report)
                {
                    _report = Report.GetLoader().LoadSingle(ReportId);
                }
                return _report;
            }
        }

        /// <summary>
        /// Maps a ReportType to a short lowercase code. Any value without a case here returns the
        /// empty string that result starts with.
        /// </summary>
        public static string StringForReportType(ReportType type)
        {
            string result = string.Empty;
            switch (type)
            {
                case ReportType.PRV:
                    result = "prv";
                    break;
                case ReportType.PDF:
                    result = "pdf";
                    break;
                case ReportType.RTF:
                    result = "rtf";
                    break;
                case ReportType.HTML:
                    result = "html";
                    break;
                case ReportType.PICTURE_BMP:
                    result = "bmp";
                    break;
                case ReportType.PICTURE_JPEG:
                    result = "jpg";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Inverse of StringForReportType. The input is lower-cased before the switch, so "PDF" and
        /// "Pdf" both give ReportType.PDF, and an unknown code falls back to PDF instead of
        /// failing. Example: "JPG" gives PICTURE_JPEG, which StringForReportType turns back into
        /// "jpg". The argument must not be null, because ToLower is called on it directly.
        /// </summary>
        public static ReportType ReportTypeForString(string type)
        {
            ReportType result = ReportType.PDF;
            switch (type.ToLower())
            {
                case "prv":
                    result = ReportType.PRV;
                    break;
                case "pdf":
                    result = ReportType.PDF;
                    break;
                case "rtf":
                    result = ReportType.RTF;
                    break;
                case "html":
                    result = ReportType.HTML;
                    break;
                case "bmp":
                    result = ReportType.PICTURE_BMP;
                    break;
                case "jpg":
                    result = ReportType.PICTURE_JPEG;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Plain auto-property without PropertyName or ColumnInfo attributes. Unlike the stored
        /// properties above, it raises no change events.
        /// </summary>
        public ReportType SelectedReportType { get; set; }

        /// <summary>
        /// Writes through the public setters, so an attached filter raises changing and changed
        /// events for each value that differs, and a handler can cancel any single assignment.
        /// Members not assigned here keep their current values: the text filters, the date flags
        /// and bounds, the work package billing pair, IncludeProjectRequests, IsGlobalView and
        /// OnlyForReportQueue.
        /// </summary>
        public void SetDefaults()
        {
            Name = "Report";
            AllProjects = true;
            ProjectsMatching = false;
            SelectedProjects = false;
            AllActions = true;
            AllWorkPackages = true;
            ActionsMatching = false;
            ActionBillable = true;
            ActionNotBillable = true;
            AllPlanningObjects = true;
            PlanningObjectsMatching = false;
            PlanningGroups = true;
            PlanningMilestones = true;
            PlanningPhases = true;
            AllBudgets = true;
            BudgetsMatching = false;
            BudgetsActivityCosts = true;
            BudgetsExpenses = true;
            BudgetsCalculations = true;
            BudgetsInvoices = true;
            BudgetsPlannedCosts = true;
            BudgetsPlannedResourceCosts = true;
            BudgetsAlreadyBilled = true;
            BudgetsNotYetBilled = true;
            BudgetsBillable = true;
            BudgetsNotBillable = true;
            // Builds a BusinessObjectList from the cached report views and takes the ReportId of
            // the first one. With no cached views, ReportId keeps whatever it held before.
            BusinessObjectList<ReportView> temp = new BusinessObjectList<ReportView>(BusinessObjectCache.ReportViews);
            if (temp.Count > 0)
            {
                ReportId = temp[0].ReportId;
            }
            // Both group ids take the same first cached group, so the action and work package
            // group filters start out pointing at one group. With no cached groups, both ids stay
            // unchanged.
            if (BusinessObjectCache.Groups.Count > 0)
            {
                GroupId = BusinessObjectCache.Groups[0].GroupId;
                WorkPackageGroupId = BusinessObjectCache.Groups[0].GroupId;
            }
        }

        /// <summary>
        /// Applies the specified projects.
        /// </summary>
        /// <param name="projects">The projects.</param>
        /// <returns>BusinessObjectList&lt;Project&gt;.</returns>
        public BusinessObjectList<Project> Apply(BusinessObjectList<Project> projects)
        {
            // Null entries are dropped first, so the predicates below never receive a null
            // project. Where is lazy, so none of the filters has run yet.
            var temp = projects.Where(p => p != null);
            // The text filters are only chained on while ProjectsMatching is true. Each enabled
            // flag adds another Where call, so the conditions combine with AND.
            if (ProjectsMatching)
            {
                if (ProjectNumberContains)
                {
                    temp = temp.Where(delegate(Project project)
                    {
                        // Ordinal, case-sensitive match, unlike the name and company checks, which
                        // lower-case both sides.
                        return project.Number != null && project.Number.Contains(ProjectNumberContainsText);
                    });
                }
                if (ProjectNameContains)
                {
                    temp = temp.Where(delegate(Project project)
                    {
                        // Both sides are lower-cased with the current culture before Contains,
                        // which makes the match case-insensitive. A project with a null Name fails
                        // this check.
                        return project.Name != null && project.Name.ToLower().Contains(ProjectNameContainsText.ToLower());
                    });
                }
                if (ProjectCompanyContains)
                {
                    temp = temp.Where(delegate(Project project)
                    {
                        // Same approach as the name check, applied to ClientNumberName.
                        return project.ClientNumberName != null && project.ClientNumberName.ToLower().Contains(ProjectCompanyContainsText.ToLower());
                    });
                }
            }

            // Enumerating temp here runs the whole Where chain. Each project that passes gets this
            // filter as its CurrentReportFilter. These are the same instances as in the input
            // list, so the caller's projects change as well.
            foreach (Project proj in temp)
            {
                proj.CurrentReportFilter = this;
            }

            // temp is still the lazy query, so the predicates run again when the list is built. If
            // a filter property changes between the two passes, the returned list can differ from
            // the set that received CurrentReportFilter.
            return new BusinessObjectList<Project>(temp);
        }

        /// <summary>
        /// Applies the specified budgets.
        /// </summary>
        /// <param name="budgets">The budgets.</param>
        /// <returns>List&lt;Budget&gt;.</returns>
        internal List<Budget> Apply(BusinessObjectList<Budget> budgets)
        {
            // Starts from the full list and narrows it only when AllBudgets is false. ToList at
            // the end runs the chain once and returns a new List, so the input list keeps all its
            // items.
            IEnumerable<Budget> whereQuery = budgets;
            if (!AllBudgets)
            {
                whereQuery = whereQuery.Where(
                    delegate(Budget budget)
                    {
                        // Each type flag opens one budget type, and the alternatives are OR-ed.
                        // Example: with BudgetsCalculations and BudgetsExpenses on and the rest
                        // off, only PlannedRevenues and ActualExpense budgets remain. With all
                        // five off, no budget passes.
                        return (BudgetsCalculations && budget.Type == BudgetTypes.PlannedRevenues) ||
                               (BudgetsExpenses && budget.Type == BudgetTypes.ActualExpense) ||
                               (BudgetsInvoices && budget.Type == BudgetTypes.ActualRevenues) ||
                               (BudgetsPlannedCosts && budget.Type == BudgetTypes.PlannedExpense) ||
                               (BudgetsPlannedResourceCosts && budget.Type == BudgetTypes.PlannedResourceExpense);
                    });
                // The date window is applied after the type filter, so a budget has to pass both.
                if (BudgetsDate)
                {
                    whereQuery = whereQuery.Where(
                        delegate(Budget budget)
                        {
                            // Both bounds are inclusive and compared as dates. A budget dated on
                            // the BudgetsDateStart day at any time passes the lower bound.
                            return (budget.BudgetDate.Date >= BudgetsDateStart.Date && budget.BudgetDate.Date <= BudgetsDateEnd.Date);
                        });
                }
                if (BudgetState)
                {
                    // Exclusion by state: budgets whose state id equals BudgetStateId are removed
                    // and every other state is kept.
                    whereQuery = whereQuery.Where(budget => budget.BudgetStateId != BudgetStateId);
                }
            }
            return whereQuery.ToList();
        }

        /// <summary>
        /// Applies the specified actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        /// <returns>List&lt;Action&gt;.</returns>
        internal List<Action> Apply(BusinessObjectList<Action> actions)
        {
            // Narrows the actions only when AllActions is false. The steps below are independent
            // Where calls, so an action must pass every enabled one.
            IEnumerable<Action> whereQuery = actions;
            if (!AllActions)
            {
                if (ActionDate)
                {
                    whereQuery = whereQuery.Where(
                        delegate(Action action)
                        {
                            // The action must fit entirely inside the window. Its start day is
                            // checked against ActionDateStart and its end day against
                            // ActionDateEnd, so an action that only overlaps the window is
                            // dropped.
                            return (action.StartDateTime.Date >= ActionDateStart.Date && action.EndDateTime.Date <= ActionDateEnd.Date);
                        });
                }
                if (ActionPerformedBy)
                {
                    // Ordinal, case-sensitive substring match of the performer name against
                    // ActionPerformedByText.
                    whereQuery = whereQuery.Where(action => action.PerformedByName.Contains(ActionPerformedByText));
                }
                if (ActionGroup)
                {
                    whereQuery = whereQuery.Where(
                        delegate(Action action)
                        {
                            // Exact Guid comparison with the GroupId property.
                            return action.GroupId == GroupId;
                        });
                }
                // The billing filter applies only when exactly one flag is set. Example: billable
                // true and not-billable false keeps actions where IsBillable is true. Both true or
                // both false skips this block, so billing does not narrow the list.
                if (ActionBillable != ActionNotBillable)
                {
                    if (ActionBillable)
                        whereQuery = whereQuery.Where(action => action.IsBillable);
                    if (ActionNotBillable)
                        whereQuery = whereQuery.Where(action => action.IsBillable == false);
                }
            }
            return whereQuery.ToList();
        }

        /// <summary>
        /// Applies the specified plannings.
        /// </summary>
        /// <param name="plannings">The plannings.</param>
        /// <returns>List&lt;Planning&gt;.</returns>
        internal List<Planning> Apply(BusinessObjectList<Planning> plannings)
        {
            // Narrows plannings only when AllPlanningObjects is false. The kind filter always runs
            // in that case, and the date filter is optional.
            IEnumerable<Planning> whereQuery = plannings;
            if (!AllPlanningObjects)
            {
                whereQuery = whereQuery.Where(
                    delegate(Planning planning)
                    {
                        // A planning passes if any enabled kind matches it: milestone, summary, or
                        // neither. Example: with only PlanningPhases on, a summary item is dropped
                        // and a plain item is kept.
                        return (PlanningMilestones && planning.Milestone) ||
                               (PlanningGroups && planning.IsSummary) ||
                               (PlanningPhases && (planning.Milestone == false && planning.IsSummary == false));
                    });
                if (PlanningDate)
                {
                    whereQuery = whereQuery.Where(
                        delegate(Planning planning)
                        {
                            // Whole-span check: the start day must be on or after
                            // PlanningDateStart and the end day on or before PlanningDateEnd.
                            return (planning.StartDateTime.Date >= PlanningDateStart.Date && planning.EndDateTime.Date <= PlanningDateEnd.Date);
                        });
                }
            }
            return whereQuery.ToList();
        }

        internal List<PlanningReservation> Apply(BusinessObjectList<PlanningReservation> workPackages)
        {
            // Follows the same steps as the action overload, but uses the work package fields and
            // handles nullable planning dates.
            IEnumerable<PlanningReservation> whereQuery = workPackages;

            
            // Narrows the work packages only when AllWorkPackages is false. Each enabled filter
            // adds another Where call, so they combine with AND.
            if (!AllWorkPackages)
            {
                if (WorkPackageDate)
                {
                    whereQuery = whereQuery.Where(
                        delegate(PlanningReservation workPackage)
                        {
                            // A work package without a PlanningStartDateTime is excluded as soon
                            // as the date filter is on.
                            if (workPackage.PlanningStartDateTime.HasValue)
                            {
                                // The start day must be on or after WorkPackageDateStart, and the
                                // end must also have a value whose day is on or before
                                // WorkPackageDateEnd. A work package with a start but no end is
                                // therefore dropped.
                                return (workPackage.PlanningStartDateTime.Value.Date >= WorkPackageDateStart.Date) && (workPackage.PlanningEndDateTime.HasValue && workPackage.PlanningEndDateTime.Value.Date <= WorkPackageDateEnd.Date);
                            }
                            // Reached only when the start value is missing.
                            return false;
                        });
                }
                if (WorkPackagePerformedBy)
                {
                    // Ordinal, case-sensitive substring match against WorkPackagePerformedByText.
                    whereQuery = whereQuery.Where(workPackage => workPackage.PerformedByName.Contains(WorkPackagePerformedByText));
                }
                if (WorkPackageGroup)
                {
                    whereQuery = whereQuery.Where(
                        delegate(PlanningReservation workPackage)
                        {
                            // Compared with WorkPackageGroupId, not GroupId, so the work package
                            // group can be chosen separately from the action group.
                            return workPackage.GroupId == WorkPackageGroupId;
                        });
                }
                // Same exactly-one-true rule as the action billing pair. With both flags false,
                // which is how a new filter starts, billing does not narrow the list.
                if (WorkPackageBillable != WorkPackageNotBillable)
                {
                    if (WorkPackageBillable)
                        whereQuery = whereQuery.Where(workPackage => workPackage.IsBillable);
                    if (WorkPackageNotBillable)
                        whereQuery = whereQuery.Where(workPackage => workPackage.IsBillable == false);
                }
            }
            return whereQuery.ToList();
        }

        #region IComparable Member

        /// <summary>
        /// Explicit interface implementation, reached through IComparable, for example by
        /// non-generic sorting, rather than as a public ReportFilter method. base.GetType() returns
        /// this object's runtime type, so null or any object of a different runtime type compares
        /// as smaller by returning 1.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != base.GetType())
                return 1;

            ReportFilter r = (ReportFilter)obj;
            // Two filters are ordered by Name using the culture-sensitive String.CompareTo.
            return Name.CompareTo(r.Name);
        }

        #endregion
    }
}
