/*
 * Extends the project business object with four groups of behaviour: change tracing, full-text
 * search, cluster handling, and pasting copied items into the project. Property changes reach
 * AddTraceEntry through the PropertyValueChanged handler or direct internal calls. AddTraceEntry
 * maps each property name, reuses or creates a ProjectTrace, and appends new entries to the shared
 * Trace list. Search walks the selected sections in a fixed order and funnels every object through
 * SearchBusienssObject, which also updates each visited object's IsSearchResult flag. The paste
 * methods copy items into this project only when the matching permission allows it, and return the
 * copies they kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;

using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Windows.Outlook;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
	{
		/// <summary>
		/// Rewrites every document folder path that starts with oldFolderPath so that the prefix
		/// becomes the project's current DocumentFolder value. The AllDocuments, ProjectFavorites
		/// and ProjectRootFolder folders are skipped, and so is any folder with no type. Only the
		/// first occurrence of the prefix is replaced, so a nested repeat of the same text further
		/// down the path stays as it is.
		/// </summary>
		public void ReplaceDocumentFolderPath(string oldFolderPath)
		{
			for (int i = 0; i < DocumentFolders.Count; i++)
			{
				DocumentFolder item = DocumentFolders[i];
				bool bybDocumentFolder = item.DocumentFolderType != null && (item.DocumentFolderType == DocumentFolderType.AllDocuments || item.DocumentFolderType == DocumentFolderType.ProjectFavorites || item.DocumentFolderType == DocumentFolderType.ProjectRootFolder);
				if (!bybDocumentFolder)
				{
					if (item.FolderPath.StartsWith(oldFolderPath))
					{
						item.FolderPath = item.FolderPath.ReplaceFirst(oldFolderPath, DocumentFolder);
					}
				}
			}
		}

        /// <summary>
        /// Setup mode suppresses all tracing. Once the project is created, the handler records a
        /// single "ObjectState" entry and unsubscribes itself, so later property changes no longer
        /// reach the trace through this handler.
        /// </summary>
        private void Project_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			if (IsSetupMode == true)
				return;

			if (IsCreated == true)
			{
				AddTraceEntry("ObjectState");
				PropertyValueChanged -= Project_PropertyValueChanged;
				return;
			}
			
			AddTraceEntry(e.PropertyName);
		}
		internal ProjectTrace AddTraceEntry(string propertyName)
		{
			return AddTraceEntry(propertyName, this);
		}
		internal ProjectTrace AddTraceEntry(string propertyName, object businessObject)
		{
			return AddTraceEntry(propertyName, businessObject, null);
		}
		/// <summary>
		/// Returns the trace entry that was created or updated, or null when nothing is traced.
		/// originalName is what ends up in ChangedField, so the id-to-name mappings below set both
		/// names together.
		/// </summary>
		internal ProjectTrace AddTraceEntry(string propertyName, object businessObject, Guid? businessObjectId)
		{
			var orginalName = propertyName;
			if (IgnoreField(propertyName, businessObject))
				return null;
			ProjectTrace projectTrace = null;
			switch (propertyName)
			{
				// Id properties are traced under their display counterparts. For example, a
				// ClientId change is looked up by reflection as the client number/name property,
				// and that property's value goes into the trace.
				case CLIENTID_PROPERTYNAME:
                    propertyName = CLIENTNUMBERNAME_PROPERTYNAME;
					orginalName = propertyName; 
					break;
				case DIVISIONID_PROPERTYNAME:
                    propertyName = DIVISONNAME_PROPERTYNAME;
					orginalName = propertyName;
					break;
				case PROJECTSTATUSID_PROPERTYNAME:
                    propertyName = PROJECTSTATUSLABEL_PROPERTYNAME;
					orginalName = propertyName;
					break;
				// A collection change raised on the project itself is not traced. For a member
				// Action it is traced as an "ObjectState" change of that action. The Workpackages
				// and Budgets cases below follow the same pattern.
				case ACTIONS_PROPERTYNAME:
					if (businessObject.GetType() == typeof(Project))
						return null;
					if (businessObject.GetType() == typeof(Action))
					{
						propertyName = "ObjectState";
						orginalName = propertyName;
					}
					break;
				case WORKPACKAGES_PROPERTYNAME:
					if (businessObject.GetType() == typeof(Project))
						return null;
					if (businessObject.GetType() == typeof(PlanningReservation))
					{
						propertyName = "ObjectState";
						orginalName = propertyName;
					}
					break;
				case BUDGETS_PROPERTYNAME:
					if (businessObject.GetType() == typeof(Project))
						return null;
					if (businessObject.GetType() == typeof(Budget))
					{
						propertyName = "ObjectState";
						orginalName = propertyName;
					}
					break;
                // The category label keeps a single trace entry, so a repeated change updates the
                // existing entry instead of adding another one.
                case CATEGORYLABEL_PROPERTYNAME:
					projectTrace = Trace.Find(t => t.ChangedField == CATEGORYLABEL_PROPERTYNAME);
					break;
				// Plannings is traced at most once; any later change is dropped while an entry
				// already exists.
				case PLANNINGS_PROPERTYNAME:
					if (Trace.Find(t => t.ChangedField == PLANNINGS_PROPERTYNAME) != null)
						return null;
					break;
				// These date changes are ignored until plannings are initialized, unless a trace
				// for the same field already exists. In that case the existing entry is refreshed.
				case PLANNEDSTARTDATE_PROPERTYNAME:
				case PLANNEDENDDATE_PROPERTYNAME:
				case FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME:
					projectTrace = Trace.Find(t => t.ChangedField == propertyName);
					if (!PlanningsInitialized && projectTrace == null)
						return null;
					break;
				// For a CustomExpand, the existing entry is matched by its expand object and
				// display name, so each custom field keeps its own entry.
				case "Value":
					if (businessObject is CustomExpand)
					{
						var customEntry = businessObject as CustomExpand;
						projectTrace = Trace.Find(t => t.ChangedObject == customEntry.ExpandObject && t.ChangedField == customEntry.DisplayName);
					}
					break;
			}

            // When the (possibly remapped) name is not an instance property of the object's
            // runtime type, nothing is recorded, even if an existing entry was found above.
            PropertyInfo propertyInfo = businessObject.GetType().GetProperty(propertyName, BusinessObjectBindingFlags.InstanceProperties);

            if (propertyInfo != null)
			{
				ProjectTrace newProjectTrace = new ProjectTrace(propertyInfo, businessObject);
				// Existing entry: it is updated in place and not added to Trace again. For a
				// Project category label only ChangedValue is refreshed, by building a temporary
				// trace to read the current value.
				if (projectTrace != null)
				{
					newProjectTrace = projectTrace;
					if (businessObject is Project && propertyName == CATEGORYLABEL_PROPERTYNAME)
					{
                        ProjectTrace temp = new ProjectTrace(propertyInfo, businessObject);
						newProjectTrace.ChangedValue = temp.ChangedValue;
					}
					else
					{
						if (!(businessObject is CustomExpand))
						{
							newProjectTrace.ChangedObject = propertyInfo.ReflectedType.Name;
							newProjectTrace.ChangedField = orginalName;
						}
						else
						{
							var customExpand = businessObject as CustomExpand;
							newProjectTrace.ChangedObject = customExpand.ExpandObject;
							newProjectTrace.ChangedField = customExpand.DisplayName;
							var val = customExpand.GetValue();
							newProjectTrace.ChangedValue = val == null ? string.Empty : val.ToString();
						}
						if (businessObjectId.HasValue)
							newProjectTrace.BusinessObjectId = businessObjectId;
					}
				}
				else
				{
					newProjectTrace = new ProjectTrace(propertyInfo, businessObject);
					newProjectTrace.SetParentBusinessObject(this);
					if (!(businessObject is CustomExpand))
					{
						if (propertyName == PLANNINGS_PROPERTYNAME || propertyName == PLANNEDSTARTDATE_PROPERTYNAME || propertyName == PLANNEDENDDATE_PROPERTYNAME || propertyName == FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME)
						{
							newProjectTrace.ChangedObject = "Planning";
						}
						else
						{
							newProjectTrace.ChangedObject = propertyInfo.ReflectedType.Name;
							newProjectTrace.ChangedField = orginalName;
						}
					}
					else
					{
						var customExpand = businessObject as CustomExpand;
						newProjectTrace.ChangedObject = customExpand.ExpandObject;
						newProjectTrace.ChangedField = customExpand.DisplayName;
						var val = customExpand.GetValue();
						newProjectTrace.ChangedValue = val == null ? string.Empty : val.ToString();
					}
					if (businessObjectId.HasValue)
						newProjectTrace.BusinessObjectId = businessObjectId;
					Trace.Add(newProjectTrace);
				}
				return newProjectTrace;
			}
			return null;
		}
		/// <summary>
		/// Returns true only when the value's exact runtime type has an ignore list that contains
		/// fieldName. A null value, or any type other than Project, is never ignored. The table is
		/// rebuilt on every call.
		/// </summary>
		private bool IgnoreField(string fieldName, object value)
		{
            Hashtable ignoreProperties = new Hashtable();
            ignoreProperties.Add(typeof(Project), new List<string>
			{
                LASTCHANGEDDATETIME_PROPERTYNAME, 
				LASTCHANGEDBYNAME_PROPERTYNAME, 
				ALLPOSITIONSBILLED_PROPERTYNAME, 
				NOTE_PROPERTYNAME, 
				FIRSTMANAGER_PROPERTYNAME, 
				FIRSTTEAMMEMBER_PROPERTYNAME, 
				FIRSTCUSTOMER_PROPERTYNAME, 
				FIRSTPARTNER_PROPERTYNAME, 
				FIRSTADDITIONALCONTACT_PROPERTYNAME, 
				NUMBERPREFIX_PROPERTYNAME,
				NUMBERSUFFIX_PROPERTYNAME,
				NUMBERINCREMENTIAL_PROPERTYNAME,
                COMPUTEDPROGRESS_PROPERTYNAME,
                FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME,
                ACTIVITYCOSTAMOUNT_PROPERTYNAME,
                ISSPSDOCUMENTSTORE_PROPERTYNAME,
				DOCUMENTFOLDER_PROPERTYNAME,
				COSTSOTHER_PROPERTYNAME,
				PLANNEDCOSTSOTHER_PROPERTYNAME,
                PLANNEDCOSTSRESOURCES_PROPERTYNAME
            });
			var type = value != null ? value.GetType() : null;
            return type != null && ignoreProperties.ContainsKey(type) && (ignoreProperties[type] as List<string>).Contains(fieldName);
		}

		/// <summary>
		/// Uses the first-result mode, so the walk stops at the first match instead of scanning
		/// every section.
		/// </summary>
		internal bool HasSearchResults(string searchString)
		{
			var result = Search(searchString, true);
			return result.Count > 0;
		}

		public BusinessObjectList<SearchResult> Search(string searchString)
		{
			return Search(searchString, false);
		}
		/// <summary>
		/// Searches all eight sections.
		/// </summary>
		private BusinessObjectList<SearchResult> Search(string searchString, bool firstResult)
		{
			return Search(searchString, ProjectSections.Manage | ProjectSections.MindMap | ProjectSections.Planning | ProjectSections.TimeTracking | ProjectSections.Document | ProjectSections.Budget | ProjectSections.WorkPackage | ProjectSections.CheckList, firstResult);
		}
		public BusinessObjectList<SearchResult> Search(string searchString, ProjectSections section)
		{
			return Search(searchString, section, false);
		}
		/// <summary>
		/// Sections are always visited in the same fixed order, whatever the order of the flags. In
		/// first-result mode the method returns after the first group that adds anything, so only
		/// the objects visited up to that point have their IsSearchResult flags refreshed. A null
		/// search string yields an empty list and leaves every flag untouched.
		/// </summary>
		private BusinessObjectList<SearchResult> Search(string searchString, ProjectSections section, bool firstResult)
		{
			var ret = new BusinessObjectList<SearchResult>();

			if (searchString == null) return ret;

			//Manage
			if (section.HasFlag(ProjectSections.Manage))
			{
				BusinessObjectList<SearchResult> currentManageResultList = SearchBusienssObject(searchString, this);
				ret.AddRange(currentManageResultList);

				if(ret.Count > 0 && firstResult) return ret;

				if(CurrentDivision != null)
				{
					BusinessObjectList<SearchResult> currentDivisionResultList = SearchBusienssObject(searchString, CurrentDivision);
					ret.AddRange(currentDivisionResultList);

					if(ret.Count > 0 && firstResult) return ret;
				}
				if(CurrentClient != null)
				{
					BusinessObjectList<SearchResult> currentClientResultList = SearchBusienssObject(searchString, CurrentClient);
					ret.AddRange(currentClientResultList);

					if(ret.Count > 0 && firstResult) return ret;
				}

				BusinessObjectList<SearchResult> currentCategoryResultList = SearchBusinessObjects(searchString, Categories);
				ret.AddRange(currentCategoryResultList);
                
                if (ret.Count > 0 && firstResult) return ret;

                BusinessObjectList<SearchResult> currentNoteRelationResultList = SearchBusinessObjects(searchString, NoteRelations);
                ret.AddRange(currentNoteRelationResultList);

                if (ret.Count > 0 && firstResult) return ret;

				// The notes behind the note relations are searched on their own, in addition to
				// the relation objects searched just above.
				foreach (var noteRelation in NoteRelations)
				{
                	if (noteRelation.InnerNote != null)
					{
						BusinessObjectList<SearchResult> currentInnerNoteResultList = SearchBusienssObject(searchString, noteRelation.InnerNote);
						ret.AddRange(currentInnerNoteResultList);

						if(ret.Count > 0 && firstResult) return ret;
					}
				}

				foreach (var contact in GetContacts())
				{
					// Only contacts that are Contact instances are searched; any other kind is
					// passed over.
					var innerContact = contact as Contact;
					if(innerContact != null)
					{
						BusinessObjectList<SearchResult> resultList = SearchBusienssObject(searchString, innerContact);
						ret.AddRange(resultList);

						if(ret.Count > 0 && firstResult) return ret;
					}
				}

			}

			//MindMap modul
			if (section.HasFlag(ProjectSections.MindMap))
			{
				foreach (var mindMap in MindMaps)
				{
					// Both the mind map and all of its nodes are added before the early-exit
					// check, so a first-result search can return several hits from one map.
					var currentMindMapResultList = SearchBusienssObject(searchString, mindMap);
					ret.AddRange(currentMindMapResultList);

					var currentMindMapNodeResultList = SearchBusinessObjects(searchString, mindMap.Nodes);
					ret.AddRange(currentMindMapNodeResultList);

					if (ret.Count > 0 && firstResult) return ret;
				}
			}

            //WorkPackage modul
            if (section.HasFlag(ProjectSections.WorkPackage))
            {

                BusinessObjectList<SearchResult> workPackageResultList = SearchBusinessObjects(searchString, WorkPackages);
                ret.AddRange(workPackageResultList);

                if (ret.Count > 0 && firstResult) return ret;
            }

			//Planning modul
			if (section.HasFlag(ProjectSections.Planning))
			{
				BusinessObjectList<SearchResult> planningResultList = SearchBusinessObjects(searchString, ClusterPlannings);
				ret.AddRange(planningResultList);

				if (ret.Count > 0 && firstResult) return ret;
			}

			//Action modul
			if (section.HasFlag(ProjectSections.TimeTracking))
			{
				var currentActionResultList = SearchBusinessObjects(searchString, new BusinessObjectList<Action>(Actions));
				ret.AddRange(currentActionResultList);

				if (ret.Count > 0 && firstResult) return ret;
			}

			//Document modul
			if (section.HasFlag(ProjectSections.Document))
			{
				BusinessObjectList<SearchResult> currentDocumentResultList = SearchBusinessObjects(searchString, new BusinessObjectList<Document>(Documents));
				ret.AddRange(currentDocumentResultList);

				if (ret.Count > 0 && firstResult) return ret;
			}

			//CheckList
			if (section.HasFlag(ProjectSections.CheckList))
			{
				foreach (var checkList in CheckLists)
				{
					var currentCheckListValueResultList = SearchBusinessObjects(searchString, checkList.Values);
					ret.AddRange(currentCheckListValueResultList);

					if (ret.Count > 0 && firstResult) return ret;
				}
			}
			
			//Budget modul
            if (section.HasFlag(ProjectSections.Budget))
			{
				foreach (var budget in Budgets)
				{
					var currentBudgetResultList = SearchBusienssObject(searchString, budget);
					ret.AddRange(currentBudgetResultList);

					if(ret.Count > 0 && firstResult) return ret;

					// Positions are searched only for budgets whose type is neither
					// PlannedResourceExpense nor TimeRecord.
					if (budget.Type != BudgetTypes.PlannedResourceExpense && budget.Type != BudgetTypes.TimeRecord)
					{
						var currentPositionResultsList = SearchBusinessObjects(searchString, budget.Positions);
						ret.AddRange(currentPositionResultsList);

						if (ret.Count > 0 && firstResult) return ret;
					}
				}
			}

			return ret;
		}

		private BusinessObjectList<SearchResult> SearchBusinessObjects<T >(string searchString, BusinessObjectList<T> businessObjects) where T : BusinessObject
		{
			var ret = new BusinessObjectList<SearchResult>();
			foreach (var bObj in businessObjects)
			{
				BusinessObjectList<SearchResult> tmpResult = SearchBusienssObject(searchString, bObj);
				ret.AddRange(tmpResult);
			}
			return ret;
		}

		/// <summary>
		/// Yields up to one result for the object itself plus one for each matching custom field.
		/// The object's IsSearchResult flag is set to match the outcome, and its custom fields are
		/// searched even when the object already matched. A null object gives an empty list.
		/// </summary>
		private BusinessObjectList<SearchResult> SearchBusienssObject<T>(string searchString, T businessObject) where T : BusinessObject
		{
			var ret = new BusinessObjectList<SearchResult>();
			if (businessObject == null)
				return ret;
			string foundText = businessObject.ContainsString(searchString);

			if (!string.IsNullOrEmpty(foundText))
			{
				var searchResult = new SearchResult();
				searchResult.InnerObject = businessObject;
				searchResult.FoundText = foundText;
				ret.Add(searchResult);
				businessObject.IsSearchResult = true;
			}
			else
			{
				businessObject.IsSearchResult = false;
			}

			BusinessObjectList<SearchResult> tmpResult2 = SearchCustomExpands(searchString, businessObject);
			ret.AddRange(tmpResult2);

			return ret;
		}

		/// <summary>
		/// Each custom field contributes at most one result, taken from the first of its values
		/// that contains the search string. The match is the case-sensitive string.Contains. A
		/// TextList value is checked item by item. A null or empty TextList produces no values, so
		/// that field's IsSearchResult flag is left unchanged. A non-list null value is checked as
		/// an empty string.
		/// </summary>
		private BusinessObjectList<SearchResult> SearchCustomExpands(string searchString, BusinessObject businessObject)
		{
			var ret = new BusinessObjectList<SearchResult>();
			if (businessObject.CustomExpands != null)
			{
				foreach (CustomExpand customExpand in businessObject.CustomExpands)
				{
					object customEntryValue = customExpand.GetValue();
					List<string> customEntryValues = new List<string>();
					if (customExpand.Type != DataTypes.TextList)
						customEntryValues.Add(customEntryValue != null ? customEntryValue.ToString() : string.Empty);
					else
					{
						List<string> values = (List<string>)customEntryValue;
						if (values != null && values.Count > 0)
						{
							customEntryValues.AddRange(values);
						}
					}
					// The flag is cleared after each non-matching value and set on a match, so
					// after the loop it reflects whether any value matched.
					foreach (var value in customEntryValues)
					{
						if (value.Contains(searchString))
						{
							var searchResult = new SearchResult();
							searchResult.InnerObject = customExpand;
							searchResult.FoundText = value;
							customExpand.IsSearchResult = true;
							ret.Add(searchResult);
							break;
						}
						customExpand.IsSearchResult = false;
					}
				}
			}
			return ret;
		}

        /// <summary>
        /// The new cluster is assigned to this project only when adding the project to it succeeds.
        /// Any other result is returned unchanged and leaves Cluster as it was.
        /// </summary>
        public ProjectClusterOperationResults CreateCluster(string name)
        {
            var projectCluster = new ProjectCluster(this)
                                     {
                                         Name = name
                                     };

            var result = projectCluster.AddProject(this);

            if (result == ProjectClusterOperationResults.Success)
            {
                Cluster = projectCluster;
            }

            return result;
        }

        public ProjectClusterOperationResults DeleteCluster()
        {
            if (Cluster != null)
            {
                // Deletion is refused outright when any member project lacks planning-modify
                // permission, so nothing is deleted partially.
                if(Cluster.Relations.Exists(relation => !relation.Project.Permission.PlanningModifyAllowed))
                    return ProjectClusterOperationResults.PermissionDeny;

                DataModel.Delete(Cluster);
                // Walks the relations from last to first so the indexes stay valid if the list
                // shrinks as relations are deleted. Each member project has its summary removed
                // before its relation is deleted.
                for(var index = Cluster.Relations.Count - 1; index >= 0; index--)
                {
                    var relation = Cluster.Relations[index];
                    relation.Project.RemoveProjectSummary();
                    DataModel.Delete(relation);
                }
                Cluster = null;
            }
            // Success is also returned when the project has no cluster.
            return ProjectClusterOperationResults.Success;
        }


        /// <summary>
        /// Without action-modify permission, an empty list is returned and nothing is added. The
        /// returned list holds only the copies that were actually added to Actions.
        /// </summary>
        public BusinessObjectList<Action> PasteActions(BusinessObjectList<Action> items)
        {
            var copies = new BusinessObjectList<Action>();
            if (Permission.ActionModifyAllowed)
            {
                copies = items.Copy(this);
                // Iterating backwards lets a copy be removed from the list without shifting the
                // entries still to be visited.
                for (int i = copies.Count-1; i >= 0; i--)
                {
                    Action action = copies[i];
                    //avoid billing twice
                    action.IsBilled = false;
                    if (!Permission.FreeActionModifyAllowed)
                    {
                        // Users without free-modify rights may only paste actions inside the
                        // configured time window. For example, with a limit of 7 days, any copy
                        // whose start is more than 7 days before now is dropped from the result
                        // and never added.
                        var config = new OtherConfiguration();
                        int timeLimit = config.GetTimeTrackingModifyTimeLimit();
                        var lastAllowedDate = new DateTime(DateTime.Now.Ticks - new TimeSpan(timeLimit, 0, 0, 0).Ticks);
                        if (action.StartDateTime < lastAllowedDate)
                        {
                            copies.Remove(action);
                            continue;
                        }
                    }

                    if (action != null)
                    {
                        action.ProjectId = ProjectId;
                        Actions.Add(action);
                    }
                }
            }
            return copies;
        }

        /// <summary>
        /// With budget-modify permission, all copies are re-pointed to this project and added to
        /// Budgets. Without it, an empty list is returned.
        /// </summary>
        public BusinessObjectList<Budget> PasteBudgets(BusinessObjectList<Budget> items)
        {
            var copies = new BusinessObjectList<Budget>();
            if (Permission.BudgetModifyAllowed)
            {
                copies = items.Copy(this);
                foreach (Budget budget in copies)
                {
                    budget.ProjectId = ProjectId;
                    Budgets.Add(budget);
                }
            }
            return copies;
        }

        /// <summary>
        /// Each item is copied onto a fresh reservation that is bound to this project and data
        /// model before the copy. PlanningId is cleared so the copy is not linked to the source
        /// item's planning.
        /// </summary>
        public BusinessObjectList<PlanningReservation> PasteWorkPackages(BusinessObjectList<PlanningReservation> items)
		{
            var copies = new BusinessObjectList<PlanningReservation>();
            if (Permission.WorkPackageModifyAllowed)
            {
				foreach (var item in items)
				{
					var newItem = new PlanningReservation(this);
					newItem.SetDataModel(DataModel);
					PlanningReservation copy = item.Copy<PlanningReservation>(newItem);
					copy.PlanningId = null;
					copy.ProjectId = ProjectId;
					copies.Add(copy);
					WorkPackages.Add(copy);
				}
            }
			return copies;
		}

		/// <summary>
		/// Every copy is returned and re-pointed to this project, but it is handled according to
		/// its kind. A standard file whose path does not exist on disk is added to Documents
		/// directly, under a lock. A standard file that does exist, and any SPS document, is handed
		/// to copyFunc for the physical copy. A copy of neither kind is only returned.
		/// </summary>
		public BusinessObjectList<Document> PasteDocuments(BusinessObjectList<Document> items, System.Action<BusinessObjectList<Document>> copyFunc)
		{
			var copies = new BusinessObjectList<Document>();
			var storeItems = new BusinessObjectList<Document>();
			if (!Permission.DocumentModifyAllowed)
				return copies;

			copies = items.Copy(this);
			
			foreach (var document in copies)
			{
				document.ProjectId = ProjectId;
				if (document.IsStandardFile == true)
				{
					if (File.Exists(document.FullName) == false)
					{
                        lock (Documents)
						    Documents.Add(document);
					}
					else
					{
						storeItems.Add(document);
					}
				}
				else if (document.IsSPSDocument == true)
					storeItems.Add(document);
			}

			//Copy physical files from one store to another
            copyFunc.Invoke(storeItems);

			return copies;
		}

		/// <summary>
		/// Unbinds the plannings of the project's cluster, if it has one. Without a cluster the
		/// call has no effect.
		/// </summary>
		public void UpdateCluster()
		{
			if (Cluster != null)
				Cluster.UnbindPlannings();
		}

		/// <summary>
		/// Returns null without permission. A positive duration creates a task with that length, so
		/// 90 minutes becomes 90 × 600,000,000 ticks. A duration of zero or less creates a
		/// milestone instead.
		/// </summary>
		public Planning AddPlanning(string displayName, string description, int progress, DateTime startDate, double durationMinutes)
		{
			if (!Permission.PlanningModifyAllowed)
				return null;
			
			var newPlanning = CreatePlanning(durationMinutes > 0, displayName);
			newPlanning.Description = description;
			newPlanning.Progress = progress;

			// A start date of 4501-01-01 leaves the start time and constraint as CreatePlanning
			// set them. Any other date pins the planning to a fixed-date constraint.
			if (startDate != new DateTime(4501, 1, 1))
			{
				newPlanning.StartTime = startDate;
				newPlanning.ConstraintDate = startDate;
				newPlanning.Constraint = ActivityConstraintType.FixedDate;
			}
			if (durationMinutes > 0)
			{
				newPlanning.DurationTicks = TimeSpan.FromMinutes(durationMinutes).Ticks;
			}
			else
				newPlanning.Milestone = true;
			Plannings.Add(newPlanning);
			return newPlanning;
		}
	}
}
