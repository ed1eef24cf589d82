/*
 * Holds the money totals for one project group, or a summary row whose totals are passed in, for
 * display in an overview list. The project-and-group constructors store the budget source and call
 * Update, which fills six running totals from the project's budget positions. Profit, planned
 * profit and their difference are computed on each read from those totals, and the warning members
 * flag a negative difference. Totals change only when Update or UpdateBudgetValues runs, so
 * callers must call one again after budgets change.
 */
using System;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public class OverviewPosition : BusinessObjectBase
    {
        /// <summary>
        /// Decides whether GroupName shows the summary label or the group name, and makes Update
        /// leave the totals untouched.
        /// </summary>
        private bool _isSummary;
        /// <summary>
        /// When true, UpdateBudgetValues sums the project's ReportBudgets instead of its Budgets.
        /// </summary>
        private bool _useReportFilter;
        private string _summaryLabel = "";

        private Project _project;
        private Group _group;

        /// <summary>
        /// A new Guid is drawn for each instance, so two positions for the same project and group
        /// still get different ids.
        /// </summary>
        private Guid _overviewPositionId = Guid.NewGuid();

        public OverviewPosition()
        {
        }

        /// <summary>
        /// Constructor for a summary item. Summary items are used in overview 
        /// and summarize over all other items.
        /// </summary>
        public OverviewPosition(string summaryLabel, double plannedCostsResources, double plannedCostsOther, double activityCosts, double costsOther, 
            double plannedRevenues, double revenues, Project project)
        {
            // A summary row keeps the totals it is given and has no group, so _group stays null
            // here.
            _isSummary = true;

            _summaryLabel = summaryLabel;
            _plannedCostsResources = plannedCostsResources;
            _plannedCostsOther = plannedCostsOther;
            _activityCosts = activityCosts;
            _costsOther = costsOther;
            _plannedRevenues = plannedRevenues;
            _revenues = revenues;
            _project = project;
        }

        public OverviewPosition(Project project, Group group) :this(project, group, false)
        {
        }


        /// <summary>
        /// The filter flag is set before Update runs so the first sum already reads the chosen
        /// budget list.
        /// </summary>
        public OverviewPosition(Project project, Group group, bool useReportFilter)
        {
            // Both are needed because UpdateBudgetValues and GroupName dereference them on
            // non-summary rows.
            if (project == null || group == null)
                throw new ArgumentNullException("project and/or group");

            _project = project;
            _group = group;
            _isSummary = false;
            _useReportFilter = useReportFilter;

            // Totals are filled once here; they do not follow later changes to the project's
            // budgets by themselves.
            Update();
        }


        /// <summary>
        /// Baut Class auf
        /// </summary>
        public void Update()
        {
            // Skipping summary rows keeps the totals passed to the summary constructor, which this
            // method would otherwise recompute.
            if (!IsSummary)
            {
                UpdateBudgetValues();
            }
        }

        /// <summary>
        /// Bezieht die Werte aus den dem Project angehängten Budget-Zeilen und 
        /// summiert sie passend zur Gruppe
        /// </summary>
        public void UpdateBudgetValues()
        {
            // Returns before the reset, so a position without project or group keeps whatever
            // totals it had.
            if (_project == null || _group == null) return;

            // All six totals restart at zero so calling Update again recomputes them instead of
            // adding on top.
            _costsOther = 0;
            _plannedRevenues = 0;
            _plannedCostsOther = 0;
            _revenues = 0;
            _activityCosts= 0;
            _plannedCostsResources = 0;

            foreach (Budget budget in !_useReportFilter ? _project.Budgets : _project.ReportBudgets)
            {
                // Hidden budgets add nothing to any total.
                if (budget.IsHidden) continue;

                foreach (BudgetPosition budgetPos in budget.Positions)
                {
                    // Only positions tagged with this group's id are counted; positions of other
                    // groups are skipped.
                    if (budgetPos.GroupId == _group.GroupId)
                    {
                        // The budget's type picks the total; a type not listed is ignored.
                        // Example: an ActualExpense position of 100 and a TimeRecord position of
                        // 50 give CostsOther 100 and ActivityCosts 50.
                        switch (budget.Type)
                        {
                            case BudgetTypes.ActualExpense:
                                _costsOther += budgetPos.Amount;
                                break;
                            case BudgetTypes.PlannedRevenues:
                                _plannedRevenues += budgetPos.Amount;
                                break;
                            case BudgetTypes.ActualRevenues:
                                _revenues += budgetPos.Amount;
                                break;
                            case BudgetTypes.PlannedExpense:
                                _plannedCostsOther += budgetPos.Amount;
                                break;
                            case BudgetTypes.TimeRecord:
                                _activityCosts += budgetPos.Amount;
                                break;
                            case BudgetTypes.PlannedResourceExpense:
                                _plannedCostsResources += budgetPos.Amount;
                                break;
                        }
                    }
                }
            }
        }

        public const string GROUPNAME_PROPERTYNAME = "GroupName";
        private string _groupName;
        [PromptName(GROUPNAME_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public string GroupName
        {
            // Non-summary rows read the name straight from the group set in the constructor.
            get { return (_isSummary ? _summaryLabel : _group.Name); }
        }


        public bool IsNull
        {
            get
            {
                // True only when every stored and derived amount is exactly zero, compared as
                // doubles.
                return PlannedCostsResources == 0 &&
                    PlannedCostsOther == 0 &&
                    PlannedRevenues == 0 &&
                    PlannedProfit == 0 &&
                    ActivityCosts == 0 &&
                    CostsOther == 0 &&
                    Revenues == 0 &&
                    Profit == 0 &&
                    ProfitDifference == 0;
            }
        }

        public const string PLANNEDCOSTSRESOURCES_PROPERTYNAME = "PlannedCostsResources";
        private double _plannedCostsResources = 0;
        [PromptName(PLANNEDCOSTSRESOURCES_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double PlannedCostsResources
        {
            get { return _plannedCostsResources; }
        }

        public const string PLANNEDCOSTSOTHER_PROPERTYNAME = "PlannedCostsOther";
        private double _plannedCostsOther = 0;
        [PromptName(PLANNEDCOSTSOTHER_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double PlannedCostsOther
        {
            get { return _plannedCostsOther; }
        }

        public const string ACTIVITYCOSTS_PROPERTYNAME = "ActivityCosts";
        private double _activityCosts;
        [PromptName(ACTIVITYCOSTS_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double ActivityCosts
        {
            get { return _activityCosts; }
        }

        public const string COSTSOTHER_PROPERTYNAME = "CostsOther";
        private double _costsOther = 0;
        [PromptName(COSTSOTHER_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double CostsOther
        {
            get { return _costsOther; }
        }

        public const string PLANNEDREVENUES_PROPERTYNAME = "PlannedRevenues";
        private double _plannedRevenues = 0;
        [PromptName(PLANNEDREVENUES_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double PlannedRevenues
        {
            get { return _plannedRevenues; }
        }

        public const string REVENUES_PROPERTYNAME = "Revenues";
        private double _revenues = 0;
        [PromptName(REVENUES_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double Revenues
        {
            get { return _revenues; }
        }

        public const string PLANNEDPROFIT_PROPERTYNAME = "PlannedProfit";
        [PromptName(PLANNEDPROFIT_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double PlannedProfit
        {
            // Example: planned revenues 1000, planned resource costs 300 and other planned costs
            // 200 give a planned profit of 500.
            get { return (PlannedRevenues - (PlannedCostsResources + PlannedCostsOther)); }
        }

        public const string PROFIT_PROPERTYNAME = "Profit";
        [PromptName(PROFIT_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double Profit
        {
            // Example: revenues 800, activity costs 250 and other costs 150 give a profit of 400.
            get { return (Revenues - (ActivityCosts + CostsOther)); }
        }

        public const string PROFITDIFFERENCE_PROPERTYNAME = "ProfitDifference";
        [PromptName(PROFITDIFFERENCE_PROPERTYNAME)]
        [MemberVisibility(Section.Summary)]
        public double ProfitDifference
        {
            // Actual minus planned profit; with the examples above, 400 - 500 = -100.
            get { return (Profit - PlannedProfit); }
        }

        [MemberVisibility(Section.Summary)]
        public string ProjectName
        {
            // A summary row may be built with a null project, so the project members fall back to
            // empty values.
            get { return (_project == null ? string.Empty : _project.Name); }
        }

        [MemberVisibility(Section.Summary)]
        public Guid ProjectId
        {
            get { return (_project == null ? Guid.Empty : _project.ProjectId); }
        }

        [MemberVisibility(Section.Summary)]
        public string ProjectNumber
        {
            get { return (_project == null ? string.Empty : _project.Number); }
        }

        public const string WARNINGINDEX_PROPERTYNAME = "WarningIndex";
        [MemberVisibility(Section.Summary)]
        public int WarningIndex
        {
            get
            {
                // Gives 1 only for a negative difference; a difference of exactly 0 counts as no
                // warning.
                return (ProfitDifference < 0) ? 1 : 0;
            }
        }

        public const string WARNINGINDEXIMAGE_PROPERTYNAME = "WarningIndexImage";
        [PromptName(WARNINGINDEXIMAGE_PROPERTYNAME, WARNINGINDEX_PROPERTYNAME)]
        public Image WarningIndexImage
        {
            get
            {
                // Uses the same test as WarningIndex, so the image and the index always agree.
                return ((ProfitDifference < 0) ? BusinessObjectIcons.Warning : BusinessObjectIcons.Tick);
            }
        }

        [MemberVisibility(Section.Summary)]
        public bool IsSummary
        {
            get { return _isSummary; }
        }

        [ColumnInfo(true, false)]
        public Guid OverviewPositionId
        {
            get { return _overviewPositionId; }
        }
    }
}
