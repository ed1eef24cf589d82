// Stands in for the maker's framework PrineNex.Common (not available): an observed list of business objects that may belong to a parent object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Collections.Generics;

namespace PrineNex.Common.Data.BusinessObjects
{
    [Serializable]
    public class BusinessObjectList<T> : ObserverList<T> where T : BusinessObject
    {
        [NonSerialized]
        private BusinessObject _parent;

        public BusinessObjectList()
        {
        }

        public BusinessObjectList(IEnumerable<T> items)
            : base(items)
        {
        }

        public BusinessObjectList(IEnumerable<T> items, BusinessObject parent)
            : base(items)
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>Free use by the caller (e.g. a button's state).</summary>
        public object Tag { get; set; }

        /// <summary>The entities of the list, as the data model refreshes them.</summary>
        public IList EntityList
        {
            get { return this.ToList(); }
        }

        /// <summary>Sets the parent of the list and of every item; items inserted later get it too.</summary>
        public void SetParentBusinessObject(BusinessObject parent)
        {
            _parent = parent;
            if (parent == null)
                return;
            foreach (var item in this)
                if (item != null)
                    item.SetParentBusinessObject(parent);
        }

        protected override void OnInserted(ObserverListInsertEventArgs<T> args)
        {
            if (_parent != null && args.Item != null)
                args.Item.SetParentBusinessObject(_parent);
            base.OnInserted(args);
        }

        public T FirstOrDefaultObj(Func<T, bool> predicate)
        {
            return this.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Copies every item into a new object of its type that belongs to the given parent (new
        /// primary keys).
        /// </summary>
        public List<T> Copy(BusinessObject parent)
        {
            var copies = new List<T>();
            foreach (var item in this)
            {
                if (item == null)
                    continue;

                var type = item.GetType();
                T copy = parent != null && type.GetConstructor(new[] { typeof(BusinessObject) }) != null
                    ? (T)Activator.CreateInstance(type, parent)
                    : (T)Activator.CreateInstance(type, true);
                copy.SetParentBusinessObject(parent);
                copies.Add(item.Copy(copy, true));
            }
            return copies;
        }
    }
}
