/*
 * Keeps Guid-to-int pairings with linear lookup in either direction; both FindByGuidId and
 * FindByIntId return null when nothing matches. Through its Add, each Guid and each int can occur
 * at most once.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects.Collections
{
    using Common.Collections.Generics;
    using System.Collections.Generic;

    public class UniqueIdIntMapList : List<UniqueIdIntMap>
    {
        public int? FindByGuidId(System.Guid searchGuid)
        {
            foreach (var item in this)
            {
                if (item.GuidId.Equals(searchGuid))
                {
                    return item.IntId;
                }
            }

            return null;
        }

        public System.Guid? FindByIntId(int searchInt)
        {
            foreach (var item in this)
            {
                if (item.IntId.Equals(searchInt))
                {
                    return item.GuidId;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the new index, or -1 for null or when either the int or the Guid is already
        /// mapped. These members hide List methods rather than override them, so calls through a
        /// List&lt;UniqueIdIntMap&gt; reference skip the checks.
        /// </summary>
        public new int Add(UniqueIdIntMap uniqueIdIntMap)
        {
            if (uniqueIdIntMap != null)
            {
                if (FindByIntId(uniqueIdIntMap.IntId) == null)
                {
                    if (FindByGuidId(uniqueIdIntMap.GuidId) == null)
                    {
                        base.Add(uniqueIdIntMap);
                        return IndexOf(uniqueIdIntMap);
                    }
                }
            }

            return -1;
        }

        public new void Remove(UniqueIdIntMap uniqueIdIntMap)
        {
            if (uniqueIdIntMap != null)
            {
                base.Remove(uniqueIdIntMap);
            }
        }

        public new bool Contains(UniqueIdIntMap uniqueIdIntMap)
        {
            return uniqueIdIntMap == null ? false : base.Contains(uniqueIdIntMap);
        }
    }
}
