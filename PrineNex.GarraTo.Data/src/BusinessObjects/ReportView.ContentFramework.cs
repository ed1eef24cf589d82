using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region ReportView

    /// <summary>
    /// A read-only inventory of the report list.
    /// </summary>
    public partial class ReportView
    {
        #region Fields

        /// <summary>
        /// Property name for the property ShowInActions.
        /// </summary>
        public const string SHOWINACTIONS_PROPERTYNAME = "ShowInActions";

        /// <summary>
        /// The show_in actions
        /// </summary>
        [PropertyName(SHOWINACTIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInActions;
        
        /// <summary>
        /// Property name for the property ShowInMindMap.
        /// </summary>
        public const string SHOWINMINDMAP_PROPERTYNAME = "ShowInMindMap";

        /// <summary>
        /// The show_in mind_map
        /// </summary>
        [PropertyName(SHOWINMINDMAP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInMindMap;
        
        /// <summary>
        /// Property name for the property ShowInPlanning.
        /// </summary>
        public const string SHOWINPLANNING_PROPERTYNAME = "ShowInPlanning";

        /// <summary>
        /// The show_in plannings
        /// </summary>
        [PropertyName(SHOWINPLANNING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInPlanning;
        
        /// <summary>
        /// Property name for the property ShowInDocuments.
        /// </summary>
        public const string SHOWINDOCUMENTS_PROPERTYNAME = "ShowInDocuments";

        /// <summary>
        /// The show_in documents
        /// </summary>
        [PropertyName(SHOWINDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInDocuments;
        
        /// <summary>
        /// Property name for the property ShowInBudgets.
        /// </summary>
        public const string SHOWINBUDGETS_PROPERTYNAME = "ShowInBudgets";

        /// <summary>
        /// The show_in budgets
        /// </summary>
        [PropertyName(SHOWINBUDGETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInBudgets;
        
        /// <summary>
        /// Property name for the property ShowInWorkPackages.
        /// </summary>
        public const string SHOWINWORKPACKAGES_PROPERTYNAME = "ShowInWorkPackages";

        /// <summary>
        /// The show_in work_packages
        /// </summary>
        [PropertyName(SHOWINWORKPACKAGES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInWorkPackages;
        
        /// <summary>
        /// Property name for the property ShowInManage.
        /// </summary>
        public const string SHOWINMANAGE_PROPERTYNAME = "ShowInManage";

        /// <summary>
        /// The show_in manage
        /// </summary>
        [PropertyName(SHOWINMANAGE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInManage;
        
        /// <summary>
        /// Property name for the property ShowInCheckList.
        /// </summary>
        public const string SHOWINCHECKLIST_PROPERTYNAME = "ShowInCheckList";

        /// <summary>
        /// The show_in check_list
        /// </summary>
        [PropertyName(SHOWINCHECKLIST_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInCheckList;
        
        /// <summary>
        /// Property name for the property Name.
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        /// <summary>
        /// The name
        /// </summary>
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;
        
        /// <summary>
        /// Property name for the property ReportId.
        /// </summary>
        public const string REPORTID_PROPERTYNAME = "ReportId";

        /// <summary>
        /// The report_identifier
        /// </summary>
        [PropertyName(REPORTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _reportId;
        
        /// <summary>
        /// Property name for the property ReportEngine.
        /// </summary>
        public const string REPORTENGINE_PROPERTYNAME = "ReportEngine";

        /// <summary>
        /// The report_engine
        /// </summary>
        [PropertyName(REPORTENGINE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _reportEngine;
        
        #endregion Fields
        
        #region Properties

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the actions list.
        /// </summary>
        [FieldName("_showInActions")]
        [PromptName("ShowInActions")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInActions
        {
            [DebuggerStepThrough]
            get { return _showInActions; }
            
            set
            {
				// The old value is captured before anything runs so that both events can report
				// it, even after the field has been overwritten.
				bool oldValue = _showInActions;

                // A detached object raises no events at all, so it can be filled without listeners
                // vetoing or seeing the changes.
                if (IsAttached)
				{
					// Setting the same value raises no events, which avoids marking the object as
					// changed when nothing differs.
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINACTIONS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						// A listener may cancel the change, and then the field keeps its old value
						// and no changed event follows.
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInActions = value;
				
				// The changed event fires only after the field holds the new value, so handlers
				// that read the property see the updated state.
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINACTIONS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the mindmap.
        /// </summary>
        [FieldName("_showInMindMap")]
        [PromptName("ShowInMindMap")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInMindMap
        {
            [DebuggerStepThrough]
            get { return _showInMindMap; }
            
            set
            {
				// This follows the same pattern as ShowInActions. Events are raised only while the
				// object is attached and only for a real change, and the change can be cancelled.
				bool oldValue = _showInMindMap;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINMINDMAP_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInMindMap = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINMINDMAP_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the planning area.
        /// </summary>
        [FieldName("_showInPlanning")]
        [PromptName("ShowInPlanning")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInPlanning
        {
            [DebuggerStepThrough]
            get { return _showInPlanning; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInPlanning untouched.
				bool oldValue = _showInPlanning;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINPLANNING_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInPlanning = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINPLANNING_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the document lists.
        /// </summary>
        [FieldName("_showInDocuments")]
        [PromptName("ShowInDocuments")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInDocuments
        {
            [DebuggerStepThrough]
            get { return _showInDocuments; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInDocuments untouched.
				bool oldValue = _showInDocuments;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINDOCUMENTS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInDocuments = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINDOCUMENTS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the budget lists.
        /// </summary>
        [FieldName("_showInBudgets")]
        [PromptName("ShowInBudgets")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInBudgets
        {
            [DebuggerStepThrough]
            get { return _showInBudgets; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInBudgets untouched.
				bool oldValue = _showInBudgets;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINBUDGETS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInBudgets = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINBUDGETS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the package area.
        /// </summary>
        [FieldName("_showInWorkPackages")]
        [PromptName("ShowInWorkPackages")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInWorkPackages
        {
            [DebuggerStepThrough]
            get { return _showInWorkPackages; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInWorkPackages untouched.
				bool oldValue = _showInWorkPackages;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINWORKPACKAGES_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInWorkPackages = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINWORKPACKAGES_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the project management area.
        /// </summary>
        [FieldName("_showInManage")]
        [PromptName("ShowInManage")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInManage
        {
            [DebuggerStepThrough]
            get { return _showInManage; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInManage untouched.
				bool oldValue = _showInManage;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINMANAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInManage = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINMANAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets a value that controls whether this report is shown in the checklist lists.
        /// </summary>
        [FieldName("_showInCheckList")]
        [PromptName("ShowInCheckList")]
        [ColumnInfo(false, false)]
        public virtual bool ShowInCheckList
        {
            [DebuggerStepThrough]
            get { return _showInCheckList; }
            
            set
            {
				// This follows the same pattern as ShowInActions. A cancelled change leaves
				// _showInCheckList untouched.
				bool oldValue = _showInCheckList;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINCHECKLIST_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _showInCheckList = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINCHECKLIST_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets the name of this report.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false, 255)]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get { return _name; }
            
            set
            {
				// For strings, != compares content and not references, so assigning an equal copy
				// of the name raises no events. A change from null to "" does count as a change.
				string oldValue = _name;

                if (IsAttached)
				{
					// Null is allowed here. Any sorting through CompareTo still needs a non-null
					// Name on the instance being compared.
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _name = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets the identifier of this report.
        /// </summary>
        [FieldName("_reportId")]
        [PromptName("ReportId")]
        [ColumnInfo(true, false)]
        public virtual Guid ReportId
        {
            [DebuggerStepThrough]
            get { return _reportId; }
            
            // The setter is private, so the identifier is fixed after construction for outside
            // callers. It is still guarded by the same events as the other properties.
            private set
            {
				Guid oldValue = _reportId;

                if (IsAttached)
				{
					// Guid equality compares the value, so reassigning the same identifier raises
					// nothing.
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _reportId = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        /// <summary>
        /// Gets or sets the engine.
        /// </summary>
        [FieldName("_reportEngine")]
        [PromptName("ReportEngine")]
        [ColumnInfo(false, true)]
        public virtual int? ReportEngine
        {
            [DebuggerStepThrough]
            get { return _reportEngine; }
            
            set
            {
				// With int? the comparison lifts over null: null to 3 counts as a change, and null
				// to null does not.
				int? oldValue = _reportEngine;

                if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTENGINE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
						{
							return;
						}
					}
				}
				
                // Set backing field to new value.
                _reportEngine = value;
				
				if (IsAttached)
				{
					if (oldValue != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTENGINE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(e);
					}
				}
			}
        }

        #endregion Properties

        /// <summary>
        /// Compares this instance to a specified object and returns an indication of their relative values.
        /// </summary>
        /// <param name="obj">The object to compare to. Must be a comparable to the current instance.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the value parameter. 
        /// </returns>
        int IComparable.CompareTo(object obj)
        {
            // Null or any other runtime type sorts before this instance. A subclass of ReportView
            // also counts as another type, because the check matches the exact type.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            // The cast cannot fail here, because the type check above guarantees obj has exactly
            // this type.
            ReportView other = (ReportView)obj;

            // This is an ordinal-insensitive, culture-aware string compare by name. It throws if
            // this Name is null, while a null other.Name sorts first. Equal names return 0
            // whatever the ReportId, so duplicates fall in no defined order.
            return Name.CompareTo(other.Name);
        }
    }

    #endregion ReportView
}
