/*
 * Copies one project's dependent records into another project and re-links their cross-references.
 * Each copied object is added to the target project's data model, and its new primary key is
 * recorded in a map keyed by the source object's key. Copies run in a fixed chain: note, category
 * and contact relations; budgets; mind maps, then plannings, snapshots, work packages and actions;
 * then documents and checklists. The order matters because later steps look up earlier steps' new
 * keys through GetMapping. A reference that was never mapped turns into null, or the related
 * record is dropped.
 */
using System;
using System.Collections.Generic;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;

namespace PrineNex.GarraTo.Data.Utils
{
    internal class CopyUtils
    {

        /// <summary>
        /// Maps a source primary key to the primary key of its copy. It is shared by every copy
        /// step of one CopyProjectItems run.
        /// </summary>
        private Dictionary<Guid, Guid> _mapping;
        /// <summary>
        /// Creates the dictionary on first access, so code can read it right after CopyProjectItems
        /// has set the field to null.
        /// </summary>
        protected Dictionary<Guid, Guid> Mapping
        {
            get 
            {
                if (_mapping == null)
                {
                    _mapping = new Dictionary<Guid,Guid>();
                }
                return _mapping;
            }
        }


        /// <summary>
        /// Kopiert die Objekte des Quell-<see cref="Project"/>-Objektes in das Ziel-<see cref="Project"/>-Objekt.
        /// </summary>
        /// <param name="targetProject">Zielprojekt</param>
        /// <param name="sourceProject">Quellprojekt</param>
        public static void CopyProjectRelations(Project targetProject, Project sourceProject)
        {
            // Uses a fresh instance for each call, so key maps from different project copies are
            // never mixed.
            CopyUtils copyHelper = new CopyUtils();
            copyHelper.CopyProjectItems(targetProject, sourceProject);
        }

        public void CopyProjectItems(Project targetProject, Project sourceProject)
        {
            // Does nothing if either project is null.
            if (sourceProject != null && targetProject != null)
            {
                // Clears the map so that keys from an earlier run on the same instance cannot
                // re-link this copy.
                _mapping = null;
                targetProject.InitializeLazyLoadProperties();
                var targetModel = targetProject.DataModel;

                //Referenzen kopieren;
                foreach (var reference in sourceProject.NoteRelations)
                {
                    var newReference = reference.Copy<ProjectNoteRelation>(new ProjectNoteRelation(targetProject));
                    newReference.ProjectId = targetProject.ProjectId;
                    newReference.SetParentBusinessObject(targetProject);
                    targetModel.Add(newReference);
                    AddMapping(newReference);
                }

                //Kategorien kopieren
                foreach (var category in sourceProject.Categories)
                {
                    // Categories themselves are not duplicated: each new relation row links the
                    // target project to the same CategoryId the source used.
                    var categoryRelation = new ProjectCategoryRelation();
                    categoryRelation.ProjectId = targetProject.ProjectId;
                    categoryRelation.CategoryId = category.CategoryId;
                    targetModel.Add(categoryRelation);
                    AddMapping(categoryRelation);
                }

                //Kontakte kopieren
                foreach (var projectContactRelation in sourceProject.ContactRelations)
                {
                    var newProjectContactRelation = projectContactRelation.Copy<ProjectContactRelation>(new ProjectContactRelation(targetProject));
                    newProjectContactRelation.ProjectId = targetProject.ProjectId;
                    targetModel.Add(newProjectContactRelation);
                    AddMapping(newProjectContactRelation);
                }


                // Budgets and mind maps are copied before documents and checklists, so those later
                // steps can find their new keys in the map.
                CopyBudgets(targetModel, targetProject, sourceProject);

                CopyMindMaps(targetModel, targetProject, sourceProject);

                //Dokumentenverknüpfungen kopieren
                CopyDocuments(targetModel, targetProject, sourceProject);

                //Checklisten
                CopyCheckList(targetModel, targetProject, sourceProject);
            }
        }

        private void CopyCheckList(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            foreach (var checkList in sourceProject.CheckLists.Copy(targetProject))
            {
                checkList.ProjectId = targetProject.ProjectId;
                checkList.SetParentBusinessObject(targetProject);
                targetModel.Add(checkList);
                AddMapping(checkList);

                // Only related objects whose target was copied and mapped are re-pointed and added
                // to the model. An object whose RelatedObjectId has no map entry is not added.
                foreach (var relObj in checkList.ReleatedObjects)
                {
                    var newPrimaryKeyValue = GetMapping(relObj.RelatedObjectId);
                    if (newPrimaryKeyValue != null)
                    {
                        relObj.RelatedObjectId = newPrimaryKeyValue.Value;
                        relObj.ProjectId = targetProject.ProjectId;
                        targetModel.Add(relObj);
                    }
                }
            }
        }

