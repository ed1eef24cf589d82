/*
 * Holds a persisted project budget: a row of scalar columns plus a lazily built list of budget
 * positions. While the object is attached, the setters raise cancellable changing events and then
 * changed events. Time-record and planned-resource-expense budgets with a Project take their
 * positions from it. Other budgets query their own positions by BudgetId, and every insert,
 * removal or edit locks the budget, renumbers the positions and asks the Project to refresh its
 * budget total. BeginCalculate and EndCalculate bracket bulk work so the renumbering runs once at
 * the end. Changes to Name, AmountAssets and the state id are copied into the Project's trace
 * entries.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.Common.Windows.Controls;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Budget row mapped by TableInfo; AmountAssets is also visible to the custom import section
	/// and holds the sum last computed by Amount.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
    [TableInfo(typeof(PrineNex.GarraTo.Data.BusinessObjects.Budget), true)] 
	[IndexInfo("BudgetId", new string[] {"Name"})]
	[MemberVisibility(Section.CustomImport, "AmountAssets")]
	[ExpandTableName("CustomExpand", typeof(PrineNex.GarraTo.Data.BusinessObjects.Budget))]
	public class Budget : BusinessObjectBase, IRangeBusinessObject
	{
		
		// These name constants are passed to change events, grid layouts and Type.GetProperty in
		// the trace handler, so each must match its property name exactly.
		public const string BUDGETID_PROPERTYNAME = "BudgetId";
		// Only column whose first ColumnInfo flag is true, and the same name is given first to
		// IndexInfo.
		[PropertyName("BudgetId")]
		[ColumnInfo(true, false)]
		System.Guid _budgetId;
		
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName("ProjectId")]
		[ColumnInfo(false, false)]
		System.Guid _projectId;
		
		public const string BUDGETTYPE_PROPERTYNAME = "BudgetType";
		[PropertyName("BudgetType")]
		[ColumnInfo(false, false)]
		System.Int32 _budgetType;
		
		public const string BUDGETSTATEID_PROPERTYNAME = "BudgetStateId";
		[PropertyName("BudgetStateId")]
		[ColumnInfo(false, false)]
		System.Guid _budgetStateId;
		
		public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
		[PropertyName("ConsecutiveNumber")]
		[ColumnInfo(false, false)]
		System.Int32 _consecutiveNumber;
		
		public const string NAME_PROPERTYNAME = "Name";
		[PropertyName("Name")]
		[ColumnInfo(false, false)]
		System.String _name;
		
		public const string BUDGETDATE_PROPERTYNAME = "BudgetDate";
		[PropertyName("BudgetDate")]
		[ColumnInfo(false, false)]
		System.DateTime _budgetDate;
		
		public const string BUDGETCONTACTID_PROPERTYNAME = "BudgetContactId";
		// Its second ColumnInfo flag is true, matching the nullable Guid type; LockedBySid is the
		// only other field marked this way.
		[PropertyName("BudgetContactId")]
		[ColumnInfo(false, true)]
		System.Guid? _budgetContactId;
		
		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
		[PropertyName("CreatedByContactId")]
		[ColumnInfo(false, false)]
		System.Guid _createdByContactId;
		
		public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
		[PropertyName("CreatedDate")]
		[ColumnInfo(false, false)]
		System.DateTime _createdDate;
		
		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
		[PropertyName("ChangedByContactId")]
		[ColumnInfo(false, false)]
		System.Guid _changedByContactId;
		
		public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
		[PropertyName("ChangedDate")]
		[ColumnInfo(false, false)]
		System.DateTime _changedDate;
		
		public const string AMOUNTASSETS_PROPERTYNAME = "AmountAssets";
		[PropertyName("AmountAssets")]
		[ColumnInfo(false, false)]
		System.Double _amountAssets;
		
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
		[PropertyName("LockedBySid")]
		[ColumnInfo(false, true)]
		System.String _lockedBySid;

        // True between BeginCalculate and EndCalculate; while it is set, Calculate returns at
        // once.
        bool _calculating;

		#region Constructors

		public Budget()
		{
			// The id is created here, before any position can copy it into its own BudgetId.
			_budgetId = Guid.NewGuid();
		}
		
		public Budget(BusinessObject parent) : this()
		{
			this.SetParentBusinessObject(parent);
		}

		public Budget(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A deserialized budget starts as Unchanged, so its first edit meets the IsUnchanged
			// checks that lock the budget.
			ObjectState = BusinessObjectState.Unchanged;
		}

		public static PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<Budget> GetLoader()
		{
			// Creates a fresh model on each call and returns that model's loader for Budget rows.
			return new GarraToPMModel().GetLoader<PrineNex.GarraTo.Data.BusinessObjects.Budget>();
		}

		#endregion

		#region Public Properties

		[FieldName("_budgetId")]
        [PromptName("BudgetId")]
		[ColumnInfo(true, false)]
		public virtual Guid BudgetId
		{
			get
			{
				return _budgetId;
			}
			// The setter is private, so the id set in the constructor can change only from inside
			// this class.
			private set
			{
				System.Guid oldValue = _budgetId;
				
				// Events fire only when the object is attached and the value really changes; if a
				// handler sets Cancel on the changing event, the field keeps its old value and no
				// changed event follows.
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_budgetId = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_projectId")]
        [PromptName("ProjectId")]
		[ColumnInfo(false, false)]
		public virtual Guid ProjectId
		{
			get
			{
				return _projectId;
			}
			set
			{
				System.Guid oldValue = _projectId;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_projectId = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_budgetType")]
        [PromptName("BudgetType")]
		[ColumnInfo(false, false)]
		public virtual int BudgetType
		{
			get
			{
				return _budgetType;
			}
			set
			{
				int oldValue = _budgetType;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_budgetType = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_budgetStateId")]
        [PromptName("BudgetStateId")]
		[ColumnInfo(false, false)]
		public virtual Guid BudgetStateId
		{
			get
			{
				return _budgetStateId;
			}
			// The changed event from this setter reaches Budget_PropertyValueChanged, which traces
			// it under StatusName instead of under the raw Guid.
			set
			{
				System.Guid oldValue = _budgetStateId;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSTATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_budgetStateId = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETSTATEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_consecutiveNumber")]
        [PromptName("ConsecutiveNumber")]
		[ColumnInfo(false, false)]
		public virtual int ConsecutiveNumber
		{
			get
			{
				return _consecutiveNumber;
			}
			set
			{
				System.Int32 oldValue = _consecutiveNumber;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_consecutiveNumber = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_name")]
        [PromptName("Name")]
		[ColumnInfo(false, false, 255)]
		public virtual string Name
		{
			get
			{
				return _name;
			}
			set
			{
				System.String oldValue = _name;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_name = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_budgetDate")]
        [PromptName("BudgetDate")]
		[ColumnInfo(false, false)]
		public virtual System.DateTime BudgetDate
		{
			get
			{
				return _budgetDate;
			}
			set
			{
				System.DateTime oldValue = _budgetDate;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_budgetDate = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_budgetContactId")]
        [PromptName("BudgetContactId")]
		[ColumnInfo(false, true)]
		public virtual Guid? BudgetContactId
		{
			get
			{
				return _budgetContactId;
			}
			set
			{
				System.Guid? oldValue = _budgetContactId;
				
				// Counts as a change only when one side is null and the other is not, or when both
				// have different values; null to null raises nothing.
				if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && value.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_budgetContactId = value;
				
				if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && value.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
		[ColumnInfo(false, false)]
		public virtual Guid CreatedByContactId
		{
			get
			{
				return _createdByContactId;
			}
			set
			{
				System.Guid oldValue = _createdByContactId;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_createdByContactId = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_createdDate")]
        [PromptName("CreatedDate")]
		[ColumnInfo(false, false)]
		public virtual System.DateTime CreatedDate
		{
			get
			{
				return _createdDate;
			}
			set
			{
				System.DateTime oldValue = _createdDate;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_createdDate = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
		[ColumnInfo(false, false)]
		public virtual Guid ChangedByContactId
		{
			get
			{
				return _changedByContactId;
			}
			set
			{
				System.Guid oldValue = _changedByContactId;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_changedByContactId = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_changedDate")]
        [PromptName("ChangedDate")]
		[ColumnInfo(false, false)]
		public virtual System.DateTime ChangedDate
		{
			get
			{
				return _changedDate;
			}
			set
			{
				System.DateTime oldValue = _changedDate;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				_changedDate = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		
		[FieldName("_amountAssets")]
        [PromptName("AmountAssets")]
		[ColumnInfo(false, false)]
		public virtual double AmountAssets
		{
			get
			{
				return _amountAssets;
			}
			set
			{
				System.Double oldValue = _amountAssets;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(AMOUNTASSETS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
						return;
					}
				}
				
				// Writing this while attached also reaches Budget_PropertyValueChanged, so a
				// refresh triggered by reading Amount can add or update a trace entry.
				_amountAssets = value;
				
				if (IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(AMOUNTASSETS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get
            {
                return _lockedBySid;
            }
            set
            {
                _lockedBySid = value;
            }
        }
		#endregion

		public Budget(Project project) : this()
		{
            // The parent is set before ProjectId, so Project already resolves when any handler
            // runs for that assignment.
            SetParentBusinessObject(project);
			ProjectId = project.ProjectId;
		}

		public static Budget NewDefault(Guid projectId, Guid contactId, Guid budgetStateId)
		{
			// Sets no parent or BudgetType, so the budget keeps type value 0 and Project stays
			// null until a parent is assigned.
			Budget budget = new Budget();
			budget.ProjectId = projectId;
			budget.Name = "New";
			budget.ChangedByContactId = contactId;
			budget.CreatedByContactId = contactId;
			// Each date reads the clock separately, so the three values can differ by a few ticks.
			budget.CreatedDate = DateTime.Now;
			budget.ChangedDate = DateTime.Now;
			budget.BudgetDate = DateTime.Now;
			budget.BudgetStateId = budgetStateId;
			return budget;
		}

        public const string ASSETTYPE_PROPERTYNAME = "AssetType";

        [PromptName("AssetType")]
        [PropertyName("AssetType")]
        [MemberVisibility(Section.Grid)]
        public string AssetType
        {
            // Grid-visible alias that returns BudgetTypeName.
            get { return BudgetTypeName; }
        }

        [MemberVisibility(Section.Export)]
        public BudgetTypes Type
        {
            get { return (BudgetTypes)BudgetType; }
        }

        [MemberVisibility(Section.Grid)]
        public string BudgetTypeName
        {
            get 
            {
                // Example: Type PlannedExpense gives the key BUDGET_TYPE_PLANNEDEXPENSE; if the
                // resources do not contain that key, the plain enum name is shown. A value outside
                // the enum prints as a number, for instance 7, and gives BUDGET_TYPE_7.
                string name = Type.ToString();
                string resourceName = "BUDGET_TYPE_" + name.ToUpper();
                if (ResourceManager.Contains(resourceName))
                    name = ResourceManager.GetString(resourceName);
                return name;
            }
        }

		// Records the logged-in contact as the creator when there is one, and subscribes the trace
		// handler for later changed events.
		protected override void Init()
		{
			base.Init();
			if (Contact.CurrentContact != null)
			{
				this.CreatedByContactId = Contact.CurrentContact.ContactId;
			}
			PropertyValueChanged += new EventHandler<BusinessObjectPropertyValueChangedEventArgs>(Budget_PropertyValueChanged);
		}

		private void Budget_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			// Only these three properties are traced; every other changed event is ignored here.
			if (e.PropertyName == NAME_PROPERTYNAME || e.PropertyName == AMOUNTASSETS_PROPERTYNAME || e.PropertyName == BUDGETSTATEID_PROPERTYNAME)
			{
				if (this.Project != null)
				{
					string propertyName = e.PropertyName;
					if (propertyName == BUDGETSTATEID_PROPERTYNAME)
					{
						// The state id is traced through the StatusName property, so the entry
						// reads the status name from this budget.
						propertyName = STATUSNAME_PROPERTYNAME;
					}
					PropertyInfo pInfo = this.GetType().GetProperty(propertyName);
					// An entry matches when it belongs to this budget and equals the property
					// info; a found entry gets its value refreshed instead of a second entry being
					// added.
					ProjectTrace trace = Project.Trace.Find(delegate(ProjectTrace t)
					{
						return ((t.BusinessObjectId == BudgetId) && t.Equals(pInfo));
					});
					if (trace != null)
					{
						trace.SetValue(pInfo, this);
					}
					else if (e.OldValue != null)
					{
						// While IsCreated is true, a state change adds no new trace entry.
						if (e.PropertyName == BUDGETSTATEID_PROPERTYNAME && this.IsCreated)
						{
							return;
						}
						// Tagging the new entry with BudgetId lets the Find above match it on the
						// next change.
						Project.AddTraceEntry(propertyName, this).BusinessObjectId = BudgetId;
					}
				}
			}
		}

        public const string BUDGETTYPETEXT_PROPERTYNAME = "BudgetTypeText";
        private string _budgetTypeText;

        [PromptName("BudgetTypeText")]
        public string BudgetTypeText
        {
            get
            {
                // Cached after the first non-empty result and not reset when BudgetType changes;
                // an empty resource string is looked up again on each read.
                if (string.IsNullOrEmpty(_budgetTypeText))
                {
                    if (this.IsPurchaseBudget)
                    {
                        _budgetTypeText = ResourceManager.GetString("BUDGETTYPETEXT_EXPENSE");
                    }
                    else
                    {
                        _budgetTypeText = ResourceManager.GetString("BUDGETTYPETEXT_REVENUES");
                    }
                }
                return _budgetTypeText;
            }
        }

        public const string BUDGETSTATETEXT_PROPERTYNAME = "BudgetStateText";
        private string _budgetStateText;

        [PromptName("BudgetStateText")]
        public string BudgetStateText
        {
            get
            {
                if (string.IsNullOrEmpty(_budgetStateText))
                {
                    // Types not listed leave the text null, so those budgets return null and
                    // repeat the lookup on every read.
                    switch (Type)
                    {
                        case (BudgetTypes.TimeRecord):
                        case (BudgetTypes.ActualExpense):
                        case (BudgetTypes.ActualRevenues):
                            _budgetStateText = ResourceManager.GetString("BUDGETSTATETEXT_ACTUAL");
                            break;
                        case (BudgetTypes.PlannedRevenues):
                        case (BudgetTypes.PlannedExpense):
                        case (BudgetTypes.PlannedResourceExpense):
                            _budgetStateText = ResourceManager.GetString("BUDGETSTATETEXT_PLAN");
                            break;
                    }
                }
                return _budgetStateText;
            }
        }

        [PromptName("NewBudgetNameText")]
        public string NewBudgetNameText
        {
            get
            {
                // A budget whose Name equals the localized time-record label gets the
                // actual-revenues label; any other name gets the planned-revenues label.
                if (Name == ResourceManager.GetString("BUDGET_TYPE_TIMERECORD"))
                    return ResourceManager.GetString("BUDGET_TYPE_ACTUALREVENUES");
                return ResourceManager.GetString("BUDGET_TYPE_PLANNEDREVENUES");
            }
        }

        [PromptName("ActualBudgetNameText")]
        public string ActualBudgetNameText
        {
            get
            {
                // Uses the same Name test: the time-record label is returned unchanged, any other
                // name gets the planned-resource-expense label.
                if (Name == ResourceManager.GetString("BUDGET_TYPE_TIMERECORD"))
                    return ResourceManager.GetString("BUDGET_TYPE_TIMERECORD");
                return ResourceManager.GetString("BUDGET_TYPE_PLANNEDRESOURCEEXPENSE");
            }
        }

        public const string AMOUNT_PROPERTYNAME = "Amount";

        [PromptName("Amount")]
        [MemberVisibility(Section.Export)]
        public double Amount
        {
            get
            {
                // Sums PurchaseAmount for purchase budgets and DispositionAmount for the rest.
                // Example: positions of 100 and 50 give 150, and AmountAssets is set to 150 if it
                // held anything else. With no positions the sum is 0, which also resets
                // AmountAssets, so a read can raise change events.
                double amount = 0.0;
                if (Positions.Count > 0)
                {
                    foreach (BudgetPosition position in Positions)
                    {
                        amount += IsPurchaseBudget ? position.PurchaseAmount : position.DispositionAmount;
                    }
                }
                if(amount != AmountAssets)
                    AmountAssets = amount;
                return amount;
            }
        }

        public bool IsPurchaseBudget
        {
            // Time records and all expense types count as purchases; every other type, including
            // both revenue types, uses disposition amounts.
            get { return Type == BudgetTypes.TimeRecord || Type == BudgetTypes.ActualExpense || Type == BudgetTypes.PlannedExpense || Type == BudgetTypes.PlannedResourceExpense; }
            
        }

        public BudgetState Status
        {
            get
            {
                // An empty state id returns null without touching the cache; any other id is
                // resolved through the BudgetStates cache indexer.
                if (BudgetStateId == Guid.Empty)
                    return null;
                return BusinessObjectCache.BudgetStates[BudgetStateId];
            }
        }

        public const string ISHIDDEN_PROPERTYNAME = "IsHidden";

        [PromptName("IsHidden")]
        [MemberVisibility(Section.Grid)]
        public bool IsHidden
        {
            get
            {
                // A budget without a state is treated as visible.
                if (Status == null)
                    return false;
                return Status.IsHidden;
            }
        }

        public const string STATUSNAME_PROPERTYNAME = "StatusName";

        [PromptName("StatusName")]
        [MemberVisibility(Section.Grid)]
        public string StatusName
        {
            get {
                // A budget without a state shows an empty status name.
                if (Status == null)
                    return string.Empty;
                return Status.Name; 
            }
        }

        // Set it before reading ReportBudgetPositions to limit the positions a report gets; null
        // means all positions.
        private ReportFilter _currentReportFilter = null;
        public ReportFilter CurrentReportFilter
        {
            get { return _currentReportFilter; }
            set { _currentReportFilter = value; }
        }

        // Built on the first read of Positions: either this budget's own queried list or a list
        // taken from the Project.
        BusinessObjectList<BudgetPosition> _positions = null;

        [MemberVisibility(Section.Grid)]
        public int PositionCount
        {
            get { return Positions.Count; }
        }

		public BusinessObjectList<BudgetPosition> Positions
		{
			get
			{
				if (_positions == null)
				{
                    // Starts empty; an ordinary budget for which IsCreated is true keeps this
                    // empty list. A generated type without a Project falls through to the query
                    // branch like any ordinary budget.
                    _positions = new BusinessObjectList<BudgetPosition>();
					if(BudgetType == (int)BudgetTypes.TimeRecord && Project != null)
					{
						// The time-record list comes from the Project, and only an Inserted
						// handler is hooked, so removals, renumbering and item edits are not
						// handled by this budget.
						_positions = Project.ActionBudgetPositions;
						_positions.Inserted += new EventHandler<PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<BudgetPosition>>(GeneratedPositions_Inserted);
					}
					else if (BudgetType == (int)BudgetTypes.PlannedResourceExpense && Project != null)
					{
						_positions = Project.WorkPackageBudgetPositions;
						_positions.Inserted += new EventHandler<PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<BudgetPosition>>(GeneratedPositions_Inserted);
					}
					else
					{
						if (!IsCreated)
						{
							// The lock serializes use of the shared DataModel while the query
							// filtered by BudgetId and ordered by OrdinalPosition is turned into a
							// list.
							lock (DataModel)
							{
								var q = DataModel.GetQueryable<BudgetPosition>();
								q = q.Where(position => position.BudgetId == BudgetId).OrderBy((position => position.OrdinalPosition));
                                _positions = new BusinessObjectList<BudgetPosition>(q, this);
							}
						}
						// Handlers are attached after loading, so loaded rows skip
						// _positions_Inserted; the loop below instead hooks the change event of
						// each position already present.
						_positions.Removing += Positions_Removing;
						_positions.Inserted += _positions_Inserted;
						_positions.Removed += _positions_Removed;
						foreach (BudgetPosition budgetPosition in _positions)
						{
							budgetPosition.PropertyValueChanged += Item_PropertyValueChanged;
						}
					}

					// The own list and a list from the Project both get this budget as parent.
					_positions.SetParentBusinessObject(this);
				}
				return _positions;
			}
		}

		void GeneratedPositions_Inserted(object sender, PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<BudgetPosition> e)
		{
			// For lists taken from the Project, new items are only re-parented; no numbering,
			// persistence or recalculation happens here.
			e.Item.SetParentBusinessObject(this);
		}

		void Positions_Removing(object sender, PrineNex.Common.Collections.Generics.ObserverListRemoveEventArgs<BudgetPosition> e)
		{
			// The type test matters when a generated type took the query branch because it had no
			// Project; removals from such a list are cancelled.
			if(BudgetType == (int)BudgetTypes.TimeRecord || BudgetType == (int)BudgetTypes.PlannedResourceExpense)
			{
				e.Cancel = true;
			}
		}

		void _positions_Removed(object sender, PrineNex.Common.Collections.Generics.ObserverListRemoveEventArgs<BudgetPosition> e)
		{
			// Unhooks the item so its later edits no longer lock this budget, locks the budget if
			// it was unchanged, deletes the row from the model and renumbers the remaining
			// positions.
			e.Item.PropertyValueChanged -= Item_PropertyValueChanged;
			if (IsUnchanged)
			{
				Lock();
			}
			
			DataModel.Delete(e.Item);
			
			Calculate();
		}

		void _positions_Inserted(object sender, PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<BudgetPosition> e)
		{
            // The item takes this budget's id and parent before it is numbered and added to the
            // model.
            e.Item.BudgetId = BudgetId;
			e.Item.SetParentBusinessObject(this);
			// OrdinalPosition and ConsecutiveNumber both come from GetNextNumber over the list;
			// Calculate may later compact OrdinalPosition but never touches ConsecutiveNumber.
			e.Item.OrdinalPosition = Positions.GetNextNumber(p => p.OrdinalPosition); ;
			e.Item.ConsecutiveNumber = Positions.GetNextNumber(p => p.ConsecutiveNumber);
				
			if (IsUnchanged)
			{
				Lock();
			}

            // The position and its InnerDescription are both added to the model as separate
            // objects.
            DataModel.Add(e.Item);
			DataModel.Add(e.Item.InnerDescription);
			
			e.Item.PropertyValueChanged += Item_PropertyValueChanged;
			
			Calculate();
		}

		// Call before adding many positions and pair it with EndCalculate in a finally block, as
		// Paste does; EndCalculate always ends with one Calculate.
		public void BeginCalculate()
		{
			_calculating = true;
		}
		
		public void EndCalculate()
		{
			_calculating = false;
			Calculate();
		}
		
		// Sorts the positions, then numbers the unlocked ones from 1 upward; locked positions keep
		// their number and do not advance the counter. Example: unlocked positions at 1, 3 and 4
		// become 1, 2 and 3, and the two that moved are locked.
		void Calculate()
		{
			if(_calculating)
			{
				return;
			}

			Positions.Sort();
			
			var currentPosition = 1;
			for(var p = 0; p < Positions.Count; p++)
			{
				if(Positions[p].IsLocked == false)
				{
					if(Positions[p].OrdinalPosition != currentPosition)
					{
						Positions[p].OrdinalPosition = currentPosition;
						Positions[p].Lock();
					}
					currentPosition++;
				}
			}
			
			if(Project != null)
			{
				// Last step: the Project refreshes its total for this budget's type.
				Project.UpdateProjectBudgetAmount(this.Type);
			}
		}
							
		void Item_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			// Changes to ordering, the short description or the billing flags skip the Project
			// total refresh; any other property triggers it.
			if(e.PropertyName != "OrdinalPosition" && e.PropertyName != "ShortDescription" && e.PropertyName != "IsBillable" && e.PropertyName != "IsBilled")
			{
				if (Project != null)
				{
                    Project.UpdateProjectBudgetAmount(this.Type);
				}
			}

            // Every edit locks the edited position and, if the budget was unchanged, the budget as
            // well.
            var item = sender as BudgetPosition;
            if (item != null)
            {
                item.Lock();
            }

			if (IsUnchanged)
			{
				Lock();
			}
		}

        [MemberVisibility(Section.Export)]
        public List<BudgetPosition> ReportBudgetPositions
        {
            get 
            {
                List<BudgetPosition> positions = new List<BudgetPosition>();
                // With no filter, or with AllBudgetPositions set, every position is copied.
                if (CurrentReportFilter == null || CurrentReportFilter.AllBudgetPositions)
                {
                    if (Positions != null && Positions.Count > 0)
                        positions = Positions.ToList();
                }
                else
                {
                    if (Positions != null && Positions.Count > 0)
                    {
                        // A position is dropped when the filter excludes its billed state or its
                        // billable state. Example: with BudgetsAlreadyBilled false, every billed
                        // position is dropped whatever its billable flag. The loop fills the list
                        // in reverse, and the final Sort sets the order.
                        for (int i = Positions.Count - 1; i >= 0; i--)
                        {
                            if (!(
                                Positions[i].IsBilled && !CurrentReportFilter.BudgetsAlreadyBilled ||
                                    !Positions[i].IsBilled && !CurrentReportFilter.BudgetsNotYetBilled ||
                                    Positions[i].IsBillable && !CurrentReportFilter.BudgetsBillable ||
                                    !Positions[i].IsBillable && !CurrentReportFilter.BudgetsNotBillable
                                    )
                                )
                                positions.Add(Positions[i]);
                        }
                    }
                }
                positions.Sort();
                return positions;
            }
        }

		public override void CopyHook<T>(T sourceObject)
		{
			base.CopyHook<T>(sourceObject);
            // Generated types copy no positions, only what the base copy sets.
            if (BudgetType == (int)BudgetTypes.TimeRecord || BudgetType == (int)BudgetTypes.PlannedResourceExpense)
                return;
			Budget source = sourceObject as Budget;
			foreach (BudgetPosition budgetPosition in source.Positions)
			{
				// Each copy is bound to this budget and added through Positions, so the insert
				// handler numbers it, adds it to the model and recalculates.
				BudgetPosition newBudgetPosition = budgetPosition.Copy(new BudgetPosition(this));
                if (newBudgetPosition != null)
                {
                    newBudgetPosition.BudgetId = BudgetId;
                    this.Positions.Add(newBudgetPosition); 
                }
			}
		}

        public Preset ToPreset()
        {
            // Converts all current positions.
            return ToPreset(Positions);
        }

        public Preset ToPreset(BusinessObjectList<BudgetPosition> budgetPositions)
        {
			Preset preset = new Preset();
			preset.Name = Name;
			if (BudgetType == (int)BudgetTypes.TimeRecord)
			{
				// Time-record budgets become PlannedExpense presets; every other type keeps its
				// own type.
				preset.PresetType = (int)BudgetTypes.PlannedExpense;
			}
			else if (BudgetType == (int)BudgetTypes.PlannedResourceExpense)
			{
				preset.PresetType = (int)BudgetTypes.PlannedResourceExpense;
			}
			else
			{
				preset.PresetType = BudgetType;
			}
			double sumAmount = 0.0;
			foreach (BudgetPosition budgetPosition in budgetPositions)
			{
				PresetPosition presetPosition = budgetPosition.ToPresetPosition();
				preset.PresetPositions.Add(presetPosition);
				// The preset total sums each position's Amount, a different member from the
				// PurchaseAmount or DispositionAmount used by Budget.Amount.
				sumAmount += budgetPosition.Amount;
			}
			preset.AmountAssets = sumAmount;
			preset.PresetDate = BudgetDate;
			return preset;
        }

		protected override void LockObject()
		{
			if (this.Project != null)
			{
				// When the Project denies budget changes, the lock is skipped without any
				// exception; a budget without a Project always runs the base lock.
				if (!this.Project.Permission.BudgetModifyAllowed)
				{
					// silent de-activate 
					return;
				}
			}
			base.LockObject();
		}

		public override Image GetMemberIcon(Size size)
		{
			// Scales the budget icon to the requested size.
			return ImageUtils.ResizeImage(Resources.BusinessObjectIcons.budget_icon, size, true);
		}

		public override string ToString()
		{
			// Returns Name as stored, which can be null.
			return Name;
		}

		public BusinessObjectList<BudgetPosition> Paste(BusinessObjectList<BudgetPosition> items)
		{
			BusinessObjectList<BudgetPosition> clones = new BusinessObjectList<BudgetPosition>();
			// Reads Project.Permission directly, so the budget must have a Project parent; without
			// the permission an empty list is returned and nothing is added.
			if (this.Project.Permission.BudgetModifyAllowed)
			{
				try
				{
					// Adding inside BeginCalculate and EndCalculate runs renumbering and the total
					// refresh once, in finally, even if an add throws.
					this.BeginCalculate();
					clones = items.Copy(this);
					foreach (BudgetPosition position in clones)
					{
						Positions.Add(position);
					}
					// Reading Amount here brings AmountAssets in line with the new sum of
					// positions.
					double amount = this.Amount;
				}
				finally
				{
					this.EndCalculate();
				}
			}
			return clones;
		}

		private Contact _createdBy;
		public Contact CreatedBy
		{
			get
			{
				// Looked up again from the cache whenever the stored contact's id no longer
				// matches CreatedByContactId; with an empty id no lookup is made and whatever is
				// stored is returned.
				if (_createdBy == null || !_createdBy.ContactId.Equals(CreatedByContactId))
				{
					if (CreatedByContactId != Guid.Empty)
						_createdBy = BusinessObjectCache.GetContactById(CreatedByContactId);
				}
				return _createdBy;
			}
		}
		
		private Contact _changedBy;
		public Contact ChangedBy
		{
			get
			{
				// Unlike CreatedBy, a mismatch first stores a blank Contact, so an empty id
				// returns that blank contact instead of null.
				if (_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
				{
					_changedBy = new Contact();
					if (ChangedByContactId != Guid.Empty)
						_changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
				}
				return _changedBy;
			}
		}
		
		public const string CHANGEDBYNAME_PROPERTYNAME = "ChangedByName";
		
		[PromptName("ChangedByName")]
		[MemberVisibility(Section.Grid)]
		public string ChangedByName
		{
			get 
			{
                // Generated types show the fixed label System instead of a contact name.
                if (Type == BudgetTypes.TimeRecord || Type == BudgetTypes.PlannedResourceExpense)
                    return "System";
                
                if (ChangedBy != null)
					return ChangedBy.DisplayName;
				
                return "";
			}
		}
		
		public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";
		
		[PromptName("CreatedByName")]
		[MemberVisibility(Section.Grid)]
		public string CreatedByName
		{
			get 
			{
                // Same rule as ChangedByName: generated types show System.
                if (Type == BudgetTypes.TimeRecord || Type == BudgetTypes.PlannedResourceExpense)
                    return "System";
                
                if (CreatedBy != null)
					return CreatedBy.DisplayName;
				
                return "";
			}
		}

		private string _projectName;
		[MemberVisibility(Section.Export)]
		public string ProjectName
		{
			get
			{
				// Cached after the first read from the parent; a null result is fetched again on
				// the next read.
				if (_projectName == null)
				{
					_projectName = GetParentBusinessObjectName();
				}
				return _projectName;
			}
		}

		private string _projectNumber;
		[MemberVisibility(Section.Export)]
		public string ProjectNumber
		{
			get
			{
				// Cached like ProjectName; a null result is fetched again on the next read.
				if (_projectNumber == null)
				{
					_projectNumber = GetParentBusinessObjectNumber();
				}
				return _projectNumber;
			}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public Project Project
		{
			get
			{
				// Null when the parent is missing or is not a Project; that turns off tracing,
				// total refreshes and the Project position sources.
				return Parent as Project;
			}
		}
		
		
		static IQDataGridViewDefaultLayout _defaultLayout;
		public static IQDataGridViewDefaultLayout DefaultLayout
		{
			get
			{
				// Built once and shared by all budgets: date, name and amount columns with their
				// widths, ascending by type text and then state text, with AmountAssets and
				// BudgetType hidden.
				if (_defaultLayout == null)
				{
					_defaultLayout = new IQDataGridViewDefaultLayout();
					_defaultLayout.AddDefaultColumn(BUDGETDATE_PROPERTYNAME, 50);
					_defaultLayout.AddDefaultColumn(NAME_PROPERTYNAME, 100);
					_defaultLayout.AddDefaultColumn(AMOUNT_PROPERTYNAME, 20);

					_defaultLayout.AddDefaultDirection(BUDGETTYPETEXT_PROPERTYNAME, DirectionTypes.Ascending);
					_defaultLayout.AddDefaultDirection(BUDGETSTATETEXT_PROPERTYNAME, DirectionTypes.Ascending);
					
					_defaultLayout.AddIgnoreColumn(AMOUNTASSETS_PROPERTYNAME);
					_defaultLayout.AddIgnoreColumn(BUDGETTYPE_PROPERTYNAME);
				}
				return _defaultLayout;
			}
		}
		
		static IQDataGridViewFormat _formatColumns;
		public static IQDataGridViewFormat FormatColumns
		{
			get
			{
				// Built once: Amount as currency and the three dates in the locale date format.
				if (_formatColumns == null)
				{
					_formatColumns = new IQDataGridViewFormat();
					_formatColumns.AddColumnFormat(AMOUNT_PROPERTYNAME, ColumnFormats.Currency);
					_formatColumns.AddColumnFormat(BUDGETDATE_PROPERTYNAME, ColumnFormats.LocaleDate);
					_formatColumns.AddColumnFormat(CREATEDDATE_PROPERTYNAME, ColumnFormats.LocaleDate);
					_formatColumns.AddColumnFormat(CHANGEDDATE_PROPERTYNAME, ColumnFormats.LocaleDate);
				}
				return _formatColumns;
			}
		}

        #region IRangeBusinessObject Members

        DateTime IRangeBusinessObject.ProjectPlannedStartDate
        {
            get
            {
                // Range dates are not stored but worked out from the current time; the planned
                // start is always two days before now.
                return DateTime.Now.AddDays(-2);
            }
        }

        DateTime IRangeBusinessObject.ProjectPlannedEndDate
        {
            get
            {
                // Uses the Project's planned end when one exists, otherwise seven days from now.
                if(Project != null && Project.PlannedEndDate.HasValue)
					return Project.PlannedEndDate.Value;
				return DateTime.Now.AddDays(7);
            }
        }

        DateTime IRangeBusinessObject.PlanningStartDate
        {
            get
            {
                // The planning range starts now and, below, ends one day later.
                return DateTime.Now;
            }
        }

        DateTime IRangeBusinessObject.PlanningEndDate
        {
            get
            {
				return DateTime.Now.AddDays(1);
            }
        }

        #endregion
    }
}
