/*
 * Keeps one in-memory, per-instance cache of business objects read through a GarraToPMModel, so
 * repeated lookups avoid new queries. Whole lists are stored per type in a dictionary, contacts
 * per ContactId, and skill lists per contact; each lookup checks the cache first and falls back to
 * the model only on a miss. Objects taken into the cache are detached from the model with
 * SetDataModel(null) in most paths. Permissions are loaded together for the current contact the
 * first time any permission member is read. Most members share `lock (this)`; because C# locks are
 * reentrant, locked methods can call other locked members such as AddItems or GetItems.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Principal;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using System;

namespace PrineNex.GarraTo.Data.BusinessObjects.Caching
{
    internal class BusinessObjectCacheItems
    {
        [NonSerialized]
        private GarraToPMModel _dataModel;
        [NonSerialized]
        private bool? _isSecurityEnabled;
        [NonSerialized]
        private UserPermission _myUserPermission;
        [NonSerialized]
        private BusinessObjectList<RolePermission> _rolePermissions;
        [NonSerialized]
        private BusinessObjectList<OutlookElement> _myOoutlookItems;
        [NonSerialized]
        private Dictionary<System.Guid, Contact> _contactCache;
        [NonSerialized]
        private Dictionary<System.Guid, BusinessObjectList<Skill>> _skillCache;

        /// <summary>
        /// Maps a business object type to its stored BusinessObjectList&lt;T&gt;; GetItems casts
        /// entries back with `as`, so each entry must be the list for its key type.
        /// </summary>
        [NonSerialized]
        private Dictionary<Type, IEnumerable> _listItemsCache = new Dictionary<Type, IEnumerable>();

        /// <summary>
        /// Only stores the given model: no global cache is loaded and Version stays Guid.Empty.
        /// </summary>
        internal BusinessObjectCacheItems(GarraToPMModel model)
        {
            _dataModel = model;
        }

        public BusinessObjectCacheItems()
            : this(System.Guid.Empty)
        {
        }
        /// <summary>
        /// Loads the four global-cache types up front. When no version is given, the version is
        /// read from the timestamp Configuration entry.
        /// </summary>
        public BusinessObjectCacheItems(System.Guid version)
        {
            // Reading DataModel here creates a new GarraToPMModel, since this constructor never
            // sets _dataModel.
            IEnumerable globalCache = DataModel.GetGlobalCache();
            AddItems(globalCache.OfType<Configuration>());
            AddItems(globalCache.OfType<MasterLicense>());
            AddItems(globalCache.OfType<CustomExpandDefault>());
            AddItems(globalCache.OfType<Group>());

            if (version == System.Guid.Empty)
            {//set timestamp
                // GetItems<Configuration>() finds the list that AddItems just stored, so no query
                // is made.
                Configuration timeStamp = GetItems<Configuration>().FirstOrDefault(c => c.ConfigurationId == BusinessObjectCache.TIMESTAMPID);
                if ((timeStamp != null) && (timeStamp.Value != null))
                {
                    // If the value is not a valid Guid, TryParse sets version to Guid.Empty, so
                    // Version ends up Guid.Empty.
                    System.Guid.TryParse(timeStamp.Value, out version);
                }
            }
            _version = version;
        }

        private System.Guid _version;
        internal System.Guid Version
        {
            get { return _version; }
        }

        internal GarraToPMModel DataModel
        {
            get
            {
                // The model is created on first use. This check is not under the lock.
                if (_dataModel == null)
                {
                    _dataModel = new GarraToPMModel();
                }
                return _dataModel;
            }
        }
        internal bool IsSecurityEnabled
        {
            get
            {
                // A missing value makes LoadPermissions fill all three permission fields at once.
                // If there is no current contact, it throws, and that exception reaches this
                // caller.
                if (!_isSecurityEnabled.HasValue)
                {
                    LoadPermissions();
                }
                return _isSecurityEnabled.Value;
            }
        }

        internal UserPermission MyUserPermission
        {
            get
            {
                if (_myUserPermission == null)
                {
                    LoadPermissions();
                }
                return _myUserPermission;
            }
        }

        internal BusinessObjectList<RolePermission> RolePermissions
        {
            get
            {
                if (_rolePermissions == null)
                {
                    LoadPermissions();
                }
                return _rolePermissions;
            }
        }

        internal BusinessObjectList<OutlookElement> MyOutlookItems
        {
            get
            {
                // Filled once from the cached OutlookElement list and kept for the life of this
                // instance. The current contact is read only on that first fill.
                if (_myOoutlookItems == null)
                {
                    Contact currentContact = Contact.CurrentContact;
                    _myOoutlookItems = GetItems<OutlookElement>(element => element != null && element.ContactId == currentContact.ContactId && element.IsLinked);
                }
                return _myOoutlookItems;
            }
        }


        public Dictionary<System.Guid, Contact> ContactCache
        {
            get
            {
                // Created on first use without a lock; the contact methods reach it only while
                // holding `lock (this)`.
                if (_contactCache == null)
                {
                    _contactCache = new Dictionary<System.Guid, Contact>();
                }
                return _contactCache;
            }
        }

        /// <summary>
        /// Wraps any sequence in a BusinessObjectList so the typed overload below can store it.
        /// </summary>
        void AddItems<T>(IEnumerable<T> items) where T : BusinessObject
        {
            AddItems(new BusinessObjectList<T>(items));
        }

        void AddItems<T>(BusinessObjectList<T> items) where T : BusinessObject
        {
            // Detaches every object from the model before storing. The list then replaces any
            // earlier list kept for the same type.
            RemoveDataModel(items);
            _listItemsCache[typeof(T)] = items;
        }

        internal BusinessObjectList<T> GetItems<T>() where T : BusinessObject
        {
            return GetItems<T>(null);
        }

        internal BusinessObjectList<T> GetItems<T>(Expression<Func<T, bool>> condition) where T : BusinessObject
        {
            // A condition filters the full cached list in memory with the compiled expression, not
            // in the database. A new list comes back on each call, so changes to it do not reach
            // the cache.
            if (condition != null)
            {
                return new BusinessObjectList<T>(GetItems<T>().Where(condition.Compile()));
            }
            IEnumerable items = null;
            // The check and the load both run under the lock, so a thread that waited for
            // another's load uses the stored list instead of loading it again.
            lock (this)
            {
                if (!_listItemsCache.TryGetValue(typeof(T), out items))
                {

                    IEnumerable cacheItems;
                    // These six types come from a single project-cache call. Asking for any one of
                    // them stores all six, so later requests for the others need no query.
                    if (typeof(T) == typeof(Calendar) || typeof(T) == typeof(Category) || typeof(T) == typeof(ProjectStatus) || typeof(T) == typeof(WorkingTime) || typeof(T) == typeof(WorkingTimeDayOff) || typeof(T) == typeof(BudgetState))
                    {
                        cacheItems = DataModel.GetProjectCache();
                        AddItems(cacheItems.OfType<Calendar>());
                        AddItems(cacheItems.OfType<Category>());
                        AddItems(cacheItems.OfType<ProjectStatus>());
                        AddItems(cacheItems.OfType<WorkingTime>());
                        AddItems(cacheItems.OfType<WorkingTimeDayOff>());
                        AddItems(cacheItems.OfType<BudgetState>());
                        items = _listItemsCache[typeof(T)];
                    }
                    else
                    {
                        // Any other type is read through the model's queryable for T, wrapped in a
                        // list and stored under typeof(T).
                        IQueryable<T> queryable = DataModel.GetQueryable<T>();
                        items = new BusinessObjectList<T>(queryable);
                        AddItems(items as BusinessObjectList<T>);
                    }
                }
            }
            return items as BusinessObjectList<T>;
        }

        private void LoadPermissions()
        {
            lock (this)
            {
                // Checked again under the lock, so a thread that waited behind another's load does
                // not reload. If any one of the three fields is missing, all three are fetched
                // again.
                if (!_isSecurityEnabled.HasValue || (_rolePermissions == null) || (_myUserPermission == null))
                {
                    Contact contact = Contact.CurrentContact;
                    if (contact == null)
                    {
                        throw new System.NullReferenceException("CurrentContact must have a value.");
                    }

                    int rolePermissionsCount = 0;
                    // One call returns role and user permissions mixed together;
                    // rolePermissionsCount comes back through the ref argument and is used only to
                    // decide whether security is on.
                    var permissions = DataModel.GetPermissions(contact.ContactId, ref rolePermissionsCount);

                    _rolePermissions = new BusinessObjectList<RolePermission>(permissions.OfType<RolePermission>());
                    _myUserPermission = permissions.OfType<UserPermission>().FirstOrDefault();

                    // With no stored user permission, a new UserPermission carrying only the
                    // contact's Sid stands in. That way MyUserPermission never returns null after
                    // a load.
                    if (_myUserPermission == null)
                    {
                        _myUserPermission = new UserPermission();
                        _myUserPermission.UserSid = contact.Sid;
                    }

                    // A count of 0 turns security off. GetUserPermissionBySid then returns null
                    // for every sid.
                    _isSecurityEnabled = rolePermissionsCount > 0;
                }
            }
        }

        internal UserPermission GetUserPermissionBySid(SecurityIdentifier sid)
        {
            // Uses the SID's string form, so both overloads share one lookup path.
            return GetUserPermissionBySid(sid.Value);
        }

        internal UserPermission GetUserPermissionBySid(string sid)
        {
            if (!IsSecurityEnabled)
            {
                return null;
            }

            // The current user's own permission is answered without touching the list cache.
            if (MyUserPermission != null && MyUserPermission.UserSid == sid)
                return MyUserPermission;

            IEnumerable items = null;
            var listItems = new BusinessObjectList<UserPermission>();
            lock (this)
            {
                // On the first call an empty UserPermission list is registered under its type.
                // Later lookups add one entry per sid found, and GetItems<UserPermission>()
                // returns this same list rather than loading every row.
                if (!_listItemsCache.TryGetValue(typeof(UserPermission), out items))
                {
                    AddItems(listItems);
                }
                else
                {
                    listItems = items as BusinessObjectList<UserPermission>;
                }

                UserPermission permission = listItems.FirstOrDefault(p => p.UserSid == sid);
                if (permission == null)
                {//load from db
                    // A sid with no row is not remembered, so each later lookup for it queries the
                    // database again.
                    permission = DataModel.GetQueryable<UserPermission>().FirstOrDefault(p => p.UserSid == sid);
                    if (permission != null)
                        listItems.Add(permission);
                }
                return permission;
            }
        }

        internal void UpdateContact(Contact contact)
        {
            lock (this)
            {
                Contact previousContact;
                // Only contacts already in the cache are updated. The cached instance is changed
                // in place, so anyone holding it sees the new values. Contacts not in the cache
                // are ignored.
                if (ContactCache.TryGetValue(contact.ContactId, out previousContact))
                {
                    previousContact.UpdateContact(contact);
                }
            }
        }

        internal BusinessObjectList<Contact> GetContactsById(IEnumerable<System.Guid> contactIds)
        {
            lock (this)
            {
                // Repeated ids are dropped, so a contact is looked up and added to the result only
                // once.
                contactIds = contactIds.Distinct();
                BusinessObjectList<Contact> result = new BusinessObjectList<Contact>();
                ExpressionCollection<Contact> extendedAddress = new ExpressionCollection<Contact>();
                extendedAddress.Operation = ExpressionOperation.OR;
                foreach (var contactId in contactIds)
                {
                    Contact cachedContact;
                    if (!ContactCache.TryGetValue(contactId, out cachedContact))
                    {
                        // Each missing id adds an OR term, and all misses are read in one query.
                        // Each lambda captures its own contactId, because foreach gives every
                        // iteration a fresh variable.
                        extendedAddress.Add(c => (c.ContactId == contactId));
                    }
                    else
                    {
                        result.Add(cachedContact);
                    }
                }
                if (extendedAddress.Count > 0)
                {
                    // Cached contacts come first in the result, then loaded ones. Ids found
                    // neither in the cache nor in the database are simply left out.
                    foreach (Contact contact in DataModel.GetLoader<Contact>().Where(extendedAddress))
                    {
                        contact.SetDataModel(null);
                        result.Add(contact);
                        // This check keeps Dictionary.Add from throwing if another member cached
                        // the same id first.
                        if (!ContactCache.ContainsKey(contact.ContactId))
                        {
                            ContactCache.Add(contact.ContactId, contact);
                        }
                    }
                }
                return result;
            }
        }

        internal void AddContact(Contact contact)
        {
            // Like the other contact members, this check and add run under the lock.
            lock (this)
            {
                if (!ContactCache.ContainsKey(contact.ContactId))
                {
                    ContactCache.Add(contact.ContactId, contact);
                }
            }
        }

        /// <summary>
        /// Gets a contact from the cache
        /// </summary>
        /// <param name="contactId">the id of the requested valuee</param>
        /// <returns>the contact id database or an empty contact</returns>
        internal Contact GetContactById(System.Guid contactId)
        {
            // Guid.Empty returns null without a lookup.
            System.Guid empty = System.Guid.Empty;
            if (empty.Equals(contactId))
            {
                return null;
            }

            lock (this)
            {
                Contact contact;
                if (!ContactCache.TryGetValue(contactId, out contact))
                {
                    contact = DataModel.GetLoader<Contact>().LoadSingle(contactId);
                    // An id with no row gets a blank Contact whose key is the id. That placeholder
                    // is cached, so later calls return it without querying again.
                    if (contact == null)
                    {
                        contact = new Contact();
                        contact.SetPrimaryKeyValue(contactId);
                    }
                    contact.SetDataModel(null);
                    if (!ContactCache.ContainsKey(contactId))
                    {
                        ContactCache.Add(contactId, contact);
                    }
                }
                return contact;
            }
        }

        internal Contact GetContactByEntryId(string entryId)
        {
            lock (this)
            {
                // Scans every cached contact for the entry id and takes the first match. When none
                // match, the database is queried and the first row found is cached under its
                // ContactId.
                var enumerable = ContactCache.Where(c => c.Value.EntryId == entryId);
                Contact contact = enumerable.Count() > 0 ? enumerable.First().Value : null;
                if (contact == null)
                {
                    var contacts = DataModel.GetLoader<Contact>().Where(c => c.EntryId == entryId);
                    if (contacts.Count > 0)
                    {
                        contact = contacts[0];
                        contact.SetDataModel(null);
                        if (!ContactCache.ContainsKey(contact.ContactId))
                        {
                            ContactCache.Add(contact.ContactId, contact);
                        }
                    }
                }
                return contact;
            }
        }

        internal BusinessObjectList<Contact> GetContactsByAddress(string address)
        {
            lock (this)
            {
                BusinessObjectList<Contact> result = new BusinessObjectList<Contact>();
                ExpressionCollection<Contact> extendedAddress = new ExpressionCollection<Contact>();
                var cachedContact = ContactCache.Where(c => c.Value.Address == address).Select(c => c.Value);
                // If any cached contact has this address, only the cached ones are returned and
                // the database is not queried. Matching contacts that were never cached are then
                // missing from the result.
                if (cachedContact.Count() == 0)
                {
                    extendedAddress.Add(c => (c.Address == address));
                }
                else
                {
                    result.AddRange(cachedContact);
                }
                if (extendedAddress.Count > 0)
                {
                    foreach (Contact contact in DataModel.GetLoader<Contact>().Where(extendedAddress))
                    {
                        contact.SetDataModel(null);
                        result.Add(contact);
                        if (!ContactCache.ContainsKey(contact.ContactId))
                        {
                            ContactCache.Add(contact.ContactId, contact);
                        }
                    }
                }
                return result;
            }
        }

        internal BusinessObjectList<Contact> GetContactsBySid(IEnumerable<string> sids)
        {
            lock (this)
            {
                // Sids are not de-duplicated, so a repeated sid that is already cached adds its
                // contacts once per occurrence.
                BusinessObjectList<Contact> result = new BusinessObjectList<Contact>();
                ExpressionCollection<Contact> extendedAddress = new ExpressionCollection<Contact>();
                foreach (var sid in sids)
                {
                    var enumerable = ContactCache.Where(c => c.Value.Sid == sid).Select(c => c.Value);
                    if (enumerable.Count() == 0)
                    {
                        extendedAddress.Add(c => (c.Sid == sid));
                    }
                    else
                    {
                        result.AddRange(enumerable);
                    }
                }
                if (extendedAddress.Count > 0)
                {
                    foreach (Contact contact in DataModel.GetLoader<Contact>().Where(extendedAddress))
                    {
                        contact.SetDataModel(null);
                        result.Add(contact);
                        if (!ContactCache.ContainsKey(contact.ContactId))
                        {
                            ContactCache.Add(contact.ContactId, contact);
                        }
                    }
                }
                return result;
            }
        }


        internal Contact GetContactBySid(string sid)
        {
            lock (this)
            {
                // Same cache-then-database path as GetContactByEntryId, matching on Sid. A sid
                // with no row is not remembered and is queried again on each call.
                var enumerable = ContactCache.Where(c => c.Value.Sid == sid);
                Contact contact = enumerable.Count() > 0 ? enumerable.First().Value : null;
                if (contact == null)
                {
                    var contacts = DataModel.GetLoader<Contact>().Where(c => c.Sid == sid);
                    if (contacts.Count > 0)
                    {
                        contact = contacts[0];
                        contact.SetDataModel(null);
                        if (!ContactCache.ContainsKey(contact.ContactId))
                        {
                            ContactCache.Add(contact.ContactId, contact);
                        }
                    }
                }
                return contact;
            }
        }

        internal BusinessObjectList<Skill> GetSkillsByEntryId(string entryId)
        {
            Contact contact = GetContactByEntryId(entryId);
            // When no contact matches, a new empty list comes back. It is not stored in the skill
            // cache.
            if (contact == null)
            {
                return new BusinessObjectList<Skill>();
            }
            return GetSkills(contact.ContactId);
        }

        internal BusinessObjectList<Skill> GetSkillsBySid(string sid)
        {
            Contact contact = GetContactBySid(sid);
            if (contact == null)
            {
                return new BusinessObjectList<Skill>();
            }
            return GetSkills(contact.ContactId);
        }

        internal BusinessObjectList<Skill> GetSkills(System.Guid contactId)
        {
            lock (this)
            {
                if (_skillCache == null)
                {
                    _skillCache = new Dictionary<System.Guid, BusinessObjectList<Skill>>();
                }
                // TryGetValue overwrites this list. On a miss it sets skills to null, and the
                // query result below is then assigned.
                BusinessObjectList<Skill> skills = new BusinessObjectList<Skill>();
                if (!_skillCache.TryGetValue(contactId, out skills))
                {
                    var s = DataModel.GetQueryable<Skill>();
                    var r = DataModel.GetQueryable<SkillContactRelation>();
                    // Joins skills to their contact relations on SkillId and keeps the skills
                    // linked to this contact. The list is cached even when empty, so a contact
                    // with no skills is not queried again.
                    skills = new BusinessObjectList<Skill>(
                        s.Join(r, skill => skill.SkillId, relation => relation.SkillId, (skill, relation) => new
                        {
                            skill = skill,
                            relation = relation
                        })
                        .Where(relation => relation.relation.ContactId == contactId)
                        .Select(relation => relation.skill)
                        );
                    _skillCache.Add(contactId, skills);
                }
                return skills;
            }
        }

        public void RemoveDataModel(IEnumerable businessObjectList)
        {
            // OfType skips items that are not BusinessObjects, and nulls too. Detaching lets the
            // cached objects be used without ties to the model that loaded them.
            foreach (BusinessObject businessObject in businessObjectList.OfType<BusinessObject>())
            {
                if (businessObject != null)
                {
                    businessObject.SetDataModel(null);
                }
            }
        }
    }
}
