/*
 * Pairs a Guid identifier with an int identifier in one serializable, mutable object, so one ID
 * can be looked up or stored alongside the other.
 */
using System;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public class UniqueIdIntMap
    {
        private int _intId;
        public int IntId
        {
            get { return this._intId; }
            set { this._intId = value; }
        }

        private System.Guid _guidId;
        public System.Guid GuidId
        {
            get { return this._guidId; }
            set { this._guidId = value; }
        }

        /// <summary>
        /// Both identifiers are set on construction, and the setters can replace either one later.
        /// </summary>
        public UniqueIdIntMap(System.Guid guidId, int intId)
        {
            this._guidId = guidId;
            this._intId = intId;
        }
    }
}
