/*
 * Keeps a project's actions and budgets in lazily built, cached lists and wires their list events
 * so that each insert or removal registers the item with DataModel or deletes it, renumbers or
 * numbers it, and writes a trace entry. The project totals (ActivityCostAmount, CostsOther,
 * PlannedRevenues, Revenues, PlannedCostsOther, PlannedCostsResources) are recomputed by
 * UpdateProjectBudgetAmount whenever a budget's amount or state changes, a budget is inserted, or
 * the action budget position list changes. Permission decides what callers see: the cached lists
 * hold every loaded item, and callers get filtered copies or empty lists. Report properties build
 * data only when ReportFields asks for them, and the Budgets getter creates the time-record and
 * planned-resource-expense budgets whenever either is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Xml.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using System.Linq;
using PrineNex.Common.Data;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing a project
    /// </summary>
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, Security.IPermissionObject, Gantt.IGanttModelBusinessObject
    {
        #region Members


        /// <summary>
        /// Gets a list of all actions as a budget position.
        /// </summary>
        /// <value>
        /// The action budget positions.
        /// </value>
        internal BusinessObjectList<BudgetPosition> ActionBudgetPositions
        {
            get
            {
                // Built once and then cached. After that, actions_Inserted and actions_Removed
                // keep it in step with Actions, so it is not rebuilt when Actions changes.
                if (_actionBudgetPositions == null)
                {
                    BusinessObjectList<Action> allActions = new BusinessObjectList<Action>();

                    // With full read permission the project's own Actions list is the source.
                    if (Permission.ActionReadAllowed)
                    {
                        allActions = Actions;
                    }
                    else
                    {
                        // With own-only permission it queries the project's actions performed by
                        // other contacts, newest start first, and then appends the entries of
                        // Actions.
                        if (Permission.MyActionReadAllowed)
                        {
                            lock (DataModel)
                            {
                                Contact currentContact = Contact.CurrentContact;
                                allActions = new BusinessObjectList<Action>(DataModel.GetQueryable<Action>().Where(action => action.ProjectId == ProjectId && action.PerformedByContactId != currentContact.ContactId).OrderByDescending(action => action.StartDateTime), this);

                                allActions.AddRange(Actions);
                            }
                        }
                        else
                        {
                            // Without either permission every action of the project is loaded
                            // straight from the data model, ordered by start time, newest first.
                            lock (DataModel)
                            {
                                allActions = new BusinessObjectList<Action>(DataModel.GetQueryable<Action>().Where(action => action.ProjectId == ProjectId).OrderByDescending(action => action.StartDateTime), this);
                            }
                        }
                    }

                    // Each action is wrapped as an ActionBudgetPosition and the result is ordered
                    // by OrdinalPosition, not by the start-time order of the queries.
                    _actionBudgetPositions = new BusinessObjectList<BudgetPosition>(allActions.Select(a => (BudgetPosition)new ActionBudgetPosition(a)).OrderBy(b => b.OrdinalPosition));
                    // Once these handlers are attached, any later add or remove on the positions
                    // list recomputes the time-record total through UpdateProjectBudgetAmount.
                    _actionBudgetPositions.Inserted += _actionBudgetPositions_Inserted;
                    _actionBudgetPositions.Removed += _actionBudgetPositions_Removed;
                }
                return _actionBudgetPositions;
            }
        }

        /// <summary>
        /// Gets all actions of the project.
        /// </summary>
        /// <returns></returns>
        internal BusinessObjectList<Action> GetAllActions(bool usePermission)
        {
            // The unfiltered list is cached in _allActions. When IsCreated is true no load runs
            // and the list stays empty.
            if (_allActions == null)
            {
                _allActions = new BusinessObjectList<Action>();

                if (!IsCreated)
                {
                    _allActions = DataModel.GetLoader<Action>().Where(action => action.ProjectId == ProjectId);
                }

                _allActions.SetParentBusinessObject(this);
            }

            // Passing usePermission as false returns the full cached list whatever the permissions
            // are.
            if (!usePermission || Permission.ActionReadAllowed)
            {
                return _allActions;
            }

            if (Permission.MyActionReadAllowed)
            {
                Contact contact = Contact.CurrentContact;
                // Own-only permission gets a new list holding only the actions performed by the
                // current contact.
                return new BusinessObjectList<Action>(_allActions.Where(action => action.PerformedByContactId == contact.ContactId));
            }

            // With no action read permission, a new empty list is returned.
            return new BusinessObjectList<Action>();
        }
        #endregion Members

        #region Events Handlers

        private void _actionBudgetPositions_Removed(object sender, ObserverListRemoveEventArgs<BudgetPosition> e)
        {
            // Recomputes ActivityCostAmount from the project's time-record budgets.
            UpdateProjectBudgetAmount(BudgetTypes.TimeRecord);
        }

        /// <summary>
        /// When an 'ActionbudgetPosition' is inserted into '_actionBudgetPositions', the budgets of the actionBudgetPositions have to be calculated again.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ObserverListInsertEventArgs{BudgetPosition}"/> instance containing the event data.</param>
        private void _actionBudgetPositions_Inserted(object sender, ObserverListInsertEventArgs<BudgetPosition> e)
        {
            UpdateProjectBudgetAmount(BudgetTypes.TimeRecord);
        }

        /// <summary>
        /// Events the action of inserting a new action project's actions list.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">The event args.</param>
        void actions_Inserted(object sender, ObserverListInsertEventArgs<Action> e)
        {
            Action action = e.Item;

            // Both numbers are taken from the Actions list at the moment of insertion, and the
            // item takes the project's id and parent.
            action.ConsecutiveNumber = this.Actions.GetNextNumber(a => a.ConsecutiveNumber);
            action.OrdinalPosition = this.Actions.GetNextNumber(a => a.OrdinalPosition);
            action.ProjectId = this.ProjectId;
            action.SetParentBusinessObject(this);
            // Registering with DataModel is what makes the action persist with the project.
            DataModel.Add(action);

            // A trace entry is written only when the inserted action has IsCreated set.
            if (action.IsCreated)
            {
                AddTraceEntry(ACTIONS_PROPERTYNAME, action);
            }
            // The positions list gets a new position only if it has already been built. If not, it
            // will include the action when it is first built.
            if (_actionBudgetPositions != null)
            {
                _actionBudgetPositions.Add(new ActionBudgetPosition(action));
            }
        }

        /// <summary>
        /// Events the action of removing an action from project's actions list.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">The event args.</param>
        void actions_Removed(object sender, ObserverListRemoveEventArgs<Action> e)
        {
            Action action = e.Item;
            // After sorting, OrdinalPosition is rewritten as 0..Count-1 in the sorted order, which
            // closes the gap. For example, positions 0, 1, 3 left after a removal become 0, 1, 2.
            Actions.Sort();
            for (int counter = 0; counter < Actions.Count; counter++)
            {
                Actions[counter].OrdinalPosition = counter;
            }

            // If documents are loaded, each document drops its link to the action. If not, the
            // matching relation rows are deleted directly so no relation keeps pointing at the
            // deleted action.
            if (DocumentsInitialized)
            {
                foreach (Document document in e.Item.Documents.ToList())
                {
                    document.RemoveBusinessObjectLink(action);
                }
            }
            else
            {
                // ToList takes a snapshot, so DocumentObjectRelations can be modified while the
                // loop runs.
                foreach (DocumentObjectRelation documentObjectRelation in DocumentObjectRelations.Where(a => a.ObjectId == action.ActionId).ToList())
                {
                    DataModel.Delete(documentObjectRelation);
                    DocumentObjectRelations.Remove(documentObjectRelation);
                }
            }
            DataModel.Delete(e.Item);

            // The planning and workpackage the action belonged to reset their caches, so they stop
            // relying on the removed action.
            if (action.Planning != null)
            {
                action.Planning.ResetCache();
            }
            if (action.Workpackage != null)
            {
                action.Workpackage.ResetCache();
            }

            // The matching position is found by ActionId. The ?. skips positions that are not
            // ActionBudgetPosition. Removing the position raises _actionBudgetPositions_Removed,
            // which recomputes the time-record total.
            BudgetPosition posToRemove = _actionBudgetPositions != null ? _actionBudgetPositions.FirstOrDefault(p => (p as ActionBudgetPosition)?.ActionId == action.ActionId) : null;

            if (posToRemove != null)
            {
                _actionBudgetPositions.Remove(posToRemove);
            }

            AddTraceEntry(ACTIONS_PROPERTYNAME, action);
        }

        #endregion Event Handlers

        #region Properties

        [MemberVisibility(Section.Report)]
        public List<Action> ReportActions
        {
            get
            {
                // Unless one of these four report fields is requested, each call returns a new
                // empty list and nothing is loaded.
                if (!ReportFields.Contains("project_reportactions") && !ReportFields.Contains("project_reportresources") && !ReportFields.Contains("project_reportplannings") && !ReportFields.Contains("project_reportgroups"))
                {
                    return new List<Action>();
                }

                // The filtered result is computed once and cached in _reportActions, so later
                // filter changes do not affect it.
                if (_reportActions == null)
                {
                    _reportActions = CurrentReportFilter != null ? CurrentReportFilter.Apply(Actions) : new List<Action>(Actions);
                }

                return _reportActions;
            }
        }

        public void UpdateActions()
        {
            try
            {
                // Skips projects with IsCreated set and Actions that are not loaded yet. The flag
                // stops a refresh from starting again while one runs.
                if (IsCreated || !ActionsInitialized || _isActionUpdating)
                {
                    return;
                }

                _isActionUpdating = true;

                DataModel.Refresh(Actions);
            }
            finally
            {
                // The finally block clears the flag even when Refresh throws.
                _isActionUpdating = false;
            }
        }

        /// <summary>
        /// Creates a new action for this project.
        /// </summary>
        /// <returns>The new action.</returns>
        public Action CreateAction()
        {
            Action action = new Action();
            action.ProjectId = ProjectId;
            // The action spans the 15 minutes that end now. At 10:00, for example, it runs from
            // 09:45 to 10:00 and its provision date is 10:00.
            action.EndDateTime = DateTime.Now;
            action.StartDateTime = action.EndDateTime.AddMinutes(-15);
            action.ProvisionDate = action.EndDateTime;
            action.SetGroup(Group.GetDefaultGroup());
            action.SetCreatedInformation();
            action.SetChangeInformation();
            // The action is not added to Actions here. Adding it later raises actions_Inserted,
            // which gives it its numbers and registers it.
            return action;
        }
        [MemberVisibility(Section.Report)]
        public int BudgetCount
        {
            // Counts ReportBudgets, so it is 0 whenever the report does not request budget fields.
            get { return ReportBudgets.Count; }
        }

        /// <summary>
        /// When set, ReportBudgets is limited to this single budget instead of all budgets.
        /// </summary>
        public Budget ActiveBudget { get; set; }

        [MemberVisibility(Section.Report)]
        public List<Budget> ReportBudgets
        {
            get
            {
                if (!ReportFields.Contains("project_reportbudgets") && !ReportFields.Contains("project_overviewpositions") && !ReportFields.Contains("project_reportbudgets_reportbudgetpositions"))
                {
                    return new List<Budget>();
                }

                if (_reportBudgets == null)
                {
                    // The base is either the permission-checked Budgets list or a one-item list
                    // holding ActiveBudget.
                    BusinessObjectList<Budget> budgetsBase = ActiveBudget == null ? Budgets : new BusinessObjectList<Budget> { ActiveBudget };

                    _reportBudgets = CurrentReportFilter != null ? CurrentReportFilter.Apply(budgetsBase) : new List<Budget>(budgetsBase);
                }

                return _reportBudgets;
            }
        }

        [MemberVisibility(Section.Report)]
        public List<OverviewPosition> OverviewPositions
        {
            get
            {
                if (!ReportFields.Contains("project_reportbudgets") && !ReportFields.Contains("project_overviewpositions") && !ReportFields.Contains("project_reportbudgets_reportbudgetpositions"))
                {
                    return new List<OverviewPosition>();
                }

                // Applies the current report filter, while BudgetOverviewPositions does not and
                // skips the report-field check.
                return GetOverviewPositions(true);
            }
        }

        public BusinessObjectList<OverviewPosition> BudgetOverviewPositions
        {
            get
            {
                return GetOverviewPositions(false);
            }
        }

        public BusinessObjectList<Budget> Budgets
        {
            get
            {
                // The raw list is cached in _budgets. Permission is checked only on return, so
                // internal code that reads _budgets sees every budget.
                if (_budgets == null)
                {
                    _budgets = new BusinessObjectList<Budget>();

                    if (!IsCreated)
                    {
                        // A project with IsCreated unset loads its budgets ordered by Name, under
                        // the DataModel lock like the other queries.
                        lock (DataModel)
                        {
                            IQueryable<Budget> innerQuery = DataModel.GetQueryable<Budget>();
                            innerQuery = innerQuery.Where(budget => budget.ProjectId == this.ProjectId).OrderBy(budget => budget.Name);
                            _budgets = new BusinessObjectList<Budget>(innerQuery, this);
                        }
                    }

                    if (_budgets != null)
                    {
                        foreach (Budget budget in _budgets)
                        {
                            // Each loaded budget reports property changes, so changes to its
                            // amount or state update the project totals.
                            budget.PropertyValueChanged += budget_PropertyValueChanged;
                        }
                    }

                    _budgets.Inserted += Budgets_Inserted;
                    _budgets.Removed += Budgets_Removed;
                }

                BudgetState budgetState = BudgetState.GetDefaultBudgetState();

                #region Ensure there is a time recording budget

                // Inserted is detached so this automatic budget skips Budgets_Inserted, which
                // would call Budgets again and write a trace entry. The parent, the DataModel
                // registration and the change handler are set here by hand.
                if (!_budgets.Any(b => b.BudgetType == (int)BudgetTypes.TimeRecord))
                {
                    _budgets.Inserted -= Budgets_Inserted;

                    BudgetTypes type = BudgetTypes.TimeRecord;
                    Contact lastContact = Contact.CurrentContact;

                    // All the dates come from the project's creation time, or from now when it has
                    // none, and both contact ids are the current contact's.
                    Budget timeBudget = new Budget(this)
                    {
                        BudgetType = (int)type,
                        ConsecutiveNumber = _budgets.GetNextNumber(b => b.ConsecutiveNumber),
                        BudgetStateId = budgetState.BudgetStateId,
                        Name = ResourceManager.GetString("BUDGET_TYPE_" + type.ToString().ToUpper()),
                        BudgetDate = this.CreatedDateTime ?? DateTime.Now,
                        CreatedDate = this.CreatedDateTime ?? DateTime.Now,
                        ChangedDate = this.CreatedDateTime ?? DateTime.Now,
                        CreatedByContactId = lastContact.ContactId,
                        ChangedByContactId = lastContact.ContactId
                    };

                    timeBudget.SetParentBusinessObject(this);
                    timeBudget.ProjectId = ProjectId;

                    _budgets.Add(timeBudget);

                    DataModel.Add(timeBudget);
                    timeBudget.PropertyValueChanged += budget_PropertyValueChanged;

                    _budgets.Inserted += Budgets_Inserted;
                }
                #endregion

                #region Ensure there is a resource constraint budget
                // The same steps ensure a planned-resource-expense budget. These two types are the
                // ones that UpdateBudgets does not refresh positions for.
                if (!_budgets.Any(b => b.BudgetType == (int)BudgetTypes.PlannedResourceExpense))
                {
                    _budgets.Inserted -= Budgets_Inserted;

                    BudgetTypes type = BudgetTypes.PlannedResourceExpense;
                    Contact lastContact = Contact.CurrentContact;

                    Budget timeBudget = new Budget(this)
                    {
                        BudgetType = (int)type,
                        ConsecutiveNumber = _budgets.GetNextNumber(b => b.ConsecutiveNumber),
                        BudgetStateId = budgetState.BudgetStateId,
                        Name = ResourceManager.GetString("BUDGET_TYPE_" + type.ToString().ToUpper()),
                        BudgetDate = this.CreatedDateTime ?? DateTime.Now,
                        CreatedDate = this.CreatedDateTime ?? DateTime.Now,
                        ChangedDate = this.CreatedDateTime ?? DateTime.Now,
                        CreatedByContactId = lastContact.ContactId,
                        ChangedByContactId = lastContact.ContactId
                    };

                    timeBudget.SetParentBusinessObject(this);
                    timeBudget.ProjectId = ProjectId;

                    _budgets.Add(timeBudget);
                    DataModel.Add(timeBudget);
                    timeBudget.PropertyValueChanged += budget_PropertyValueChanged;

                    _budgets.Inserted += Budgets_Inserted;
                }

                #endregion

                // The default budgets are created even when the caller may not read budgets. Such
                // callers get an empty list.
                return Permission.BudgetReadAllowed ? _budgets : new BusinessObjectList<Budget>();
            }
        }

        public void UpdateBudgets()
        {
            try
            {

                // Same guard pattern as UpdateActions: no project with IsCreated set, no unloaded
                // budgets, no re-entry.
                if (IsCreated || !BudgetsInitialized || _isBudgetUpdating)
                {
                    return;
                }

                _isBudgetUpdating = true;

                DataModel.Refresh(Budgets);

                foreach (Budget budget in Budgets)
                {
                    // Positions are refreshed only for budgets that are neither time-record nor
                    // planned-resource-expense.
                    if (budget.Type != BudgetTypes.TimeRecord && budget.Type != BudgetTypes.PlannedResourceExpense)
                    {
                        DataModel.Refresh(budget.Positions);
                    }
                }
            }
            finally
            {
                _isBudgetUpdating = false;
            }
        }

        /// <summary>
        /// triggered when a value is changed within budgets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void budget_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            Budget budget = sender as Budget;

            // Only amount and state changes matter. Other property changes are ignored.
            if (e.PropertyName == "Amount" || e.PropertyName == "AmountAssets" || e.PropertyName == "BudgetStateId")
            {
                // Recomputes the project total for the changed budget's type.
                this.UpdateProjectBudgetAmount(budget.Type);

                // For every type except planned resource expense, Lock is called on each of the
                // budget's positions.
                if (budget.BudgetType != (int)BudgetTypes.PlannedResourceExpense)
                {
                    foreach (BudgetPosition position in budget.Positions)
                    {
                        position.Lock();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the Flag, whether the positiond are billed in overview statistics
        /// </summary>
        public void UpdatePositionBilledStatus()
        {
            // Does nothing until Actions is loaded.
            if (!ActionsInitialized)
            {
                return;
            }

            // if exist one not billed, budget status can't be 'BILLED'
            foreach (BudgetPosition position in ActionBudgetPositions)
            {
                // A single unbilled position sets the flag to false.
                if (position.State == BudgetPositionState.NotBilled)
                {
                    AllPositionsBilled = false;
                    return;
                }
            }

            // if there exist no actions => can't be billed at all
            AllPositionsBilled = ActionBudgetPositions.Count > 0;
        }

        public void UpdateProjectBudgetAmount(BudgetTypes type)
        {
            BusinessObjectList<Budget> budgetTypeBudgets = new BusinessObjectList<Budget>();

            // Reading Budgets first makes sure _budgets exists and holds both default budgets. The
            // sum then runs over _budgets, which is not filtered by permission.
            if (IsCreated || BudgetsInitialized)
            {
                BusinessObjectList<Budget> visibleBudgets = this.Budgets;
                budgetTypeBudgets = _budgets;
            }
            else
            {
                // Otherwise the budgets of each type are loaded once and kept in _budgetCache per
                // type. The lock on this keeps two threads from adding the same key.
                lock (this)
                {
                    if (!_budgetCache.TryGetValue(type, out budgetTypeBudgets))
                    {
                        budgetTypeBudgets = DataModel.GetLoader<Budget>().Where(b => b.BudgetType == (int)type && b.ProjectId == ProjectId);
                        budgetTypeBudgets.SetParentBusinessObject(this);
                        _budgetCache.Add(type, budgetTypeBudgets);
                    }
                }
            }

            double amount = 0.0;

            // Adds up the non-hidden budgets of the requested type. For example, time-record
            // budgets of 100 and 50 plus a hidden one of 30 give 150.
            foreach (Budget budget in budgetTypeBudgets)
            {
                if (budget.Type == type && !budget.IsHidden)
                {
                    amount += budget.Amount;
                }
            }

            // Each type writes one project property. Types not listed here leave the properties
            // unchanged.
            switch (type)
            {
                case BudgetTypes.TimeRecord:
                    ActivityCostAmount = amount;
                    break;
                case BudgetTypes.ActualExpense:
                    CostsOther = amount;
                    break;
                case BudgetTypes.PlannedRevenues:
                    PlannedRevenues = amount;
                    break;
                case BudgetTypes.ActualRevenues:
                    Revenues = amount;
                    break;
                case BudgetTypes.PlannedExpense:
                    PlannedCostsOther = amount;
                    break;
                case BudgetTypes.PlannedResourceExpense:
                    PlannedCostsResources = amount;
                    break;
            }
        }

        /// <summary>
        /// Events the action of removing a budget from project's budgets list.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">The event args.</param>
        void Budgets_Removed(object sender, ObserverListRemoveEventArgs<Budget> e)
        {
            // The budget is deleted first, and then its positions are emptied.
            DataModel.Delete(e.Item);

            try
            {
                // Positions are removed from the last index to the first, so earlier indexes do
                // not shift as the list shrinks. The work runs between BeginCalculate and
                // EndCalculate.
                e.Item.BeginCalculate();
                for (int counter = e.Item.Positions.Count - 1; counter >= 0; counter--)
                {
                    e.Item.Positions.RemoveAt(counter);
                }
            }
            finally
            {
                // EndCalculate runs in finally, so the budget leaves calculate mode even if a
                // removal throws.
                e.Item.EndCalculate();
            }

            AddTraceEntry(BUDGETS_PROPERTYNAME, e.Item);
        }

        /// <summary>
        /// Events the action of inserting a new budget into project's budgets list.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">The event args.</param>
        void Budgets_Inserted(object sender, ObserverListInsertEventArgs<Budget> e)
        {
            Budget budget = e.Item;

            if (budget != null)
            {
                // Gives the budget a new number when it has none (0) or when another budget of the
                // same type already uses that number. For example, a second time-record budget #2
                // receives the next free number.
                if (budget.ConsecutiveNumber == 0 || Budgets.Any(bud => bud.BudgetType == budget.BudgetType && budget.BudgetId != bud.BudgetId && bud.ConsecutiveNumber == budget.ConsecutiveNumber))
                {
                    budget.ConsecutiveNumber = this.Budgets.GetNextNumber(b => b.ConsecutiveNumber);
                }
                budget.ProjectId = ProjectId;
                budget.SetParentBusinessObject(this);
                DataModel.Add(budget);
                budget.PropertyValueChanged += budget_PropertyValueChanged;

                // Positions arriving with the budget are registered too, so they persist with it.
                foreach (BudgetPosition position in budget.Positions)
                {
                    DataModel.Add(position);
                }
            }

            UpdateProjectBudgetAmount(e.Item.Type);
            // The trace entry records the budget's id.
            AddTraceEntry(BUDGETS_PROPERTYNAME, e.Item).BusinessObjectId = e.Item.BudgetId;
        }
        #endregion Properties

        #region Methods
        private BusinessObjectList<OverviewPosition> GetOverviewPositions(bool useReportFilter)
        {
            BusinessObjectList<OverviewPosition> positions = new BusinessObjectList<OverviewPosition>();

            // Nothing is built without budget read permission or when no groups are cached.
            if (Permission.BudgetReadAllowed && BusinessObjectCache.Groups.Count > 0)
            {
                double plannedCostsResources = 0.0;
                double plannedCostsOther = 0.0;
                double activityCosts = 0.0;
                double costsOther = 0.0;
                double plannedRevenues = 0.0;
                double revenues = 0.0;

                foreach (Group group in BusinessObjectCache.Groups)
                {
                    // One position is built per cached group, and its six amounts are added to
                    // running totals.
                    OverviewPosition position = new OverviewPosition(this, group, useReportFilter);
                    positions.Add(position);

                    plannedCostsResources += position.PlannedCostsResources;
                    plannedCostsOther += position.PlannedCostsOther;
                    activityCosts += position.ActivityCosts;
                    costsOther += position.CostsOther;
                    plannedRevenues += position.PlannedRevenues;
                    revenues += position.Revenues;
                }

                // The summary row comes last and carries the totals. For example, groups with
                // activity costs 10 and 20 give a total of 30.
                OverviewPosition totalPosition = new OverviewPosition(BudgetOverviewSummaryTitle, plannedCostsResources, plannedCostsOther, activityCosts, costsOther, plannedRevenues, revenues, this);
                positions.Add(totalPosition);
            }

            return positions;
        }

        /// <summary>
        /// Creates and returns a new budget.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        public Budget CreateBudget(BudgetTypes type, BudgetState state)
        {
            // The name suffix is the count of existing budgets of that type plus one. With two
            // planned expense budgets, for example, the name ends in " 3".
            int countOfSameType = Budgets.Count(b => b.Type == type) + 1;

            // The budget is not added to Budgets. Adding it raises Budgets_Inserted, which sets
            // the project id and parent and registers it.
            return new Budget(this)
            {
                BudgetType = (int)type,
                BudgetStateId = state.BudgetStateId,
                ConsecutiveNumber = Budgets.GetNextNumber(b => b.ConsecutiveNumber),
                Name = ResourceManager.GetString("BUDGET_TYPE_" + type.ToString().ToUpper()) + " " + countOfSameType,
                BudgetDate = DateTime.Now,
                CreatedDate = DateTime.Now,
                ChangedDate = DateTime.Now
            };
        }
        #endregion Methods

        #region NotificationConflicts
        /// <summary>
        /// Gets the conflict exclusions.
        /// </summary>
        /// <value>
        /// The conflict exclusions.
        /// </value>
        public List<string> ConflictExclusions
        {
            get
            {
                // The list of property names is built on first access and cached.
                if (_conflicExclusions == null)
                {
                    _conflicExclusions = new List<string>();
                    _conflicExclusions.Add(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME);
                    _conflicExclusions.Add(COMPUTEDPROGRESS_PROPERTYNAME);
                    _conflicExclusions.Add(FIRSTADDITIONALCONTACT_PROPERTYNAME);
                    _conflicExclusions.Add(FIRSTCUSTOMER_PROPERTYNAME);
                    _conflicExclusions.Add(FIRSTMANAGER_PROPERTYNAME);
                    _conflicExclusions.Add(FIRSTPARTNER_PROPERTYNAME);
                    _conflicExclusions.Add(FIRSTTEAMMEMBER_PROPERTYNAME);
                    _conflicExclusions.Add(PLANNEDCOSTSOTHER_PROPERTYNAME);
                    _conflicExclusions.Add(PLANNEDCOSTSRESOURCES_PROPERTYNAME);
                    _conflicExclusions.Add(PLANNEDREVENUES_PROPERTYNAME);
                    _conflicExclusions.Add(ACTIVITYCOSTAMOUNT_PROPERTYNAME);
                    _conflicExclusions.Add(REVENUES_PROPERTYNAME);
                    _conflicExclusions.Add(ALLPOSITIONSBILLED_PROPERTYNAME);
                    _conflicExclusions.Add(LASTCHANGEDBYNAME_PROPERTYNAME);
                    _conflicExclusions.Add(LASTCHANGEDDATETIME_PROPERTYNAME);
                }
                return _conflicExclusions;
            }
        }

        /// <summary>
        /// Only used to send more detailed messages about changed properties
        /// </summary>
        public string ModifyMessage { get; set; }
        #endregion


        public bool HasNotifications
        {
            get
            {
                // True when at least one notification has recipients whose NotifyRequired is set.
                return Notifications.Any(n => n.Recipients.NotifyRequired);
            }
        }
    }
}
