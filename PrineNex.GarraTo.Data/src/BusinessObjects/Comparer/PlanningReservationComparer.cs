/*
 * Orders planning reservations by one property, which is chosen through an expression such as r =>
 * r.Name. Values that are null or not IComparable sort after all others.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq.Expressions;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class PlanningReservationComparer : IComparer<PlanningReservation>
    {
        private readonly Expression<Func<PlanningReservation, object>> _propertyExpression;

        public PlanningReservationComparer(Expression<Func<PlanningReservation, object>> propertyExpression)
        {
            _propertyExpression = propertyExpression;
        }

        public string PropertyName
        {
            get
            {
                // The expression body must be a member access; for value-type properties the
                // compiler wraps it in a Convert to object, so the operand of that UnaryExpression
                // is unwrapped instead.
                var member = _propertyExpression.Body as MemberExpression;
                if (member == null)
                {
                    member = (_propertyExpression.Body as UnaryExpression).Operand as MemberExpression;
                }
                return member.Member.Name;
            }
        }

        #region IComparer<PlanningReservation> Members

        public int Compare(PlanningReservation x, PlanningReservation y)
        {
            if (x != null && y != null)
            {
                // The expression is compiled again on every comparison.
                Func<PlanningReservation, object> func = _propertyExpression.Compile();
                var xValue = func(x) as IComparable;
                var yValue = func(y) as IComparable;

                // Example: null against 5 returns 1 and 5 against null returns -1, so empty values
                // move to the end; two empty values count as equal.
                if (xValue == null) return yValue == null ? 0 : 1;
                if (yValue == null) return -1;

                return xValue.CompareTo(yValue);
            }

            return 0;
        }

        #endregion
    }
}
