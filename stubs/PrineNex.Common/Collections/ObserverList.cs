// Stands in for the maker's framework PrineNex.Common (not available): a list that reports inserts, removals and clearing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineNex.Common.Collections.Generics
{
    /// <summary>
    /// An observed list seen without its item type. Find hands each item to the predicate as
    /// dynamic, so the caller's lambda can read the members of the items it knows the type of.
    /// </summary>
    public interface IObserverList : IList
    {
        dynamic Find(Predicate<dynamic> match);
    }

    public class ObserverListInsertEventArgs<T> : CancelEventArgs
    {
        public ObserverListInsertEventArgs(T item, int index)
        {
            Item = item;
            Index = index;
        }

        public T Item { get; private set; }
        public int Index { get; internal set; }
    }

    public class ObserverListRemoveEventArgs<T> : CancelEventArgs
    {
        public ObserverListRemoveEventArgs(T item, int index)
        {
            Item = item;
            Index = index;
        }

        public T Item { get; private set; }
        public int Index { get; private set; }
    }

    /// <summary>
    /// A list whose Inserting/Removing handlers may cancel a change and whose Inserted/Removed/Cleared
    /// handlers hear of it afterwards. Seen as a List&lt;T&gt; (a cast), it changes without being
    /// observed; through the list itself or its interfaces every change is observed.
    /// </summary>
    [Serializable]
    public class ObserverList<T> : List<T>, IList<T>, ICollection<T>, IList, IObserverList
    {
        [field: NonSerialized]
        public event EventHandler<ObserverListInsertEventArgs<T>> Inserting;
        [field: NonSerialized]
        public event EventHandler<ObserverListInsertEventArgs<T>> Inserted;
        [field: NonSerialized]
        public event EventHandler<ObserverListRemoveEventArgs<T>> Removing;
        [field: NonSerialized]
        public event EventHandler<ObserverListRemoveEventArgs<T>> Removed;
        [field: NonSerialized]
        public event EventHandler Cleared;

        public ObserverList()
        {
        }

        public ObserverList(IEnumerable<T> items)
            : base(items ?? new T[0])
        {
        }

        public bool IsReadOnly { get { return false; } }

        public new T this[int index]
        {
            get { return base[index]; }
            set
            {
                RemoveAt(index);
                Insert(index, value);
            }
        }

        object IList.this[int index]
        {
            get { return base[index]; }
            set { this[index] = (T)value; }
        }

        public new void Add(T item)
        {
            Insert(Count, item);
        }

        int IList.Add(object value)
        {
            Add((T)value);
            return IndexOf((T)value);
        }

        public new void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in new List<T>(items))
                Add(item);
        }

        public new virtual void Insert(int index, T item)
        {
            var args = new ObserverListInsertEventArgs<T>(item, index);
            bool atEnd = index == Count;
            if (Inserting != null)
            {
                Inserting(this, args);
                if (args.Cancel)
                    return;
            }
            // the end is taken after the Inserting handlers, which may have changed the list
            if (atEnd)
                args.Index = Count;
            base.Insert(args.Index, item);
            OnInserted(args);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        protected virtual void OnInserted(ObserverListInsertEventArgs<T> args)
        {
            if (Inserted != null)
                Inserted(this, args);
        }

        public new void InsertRange(int index, IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in new List<T>(items))
                Insert(index++, item);
        }

        public new bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
                return false;
            return RemoveItem(index);
        }

        void IList.Remove(object value)
        {
            if (value is T)
                Remove((T)value);
        }

        public new void RemoveAt(int index)
        {
            RemoveItem(index);
        }

        public new void RemoveRange(int index, int count)
        {
            for (int i = index + count - 1; i >= index; i--)
                RemoveItem(i);
        }

        public new int RemoveAll(Predicate<T> match)
        {
            int removed = 0;
            for (int i = Count - 1; i >= 0; i--)
                if (match(base[i]) && RemoveItem(i))
                    removed++;
            return removed;
        }

        protected virtual bool RemoveItem(int index)
        {
            var args = new ObserverListRemoveEventArgs<T>(base[index], index);
            if (Removing != null)
            {
                Removing(this, args);
                if (args.Cancel)
                    return false;
            }
            base.RemoveAt(index);
            if (Removed != null)
                Removed(this, args);
            return true;
        }

        public new void Clear()
        {
            base.Clear();
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }

        dynamic IObserverList.Find(Predicate<dynamic> match)
        {
            foreach (var item in this)
                if (match(item))
                    return item;
            return null;
        }
    }
}
