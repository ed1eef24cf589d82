/*
 * Answers permission questions for the current contact. Most checks run in the same order. First,
 * write-type actions are refused when the licence features report read-only. Next, everything is
 * allowed while security is off. Otherwise the contact's UserPermission record is fetched from the
 * business-object cache by Sid, and one flag is read. Once security is on, a missing contact or a
 * missing record always means denied. The project-request checks differ: they also need the
 * request feature, and they deny while security is off. IsPermissionAllowed picks the flag by
 * property name through reflection.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;
using Contact = PrineNex.GarraTo.Data.BusinessObjects.Contact;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Licensing;

namespace PrineNex.GarraTo.Data.Security
{
    public class GlobalPermission
    {
        public static Contact CurrentContact { get { return Contact.CurrentContact; } }

        /// <summary>
        /// Returns True if Security is enabled, False if not.
        /// </summary>
        public static bool IsSecurityEnabled
        {
            get
            {
                // Security counts as off with no current connection, with a local database, or in
                // setup mode. The cached setting is consulted only when none of these holds.
                if (GarraToPMModelConnection.Current == null || GarraToPMModelConnection.Current.IsLocalDb || BusinessObject.IsSetupMode)
                    return false;
                return BusinessObjectCache.IsSecurityEnabled;
            }
        }

        public static bool IsPermissionsAdministrateAllowed()
        {
            // The read-only licence check comes before the security check. A viewer or contributor
            // is therefore refused even when security is off.
            if (IQLicenseManager.Instance.Features.IsReadOnly)
                return false;

            if (!IsSecurityEnabled)
                return true;

            // The null test avoids reading Sid from a missing contact. No contact and no cached
            // record are both treated as not allowed.
            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.PermissionsAdministrate;
        }

        public static bool IsMViewAdministrateAllowed()
        {
            if (IQLicenseManager.Instance.Features.IsReadOnly)
                return false;

            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.MViewAdministrate;
        }

        /// <summary>
        /// Access checks here and below skip the licence check. A read-only licence holder is
        /// allowed whenever security is off or the flag is set.
        /// </summary>
        public static bool IsMViewAccessAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.MViewAccessAllowed;
        }

        public static bool IsProjectCreateOrRequestAllowed()
        {
            // Passes if either direct creation or creation through a project request is allowed
            // for the contact.
            return IsProjectCreateAllowed() || IsProjectRequestCreateAllowed();
        }

        public static bool IsProjectCreateAllowed()
        {
            if (IQLicenseManager.Instance.Features.IsReadOnly)
                return false;

            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectCreate;
        }

        /// <summary>
        /// Only the security setting and the user's ProjectRead flag decide; the licence type is
        /// not consulted.
        /// </summary>
        public static bool IsProjectReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectRead;
        }

        public static bool IsPlanningReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.PlanningAccess;
        }

        /// <summary>
        /// As with the other modify, lock and delete checks below, the licence type is not
        /// consulted here. Only the security setting and the user's flag decide.
        /// </summary>
        public static bool IsPlanningModifyAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.PlanningModify;
        }

        public static bool IsProjectLockAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectLock;
        }

        public static bool IsProjectDeleteAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectDelete;
        }

        public static bool IsActionReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ActionAccess;
        }

        public static bool IsUserActionReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.UserActionAccess;
        }

        public static bool IsWorkPackageReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.WorkPackageAccess;
        }

        public static bool IsWorkPackageModifyAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.WorkPackageModify;
        }

        public static bool IsProjectModifyAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectModify;
        }

        public static bool IsBudgetReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.BudgetAccess;
        }

        public static bool IsDocumentReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.DocumentAccess;
        }

        /// <summary>
        /// The report permission maps to the ReportRead flag on the user record.
        /// </summary>
        public static bool IsPermissionReportReadAllowed()
        {
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ReportRead;
        }

        /// <summary>
        /// Four gates in order: a read-only licence, an edition without project requests, and
        /// security being off each deny. Only then is the ProjectRequestCreate flag read. So unlike
        /// most checks, turning security off refuses requests.
        /// </summary>
        public static bool IsProjectRequestCreateAllowed()
        {
            if (IQLicenseManager.Instance.Features.IsReadOnly)
                return false;

            if (!IQLicenseManager.Instance.Features.ProjectRequestEnabled)
                return false;

            if (!IsSecurityEnabled)
                return false;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectRequestCreate;
        }

        /// <summary>
        /// Uses the same four gates as IsProjectRequestCreateAllowed, but ends with the
        /// ProjectRequestRelease flag.
        /// </summary>
        public static bool IsProjectRequestReleaseAllowed()
        {
            if (IQLicenseManager.Instance.Features.IsReadOnly)
                return false;

            if (!IQLicenseManager.Instance.Features.ProjectRequestEnabled)
                return false;

            if (!IsSecurityEnabled)
                return false;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            return user != null && user.ProjectRequestRelease;
        }

        public static bool IsPermissionAllowed(string permissionName)
        {
            // "AddressBookRead" is the only name still checked under a read-only licence. Every
            // other name is refused for viewers and contributors.
            if (IQLicenseManager.Instance.Features.IsReadOnly && permissionName != "AddressBookRead")
               return false;

            // With security off, any name is allowed, even one that matches no property.
            if (!IsSecurityEnabled)
                return true;

            UserPermission user = CurrentContact == null ? null : BusinessObjectCache.GetUserPermissionBySid(CurrentContact.Sid);
            if (user != null)
            {
                // The name must match a property of UserPermission found with the given binding
                // flags. An unknown name leaves columnInfo null and ends in false.
                System.Reflection.PropertyInfo columnInfo = typeof(UserPermission).GetProperty(permissionName, BusinessObjectBindingFlags.InstanceProperties);
                if (columnInfo != null)
                {
                    object value = columnInfo.GetValue(user, null);
                    // A property whose value is not a boolean, null for example, falls through to
                    // false.
                    if (value is bool)
                    {
                        return (bool)value;
                    }
                }
            }
            return false;
        }

        public static bool IsAddressBookManageAllowed()
        {
            // Both names go through IsPermissionAllowed. So a read-only licence refuses both,
            // while security being off allows both.
            bool globalAllowed = IsPermissionAllowed("AddressBookModify");
            bool userAllowed = IsPermissionAllowed("UserAddressBookModify");

            return globalAllowed || userAllowed;
        }

    }
}
