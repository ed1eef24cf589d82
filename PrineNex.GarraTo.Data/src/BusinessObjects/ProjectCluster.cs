/*
 * Links several projects into one cluster through ProjectClusterRelation rows, with the parent
 * Project serving as the active project. Relations is loaded lazily by joining relation rows to
 * their projects. Plannings is built lazily from that: it flattens every related project's
 * plannings, flags those of other projects as External and tags each with its relation's color.
 * GanttModel binds to this list. Event handlers keep the pieces in step: a relation insert or
 * removal drops the cached plannings so they rebuild on next access, and planning inserts and
 * removals in the flat list are mirrored into the owning project's list. AddProject and
 * RemoveProject check permissions, keep ordinal positions contiguous and register changes with
 * DataModel.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;  // For Expression<T>
    using System.Threading.Tasks;  // For Task<T>
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.GarraTo.Data;
    using PrineNex.GarraTo.Data.Gantt;
    using PrineNex.GarraTo.Data.Security;
    using PrineNex.GarraTo.Data.BusinessObjects.Collections;
    using PrineNex.Common.Collections.Generics;
    using PrineNex.Common.Windows.Controls.Utils;

    public partial class ProjectCluster : BusinessObjectBase, IGanttModelBusinessObject
    {
        /// <summary>
        /// Built on the first GanttModel access and reused afterwards.
        /// </summary>
        private SchedulingGanttModel _ganttModel;
        /// <summary>
        /// Null means the value has not been computed yet. Refresh and the relation handlers in
        /// this class do not clear it.
        /// </summary>
        private bool? _planningModifyAllowed;

        public bool PlanningModifyAllowed
        {
            get
            {
                if (_planningModifyAllowed == null)
                {
                    // All returns true for an empty list, so a cluster with no relations counts as
                    // modifiable. Otherwise every related project must allow planning changes.
                    _planningModifyAllowed = Relations.All(relation => relation.Project.Permission.PlanningModifyAllowed);
                }

                return _planningModifyAllowed.Value;
            }
        }

        public Project ActiveProject
        {
            get
            {
                // Null when the parent is missing or is not a Project. Many members below
                // dereference it directly.
                return Parent as Project;
            }
        }

        public SchedulingGanttModel GanttModel
        {
            get
            {
                if (_ganttModel == null)
                {
                    _ganttModel = new SchedulingGanttModel(this);
                    // Binding reads Plannings, which loads Relations and builds the flattened list
                    // if neither exists yet.
                    _ganttModel.DataBind(this.Plannings);
                }

                return _ganttModel;
            }
        }

        private BusinessObjectList<Planning> _plannings;

        public BusinessObjectList<Planning> Plannings
        {
            get
            {
                if (_plannings == null)
                {
                    _plannings = new BusinessObjectList<Planning>();

                    foreach (var relation in Relations)
                    {
                        var project = relation.Project;
                        if (project != null)
                        {
                            foreach (var planning in project.Plannings)
                            {
                                // Only the active project's own plannings stay non-External. Each
                                // planning takes its relation's color so the Gantt view can tell
                                // the projects apart.
                                planning.External = relation.ProjectId != ActiveProject.ProjectId;
                                planning.ClusterColor = relation.Color;
                                _plannings.Add(planning);
                            }
                        }
                    }

                    // The handlers are attached after the list is filled, so the initial Adds do
                    // not run _plannings_Inserted and push plannings back into their projects.
                    _plannings.Removed += _plannings_Removed;
                    _plannings.Inserted += _plannings_Inserted;
                }

                return _plannings;
            }
        }

        private BusinessObjectList<ProjectClusterRelation> _relations;

        public BusinessObjectList<ProjectClusterRelation> Relations
        {
            get
            {
                if (_relations == null)
                {
                    // The load itself runs under a lock on this cluster instance.
                    lock (this)
                    {
                        #region Generated Relation Code
                        // When the active project is absent or not recycled, the join keeps only
                        // projects that are neither archived nor recycled. When the active project
                        // is recycled, null is passed as the project filter instead.
                        Expression<Func<Project, bool>> projectActiveExpression = ActiveProject == null || ActiveProject.IsRecycled != true ? project => !project.IsArchived && project.IsRecycled != true : (Expression<Func<Project, bool>>)null;
                        // Joins relation rows to Project on ProjectId and keeps only rows
                        // belonging to this cluster's id.
                        _relations = DataModel.GetLoader<ProjectClusterRelation>()
                            .Join<Project, Guid>(project => project.ProjectId, cluster => cluster.ProjectId,
                            relation => relation.ProjectClusterId == this.ProjectClusterId,
                            projectActiveExpression);

                        foreach (ProjectClusterRelation r in _relations)
                        {
                            // Each loaded relation gets this cluster as its parent.
                            r.SetParentBusinessObject(this);
                        }
                        #endregion
                    }

                    _relations.Sort();
                    // The handlers are attached after loading and sorting, so the initial rows do
                    // not trigger UnbindPlannings.
                    _relations.Removed += _relations_Removed;
                    _relations.Inserted += _relations_Inserted;
                }

                return _relations;
            }
        }

        /// <summary>
        /// Project start date of the active projects. Setting also all projects from cluster
        /// </summary>
        public DateTime? PlannedStartDate
        {
            get
            {
                return ActiveProject.PlannedStartDate;
            }
            set
            {
                ActiveProject.PlannedStartDate = value;

                // The getter reads only the active project, but the setter also pushes the same
                // value to every related project so the whole cluster shares it.
                // BackwardScheduling and PlannedEndDate follow the same pattern.
                foreach (ProjectClusterRelation relation in Relations)
                {
                    relation.Project.PlannedStartDate = value;
                }
            }
        }

        /// <summary>
        /// Project end date of the active project. Setting also all projects from cluster
        /// </summary>
        public DateTime? PlannedEndDate
        {
            get
            {
                return ActiveProject.PlannedEndDate;
            }
            set
            {
                ActiveProject.PlannedEndDate = value;

                foreach (ProjectClusterRelation relation in Relations)
                {
                    relation.Project.PlannedEndDate = value;
                }
            }
        }

        /// <summary>
        /// Backward scheduling of the active projects. Setting also all projects from cluster
        /// </summary>
        public Boolean BackwardScheduling
        {
            get
            {
                return ActiveProject.BackwardScheduling;
            }
            set
            {
                ActiveProject.BackwardScheduling = value;

                foreach (ProjectClusterRelation relation in Relations)
                {
                    relation.Project.BackwardScheduling = value;
                }
            }
        }


        public BusinessObjectList<PlanningConstraintRelation> PlanningDependencies
        {
            get
            {
                return ActiveProject.PlanningDependencies;
            }
        }

        public BusinessObjectList<PlanningReservation> WorkPackages
        {
            get
            {
                return ActiveProject.WorkPackages;
            }
        }

        public ProjectPermission Permission
        {
            get
            {
                return ActiveProject.Permission;
            }
        }

        internal void Refresh()
        {
            // Order matters: the cluster and its relations are reloaded first. The plannings cache
            // is dropped so its next build uses the refreshed relations. The list is re-sorted,
            // any relation without a cluster is re-parented, and then each project's plannings are
            // reloaded.
            DataModel.Refresh(this);
            DataModel.Refresh(this.Relations);
            UnbindPlannings();
            Relations.Sort();

            foreach (var relation in Relations)
            {
                if (relation.Cluster == null)
                {
                    relation.SetParentBusinessObject(this);
                }

                var project = relation.Project;
                if (project != null)
                {
                    DataModel.Refresh(project.Plannings);
                }
            }
        }

        public ProjectClusterRelation this[Guid projectId]
        {
		    get { return Relations.Find(relation => relation.ProjectId == projectId); }
		}

        void _relations_Inserted(object sender, ObserverListInsertEventArgs<ProjectClusterRelation> e)
        {
            // Dropping the cache makes the next Plannings access include the new project's
            // plannings.
            UnbindPlannings();
        }

        internal void UnbindPlannings()
        {
            // Unsubscribing first stops the discarded list from still mirroring inserts and
            // removals into the projects.
            if (_plannings != null)
            {
                _plannings.Removed -= _plannings_Removed;
                _plannings.Inserted -= _plannings_Inserted;
                _plannings = null;
            }
        }

        private void _relations_Removed(object sender, ObserverListRemoveEventArgs<ProjectClusterRelation> e)
        {
            foreach (var planning in Plannings)
            {
                // Removes dependencies that cross the boundary of the removed project. Plannings
                // of other projects lose dependencies whose source is in that project, and that
                // project's own plannings lose dependencies whose source is elsewhere. For
                // example, removing project B cuts A←B and B←A links but keeps B←B.
                var deps = planning.ProjectId != e.Item.ProjectId ? planning.FromDependencies.FindAll(d => d.FromPlanning != null && d.FromPlanning.ProjectId == e.Item.ProjectId) :
                    planning.FromDependencies.FindAll(d => d.FromPlanning != null && d.FromPlanning.ProjectId != e.Item.ProjectId);

                // The matches are collected first with FindAll and then removed one by one from
                // FromDependencies.
                for (var i = deps.Count - 1; i >= 0; i--)
                {
                    planning.FromDependencies.Remove(deps[i]);
                }
            }

            // The cache is dropped here as well, so the removed project's plannings are gone on
            // the next rebuild.
            if (_plannings != null)
            {
                _plannings.Removed -= _plannings_Removed;
                _plannings.Inserted -= _plannings_Inserted;
                _plannings = null;
            }
        }

        private void _plannings_Inserted(object sender, ObserverListInsertEventArgs<Planning> e)
        {
            var project = e.Item.Project;
            // A planning is added only if its project does not already contain it, so plannings
            // already in the project are not added twice.
            if (project != null && !project.Plannings.Contains(e.Item.PlanningId))
            {
                // A top-level planning is placed under the project's first grouping planning, if
                // the project has one.
                if (e.Item.ParentPlanningId == null)
                {
                    // Only the first planning with IsProjectGrouping is used.
                    var planningGroup = project.Plannings.Where(planning => planning.IsProjectGrouping).FirstOrDefault();
                    if (planningGroup != null)
                    {
                        e.Item.ParentPlanningId = planningGroup.PlanningId;
                    }
                }
                project.Plannings.Add(e.Item);
            }
        }

        private void _plannings_Removed(object sender, ObserverListRemoveEventArgs<Planning> e)
        {
            // Removing a project summary from the flat list takes the whole project out of the
            // cluster instead of deleting a single planning.
            if (e.Item.IsProjectSummary)
            {
                RemoveProject(e.Item.ProjectId);
                return;
            }

            var project = e.Item.Project;
            if (project != null && project.Plannings.Contains(e.Item.PlanningId))
            {
                project.Plannings.Remove(e.Item);
            }
        }

        public ProjectClusterOperationResults AddProject(Guid projectId)
        {
            // Returns Other when no project is found for the id.
            Project project = DataModel.GetLoader<Project>().LoadSingle(projectId);

            if (project != null)
            {
                return AddProject(project);
            }

            return ProjectClusterOperationResults.Other;
        }

        public ProjectClusterOperationResults AddProject(Project project)
        {
            // The checks run in order and the first failure decides the result. For example, a
            // project already in another cluster with the opposite scheduling direction returns
            // ProjectAlreadyClustered, not SchedulingDirectionMismatch.
            if (project.Cluster != null)
            {
                return ProjectClusterOperationResults.ProjectAlreadyClustered;
            }

            if (!project.Permission.PlanningModifyAllowed || !ActiveProject.Permission.PlanningModifyAllowed)
            {
                return ProjectClusterOperationResults.PermissionDeny;
            }

            // Every project in a cluster must schedule in the same direction as the active
            // project.
            if (project.BackwardScheduling != this.ActiveProject.BackwardScheduling)
            {
                return ProjectClusterOperationResults.SchedulingDirectionMismatch;
            }

            var existingRelation = Relations.Find(r => r.ProjectId == project.ProjectId);
            if (existingRelation == null)
            {
                // OrdinalPosition equal to the current count appends the relation at the end: with
                // relations at positions 0 to 2, the new one gets 3. The color is a random theme
                // color stored as an ARGB int.
                var relation = new ProjectClusterRelation(this)
                {
                    Project = project,
                    ProjectId = project.ProjectId,
                    ProjectClusterId = ProjectClusterId,
                    OrdinalPosition = Relations.Count,
                    Color = GalleryUtils.GetRandomThemeColor().ToArgb()
                };

                project.Cluster = this;
                // GanttModel is read here, before the relation is added, so it may build Plannings
                // from the existing relations. The Relations.Add below then drops that cache
                // through _relations_Inserted.
                project.CreateProjectSummary(this.GanttModel, relation.OrdinalPosition);
                project.Lock();
                Relations.Add(relation);
                // Both the new relation and the changed project are registered with DataModel.
                DataModel.Add(relation);
                DataModel.Add(project);
                return ProjectClusterOperationResults.Success;
            }

            return ProjectClusterOperationResults.Other;
        }

        public void RemoveProject(Project project)
        {
            if (project != null)
            {
                RemoveProject(project.ProjectId);
            }
        }

        public ProjectClusterOperationResults RemoveProject(Guid projectId)
        {
            var relation = Relations.Find(r => r.ProjectId == projectId);
            if (relation != null)
            {
                var project = relation.Project;

                // The permission check runs before anything changes, so a denial leaves the
                // cluster untouched.
                if (!AllowRemoveProject(relation))
                {
                    return ProjectClusterOperationResults.PermissionDeny;
                }
                project.RemoveProjectSummary();
                // Removing the relation runs _relations_Removed, which strips cross-project
                // dependencies and drops the plannings cache.
                Relations.Remove(relation);
                DataModel.Delete(relation);

                // Renumbers the remaining relations so positions stay contiguous: removing
                // position 1 from 0 to 3 leaves 0, 1, 2.
                for (var i = 0; i < Relations.Count; i++)
                {
                    Relations[i].OrdinalPosition = i;
                }

                if (Relations.Count == 0)
                {
                    // When the last relation is gone, the cluster is deleted through the active
                    // project and that result is returned, before the Cluster reset below.
                    return this.ActiveProject.DeleteCluster();
                }

                project.Cluster = null;
                return ProjectClusterOperationResults.Success;
            }

            return ProjectClusterOperationResults.Other;
        }

        /// <summary>
        /// Prüft, ob die zu entfernende Relation entfernt werden darf.
        /// </summary>
        /// <param name="relation">Die Beziehung.</param>
        /// <returns></returns>
        private bool AllowRemoveProject(ProjectClusterRelation relation)
        {
            // Removal is refused when the project itself cannot be modified.
            if (!relation.Project.Permission.PlanningModifyAllowed)
            {
                return false;
            }
            
            foreach (var planning in Plannings)
            {
                // Also refused when a dependency that _relations_Removed would cut involves a
                // project the user cannot modify. For other projects' plannings, that is a link
                // from the removed project whose target project is locked. For the removed
                // project's own plannings, it is a link whose source project is locked.
                var deps = planning.ProjectId != relation.ProjectId
                    ? planning.FromDependencies.FindAll(
                        d => d.FromPlanning != null && d.FromPlanning.ProjectId == relation.ProjectId && !d.ToPlanning.Project.Permission.PlanningModifyAllowed)
                    : planning.FromDependencies.FindAll(
                        d => d.FromPlanning != null && d.FromPlanning.ProjectId != relation.ProjectId && !d.FromPlanning.Project.Permission.PlanningModifyAllowed);

               if (deps.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }

        public bool MoveRelationDown(ProjectClusterRelation relation)
        {
            // Reorders by OrdinalPosition. The result comes from the list's MoveDown;
            // MoveRelationUp works the same way through MoveUp.
            return Relations.MoveDown(relation, r => r.OrdinalPosition);
        }

        public bool MoveRelationUp(ProjectClusterRelation relation)
        {
            return Relations.MoveUp(relation, r => r.OrdinalPosition);
        }
    }
}
