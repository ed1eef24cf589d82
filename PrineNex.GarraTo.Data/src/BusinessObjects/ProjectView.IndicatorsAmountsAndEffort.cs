/*
 * Works out the read-only display values of a project view: two warning flags with their icons,
 * budget amounts and profits, category and contact summaries, custom expands and effort totals in
 * working days. Most values are computed on first read and kept in nullable or null-checked
 * backing fields, so later changes to the underlying data are not seen by the same instance. The
 * figures are drawn from the shared BusinessObjectViewCache returned by Cache, and each one is
 * filtered by ProjectId. The Permission flags decide whether an amount comes back as null and
 * whether an effort total comes back as 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;
using PrineNex.Common.Collections.Generics;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Project
    /// </summary>
    public partial class ProjectView : BusinessObjectBase, IPermissionObject
    {
        /// <summary>
        /// Computed once and cached in _progressIndicator. The three configured checks run in
        /// order, and each one can override the one before it: the project-end check sets the flag,
        /// the planning check can only raise it to true, and the completion check can only lower it
        /// to false. For example, an end date of yesterday with Complete set gives false; the same
        /// end date with Complete unset gives true.
        /// </summary>
        [MemberVisibility(Section.Reading), PromptName("ProgressIndicator")]
        public bool ProgressIndicator
        {
            get
            {
                if (!this._progressIndicator.HasValue)
                {
                    // Starts at false so that the cached result is false when all three checks are
                    // disabled in the configuration.
                    this._progressIndicator = false;

                    // Only the date parts are compared, so a project ending today does not yet
                    // count as late.
                    if (this.Cache.Configuration.GetTimeWarningProjectEndExeededEnabled())
                        this._progressIndicator = this.EndDate.Date < DateTime.Now.Date;

                    // Unlike the end-date check, this compares the full timestamp against now,
                    // including the time of day, and it is skipped when there is no open planning
                    // date.
                    if (this.Cache.Configuration.GetTimeWarningPlanningEndExeededEnabled() && this.FirstNotCompletedPlanningDate.HasValue)
                        this._progressIndicator = this.FirstNotCompletedPlanningDate.Value < DateTime.Now ? true : this._progressIndicator;

                    // Only clears the flag. It is skipped unless StatusProgress has a value, so a
                    // Complete project with no status progress keeps any warning set above.
                    if (this.Cache.Configuration.GetTimeWarningProjectCompleteEnabled() && this.StatusProgress.HasValue)
                        this._progressIndicator = this.Complete ? false : this._progressIndicator;
                }

                // The value is always set by this point; GetValueOrDefault only unwraps it.
                return this._progressIndicator.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the progress indicator image.
        /// </summary>
        /// <value>The progress indicator image.</value>
        [PromptName("ProgressIndicatorImage", "ProgressIndicator")]
        public Image ProgressIndicatorImage
        {
            // Returns null rather than an empty image when there is no progress warning.
            get { return this.ProgressIndicator ? BusinessObjectIcons.Warning : null; }
        }

        /// <summary>
        /// True when the actual profit is below the planned profit. For example, revenues 100,
        /// activity costs 60 and other costs 10 give a profit of 30; planned revenues 120, planned
        /// resource costs 50 and planned other costs 20 give a planned profit of 50; 30 minus 50 is
        /// -20, which is below 0, so the flag is true. The result is cached, including the false
        /// stored when budget reading is not allowed.
        /// </summary>
        [MemberVisibility(Section.Reading), PromptName("BudgetIndicator")]
        public bool BudgetIndicator
        {
            get
            {
                if (!this._budgetIndicator.HasValue)
                    if (this.Permission.BudgetReadAllowed)
                        this._budgetIndicator = (this.Revenues - (this.ActivityCostAmount + this.CostsOther) -
                                                 (this.PlannedRevenues - (this.PlannedCostsResources + this.PlannedCostsOther))) < 0;
                    else
                        this._budgetIndicator = false;

                return this._budgetIndicator.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the budget indicator image.
        /// </summary>
        /// <value>The budget indicator image.</value>
        [PromptName("BudgetIndicatorImage", "BudgetIndicator")]
        public Image BudgetIndicatorImage
        {
            // Like ProgressIndicatorImage, this returns null when the budget is not behind plan.
            get { return this.BudgetIndicator ? BusinessObjectIcons.Warning : null; }
        }

        /// <summary>
        /// Gets the revenues.
        /// </summary>
        /// <value>The revenues.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountRevenues")]
        public double? AmountRevenues
        {
            // Returns null instead of 0 without budget rights, so a caller can tell a hidden
            // amount from a real zero. The Amount properties below follow the same pattern and are
            // recomputed on every read.
            get { return this.Permission.BudgetReadAllowed ? this.Revenues : (double?)null; }
        }

        /// <summary>
        /// Gets the planned revenues.
        /// </summary>
        /// <value>The planned revenues.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountPlannedRevenues")]
        public double? AmountPlannedRevenues
        {
            get { return this.Permission.BudgetReadAllowed ? this.PlannedRevenues : (double?)null; }
        }

        /// <summary>
        /// Gets the other costs.
        /// </summary>
        /// <value>The other costs.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountCostsOther")]
        public double? AmountCostsOther
        {
            get { return this.Permission.BudgetReadAllowed ? this.CostsOther : (double?)null; }
        }

        /// <summary>
        /// Gets the activity costs.
        /// </summary>
        /// <value>The activity costs.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountActivityCosts")]
        public double? AmountActivityCosts
        {
            get
            {
                // Like the planned amounts, this one needs both planning and budget read rights.
                return this.Permission.PlanningReadAllowed && this.Permission.BudgetReadAllowed
                    ? this.ActivityCostAmount
                    : (double?)null;
            }
        }

        /// <summary>
        /// Gets the planned resource costs.
        /// </summary>
        /// <value>The planned resource costs.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountPlannedCostsResources")]
        public double? AmountPlannedCostsResources
        {
            get
            {
                // Planned figures need planning read rights as well as budget read rights.
                return this.Permission.PlanningReadAllowed && this.Permission.BudgetReadAllowed
                           ? this.PlannedCostsResources
                           : (double?)null;
            }
        }

        /// <summary>
        /// Gets the planned other costs.
        /// </summary>
        /// <value>The planned other costs.</value>
        [MemberVisibility(Section.Reading), PromptName("AmountPlannedCostsOther")]
        public double? AmountPlannedCostsOther
        {
            get
            {
                // Same gate as the other planned amounts; the order of the two checks makes no
                // difference.
                return this.Permission.BudgetReadAllowed && this.Permission.PlanningReadAllowed
                    ? this.PlannedCostsOther
                    : (double?)null;
            }
        }

        /// <summary>
        /// Gets the planned profit
        /// </summary>
        [MemberVisibility(Section.Reading), PromptName("AmountPlannedProfit")]
        public double? AmountPlannedProfit
        {
            get
            {
                // Planned revenues minus all planned costs; this is the same planned-profit
                // formula that BudgetIndicator uses.
                return this.Permission.PlanningReadAllowed && this.Permission.BudgetReadAllowed
                          ? this.PlannedRevenues - (this.PlannedCostsResources + this.PlannedCostsOther)
                          : (double?)null;
            }
        }

        /// <summary>
        /// Gets the profit
        /// </summary>
        [MemberVisibility(Section.Reading), PromptName("AmountProfit")]
        public double? AmountProfit
        {
            get
            {
                // Actual profit needs only budget rights, unlike the planned profit, which also
                // needs planning rights.
                return this.Permission.BudgetReadAllowed
                    ? this.Revenues - (this.ActivityCostAmount + this.CostsOther)
                    : (double?)null;
            }
        }

        /// <summary>
        /// Gets the deviation between planned profit and profit
        /// </summary>
        [MemberVisibility(Section.Reading), PromptName("AmountProfitDifference")]
        public double? AmountProfitDifference
        {
            get
            {
                // Negative values mean the project is below plan; with the numbers from
                // BudgetIndicator the result is 30 minus 50, which is -20. It is null whenever
                // either profit is hidden.
                return this.Permission.PlanningReadAllowed && this.Permission.BudgetReadAllowed && this.AmountProfit.HasValue && this.AmountPlannedProfit.HasValue
                           ? this.AmountProfit - this.AmountPlannedProfit
                           : (double?)null;
            }
        }

        /// <summary>
        /// Gets the "full" categories
        /// </summary>
        public BusinessObjectList<ProjectCategoryView> CategoryViews
        {
            get
            {
                // Built on first read from the cache's category relations for this project, sorted
                // by Name, and then kept. A project without categories gets an empty list, which
                // is non-null and is therefore cached too.
                this._categoryViews = this._categoryViews ?? new BusinessObjectList<ProjectCategoryView>(
                    this.Cache.CategoryRelations.Where(relation => relation.ProjectId == this.ProjectId)
                                 .OrderBy(relation => relation.Name));

                return this._categoryViews;
            }
        }

        /// <summary>
        /// Gets the categories
        /// </summary>
        [FieldName("_categories")]
        [MemberVisibility(Section.Advanced), PromptName("Categories")]
        public string Categories
        {
            get
            {
                // A non-empty value stored through the private setter takes precedence. Otherwise
                // the names are joined on each read, for example "Alpha; Beta", and the joined
                // string is not stored.
                if (!string.IsNullOrEmpty(this._categories))
                    return this._categories;

                return string.Join("; ", this.CategoryViews.Select(c => c.Name));
            }
            private set { this._categories = value; }
        }

        /// <summary>
        /// Gets the project contacts wich are reviewers
        /// </summary>
        public BusinessObjectList<ProjectContactView> ReviewerProjectContacts
        {
            get
            {
                // The reviewer list is fetched once and reused on later reads.
                if (this._reviewerProjectContacts == null)
                    this._reviewerProjectContacts = this.GetProjectContacts(ProjectContactType.RequestReviewer);

                return this._reviewerProjectContacts;
            }
        }

        /// <summary>
        /// Gets the project contacts wich are managers
        /// </summary>
        [FieldName("_managerProjectContact")]
        [MemberVisibility(Section.Reading), PromptName("ManagerProjectContact")]
        public string ManagerProjectContact
        {
            get
            {
                // The display names are joined with "; " and stored. A project with no managers
                // yields an empty string, which is non-null, so it is not fetched again.
                if (this._managerProjectContact == null)
                {
                    var list = this.GetProjectContacts(ProjectContactType.Manager);
                    this._managerProjectContact = string.Join("; ", list.Select(c => c.DisplayName));
                }

                return this._managerProjectContact;
            }
        }

        /// <summary>
        /// Gets the project contacts wich are employees
        /// </summary>
        [FieldName("_teamProjectContact")]
        [MemberVisibility(Section.Reading), PromptName("TeamProjectContact")]
        public string TeamProjectContact
        {
            get
            {
                if (this._teamProjectContact == null)
                {
                    // Same pattern as ManagerProjectContact, here for contacts of type Employee.
                    var list = this.GetProjectContacts(ProjectContactType.Employee);
                    this._teamProjectContact = string.Join("; ", list.Select(c => c.DisplayName));
                }

                return this._teamProjectContact;
            }
        }

        /// <summary>
        /// Gets all relations of contacts to this project
        /// </summary>
        public BusinessObjectList<ProjectContactRelation> ContactRelations
        {
            // Not cached: each read filters the cache again and builds a new list, casting each
            // relation to ProjectContactRelation.
            get { return new BusinessObjectList<ProjectContactRelation>(this.Cache.ContactRelations.Where(c => c.ProjectId == this.ProjectId).Select(r => (ProjectContactRelation)r)); }
        }

        /// <summary>
        /// Gets the project contacts wich are partners
        /// </summary>
        [FieldName("_partnerProjectContact")]
        [MemberVisibility(Section.Reading), PromptName("PartnerProjectContact")]
        public string PartnerProjectContact
        {
            get
            {
                if (this._partnerProjectContact == null)
                {
                    // Same lazy join as the other contact strings, here for partners.
                    var list = this.GetProjectContacts(ProjectContactType.Partner);
                    this._partnerProjectContact = string.Join("; ", list.Select(c => c.DisplayName));
                }

                return this._partnerProjectContact;
            }
        }

        /// <summary>
        /// Gets the project contacts wich are customers
        /// </summary>
        [FieldName("_customerProjectContact")]
        [MemberVisibility(Section.Reading), PromptName("CustomerProjectContact")]
        public string CustomerProjectContact
        {
            get
            {
                if (this._customerProjectContact == null)
                {
                    // Same lazy join, here for customers.
                    var list = this.GetProjectContacts(ProjectContactType.Customer);
                    this._customerProjectContact = string.Join("; ", list.Select(c => c.DisplayName));
                }

                return this._customerProjectContact;
            }
        }

        /// <summary>
        /// Gets the project contacts wich are additional contacts
        /// </summary>
        [FieldName("_additionalProjectContact")]
        [MemberVisibility(Section.Reading), PromptName("AdditionalProjectContact")]
        public string AdditionalProjectContact
        {
            get
            {
                if (this._additionalProjectContact == null)
                {
                    // Same lazy join, here for additional contacts.
                    var list = this.GetProjectContacts(ProjectContactType.Additional);
                    this._additionalProjectContact = string.Join("; ", list.Select(c => c.DisplayName));
                }

                return this._additionalProjectContact;
            }
        }

        /// <summary>
        /// Lib. intern. Cache für Effizienzsteigerung.
        /// </summary>
        internal BusinessObjectViewCache Cache
        {
            get
            {
                // The shared DataModel.Cache is reused when it is a BusinessObjectViewCache for
                // Project. Otherwise a new cache is built with this view's IsRecycled and
                // IsArchived flags and published in DataModel.Cache, replacing what was there.
                // Reuse checks only the object type, not those two flags. Once held in _cache, the
                // reference is kept even if DataModel.Cache changes later.
                if (this._cache == null)
                {
                    var businessObjectType = typeof(Project);

                    this._cache = DataModel.Cache as BusinessObjectViewCache;
                    if (this._cache == null || this._cache.BusinessObjectType != businessObjectType)
                    {
                        this._cache = new BusinessObjectViewCache(businessObjectType, this.IsRecycled, this.IsArchived);
                        DataModel.Cache = this._cache;
                    }
                }
                return this._cache;
            }
        }

        /// <summary>
        /// Gets the custom expands of the project.
        /// </summary>
        public override IObserverList CustomExpands
        {
            get
            {
                // Projects that are only created use the base implementation. Others take the
                // cached custom expands whose ObjectId matches this ProjectId. The result is kept
                // after the first read.
                if (this._customExpands == null)
                    if (this.IsCreated)
                    {
                        this._customExpands = base.CustomExpands;
                    }
                    else
                    {
                        var customExpands =
                            this.Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == this.ProjectId);

                        this._customExpands = new BusinessObjectList<CustomExpand>(customExpands);
                    }

                return this._customExpands;
            }
        }

        /// <summary>
        /// Gets the total effort from all time tracking actions.
        /// </summary>
        [MemberVisibility(Section.Main), FieldName("_totalEffortTimeTracking")]
        [PromptName("TotalEffortTimeTracking")]
        public double TotalEffortTimeTracking
        {
            get
            {
                // Sums the hours of every cached action for this project and converts the total
                // with ToWorkingDays. Without action read rights the cached result stays 0, and no
                // action data is read.
                if (!this._totalEffortTimeTracking.HasValue)
                {
                    this._totalEffortTimeTracking = 0;

                    if (this.Permission.ActionReadAllowed)
                    {
                        var actionDuration = this.Cache.ActionDuration.Where(action => action.ProjectId == this.ProjectId);
                        this._totalEffortTimeTracking = this.ToWorkingDays(actionDuration.Sum(action => action.Duration.TotalHours));
                    }
                }

                return this._totalEffortTimeTracking.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the total effort from all planning reservations.
        /// </summary>
        [FieldName("_totalEffort")]
        [PromptName("TotalEffort")]
        public double TotalEffort
        {
            get
            {
                // Covers every cached work package for the project, with no filter on completion
                // or planning, and converts the summed WorkAmount with ToWorkingDays.
                if (!this._totalEffort.HasValue)
                {
                    this._totalEffort = 0;

                    if (this.Permission.PlanningReadAllowed)
                    {
                        var workPackageDurations = this.Cache.WorkPackageDurations.Where(planning => planning.ProjectId == this.ProjectId);
                        this._totalEffort = this.ToWorkingDays(workPackageDurations.Sum(planning => planning.WorkAmount));
                    }
                }

                return this._totalEffort.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the total effort from complete planning reservations.
        /// </summary>
        [FieldName("_totalEffortComplete")]
        [PromptName("TotalEffortComplete")]
        public double TotalEffortComplete
        {
            get
            {
                // Counts only entries whose IsDone is exactly true.
                if (!this._totalEffortComplete.HasValue)
                {
                    this._totalEffortComplete = 0;

                    if (this.Permission.PlanningReadAllowed)
                    {
                        var workPackageDurations = this.Cache.WorkPackageDurations.Where(planning => planning.ProjectId == this.ProjectId && planning.IsDone == true);
                        this._totalEffortComplete = this.ToWorkingDays(workPackageDurations.Sum(planning => planning.WorkAmount));
                    }
                }

                return this._totalEffortComplete.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the total effort from remaining planning reservations.
        /// </summary>
        [FieldName("_totalEffortRemaining")]
        [PromptName("TotalEffortRemaining")]
        public double TotalEffortRemaining
        {
            get
            {
                // Uses IsDone != true, so entries with IsDone false or null both count as
                // remaining. Together with TotalEffortComplete, each work package of the project
                // falls into exactly one of the two totals.
                if (!this._totalEffortRemaining.HasValue)
                {
                    this._totalEffortRemaining = 0;

                    if (this.Permission.PlanningReadAllowed)
                    {
                        var workPackageDurations = this.Cache.WorkPackageDurations.Where(planning => planning.ProjectId == this.ProjectId && (planning.IsDone != true));
                        this._totalEffortRemaining = this.ToWorkingDays(workPackageDurations.Sum(planning => planning.WorkAmount));
                    }
                }

                return this._totalEffortRemaining.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the total planned effort from all planning reservations.
        /// </summary>
        [MemberVisibility(Section.Main), FieldName("_totalEffortPlan")]
        [PromptName("TotalEffortPlan")]
        public double TotalEffortPlan
        {
            get
            {
                // Counts only work packages that are linked to a planning, that is, those with a
                // PlanningId.
                if (!this._totalEffortPlan.HasValue)
                {
                    this._totalEffortPlan = 0;

                    if (this.Permission.PlanningReadAllowed)
                    {
                        var workPackageDurations = this.Cache.WorkPackageDurations.Where(planning => planning.ProjectId == this.ProjectId && planning.PlanningId != null);
                        this._totalEffortPlan = this.ToWorkingDays(workPackageDurations.Sum(planning => planning.WorkAmount));
                    }
                }

                return this._totalEffortPlan.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the total planned effort due from all planning reservations.
        /// </summary>
        [FieldName("_totalEffortPlanDue")]
        [PromptName("TotalEffortPlanDue")]
        public double TotalEffortPlanDue
        {
            get
            {
                if (!this._totalEffortPlanDue.HasValue)
                {
                    this._totalEffortPlanDue = 0;

                    if (this.Permission.PlanningReadAllowed)
                    {
                        // Now is taken once, so every entry is compared against the same instant.
                        // An entry without an EndDateTime falls back to now, and now < now is
                        // false, so it is left out. An entry that ended an hour ago is counted.
                        var now = DateTime.Now;
                        var workPackageDurations =
                            this.Cache.WorkPackageDurations.Where(planning => (planning.ProjectId == this.ProjectId) &&
                                (planning.PlanningId != null) && ((planning.EndDateTime ?? now) < now));

                        this._totalEffortPlanDue = this.ToWorkingDays(workPackageDurations.Sum(planning => planning.WorkAmount));
                    }
                }

                return this._totalEffortPlanDue.GetValueOrDefault();
            }
        }

    }
}
