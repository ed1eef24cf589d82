// Stands in for the maker's framework PrineNex.Common (not available): an observed list of business objects that may belong to a parent object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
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

        [NonSerialized]
        private IEnumerable _entityList;

        /// <summary>
        /// The query the list's entities come from (the data model refreshes the list through it);
        /// null for a list not loaded from a query. Setting it loads the list from the query.
        /// </summary>
        public IEnumerable EntityList
        {
            get { return _entityList; }
            set
            {
                _entityList = value;
                if (value == null)
                    return;

                // a load, not a change: the items are replaced without Inserted/Removed events
                var items = value.OfType<T>().ToList();
                ((List<T>)this).Clear();
                ((List<T>)this).AddRange(items);
                if (_parent != null)
                    foreach (var item in items)
                        item.SetParentBusinessObject(_parent);
            }
        }

        /// <summary>The item with the primary key; null if the list holds none.</summary>
        public T this[Guid primaryKey]
        {
            get { return this.FirstOrDefault(item => item != null && item.PrimaryKeyValue == primaryKey); }
        }

        public bool Contains(Guid primaryKey)
        {
            return this.Any(item => item != null && item.PrimaryKeyValue == primaryKey);
        }

        /// <summary>Removes the item with the primary key (observed like any removal); false if none.</summary>
        public bool Remove(Guid primaryKey)
        {
            var item = this[primaryKey];
            return item != null && Remove(item);
        }

        public new BusinessObjectList<T> FindAll(Predicate<T> match)
        {
            return new BusinessObjectList<T>(base.FindAll(match));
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
        public BusinessObjectList<T> Copy(BusinessObject parent)
        {
            var copies = new BusinessObjectList<T>();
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

        /// <summary>
        /// Loads, in one query of the items' data model, the related objects whose relatedKey is
        /// one of the items' key values, and sets each item's navigation to its match.
        /// </summary>
        public BusinessObjectList<T> Include<TRelated, TKey>(Expression<Func<T, TRelated>> navigation,
            Expression<Func<TRelated, TKey>> relatedKey, Expression<Func<T, TKey>> key)
            where TRelated : BusinessObject
        {
            var related = LoadRelated(relatedKey, key);
            if (related == null)
                return this;

            var getKey = key.Compile();
            foreach (var item in this.Where(i => i != null))
            {
                List<TRelated> matches;
                var itemKey = getKey(item);
                if (itemKey != null && related.TryGetValue(itemKey, out matches))
                    SetNavigation(item, navigation, matches[0]);
            }
            return this;
        }

        /// <summary>As above for a collection navigation: each item's collection gets all its matches.</summary>
        public BusinessObjectList<T> Include<TRelated, TKey>(Expression<Func<T, IEnumerable<TRelated>>> navigation,
            Expression<Func<TRelated, TKey>> relatedKey, Expression<Func<T, TKey>> key)
            where TRelated : BusinessObject
        {
            var related = LoadRelated(relatedKey, key);
            if (related == null)
                return this;

            var getKey = key.Compile();
            var getCollection = navigation.Compile();
            foreach (var item in this.Where(i => i != null))
            {
                List<TRelated> matches;
                var itemKey = getKey(item);
                if (itemKey == null || !related.TryGetValue(itemKey, out matches))
                    continue;

                var collection = getCollection(item) as ICollection<TRelated>;
                if (collection == null)
                {
                    SetNavigation(item, navigation, new BusinessObjectList<TRelated>(matches, item));
                    continue;
                }
                foreach (var match in matches)
                    if (!collection.Contains(match))
                        collection.Add(match);
            }
            return this;
        }

        /// <summary>The related objects by their key; null when the list has nothing to look up.</summary>
        private Dictionary<object, List<TRelated>> LoadRelated<TRelated, TKey>(Expression<Func<TRelated, TKey>> relatedKey, Expression<Func<T, TKey>> key)
            where TRelated : BusinessObject
        {
            var getKey = key.Compile();
            var keys = this.Where(i => i != null).Select(getKey).Where(k => k != null).Distinct().ToList();
            var model = this.Where(i => i != null).Select(i => i.DataModel).FirstOrDefault(m => m != null);
            if (keys.Count == 0 || model == null)
                return null;

            // related => keys.Contains(relatedKey(related))
            var contains = Expression.Call(typeof(Enumerable), "Contains", new[] { typeof(TKey) },
                Expression.Constant(keys), relatedKey.Body);
            var predicate = Expression.Lambda<Func<TRelated, bool>>(contains, relatedKey.Parameters);

            var getRelatedKey = relatedKey.Compile();
            var result = new Dictionary<object, List<TRelated>>();
            foreach (var related in model.GetQueryable<TRelated>().Where(predicate).ToList())
            {
                object relatedKeyValue = getRelatedKey(related);
                List<TRelated> list;
                if (!result.TryGetValue(relatedKeyValue, out list))
                    result.Add(relatedKeyValue, list = new List<TRelated>());
                list.Add(related);
            }
            return result;
        }

        /// <summary>
        /// Sets the navigation's backing field (FieldName), else the writable property; a navigation
        /// with neither reads the item's parent, so the related object becomes the parent.
        /// </summary>
        private static void SetNavigation(T item, LambdaExpression navigation, object value)
        {
            var member = navigation.Body as MemberExpression;
            var property = member == null ? null : member.Member as PropertyInfo;
            if (property == null)
                throw new ArgumentException("The navigation must be a property of " + typeof(T).Name + ".", "navigation");

            var fieldName = (FieldNameAttribute)Attribute.GetCustomAttribute(property, typeof(FieldNameAttribute), true);
            var field = fieldName == null ? null : MetaData.BusinessObjectMetaData.FindField(item.GetType(), fieldName.Name);
            if (field != null)
            {
                field.SetValue(item, value);
                return;
            }
            if (property.CanWrite)
                property.SetValue(item, value, null);
            else if (value is BusinessObject)
                item.SetParentBusinessObject((BusinessObject)value);
        }
    }
}
