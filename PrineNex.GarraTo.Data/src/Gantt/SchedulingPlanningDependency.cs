/*
 * Adapts a PlanningConstraintRelation to the Gantt scheduling constraint model, so both views of
 * one dependency hold the same values. Either a new relation is created or an existing one is
 * wrapped. Reads go to the inner relation. Writes to lag and type go to the inner relation and,
 * where the base keeps its own copy, to the base as well.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Gantt
{
    public class SchedulingPlanningDependency : SchedulingConstraint
    {
        private PlanningConstraintRelation _innerConstraint;

        internal SchedulingPlanningDependency(SchedulingBaseModel model, SchedulingPlanning fromActivity, SchedulingPlanning toActivity, ConstraintType type)
            : base(model, fromActivity, toActivity, type)
        {
            // The relation is created without running any of its constructors, so its fields start
            // at default values until set below.
            _innerConstraint = FormatterServices.GetUninitializedObject(typeof(PlanningConstraintRelation)) as PlanningConstraintRelation;

            _innerConstraint.SetGanttModel(model);
            // The type is written here because SetConstraintType skips the write while
            // _innerConstraint is unassigned.
            SetConstraintType(type);
        }

        internal SchedulingPlanningDependency(SchedulingBaseModel model, PlanningConstraintRelation constraint)
            : base(model, (SchedulingPlanning)constraint.FromPlanning, (SchedulingPlanning)constraint.ToPlanning, constraint.Type)
        {
            _innerConstraint = constraint;
            SetConstraintType(constraint.Type);
            // base.Lag is set directly rather than through this class's Lag, which would write the
            // same value back into the relation.
            base.Lag = constraint.Lag;
            LagFormat = (LagFormat)constraint.LagFormat;
        }


        public Guid Id
        {
            get { return InnerConstraint.PlanningConstraintRelationId; }
        }

        public PlanningConstraintRelation InnerConstraint
        {
            get { return _innerConstraint; }
        }


        public new double Lag
        {
            get { return InnerConstraint.Lag; }
            set
            {
                // Both copies are written so that the base constraint's lag and the relation's lag
                // stay equal.
                InnerConstraint.Lag = value;
                base.Lag = value;
            }
        }

        public TimeSpan LagDuration
        {
            get { return InnerConstraint.LagDuration; }
            set
            {
                InnerConstraint.LagDuration = value;
                // After the duration changes, base.Lag is refreshed from the relation's Lag so the
                // two stay equal.
                base.Lag = InnerConstraint.Lag;
            }
        }


        public Guid ToPlanningId
        {
            get { return InnerConstraint.ToPlanningId; }
            set { InnerConstraint.ToPlanningId = value; }
        }

        public Guid FromPlanningId
        {
            get { return InnerConstraint.FromPlanningId; }
            set { InnerConstraint.FromPlanningId = value; }
        }

        protected override ConstraintType GetConstraintType()
        {
            return (ConstraintType)InnerConstraint.DependencyType;
        }

        protected override void SetConstraintType(ConstraintType type)
        {
            // This null check keeps the call from failing whenever it runs before the constructor
            // body assigns _innerConstraint.
            if (_innerConstraint != null)
            {
                _innerConstraint.DependencyType = (int)type;
            }
        }

        public void SetFromPlanning(SchedulingPlanning planning)
        {
            InnerConstraint.SetFromPlanning((Planning)planning);
        }

        public void SetToPlanning(SchedulingPlanning planning)
        {
            InnerConstraint.SetToPlanning((Planning)planning);
        }

        public static implicit operator PlanningConstraintRelation(SchedulingPlanningDependency dependency)
        {
            // Casting to object compares the reference directly, so a null dependency converts to
            // a null relation.
            if ((object)dependency != null)
            {
                return dependency.InnerConstraint;
            }
            return null;
        }
    }
}
