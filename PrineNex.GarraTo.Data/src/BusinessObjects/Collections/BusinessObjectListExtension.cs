/*
 * Extension helpers over BusinessObjectList, mostly for Planning entries that form a tree through
 * ParentPlanningId. The absolute numbering walks that tree depth-first and gives every reachable
 * planning a running AbsolutePosition. The relative numbering then ranks siblings by that
 * AbsolutePosition, so it depends on the absolute pass having run first. The reorder helpers
 * (ValidatePositions, MoveUp, MoveDown) write an int property named by a lambda expression through
 * reflection, and each re-sorts the whole list in a finally block through Compare. CopyPlannings
 * clones plannings and remaps parent and dependency ids onto the copies; the rest are aggregates
 * and flattening helpers.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects.Collections
{
    using Common.Collections.Comparer;
    using Common.Data.BusinessObjects;
    using Common.Gantt.Data;
    using GarraTo.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using BusinessObject = Common.Data.BusinessObjects.BusinessObject;

    /// <summary>
    ///     Extension-Methoden für Listen an Exchangeprojekten
    /// </summary>
    public static class BusinessObjectListExtension
    {
        #region Helper

        /// <summary>
        ///     Sortiert die Arbeitspakete nach der AbsolutePosition
        /// </summary>
        /// <param name="plannings">List der Arbeitspakete</param>
        public static void SortByAbsolutePosition(this BusinessObjectList<Planning> plannings)
        {
            if (plannings.Count == 0)
            {
                return;
            }

            // Numbering must come first because the sort below orders purely by AbsolutePosition;
            // the numbering step also strips null entries from the caller's list.
            CalculateAbsolutePosition(plannings);

            // Because the numbers follow a depth-first walk, this sort places every planning
            // directly after its parent and before its parent's next sibling.
            plannings.Sort(new IQLinqComparer<Planning>(p => p.AbsolutePosition));
        }

        /// <summary>
        /// Pre-order numbering starting at 1, for example root A with children A1 and A2, then root
        /// B, gives A=1, A1=2, A2=3, B=4.
        /// </summary>
        private static void CalculateAbsolutePosition(BusinessObjectList<Planning> plannings)
        {
            // Nulls go first because GetPlanningsByParentPlanningId reads ParentPlanningId on
            // every entry; this mutates the caller's list.
            plannings.RemoveAll(p => p == null);

            var positionRunner = 1;
            var currentRoots = GetPlanningsByParentPlanningId(plannings, null);
            // Siblings are ordered by the list's default Sort, so that ordering decides which
            // subtree is numbered first.
            currentRoots.Sort();
            CalculateAbsolutePosition(currentRoots, plannings, ref positionRunner);
        }

        private static void CalculateAbsolutePosition(BusinessObjectList<Planning> plannings, BusinessObjectList<Planning> allPlannings, ref int positionRunner)
        {
            foreach (var current in plannings)
            {
                // The post-increment hands out each number once, so numbers are unique and gapless
                // over the reachable plannings.
                current.AbsolutePosition = positionRunner++;

                // The child search scans the whole list at every node, so cost grows with the
                // square of the count. Plannings whose parent is absent from the list are never
                // reached and keep their previous AbsolutePosition.
                var childList = GetPlanningsByParentPlanningId(allPlannings, current.PlanningId);
                if (childList.Count > 0)
                {
                    childList.Sort();

                    // Passing the same ref counter keeps numbering running through the subtree
                    // before the next sibling continues, which keeps each subtree's numbers
                    // contiguous.
                    CalculateAbsolutePosition(childList, allPlannings, ref positionRunner);
                }
            }
        }

        /// <summary>
        /// Collects direct children of the given parent in reverse list order; every caller sorts
        /// the result afterwards.
        /// </summary>
        private static BusinessObjectList<Planning> GetPlanningsByParentPlanningId(
            BusinessObjectList<Planning> plannings,
            Guid? parentPlanningId)
        {
            var result = new BusinessObjectList<Planning>();
            for (var currentIndex = plannings.Count - 1; currentIndex >= 0; currentIndex--)
            {
                var current = plannings[currentIndex];
                // Lifted Guid? equality treats null == null as true, so passing null returns the
                // root plannings.
                if (current.ParentPlanningId == parentPlanningId)
                {
                    result.Add(current);
                }
            }

            return result;
        }

        /// <summary>
        ///     Sortiert die Arbeitspakete nach der relativen Position
        /// </summary>
        /// <param name="plannings">List der Arbeitspakete</param>
        public static void SortByRelativePosition(this BusinessObjectList<Planning> plannings)
        {
            if (plannings.Count == 0)
            {
                return;
            }

            // Relative numbers are derived from AbsolutePosition, so those values must already be
            // current, for example from SortByAbsolutePosition.
            CalculateRelativePosition(plannings);

            // The final order comes from the list's default Sort, not from the PositionNumber just
            // assigned.
            plannings.Sort();
        }

        /// <summary>
        /// Unlike the absolute variant, no nulls are removed here, so the list must contain none.
        /// </summary>
        private static void CalculateRelativePosition(BusinessObjectList<Planning> plannings)
        {
            // die Position-Counter
            var positionRunner = 1;

            var currentRoots = GetPlanningsByParentPlanningId(plannings, null);
            // Roots are ranked by their existing AbsolutePosition.
            currentRoots.Sort(new IQLinqComparer<Planning>(p => p.AbsolutePosition));

            CalculateRelativePosition(currentRoots, plannings, ref positionRunner);
        }

        private static void CalculateRelativePosition(BusinessObjectList<Planning> plannings, BusinessObjectList<Planning> allPlannings, ref int positionRunner)
        {
            // The counter restarts at 1 for every sibling group, so the caller's value is
            // irrelevant. With A=1, A1=2, A2=3, B=4 absolute, the result is A=1, A1=1, A2=2, B=2.
            positionRunner = 1;

            foreach (var current in plannings)
            {
                current.PositionNumber = positionRunner;
                positionRunner += 1;

                var childList = GetPlanningsByParentPlanningId(allPlannings, current.PlanningId);
                if (childList.Count > 0)
                {
                    childList.Sort(new IQLinqComparer<Planning>(p => p.AbsolutePosition));
                    // Children get their own counter, so numbering a subtree never disturbs the
                    // running count of the current sibling group.
                    var childRunner = 1;
                    CalculateRelativePosition(childList, allPlannings, ref childRunner);
                }
            }
        }

        /// <summary>
        /// Berechnet den durchschnittlichen Fortschritt aller Plannings
        /// </summary>
        public static double ComputeProgress(this BusinessObjectList<Planning> plannings)
        {
            // Weighted average: each planning's Progress percent is weighted by its
            // WorkingDuration ticks. For 10h at 50% and 30h at 100%, done is 5h+30h=35h of 40h,
            // giving 87.5.
            var result = 0.0;
            var durationTotal = 0.0;
            var durationDone = 0.0;

            foreach (var planning in plannings)
            {
                // Groupings, milestones and publications are left out of both sums.
                if (!planning.IsGrouping && !planning.IsMilestone && !planning.IsPublication)
                {
                    if (planning.WorkingDuration != null)
                    {
                        // A planning counts only when both duration and progress are set;
                        // otherwise it adds to neither sum.
                        if (planning.Progress != null)
                        {
                            durationTotal += planning.WorkingDuration.Value.Ticks;
                            durationDone += planning.WorkingDuration.Value.Ticks * (planning.Progress.Value / 100.0);
                        }
                    }
                }
            }

            // Guards the division: an empty list or one with nothing counted returns 0.
            if (durationTotal != 0)
            {
                result = (durationDone / durationTotal) * 100;
            }

            return result;
        }

        /// <summary>
        /// Ermittelt die höchste Absolute-Position-Nummer
        /// </summary>
        public static int HighestAbsolutePositionNumber(this BusinessObjectList<Planning> plannings)
        {
            // Starting at 0 means an empty list, or one with no positive positions, yields 0.
            var result = 0;

            foreach (var planning in plannings)
            {
                if (planning.AbsolutePosition > result)
                {
                    result = planning.AbsolutePosition;
                }
            }

            return result;
        }

        /// <summary>
        /// Ermittelt die höchste Root-Position-Nummer
        /// </summary>
        public static int HighestRootPositionNumber(this BusinessObjectList<Planning> plannings)
        {
            var result = 0;

            foreach (var planning in plannings)
            {
                // Only root plannings, those without ParentPlanningId, are considered.
                if (planning.ParentPlanningId == null)
                {
                    if (planning.PositionNumber > result)
                    {
                        result = planning.PositionNumber;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gibt den frühesten Zeitpunkt aller Plannings zurück
        /// </summary>
        public static IActivity FirstPlanning(this IEnumerable<IActivity> plannings)
        {
            IActivity firstPlanning = null;

            foreach (var activity in plannings)
            {
                // The strict comparison keeps the first activity met on equal StartTime; an empty
                // sequence returns null.
                if (firstPlanning == null || activity.StartTime < firstPlanning.StartTime)
                {
                    firstPlanning = activity;
                }
            }

            return firstPlanning;
        }

        /// <summary>
        /// Gibt den spätesten Zeitpunkt aller Plannings zurück
        /// </summary>
        public static IActivity LastPlanning(this IEnumerable<IActivity> plannings)
        {
            IActivity lastPlanning = null;

            foreach (var activity in plannings)
            {
                // Ties on EndTime keep the earlier activity in the sequence; an empty sequence
                // returns null.
                if (lastPlanning == null || activity.EndTime > lastPlanning.EndTime)
                {
                    lastPlanning = activity;
                }
            }

            return lastPlanning;
        }

        /// <summary>
        /// Erstellt eine Kopie aller übergebenen Task-Liste.
        /// </summary>
        /// <param name="sourcePlannings">Liste mit Tasks</param>
        /// <returns>
        /// Kopie der Liste
        /// </returns>
        public static BusinessObjectList<Planning> CopyPlannings(this BusinessObjectList<Planning> sourcePlannings)
        {
            // Defaults: each copy's parent is taken from its source, and OriginalPlanningId is
            // set.
            return CopyPlannings(sourcePlannings, null, true);
        }

        /// <summary>
        /// Erstellt eine Kopie aller übergebenen Task-Liste.
        /// </summary>
        /// <param name="sourcePlannings">Liste mit Tasks</param>
        /// <param name="setOriginalPlanningId">Original-Planning-ID setzen</param>
        /// <returns>
        /// Kopie der Liste
        /// </returns>
        public static BusinessObjectList<Planning> CopyPlannings(this BusinessObjectList<Planning> sourcePlannings, bool setOriginalPlanningId)
        {
            return CopyPlannings(sourcePlannings, null, setOriginalPlanningId);
        }

        /// <summary>
        /// Erstellt eine Kopie aller übergebenen Task-Liste.
        /// </summary>
        /// <param name="sourcePlannings">Liste mit Tasks</param>
        /// <param name="parent">BusinessObject-Parent</param>
        /// <returns>
        /// Kopie der Liste
        /// </returns>
        public static BusinessObjectList<Planning> CopyPlannings(this BusinessObjectList<Planning> sourcePlannings, BusinessObject parent)
        {
            return CopyPlannings(sourcePlannings, parent, true);
        }

        /// <summary>
        /// Erstellt eine Kopie aller übergebenen Task-Liste.
        /// </summary>
        /// <param name="sourcePlannings">Liste mit Tasks</param>
        /// <param name="parent">BusinessObject-Parent</param>
        /// <param name="setOriginalPlanningId">Original-Planning-ID setzen</param>
        /// <returns>
        /// Kopie der Liste
        /// </returns>
        public static BusinessObjectList<Planning> CopyPlannings(this BusinessObjectList<Planning> sourcePlannings, BusinessObject parent, bool setOriginalPlanningId)
        {
            var copyPlannings = new BusinessObjectList<Planning>();

            // A null or empty source gives a new empty list rather than null.
            if (sourcePlannings == null || sourcePlannings.Count == 0)
            {
                return copyPlannings;
            }

            // Maps each source PlanningId to its copy's PlanningId; the two later passes use it to
            // rewire parent links and dependencies.
            var mappedIds = new Dictionary<Guid, Guid>();

            foreach (var planning in sourcePlannings)
            {
                // Project groupings are not copied, so children pointing at them keep the old
                // parent id.
                if (planning.IsProjectGrouping == false)
                {
                    if (parent == null)
                    {
                        // The parent is resolved once from the first copied planning and then
                        // reused for all following copies.
                        parent = planning.GetParentBusinessObject();
                    }

                    var copy = planning.Copy(new Planning(parent));
                    if (setOriginalPlanningId)
                    {
                        copy.OriginalPlanningId = planning.PlanningId;
                    }

                    // Every work package's recipients are flagged with ResourceAdded on the copy.
                    foreach (var planningReservation in copy.WorkPackages)
                    {
                        planningReservation.Recipients.Update(ChangeStates.ResourceAdded);
                    }

                    // Dictionary.Add throws on a duplicate source PlanningId.
                    mappedIds.Add(planning.PlanningId, copy.PlanningId);
                    copyPlannings.Add(copy);
                }
            }

            // Second pass, after all copies exist: a parent id that was copied is replaced by the
            // copy's id. Source A (id a) with child B becomes A' (a') and B' with parent a'.
            foreach (var copy in copyPlannings)
            {
                if (copy.ParentPlanningId != null)
                {
                    if (mappedIds.ContainsKey((Guid)copy.ParentPlanningId))
                    {
                        copy.ParentPlanningId = mappedIds[(Guid)copy.ParentPlanningId];
                    }
                }
            }

            // Third pass rebuilds dependencies; only sources that produced a copy are handled.
            foreach (var dependent in sourcePlannings)
            {
                if (mappedIds.ContainsKey(dependent.PlanningId))
                {
                    var mappedPlanningId = mappedIds[dependent.PlanningId];
                    // Looks up the copy through the list's Guid indexer.
                    var mappedPlanning = copyPlannings[mappedPlanningId];

                    foreach (var constraint in dependent.FromDependencies)
                    {
                        var copyConstraint = constraint.Copy<PlanningConstraintRelation>();
                        // Each endpoint is remapped only if it was copied; an endpoint outside the
                        // copied set keeps its original id. A→B thus becomes A'→B'.
                        if (mappedIds.ContainsKey(constraint.ToPlanningId))
                        {
                            copyConstraint.ToPlanningId = mappedIds[constraint.ToPlanningId];
                        }

                        if (mappedIds.ContainsKey(constraint.FromPlanningId))
                        {
                            copyConstraint.FromPlanningId = mappedIds[constraint.FromPlanningId];
                        }

                        mappedPlanning.FromDependencies.Add(copyConstraint);
                    }
                }
            }

            return copyPlannings;
        }

        /// <summary>
        ///     Ermittelt die nächste Nummer für eine Auszeichnung (GarraTo-ID, Task-ID, etc.)
        /// </summary>
        /// <typeparam name="T">Type des BusinessObjects (Task, Projekt, etc.)</typeparam>
        /// <param name="items">Liste der BusinessObjects</param>
        /// <param name="property">Nummer-Property (PlanningId, ProjectId, etc.)</param>
        public static int GetNextNumber<T>(this BusinessObjectList<T> items, Func<T, int> property)
            where T : BusinessObject
        {
            // A null or empty list yields 1.
            if (items == null || items.Count == 0)
            {
                return 1;
            }

            // Starting at 0 means all-zero or negative values also yield 1. Values 3, 7, 5 give 8.
            var current = 0;

            foreach (var item in items)
            {
                var i = property(item);
                if (current < i)
                {
                    current = i;
                }
            }

            return current + 1;
        }

        #endregion

        /// <summary>
        ///     Sammelt alle
        /// </summary>
        public static BusinessObjectList<BusinessObject> GetAllChilds<T>(
            this BusinessObjectList<T> businessObjects,
            T bo,
            string ParentIdPropertyName)
            where T : BusinessObject
        {
            // The start object itself is the first entry of the result.
            var result = new BusinessObjectList<BusinessObject> { bo };
            GetAllChilds(bo, businessObjects, ParentIdPropertyName, result);
            return result;
        }

        /// <summary>
        /// Depth-first collection of descendants whose parent-id property equals the parent's
        /// PrimaryKeyValue. Each level rescans the whole list, and the results list is both filled
        /// and returned.
        /// </summary>
        private static BusinessObjectList<BusinessObject> GetAllChilds<T>(
            BusinessObject parent,
            BusinessObjectList<T> parentList,
            string parentPropertyName,
            BusinessObjectList<BusinessObject> results)
            where T : BusinessObject
        {
            foreach (var current in parentList)
            {
                var currentObj = (BusinessObject)current;
                // The property is found by name through reflection; items whose type lacks it are
                // skipped.
                var prop = currentObj.GetType().GetProperty(parentPropertyName, BusinessObjectBindingFlags.InstanceProperties);
                if (prop != null)
                {
                    var result = prop.GetValue(currentObj);
                    // A null property value is treated as Guid.Empty; a non-Guid value fails the
                    // cast.
                    var value = result != null ? (Guid)result : Guid.Empty;

                    if (parent.PrimaryKeyValue == value)
                    {
                        // The PrimaryKeyValue check keeps each object in the result once. It also
                        // stops recursion when a parent chain loops.
                        if (results.Contains(currentObj.PrimaryKeyValue) == false)
                        {
                            results.Add(currentObj);
                            GetAllChilds(currentObj, parentList, parentPropertyName, results);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// This method synchronizes the ordinalposition of the entries within the BusinessObjectList with its actual position within the BusinessObjectList
        /// </summary>
        /// <param name="items">Collection of items that should be synchronized</param>
        /// <param name="ordinalPosition">Expression for the ordinal position</param>
        public static void ValidatePositions<T>(
            this BusinessObjectList<T> items,
            Expression<Func<T, int>> ordinalPosition)
            where T : BusinessObject
        {
            var ordinalPositionFunc = ordinalPosition.Compile();
            try
            {
                // OrderBy is stable, so items with equal positions keep their list order.
                var sortedList = items.OrderBy(ordinalPositionFunc).ToList();
                for (int position = 0; position < sortedList.Count(); position++)
                {
                    var current = sortedList.ElementAt(position);
                    // Positions are written only when the expression is a plain property access
                    // such as x => x.Position; otherwise values stay unchanged and the list is
                    // only re-sorted.
                    var expressionBody = ordinalPosition.Body as MemberExpression;
                    if (expressionBody != null)
                    {
                        var memberInfo = expressionBody.Member as PropertyInfo;
                        if (memberInfo != null)
                        {
                            // Positions become zero-based and gapless: 3, 7, 5 become 0, 2, 1.
                            memberInfo.SetValue(current, position, null);
                        }
                    }
                }
            }
            finally
            {
                // Runs even if reflection throws, so the list always ends sorted by the position.
                items.Sort((x, y) => Compare(x, y, ordinalPositionFunc));
            }
        }

        /// <summary>
        ///     Verschiebt den Wert in der Reihenfolge nach unten
        /// </summary>
        /// <param name="businessObjects">Liste mit Items</param>
        /// <param name="item">Item, welches verschoben werden soll</param>
        /// <param name="ordinalPosition">Eigenschaft für die Reihenfolge</param>
        public static bool MoveDown<T>(
            this BusinessObjectList<T> businessObjects,
            T item,
            Expression<Func<T, int>> ordinalPosition)
            where T : BusinessObject
        {
            var businessObjectsBusinessObjectList = businessObjects;
            var items = new BusinessObjectList<T>() { item };
            // Wraps the single item so the list overload does the work.
            return MoveDown(businessObjectsBusinessObjectList, items, ordinalPosition);
        }

        /// <summary>
        ///     Verschiebt eine Liste in der Reihenfolge nach unten
        /// </summary>
        /// <param name="businessObjects">Liste mit Items</param>
        /// <param name="items">Liste der zu verschiebenden BusinessObjects</param>
        /// <param name="ordinalPosition">Eigenschaft für die Reihenfolge</param>
        public static bool MoveDown<T>(
            this BusinessObjectList<T> businessObjects,
            BusinessObjectList<T> items,
            Expression<Func<T, int>> ordinalPosition)
            where T : BusinessObject
        {
            var ordinalPositionFunc = ordinalPosition.Compile();
            try
            {
                var sortedItems = items.OrderBy(ordinalPositionFunc);
                // Items are visited from highest to lowest position. Only one swap happens per
                // call, on the first candidate that has a successor.
                for (var index = sortedItems.Count() - 1; index >= 0; index--)
                {
                    var item = sortedItems.ElementAt(index);
                    var value = ordinalPositionFunc(item);
                    // Positions at or beyond the list count cannot move down.
                    if (value < businessObjects.Count)
                    {
                        var newValue = value;
                        var ordinalPositionStep = value + 1;

                        // The neighbour is the entry holding exactly position + 1; a gap in the
                        // numbering means no move for that item.
                        var nextItem = businessObjects.Where(s =>
                            ordinalPositionFunc(s) == ordinalPositionStep).FirstOrDefault();
                        if (nextItem != null)
                        {
                            var expressionBody = ordinalPosition.Body as MemberExpression;
                            if (expressionBody != null)
                            {
                                var memberInfo = expressionBody.Member as PropertyInfo;
                                if (memberInfo != null)
                                {
                                    // Swaps the two values: item at 2 and neighbour at 3 become 3
                                    // and 2.
                                    memberInfo.SetValue(nextItem, newValue, null);
                                    memberInfo.SetValue(item, ordinalPositionStep, null);

                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }
            finally
            {
                // The whole list is re-sorted by position whatever the outcome, including on
                // exceptions.
                businessObjects.Sort((x, y) => Compare(x, y, ordinalPositionFunc));
            }
        }

        /// <summary>
        ///     Verschiebt den Wert in der Reihenfolge nach oben
        /// </summary>
        /// <param name="businessObjects">Liste mit Items</param>
        /// <param name="item">Item, welches verschoben werden soll</param>
        /// <param name="ordinalPosition">Eigenschaft für die Reihenfolge</param>
        public static bool MoveUp<T>(
            this BusinessObjectList<T> businessObjects,
            T item,
            Expression<Func<T, int>> ordinalPosition)
            where T : BusinessObject
        {
            var businessObjectsBusinessObjectList = businessObjects;
            var items = new BusinessObjectList<T>() { item };
            return MoveUp(businessObjectsBusinessObjectList, items, ordinalPosition);
        }

        /// <summary>
        ///     Verschiebt eine Liste in der Reihenfolge nach oben
        /// </summary>
        /// <param name="businessObjects">Liste mit Items</param>
        /// <param name="items">Liste der zu verschiebenden BusinessObjects</param>
        /// <param name="ordinalPosition">Eigenschaft für die Reihenfolge</param>
        public static bool MoveUp<T>(
            this BusinessObjectList<T> businessObjects,
            BusinessObjectList<T> items,
            Expression<Func<T, int>> ordinalPosition)
            where T : BusinessObject
        {
            var ordinalPositionFunc = ordinalPosition.Compile();
            try
            {
                items.OrderBy(ordinalPositionFunc);
                // Items are visited in the order of the items list. The first with position above
                // 0 and an entry at position - 1 is swapped, and the method returns true.
                for (var index = 0; index < items.Count; index++)
                {
                    var item = items[index];
                    var value = ordinalPositionFunc(item);
                    if (value > 0)
                    {
                        var newValue = value;
                        var ordinalPositionStep = value - 1;

                        var nextItem = businessObjects.Where(s =>
                            ordinalPositionFunc(s) == ordinalPositionStep).FirstOrDefault();
                        if (nextItem != null)
                        {
                            var expressionBody = ordinalPosition.Body as MemberExpression;
                            if (expressionBody != null)
                            {
                                var memberInfo = expressionBody.Member as PropertyInfo;
                                if (memberInfo != null)
                                {
                                    memberInfo.SetValue(nextItem, newValue, null);
                                    memberInfo.SetValue(item, ordinalPositionStep, null);

                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }
            finally
            {
                businessObjects.Sort((x, y) => Compare(x, y, ordinalPositionFunc));
            }
        }

        /// <summary>
        /// Ascending comparison by the compiled position: valueY holds x's value and valueX holds
        /// y's, so the result is x compared to y. If either side is null, it returns 1.
        /// </summary>
        private static int Compare<T>(T x, T y, Func<T, int> expression)
        {
            if (x == null || y == null)
            {
                return 1;
            }

            var valueY = (IComparable)expression(x);
            var valueX = (IComparable)expression(y);

            return valueY.CompareTo(valueX);
        }
        /// <summary>
        /// Assigns the same Entity Framework state to every entry, for example to mark a set of
        /// entries Modified or Detached together.
        /// </summary>
        public static void SetState(this IEnumerable<DbEntityEntry> items, System.Data.Entity.EntityState state)
        {
            foreach (var item in items)
            {
                item.State = state;
            }
        }

        /// <summary>
        /// Builds a new list: the given divisions first, then each division's subtree appended in
        /// turn. R1 (child C1 with child G1) and R2 give R1, R2, C1, G1.
        /// </summary>
        public static BusinessObjectList<Division> ToFlatList(this BusinessObjectList<Division> items)
        {
            var newItems = new BusinessObjectList<Division>();
            newItems.AddRange(items);
            foreach (var item in items)
            {
                if (item.ChildDivisions.Count > 0)
                {
                    newItems.AddRange(ToFlatList(item.ChildDivisions));
                }
            }

            return newItems;
        }
    }
}
