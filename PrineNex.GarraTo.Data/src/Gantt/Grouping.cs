/*
 * Builds display entries that pair a planning name with its planning id, and looks up a Planning
 * from an optional id. GetGroupingListWithLevelShift turns a flat planning list into entries whose
 * display name is indented by the planning's level, so the list can show a hierarchy. The two Find
 * methods map a selected entry's PlanningId back to a Planning, either through a scheduling model
 * or through a plain list.
 */
namespace PrineNex.GarraTo.Data.Gantt
{
    using PrineNex.GarraTo.Data.BusinessObjects;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Grouping
    {
        // Fields
        private string _displayName;
        private Guid? _planningId;
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        public const string PLANNINGID_PROPERTYNAME = "PlanningId";

        // Methods
        public Grouping(string displayName, Guid? planningId)
        {
            this.DisplayName = displayName;
            this.PlanningId = planningId;
        }

        /// <summary>
        /// Returns null when planningId has no value, without touching ganttModel; otherwise it
        /// returns whatever FindPlanning gives for the id.
        /// </summary>
        public static Planning FindSelectedPlanningInGanttModel(Guid? planningId, SchedulingBaseModel ganttModel)
        {
            Planning result = null;
            if (planningId.HasValue)
            {
                result = ganttModel.FindPlanning(planningId.Value);
            }
            return result;
        }

        /// <summary>
        /// Linear scan that returns the first planning whose PlanningId equals the id, or null when
        /// there is no match or the list is empty.
        /// </summary>
        public static Planning FindSelectedPlanningInPlanningList(Guid? planningId, List<Planning> planningList)
        {
            Planning selectedPlanning = null;
            foreach (Planning planning in planningList)
            {
                // The HasValue check sits inside the loop, so a null id still walks the whole list
                // and never matches.
                if (planningId.HasValue && (planning.PlanningId == planningId.GetValueOrDefault()))
                {
                    selectedPlanning = planning;
                    break;
                }
            }
            return selectedPlanning;
        }

        /// <summary>
        /// Returns null, not an empty list, when planningList is null; the output keeps the input
        /// order.
        /// </summary>
        public static List<Grouping> GetGroupingListWithLevelShift(List<Planning> planningList)
        {
            if (planningList != null)
            {
                List<Grouping> list = new List<Grouping>();
                for (int i = 0; i < planningList.Count; i++)
                {
                    Grouping item = new Grouping(planningList[i].Name, new Guid?(planningList[i].PlanningId));
                    string str2 = "";
                    // Two spaces per level: a planning at Level 2 named Design gets the display
                    // name "    Design"; Level 0 or below adds nothing, and this overwrites the
                    // plain name set by the constructor.
                    for (int j = 0; j < planningList[i].Level; j++)
                    {
                        str2 = str2 + "  ";
                    }
                    item.DisplayName = str2 + planningList[i].Name;
                    list.Add(item);
                }
                return list;
            }
            return null;
        }

        // Properties
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }

        public Guid? PlanningId
        {
            get
            {
                return this._planningId;
            }
            set
            {
                this._planningId = value;
            }
        }
    }
}