        /// <summary>
        /// Kopiert die Dokumentenverknüpfungen eines <see cref="Project"/>-Objektes inkl. Kindobjekten.
        /// </summary>
        /// <param name="targetModel"></param>
        /// <param name="targetProject"></param>
        /// <param name="sourceProject"></param>
        private void CopyDocuments(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            foreach (var item in sourceProject.Documents.Copy(targetProject))
            {
                item.ProjectId = targetProject.ProjectId;
                item.SetParentBusinessObject(targetProject);
                targetModel.Add(item);
                AddMapping(item);

                //   #VERKNÜPFUNG BEHANDELN
                for (Int32 i = item.ObjectRelations.Count - 1; i >= 0; i--)
                {
                    var objectRelation = item.ObjectRelations[i];
                    // A relation whose ObjectId was not copied by an earlier step is removed from
                    // the document copy, not kept pointing at the source project.
                    var newPrimaryKeyValue = GetMapping(objectRelation.ObjectId);

                    if (newPrimaryKeyValue != null)
                    {
                        objectRelation.ObjectId = newPrimaryKeyValue.Value;
                        objectRelation.ProjectId = targetProject.ProjectId;
                    }
                    else
                    {
                        item.ObjectRelations.RemoveAt(i);
                    }
                }
            }
        }

        private void CopyBudgets(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            foreach (var budget in sourceProject.Budgets.Copy(targetProject))
            {
                budget.ProjectId = targetProject.ProjectId;
                budget.SetParentBusinessObject(targetProject);
                targetModel.Add(budget);
                AddMapping(budget);

                foreach (var budgetPosition in budget.Positions)
                {
                    // Points each position at the copied budget's own BudgetId and parent, so
                    // positions follow their new budget.
                    budgetPosition.BudgetId = budget.BudgetId;
                    budgetPosition.SetParentBusinessObject(budget);
                    targetModel.Add(budgetPosition);
                    // Records the position so later copies can re-link to it.
                    AddMapping(budgetPosition);
                }
            }
        }

        private void CopyMindMaps(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            foreach (var mindMap in sourceProject.MindMaps)
            {
                var newMindMap = mindMap.Copy<MindMap>(new MindMap(targetProject));
                newMindMap.ProjectId = targetProject.ProjectId;
                newMindMap.SetParentBusinessObject(targetProject);
                targetModel.Add(newMindMap); 
                AddMapping(newMindMap);

                // Holds source-to-copy node IDs for this mind map only. Parent links are resolved
                // against it before nodes are added to the model.
                Dictionary<Guid, Guid> mindmapNodeIdMapping = new Dictionary<Guid, Guid>();

                var nodes = new BusinessObjectList<MindMapNode>();
                foreach (var node in mindMap.Nodes)
                {
                    var newNode = node.Copy<MindMapNode>(new MindMapNode(newMindMap));
                    newNode.MindMapId = newMindMap.MindMapId;
                    nodes.Add(newNode);

                    // Dictionary.Add throws if a mind map lists the same source node ID twice.
                    mindmapNodeIdMapping.Add(node.MindMapNodeId, newNode.MindMapNodeId);
                    AddMapping(newNode);
                }

                // Runs as a second pass because a node's parent may come later in Nodes. A
                // ParentNodeId missing from this mind map's nodes keeps its source value.
                foreach (var node in nodes)
                {
                    if (node.ParentNodeId != null && mindmapNodeIdMapping.ContainsKey(node.ParentNodeId.Value))
                    {
                        node.ParentNodeId = mindmapNodeIdMapping[node.ParentNodeId.Value];
                    }

                    targetModel.Add(node);
                }
            }

            // Plannings are copied only after every mind map node is mapped, because planning and
            // work package node references are resolved through GetMapping.
            CopyPlannings(targetModel, targetProject, sourceProject);
        }

        private void CopyPlannings(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            try
            {
                foreach (var pl in sourceProject.Plannings)
                {
                    // Gives each source planning an empty work-package list while CopyPlannings
                    // runs. Work packages are copied separately in CopyWorkPackages.
                    pl._workPackages = new BusinessObjectList<PlanningReservation>();
                }
                foreach (var planning in sourceProject.Plannings.CopyPlannings(targetProject, false))
                {
                    planning.ProjectId = targetProject.ProjectId;
                    planning.SetParentBusinessObject(targetProject);
                    targetModel.Add(planning); 
                    AddMapping(planning);

                    if (planning.MindMapNodeId.HasValue)
                    {
                        // Becomes null if the referenced node was not copied, because GetMapping
                        // returns null for unknown keys.
                        planning.MindMapNodeId = GetMapping(planning.MindMapNodeId.Value);
                    }
                }

                // Snapshots and work packages run after the plannings are mapped, so
                // OriginalPlanningId and PlanningId can be translated.
                CopySnapshots(targetModel, targetProject, sourceProject);

                CopyWorkPackages(targetModel, targetProject, sourceProject);        
            }
            finally
            {
                // Resets the field to null even when copying throws, so the source plannings do
                // not keep the empty list.
                foreach (var pl in sourceProject.Plannings)
                {
                    pl._workPackages = null;
                }
            }
        }

