/*
 * Keeps the shared business object data (configurations, calendars, permissions, contacts and
 * more) behind static accessors, each of which goes through InnerCache to one
 * BusinessObjectCacheItems instance. In the web application that instance lives in the ASP.NET
 * data cache under a per-session key. It is rebuilt when its version no longer matches the version
 * read from the timestamp configuration. Outside the web application a single static instance is
 * kept under a lock, and its version is re-checked at most every five minutes. Invalidate writes a
 * new random version into that configuration so that readers replace their items, while
 * ReloadCache and Abandon drop the current instance so the next access builds a new one.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Caching;
using PrineNex.Common;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Licensing;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.Caching
{
    /// <summary>
    /// Darstellung des globalen Caches der Geschäftsobjekte
    /// </summary>
    [Serializable]
    public class BusinessObjectCache : IDataCache
    {
        /// <summary>
        ///     The TIMESTAMPID
        /// </summary>
        public static Guid
            TIMESTAMPID = new Guid("5622BA90-8323-4577-A7A2-3FF7FC9815A8");

        /// <summary>
        /// Guards only the non-web path of InnerCache; the web path takes no lock and relies on the
        /// per-session entry in the ASP.NET cache.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Time of the last version check of the static instance: MinValue until the first build,
        /// and set close to MaxValue by DisableValidation so that the five-minute check stays
        /// false.
        /// </summary>
        private static DateTime _lastValidation = DateTime.MinValue;

        /// <summary>
        ///     The inner cache instance
        /// </summary>
        private static BusinessObjectCacheItems _innerCache;

        /// <summary>
        ///     The InnerCache instance.
        /// </summary>
        private static BusinessObjectCacheItems InnerCache
        {
            get
            {
                // The web application keeps one instance per session in HttpContext.Current.Cache
                // instead of using the static field.
                if (AppConfig.Application == AppKeys.WebApp)
                {
                    if (HttpContext.Current == null || HttpContext.Current.Session == null)
                    {
                        // Without a request or session there is no per-session key, so a new
                        // instance is returned without being stored, and nothing built on it is
                        // kept between calls.
                        return new BusinessObjectCacheItems();
                    }

                    BusinessObjectCacheItems cache = null;
                    if (cache == null)
                    {
                        // The version comes from a short-lived cached copy (see GetCacheVersion),
                        // so a changed timestamp configuration is noticed within about ten
                        // seconds, and the whole entry is rebuilt when the versions differ.
                        var version = GetCacheVersion();
                        cache = HttpContext.Current.Cache[PrimaryKey] as BusinessObjectCacheItems;
                        if (cache == null || cache.Version != version)
                        {
                            cache = new BusinessObjectCacheItems(version);
                            // The entry expires ten minutes after it was added, with no sliding
                            // renewal, so an unchanged version is still rebuilt from scratch at
                            // least that often.
                            var expiration = DateTime.Now.AddMinutes(10);
                            TimeSpan slidingExpiration = System.Web.Caching.Cache.NoSlidingExpiration;
                            var priority = CacheItemPriority.Normal;

                            //Vorsorglich den Cache abräumen, falls er von einem anderen Thread in der Zwischenzeit angelegt wurde.
                            HttpContext.Current.Cache.Remove(PrimaryKey);
                            HttpContext.Current.Cache.Add(PrimaryKey, cache, null, expiration, slidingExpiration, priority, null);
                        }
                    }

                    return cache;
                }

                // Outside the web application one static instance serves every caller.
                lock (_lockObject)
                {
                    // The first access builds the instance with the parameterless constructor and
                    // starts the five-minute validation window.
                    if (_innerCache == null)
                    {
                        _innerCache = new BusinessObjectCacheItems();
                        _lastValidation = DateTime.Now;
                    }
                    else
                    {
                        // Example: an instance built at 10:00 is returned unchecked at 10:04; at
                        // 10:06 the configuration version is loaded, the instance is replaced only
                        // if the version differs, and the window restarts.
                        if (_lastValidation.AddMinutes(5) < DateTime.Now)
                        {
                            var version = GetConfigurationVersion();
                            if (version != _innerCache.Version)
                            {
                                _innerCache = new BusinessObjectCacheItems(version);
                            }

                            _lastValidation = DateTime.Now;
                        }
                    }

                    return _innerCache;
                }
            }
        }

        /// <summary>
        ///     Gets the cache version.
        /// </summary>
        /// <returns>Guid.</returns>
        private static Guid GetCacheVersion()
        {
            // The version is cached per session under the primary key plus a fixed suffix,
            // separately from the items entry.
            var keyCacheVersion = (BusinessObjectCache.PrimaryKey + "Cache_Version");

            var objVersion = HttpContext.Current.Cache[keyCacheVersion];
            Guid cacheVersion = Guid.Empty;

            if (objVersion is Guid)
            {
                cacheVersion  = (Guid)objVersion;
            }
            else
            {
                // On a miss the configuration is read through GetConfigurationVersion and kept for
                // ten seconds, which limits this lookup to about one per session every ten
                // seconds.
                cacheVersion = GetConfigurationVersion();

                DateTime absoluteExpiration = DateTime.Now.AddSeconds(10);
                TimeSpan slidingExpiration = System.Web.Caching.Cache.NoSlidingExpiration;
                CacheItemPriority priority = CacheItemPriority.Normal;

                // Cache.Add does not overwrite an existing key, so removing first makes sure the
                // freshly read value is the one stored, even if another request added one in
                // between.
                HttpContext.Current.Cache.Remove(keyCacheVersion);
                HttpContext.Current.Cache.Add(keyCacheVersion, cacheVersion, null, 
                    absoluteExpiration, 
                    slidingExpiration,
                    priority, null);
            }             

            return cacheVersion;
        }

        /// <summary>
        ///     Gets the configuration version.
        /// </summary>
        /// <returns>Guid.</returns>
        private static Guid GetConfigurationVersion()
        {
            // Stays Guid.Empty when the timestamp configuration is missing or its value is not a
            // valid Guid, because TryParse leaves Empty on failure; two such reads therefore
            // compare equal and do not trigger a rebuild.
            Guid version = Guid.Empty;
            Configuration timestampConfig = Configuration.GetLoader().LoadSingle(TIMESTAMPID);
            if (timestampConfig != null)
            {
                Guid.TryParse(timestampConfig.Value, out version);
            }

            return version;
        }

        /// <summary>
        ///     Gets the primary key which might be used to access the global cache Instance.
        /// </summary>
        public static string PrimaryKey
        {
            // Needs a live session; InnerCache and Abandon check HttpContext.Current.Session
            // before reading this.
            get { return "BusinessObjectCache_" + HttpContext.Current.Session.SessionID; }
        }

        public static GarraToPMModel DataModel
        {
            get { return InnerCache.DataModel; }
        }

        public static BusinessObjectList<Configuration> Configurations
        {
            get { return InnerCache.GetItems<Configuration>(); }
        }

        public static BusinessObjectList<CustomExpandDefault> CustomExpandDefaults
        {
            get
            {
                // When the custom fields feature is not licensed, a new list is returned instead
                // of the cached items.
                if (!IQLicenseManager.Instance.Features.CustomFieldsEnabled)
                { return new BusinessObjectList<CustomExpandDefault>(); }
                
                return InnerCache.GetItems<CustomExpandDefault>();
            }
        }

        public static BusinessObjectList<Calendar> Calendars
        {
            get { return InnerCache.GetItems<Calendar>(); }
        }

        public static BusinessObjectList<MasterLicense> MasterLicenses
        {
            get { return InnerCache.GetItems<MasterLicense>(); }
        }

        public static BusinessObjectList<PlanningReservationStatus> DefaultWorkPackageStatus
        {
            // Only statuses whose ProjectId is null, so statuses bound to a project are left out.
            get { return InnerCache.GetItems<PlanningReservationStatus>(status => status.ProjectId == null); }
        }

        public static BusinessObjectList<BudgetState> BudgetStates
        {
            get { return InnerCache.GetItems<BudgetState>(); }
        }

        public static BusinessObjectList<WorkingTime> WorkingTimes
        {
            get
            {
                // Builds a new list sorted by StartTime; the order of the cached list is not
                // changed.
                return
                    new BusinessObjectList<WorkingTime>(InnerCache.GetItems<WorkingTime>().OrderBy(w => w.StartTime));
            }
        }

        public static BusinessObjectList<Notification> Notifications
        {
            get { return InnerCache.GetItems<Notification>(); }
        }

        public static BusinessObjectList<WorkingTimeDayOff> NonWorkingTimes
        {
            get { return InnerCache.GetItems<WorkingTimeDayOff>(); }
        }

        public static UserPermission MyUserPermission
        {
            get { return InnerCache.MyUserPermission; }
        }

        public static bool IsSecurityEnabled
        {
            get { return InnerCache.IsSecurityEnabled; }
        }

        public static BusinessObjectList<RolePermission> RolePermissions
        {
            get { return InnerCache.RolePermissions; }
        }

        public static BusinessObjectList<UserPermission> UserPermissions
        {
            get { return InnerCache.GetItems<UserPermission>(); }
        }

        public static BusinessObjectList<EmailTemplate> EmailTemplates
        {
            get { return InnerCache.GetItems<EmailTemplate>(); }
        }

        public static int WorkingHoursPerDay
        {
            get
            {
                // The configuration entry with this fixed id holds the number of working hours per
                // day.
                Configuration config =
                    InnerCache.GetItems<Configuration>().FirstOrDefault(
                        c => c.ConfigurationId == new Guid("ac44cd39-ff70-4ffd-99af-408d0ee93aee"));

                // Defaults to 8; a value such as 7.9 is truncated to 7, and a value that cannot be
                // converted falls back to 8 through the catch.
                var hours = 8;
                if (config != null)
                {
                    try
                    {
                        hours = Convert.ToInt32(Math.Truncate(Convert.ToDouble(config.Value)));
                    }
                    catch
                    {
                        hours = 8;
                    }
                }
                return hours;
            }
        }

        public static BusinessObjectList<Group> Groups
        {
            get { return InnerCache.GetItems<Group>(); }
        }

        public static BusinessObjectList<Client> Clients
        {
            get { return InnerCache.GetItems<Client>(); }
        }

        public static BusinessObjectList<Skill> Skills
        {
            get { return InnerCache.GetItems<Skill>(); }
        }


        public static BusinessObjectList<Division> Divisions
        {
            get
            {
                // When the division feature is not licensed, a new list is returned instead of the
                // cached divisions.
                if (!IQLicenseManager.Instance.Features.DivisionEnabled)
                {
                    return new BusinessObjectList<Division>();
                }
                return InnerCache.GetItems<Division>();
            }
        }

        public static BusinessObjectList<DivisionContactRelation> DivisionContactRelations
        {
            get { return InnerCache.GetItems<DivisionContactRelation>(); }
        }

        public static BusinessObjectList<NotificationEmailExclusion> EmailExclusions
        {
            get { return InnerCache.GetItems<NotificationEmailExclusion>(); }
        }

        public static BusinessObjectList<ProjectStatus> ProjectStates
        {
            get { return InnerCache.GetItems<ProjectStatus>(); }
        }

        public static BusinessObjectList<Category> ProjectCategories
        {
            get { return InnerCache.GetItems<Category>(); }
        }

        public static BusinessObjectList<OutlookElement> MyOutlookItems
        {
            get { return InnerCache.MyOutlookItems; }
        }

        public static BusinessObjectList<ReportView> ReportViews
        {
            get { return InnerCache.GetItems<ReportView>(); }
        }

        public IList GetByType(Type type)
        {
            // Walks the static properties found with BusinessObjectBindingFlags.StaticFields and
            // returns the value of the first one that has the given type among its generic
            // arguments, so typeof(Group) yields Groups; non-generic properties such as
            // MyUserPermission never match, and null is returned when nothing does. For
            // PlanningReservationStatus the only match is DefaultWorkPackageStatus, so the caller
            // gets the filtered list.
            foreach (var property in typeof(BusinessObjectCache).GetProperties(BusinessObjectBindingFlags.StaticFields))
            {
                Type[] types = property.PropertyType.GetGenericArguments();
                if (types.Length > 0 && types.Contains(type))
                {
                    return property.GetValue(null, null) as IList;
                }
            }

            return null;
        }

        public static UserPermission GetUserPermissionBySid(SecurityIdentifier sid)
        {
            return InnerCache.GetUserPermissionBySid(sid);
        }

        public static UserPermission GetUserPermissionBySid(string sid)
        {
           return InnerCache.GetUserPermissionBySid(sid);
        }

        internal static void UpdateContact(Contact contact)
        {
            InnerCache.UpdateContact(contact);
        }

        internal static void AddContact(Contact contact)
        {
            InnerCache.AddContact(contact);
        }

        public static BusinessObjectList<Contact> GetContactsById(
            System.Collections.Generic.IEnumerable<Guid> contactIds)
        {
            return InnerCache.GetContactsById(contactIds);
        }

        public static Contact GetContactById(Guid contactId)
        {
            return InnerCache.GetContactById(contactId);
        }

        public static Contact GetContactByEntryId(string entryId)
        {
            return InnerCache.GetContactByEntryId(entryId);
        }

        public static Contact GetContactBySid(string sid)
        {
            return InnerCache.GetContactBySid(sid);
        }

        public static BusinessObjectList<Contact> GetContactsBySid(
            System.Collections.Generic.IEnumerable<string> sids)
        {
            return InnerCache.GetContactsBySid(sids);
        }

        public static BusinessObjectList<Contact> GetContactsByAddress(string address)
        {
            return InnerCache.GetContactsByAddress(address);
        }

        public static BusinessObjectList<Skill> GetSkillsByEntryId(string entryId)
        {
            return InnerCache.GetSkillsByEntryId(entryId);
        }

        public static BusinessObjectList<Skill> GetSkillsBySid(string sid)
        {
            return InnerCache.GetSkillsBySid(sid);
        }

        public static BusinessObjectList<Skill> GetSkills(Guid contactId)
        {
            return InnerCache.GetSkills(contactId);
        }


        /// <summary>
        ///     Laden der Typbeschreiber der Geschäftsklassen
        /// </summary>
        public static void ReloadCache()
        {
            // Registers the type descriptor provider for BusinessObject and clears the static
            // instance, so the next non-web read builds a new one.
            TypeDescriptor.AddProvider(new BusinessObjectTypeDescriptorProvider(), typeof (BusinessObject));
            _innerCache = null;

            // In the web application the per-session entry is removed as well, through Abandon.
            if (AppConfig.Application == AppKeys.WebApp)
            {
                Abandon();
            }
        }


        public static void Abandon()
        {
            // Does nothing outside a request with a session; only the items entry is removed, and
            // the cached version entry stays until its ten seconds run out.
            if (HttpContext.Current != null && HttpContext.Current.Cache != null && HttpContext.Current.Session != null)
            {
                HttpContext.Current.Cache.Remove(PrimaryKey);
            }
        }

        public static void Invalidate(IDataModel model)
        {
            // Loads the timestamp configuration, or creates it under TIMESTAMPID, and gives it a
            // new random Guid; once the model stores it, web sessions see the change within about
            // ten seconds and the static instance within five minutes.
            Configuration config = model.GetLoader<Configuration>().LoadSingle(TIMESTAMPID);
            if (config == null)
            {
                config = new Configuration();
                config.Key = "Cache_Version";
                config.SetPrimaryKeyValue(TIMESTAMPID);
            }

            config.Value = Guid.NewGuid().ToString();
            model.Add(config);
        }

        internal static void SetDataModel(GarraToPMModel model)
        {
            // Replaces the static instance with one built from the given model; _lastValidation is
            // left unchanged, so unless DisableValidation was called, the next non-web read may
            // re-check the version and replace this instance.
            _innerCache = new BusinessObjectCacheItems(model);
        }

        internal static void DisableValidation()
        {
            // Far enough below MaxValue that AddMinutes(5) cannot overflow, yet later than any
            // current time, so the static instance is no longer re-checked or replaced.
            _lastValidation = DateTime.MaxValue.AddYears(-1);
        }
    }
}
