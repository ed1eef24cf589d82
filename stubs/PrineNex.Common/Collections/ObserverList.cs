// Stands in for the maker's framework PrineNex.Common (not available): a list that reports inserts, removals and clearing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineNex.Common.Collections.Generics
{
    public interface IObserverList : IEnumerable
    {
        int Count { get; }
        object this[int index] { get; }
        void Add(object item);
    }

    public class ObserverListInsertEventArgs<T> : CancelEventArgs
    {
        public ObserverListInsertEventArgs(T item, int index)
        {
            Item = item;
            Index = index;
        }

        public T Item { get; private set; }
        public int Index { get; private set; }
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
    /// handlers hear of it afterwards.
    /// </summary>
    [Serializable]
    public class ObserverList<T> : IList<T>, IObserverList
    {
        private readonly List<T> _items;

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
            _items = new List<T>();
        }

        public ObserverList(IEnumerable<T> items)
        {
            _items = items == null ? new List<T>() : new List<T>(items);
        }

        public int Count { get { return _items.Count; } }

        public bool IsReadOnly { get { return false; } }

        public T this[int index]
        {
            get { return _items[index]; }
            set
            {
                RemoveAt(index);
                Insert(index, value);
            }
        }

        object IObserverList.this[int index] { get { return _items[index]; } }

        public void Add(T item)
        {
            Insert(_items.Count, item);
        }

        void IObserverList.Add(object item)
        {
            Add((T)item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in new List<T>(items))
                Add(item);
        }

        public virtual void Insert(int index, T item)
        {
            var args = new ObserverListInsertEventArgs<T>(item, index);
            if (Inserting != null)
            {
                Inserting(this, args);
                if (args.Cancel)
                    return;
            }
            _items.Insert(index, item);
            OnInserted(args);
        }

        protected virtual void OnInserted(ObserverListInsertEventArgs<T> args)
        {
            if (Inserted != null)
                Inserted(this, args);
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in new List<T>(items))
                Insert(index++, item);
        }

        public bool Remove(T item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
                return false;
            return RemoveItem(index);
        }

        public void RemoveAt(int index)
        {
            RemoveItem(index);
        }

        public void RemoveRange(int index, int count)
        {
            for (int i = index + count - 1; i >= index; i--)
                RemoveItem(i);
        }

        public int RemoveAll(Predicate<T> match)
        {
            int removed = 0;
            for (int i = _items.Count - 1; i >= 0; i--)
                if (match(_items[i]) && RemoveItem(i))
                    removed++;
            return removed;
        }

        protected virtual bool RemoveItem(int index)
        {
            var args = new ObserverListRemoveEventArgs<T>(_items[index], index);
            if (Removing != null)
            {
                Removing(this, args);
                if (args.Cancel)
                    return false;
            }
            _items.RemoveAt(index);
            if (Removed != null)
                Removed(this, args);
            return true;
        }

        public void Clear()
        {
            _items.Clear();
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }

        public bool Contains(T item) { return _items.Contains(item); }
        public int IndexOf(T item) { return _items.IndexOf(item); }
        public void CopyTo(T[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }
        public bool Exists(Predicate<T> match) { return _items.Exists(match); }
        public T Find(Predicate<T> match) { return _items.Find(match); }
        public List<T> FindAll(Predicate<T> match) { return _items.FindAll(match); }
        public void ForEach(Action<T> action) { _items.ForEach(action); }
        public void Sort() { _items.Sort(); }
        public void Sort(Comparison<T> comparison) { _items.Sort(comparison); }
        public void Sort(IComparer<T> comparer) { _items.Sort(comparer); }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