        private void CopySnapshots(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            foreach (var planningSnapshot in sourceProject.PlanningSnapshots)
            {
                var newPlanningSnapshot = planningSnapshot.Copy<PlanningSnapshot>(new PlanningSnapshot(targetProject));
                newPlanningSnapshot.ProjectId = targetProject.ProjectId;
                foreach (var planning in newPlanningSnapshot.Plannings)
                {
                    planning.ProjectId = targetProject.ProjectId;
                    if (planning.OriginalPlanningId != null)
                    {
                        // Becomes null if the original planning has no entry in the map.
                        planning.OriginalPlanningId = GetMapping(planning.OriginalPlanningId.Value);
                    }
                }

                targetModel.Add(newPlanningSnapshot);
            }
        }

        private void CopyWorkPackages(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
            // Renumbers statuses densely in source enumeration order. For example, source
            // positions 3, 7 and 9 become 0, 1 and 2.
            int counter = 0;
            foreach (var planningReservationStatus in sourceProject.WorkPackageStatuses)
            {
                var newPlanningReservationStatus = planningReservationStatus.Copy<PlanningReservationStatus>();
                newPlanningReservationStatus.ProjectId = targetProject.ProjectId;
                newPlanningReservationStatus.OrdinalPosition = counter;
                counter++;
                targetModel.Add(newPlanningReservationStatus);
                AddMapping(newPlanningReservationStatus);
            }

            foreach (var planningReservation in sourceProject.WorkPackages)
            {
                var newPlanningReservation = planningReservation.Copy<PlanningReservation>(new PlanningReservation(targetProject));
                newPlanningReservation.ProjectId = targetProject.ProjectId;
                newPlanningReservation.SetParentBusinessObject(targetProject);

                Guid newPlanningReservationStatusId;
                // A work package whose status was not mapped is skipped entirely: it is neither
                // added nor mapped. An action that refers to it then gets a null
                // PlanningReservationId.
                if (Mapping.TryGetValue(planningReservation.PlanningReservationStatusId, out newPlanningReservationStatusId))
                {
                    newPlanningReservation.PlanningReservationStatusId = newPlanningReservationStatusId;
                    if (newPlanningReservation.PlanningId != null)
                    {
                        newPlanningReservation.PlanningId = GetMapping(newPlanningReservation.PlanningId.Value);
                    }
                    if (newPlanningReservation.MindMapNodeId != null)
                    {
                        newPlanningReservation.MindMapNodeId = GetMapping(planningReservation.MindMapNodeId.Value);
                    }

                    targetModel.Add(newPlanningReservation);
                    AddMapping(newPlanningReservation);
                }
            }  
            // Actions come last in this chain because they refer to work packages through
            // PlanningReservationId.
            CopyActions(targetModel, targetProject, sourceProject);
        }

        private void CopyActions(PrineNex.Common.Data.IDataModel targetModel, Project targetProject, Project sourceProject)
        {
           
            foreach (var action in sourceProject.Actions.Copy(targetProject))
            {
                action.ProjectId = targetProject.ProjectId;
                action.SetParentBusinessObject(targetProject);

                if (action.PlanningReservationId != null)
                {
                    // Becomes null when the referenced work package was skipped or not copied.
                    action.PlanningReservationId = GetMapping(action.PlanningReservationId.Value);
                }

                if (action.PhaseId != null)
                {
                    // Translated through the same shared map; it becomes null when no copied
                    // object had this source key.
                    action.PhaseId = GetMapping(action.PhaseId.Value);
                }

                targetModel.Add(action);
                AddMapping(action);
            }
        }

        /// <summary>
        /// Returns the new key for a source key, or null when that key was never recorded, so
        /// callers can tell "not copied" apart from a real Guid.
        /// </summary>
        private Guid? GetMapping(Guid originalPrimaryKeyValue)
        {
            Guid currentGuid = Guid.Empty;
            if (Mapping.TryGetValue(originalPrimaryKeyValue, out currentGuid))
            {
                return currentGuid;
            }

            return null;
        }

        /// <summary>
        /// Records the copy's key under the key it was copied from. When two copies report the same
        /// original key, the first entry wins and later ones are ignored.
        /// </summary>
        private void AddMapping(BusinessObjectBase copyItem)
        {
            var originalPK = copyItem.GetOriginalPrimaryKeyValue();
            if (!Mapping.ContainsKey(originalPK))
            {
                Mapping.Add(originalPK, copyItem.PrimaryKeyValue);
            }
        }

    }
}
