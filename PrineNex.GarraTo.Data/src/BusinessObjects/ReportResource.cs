/*
 * Presents a contact as a resource in a project report, adding planned and assigned work amounts
 * and a done flag. WorkAmount, BookedWorkAmount, Name and ReportResourceId are read-only aliases
 * of other members.
 */
using System;
using System.Data.Entity.Infrastructure;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public class ReportResource : Contact
    {
        public ReportResource() { }
        /// <summary>
        /// A null contact gives the same state as the parameterless constructor; otherwise the new
        /// instance is passed to Clone on c as its target.
        /// </summary>
        public ReportResource(Contact c)
        {
            if (c != null)
            {
                c.Clone<Contact>(this);
            }            
        }

        /// <summary>
        /// Setters are internal, so only code in this assembly fills in the amounts and IsDone.
        /// </summary>
        [MemberVisibility(Section.BasicData)]
        public double PlannedWorkAmount { get; internal set; }
        [MemberVisibility(Section.PlannedData)]
        public double WorkAmount { get { return PlannedWorkAmount; } }

        [MemberVisibility(Section.BasicData)]
        public double AssignedWorkAmount { get; internal set; }
        [MemberVisibility(Section.BasicData)]
        public double BookedWorkAmount { get { return AssignedWorkAmount; } }

        [MemberVisibility(Section.PlannedData)]
        public bool IsDone { get; internal set; }

        [MemberVisibility(Section.BasicData)]
        public string Name { get { return DisplayName; } }
        
        public Guid ReportResourceId { get { return ContactId; } }
        public Guid ProjectId { get { return Project == null ? Guid.Empty : Project.ProjectId; } }

        [MemberVisibility(Section.BasicData)]
        public string ProjectName { get { return Project == null ? string.Empty : Project.Name; } }
        [MemberVisibility(Section.BasicData)]
        public string ProjectNumber { get { return Project == null ? string.Empty : Project.Number; } }
        /// <summary>
        /// Null for a non-Project parent, which makes the project members above return empty
        /// values.
        /// </summary>
        public Project Project { get { return Parent as Project; } }
    }
}
