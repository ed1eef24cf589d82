/*
 * Gives each working-time record its group relations, built once on first read: stored relations
 * with this record's id are loaded, then every group in a shared static list taken from the
 * business object cache that has no relation yet gets a new one at zero percent.
 */
using System.Linq;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class DivisionWorkingTime
    {
        private bool _valuesChanged;
        private BusinessObjectList<DivisionGroupRelation> _divisionGroups;
        private static BusinessObjectList<Group> _visibleGroups;

        public bool ValuesChanged
        {
            get { return _valuesChanged; }
            set { _valuesChanged = value; }
        }

        public BusinessObjectList<DivisionGroupRelation> DivisionGroups
        {
            get
            {
                if (_divisionGroups == null)
                {
                    // The loaded list is kept in the field, so later reads return it, including
                    // any added relations, without reloading.
                    _divisionGroups = DataModel.GetLoader<DivisionGroupRelation>().Where(relation => relation.DivisionWorkingTimeId == DivisionWorkingTimeId);

                    // Matching is by GroupId with a linear scan; the inner loop leaves as soon as
                    // one match is found.
                    foreach (Group allGroup in VisibleGroups)
                    {
                        bool insert = false;

                        foreach (DivisionGroupRelation groupRelation in _divisionGroups)
                        {
                            if(allGroup.GroupId == groupRelation.GroupId)
                            {
                                insert = true;
                                break;
                            }
                        }

                        if(!insert)
                        {
                            // Each new relation is added both to this list and to DataModel, so it
                            // is tracked like a loaded one.
                            var groupRelation = new DivisionGroupRelation();
                            groupRelation.GroupId = allGroup.GroupId;
                            groupRelation.GroupName = allGroup.Name;
                            groupRelation.DivisionWorkingTimeId = DivisionWorkingTimeId;
                            groupRelation.Percentage = 0;
                            _divisionGroups.Add(groupRelation);
                            DataModel.Add(groupRelation);
                        }
                    }
                }

                return _divisionGroups;
            }
        }

        /// <summary>
        /// Returns a cached <see cref="BusinessObjectList{Group}"/>, containing the <see cref="Group"/>-instances of the business object cache.
        /// </summary>
        private static BusinessObjectList<Group> VisibleGroups
        {
            get
            {
                // Filled on the first read by any instance and then shared by all of them.
                if(_visibleGroups == null)
                {
                    _visibleGroups = new BusinessObjectList<Group>(BusinessObjectCache.Groups);
                }

                return _visibleGroups;
            }
        }
    }
}
