// Stands in for the maker's framework PrineNex.Common (not available): the tracking state of a business object.
using System;
using System.Data.Entity;

namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>
    /// State of a business object. It converts both ways to Entity Framework's EntityState (the
    /// model assigns one to the other) and its names are constants, so they serve as case labels.
    /// The files name one state several ways; each spelling is an alias of one value.
    /// </summary>
    [Serializable]
    public struct BusinessObjectState : IEquatable<BusinessObjectState>
    {
        // Detached: not tracked by a data model.
        public const int Detached = (int)EntityState.Detached;
        public const int NewDetached = Added;
        public const int Undefined = Detached;
        public const int NotLoaded = Detached;
        public const int NotFetched = Detached;

        // Unchanged: as stored.
        public const int Unchanged = (int)EntityState.Unchanged;
        public const int UnChanged = Unchanged;
        public const int Clean = Unchanged;
        public const int Unmodified = Unchanged;
        public const int NotModified = Unchanged;
        public const int Untouched = Unchanged;
        public const int Loaded = Unchanged;
        public const int Fetched = Unchanged;
        public const int Saved = Unchanged;
        public const int Restored = Unchanged;
        public const int Deserialized = Unchanged;
        public const int Persistent = Unchanged;
        public const int Persisted = Unchanged;
        public const int PERSISTED = Unchanged;
        public const int InSync = Unchanged;
        public const int Fixed = Unchanged;
        public const int Existing = Unchanged;
        public const int ExistingUnchanged = Unchanged;
        public const int NotCreated = Unchanged;
        public const int StateLess = Unchanged;
        public const int Original = Unchanged;
        public const int MarkedAsClean = Unchanged;
        public const int Idle = Unchanged;
        public const int Default = Unchanged;
        public const int ReadOnly = Unchanged;
        public const int LimitedReadOnlyState = Unchanged;

        // Added: new, not yet stored.
        public const int Added = (int)EntityState.Added;
        public const int Created = Added;
        public const int New = Added;
        public const int Unpersisted = Added;

        // Deleted: to be removed when saved.
        public const int Deleted = (int)EntityState.Deleted;
        public const int ForDeletion = Deleted;

        // Modified: changed since loaded.
        public const int Modified = (int)EntityState.Modified;
        public const int MODIFIED = Modified;
        public const int Changed = Modified;
        public const int Dirty = Modified;

        /// <summary>Moved to the recycle bin; saved as a change of the stored row.</summary>
        public const int Recycled = 32;

        private readonly int _value;

        private BusinessObjectState(int value)
        {
            _value = value;
        }

        public static implicit operator BusinessObjectState(int value)
        {
            return new BusinessObjectState(value);
        }

        public static implicit operator int(BusinessObjectState state)
        {
            return state._value == 0 ? Added : state._value;
        }

        public static implicit operator BusinessObjectState(EntityState state)
        {
            return new BusinessObjectState((int)state);
        }

        public static implicit operator EntityState(BusinessObjectState state)
        {
            int value = state;
            return value == Recycled ? EntityState.Modified : (EntityState)value;
        }

        public static bool operator ==(BusinessObjectState left, BusinessObjectState right)
        {
            return (int)left == (int)right;
        }

        public static bool operator !=(BusinessObjectState left, BusinessObjectState right)
        {
            return !(left == right);
        }

        public bool Equals(BusinessObjectState other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is BusinessObjectState && Equals((BusinessObjectState)obj);
        }

        public override int GetHashCode()
        {
            return (int)this;
        }

        public override string ToString()
        {
            int value = this;
            return value == Recycled ? "Recycled" : ((EntityState)value).ToString();
        }
    }
}
