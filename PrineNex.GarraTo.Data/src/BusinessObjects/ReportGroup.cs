/*
 * Holds one report row for a group of project work: planned and assigned work totals, a name and
 * id, and counts of activities by flag colour. Project details are read through Parent, so a group
 * not placed under a Project reports empty values.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public class ReportGroup : BusinessObjectBase
    {
        /// <summary>
        /// Work totals are stored exactly as given; nothing here checks assigned against planned.
        /// </summary>
        private double _plannedWorkAmount;
        private double _assignedWorkAmount;
        private string _name;
        /// <summary>
        /// Backing store shared by GroupId and ReportGroupId, so setting either one changes the
        /// other.
        /// </summary>
        private Guid _groupId;
        /// <summary>
        /// The four flag counters are set independently; no total is kept or checked against them.
        /// </summary>
        private int _activitiesNoFlagCount;
        private int _activitiesGreenFlagCount;
        private int _activitiesYellowFlagCount;
        private int _activitiesRedFlagCount;

        [MemberVisibility(Section.BasicData)]
        public double PlannedWorkAmount { get { return _plannedWorkAmount; } set { _plannedWorkAmount = value; } }
        [MemberVisibility(Section.BasicData)]
        public double AssignedWorkAmount { get { return _assignedWorkAmount; } set { _assignedWorkAmount = value; } }

        [MemberVisibility(Section.BasicData)]
        public string Name { get { return _name; } set { _name = value; } }
        public Guid GroupId { get { return _groupId; } set { _groupId = value; } }
        public Guid ReportGroupId { get { return _groupId; } set { _groupId = value; } }

        [MemberVisibility(Section.BasicData)]
        public string ProjectName { get { return Project == null ? string.Empty : Project.Name; } }
        [MemberVisibility(Section.BasicData)]
        public string ProjectNumber { get { return Project == null ? string.Empty : Project.Number; } }
        /// <summary>
        /// Parent as Project gives null when Parent is absent or of another type, so ProjectName,
        /// ProjectNumber and ProjectId fall back to an empty string or Guid.Empty instead of
        /// throwing.
        /// </summary>
        public Project Project { get { return Parent as Project; } }
        public Guid ProjectId { get { return Project == null ? Guid.Empty : Project.ProjectId; } }

        [MemberVisibility(Section.BasicData)]
        public int ActivitiesNoFlagCount { get { return _activitiesNoFlagCount; } set { _activitiesNoFlagCount = value; } }
        [MemberVisibility(Section.BasicData)]
        public int ActivitiesGreenFlagCount { get { return _activitiesGreenFlagCount; } set { _activitiesGreenFlagCount = value; } }
        [MemberVisibility(Section.BasicData)]
        public int ActivitiesYellowFlagCount { get { return _activitiesYellowFlagCount; } set { _activitiesYellowFlagCount = value; } }
        [MemberVisibility(Section.BasicData)]
        public int ActivitiesRedFlagCount { get { return _activitiesRedFlagCount; } set { _activitiesRedFlagCount = value; } }
    }
}
