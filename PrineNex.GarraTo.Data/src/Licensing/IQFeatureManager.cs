/*
 * Turns a licence edition and a client licence type, both fixed at construction, into feature
 * switches. Edition-based switches compare the edition against fixed lists of edition codes. The
 * web app, contacts and permission switches are also off whenever the current connection is a
 * local database. Configuration-based switches return false while disconnected; otherwise they
 * read a numeric setting from the business-object cache. Because the constructor is internal,
 * instances come only from this assembly.
 */
using PrineNex.GarraTo.Data.BusinessObjects;
using static PrineNex.GarraTo.Data.BusinessObjects.ClientLicense;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.Licensing
{
    public class IQFeatureManager
    {
        /// <summary>
        /// Edition drives the edition-based switches; type drives only IsReadOnly and
        /// IsContributor. Neither can change after construction.
        /// </summary>
        private readonly EditionCodes _edition;
        private readonly ClientLicenseType _type;


        internal IQFeatureManager(EditionCodes edition, ClientLicenseType type)
        {
            _edition = edition;
            _type = type;
        }

       /// <summary>
       /// True only for the nine listed codes: the four demo editions and five enterprise-server
       /// editions. Any other edition, Personal for example, gives false. ProjectRequestEnabled and
       /// WebAppEnabled use the same list, so a change here must be repeated there to keep them in
       /// step.
       /// </summary>
       public bool DivisionEnabled
        {
            get
            {
                return _edition == EditionCodes.Demo_Personal
                    || _edition == EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_Azure_Account
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_User
                    || _edition == EditionCodes.EnterpriseServer_Universial_User
                    || _edition == EditionCodes.EnterpriseServer_WebClient_User
                    || _edition == EditionCodes.EnterpriseServer_Azure_Account;
            }
        }

        public bool ProjectRequestEnabled
        {
            get
            {
                return _edition == EditionCodes.Demo_Personal
                    || _edition == EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_Azure_Account
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_User
                    || _edition == EditionCodes.EnterpriseServer_Universial_User
                    || _edition == EditionCodes.EnterpriseServer_WebClient_User
                    || _edition == EditionCodes.EnterpriseServer_Azure_Account;
            }
        }

        public bool WebAppEnabled
        {
            get
            {
                // Reads GarraToPMModelConnection.Current without a null check, so this needs an
                // open connection. A local database never enables the web app, whatever the
                // edition.
                if (GarraToPMModelConnection.Current.IsLocalDb)
                    return false;
                    
                // Past the local-database check, the result uses the same nine-edition list as
                // DivisionEnabled.
                return _edition == EditionCodes.Demo_Personal
                    || _edition == EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.Demo_Azure_Account
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_Machine
                    || _edition == EditionCodes.EnterpriseServer_OutlookClient_User
                    || _edition == EditionCodes.EnterpriseServer_Universial_User
                    || _edition == EditionCodes.EnterpriseServer_WebClient_User
                    || _edition == EditionCodes.EnterpriseServer_Azure_Account;
            }
        }

        /// <summary>
        /// Enabled for every edition except ProfessionalServer_Azure_Account. No connection is
        /// consulted.
        /// </summary>
        public bool DashboardEnabled
        {
            get
            {
                var enabled = !(_edition == EditionCodes.ProfessionalServer_Azure_Account);
                return enabled;
            }
        }

        /// <summary>
        /// Same rule as DashboardEnabled: only ProfessionalServer_Azure_Account turns it off.
        /// </summary>
        public bool CustomFieldsEnabled
        {
            get
            {
                var enabled = !(_edition == EditionCodes.ProfessionalServer_Azure_Account);
                return enabled;
            }
        }

        /// <summary>
        /// Like WebAppEnabled, this reads GarraToPMModelConnection.Current without a null check.
        /// Past that, every edition except Personal and Personal_Plus enables it.
        /// </summary>
        public bool ContactsEnabled
        {
            get
            {
                if (GarraToPMModelConnection.Current.IsLocalDb)
                    return false;

                return !(_edition == EditionCodes.Personal || _edition == EditionCodes.Personal_Plus);
            }
        }

        /// <summary>
        /// Same rule as ContactsEnabled: off for a local database, then off for Personal and
        /// Personal_Plus.
        /// </summary>
        public bool PermissionEnabled
        {
            get
            {
                if (GarraToPMModelConnection.Current.IsLocalDb)
                    return false;

                return !(_edition == EditionCodes.Personal || _edition == EditionCodes.Personal_Plus);
            }
        }

        public bool IsReadOnly
        {
            // Contributors count as read-only as well as viewers, so whenever IsContributor is
            // true, IsReadOnly is true too.
            get { return _type == ClientLicenseType.Contributors || _type == ClientLicenseType.ViewerLicense; }
        }

        public bool IsContributor
        {
            get
            {
                return _type == ClientLicenseType.Contributors;
            }
        }

        public bool CalendarViewEnabled
        {
            get
            {
                // While disconnected it answers false rather than touching the configuration
                // cache.
                if (!GarraToPMModelConnection.IsConnected)
                    return false;

                BusinessObjects.Configuration config = BusinessObjectCache.Configurations[OtherConfiguration.Calendar_View];

                int value;
                // On only when the stored setting exists, parses as an integer and equals 1. A
                // missing setting, text such as "true", or a number such as 2 all give false.
                if (config != null && int.TryParse(config.Value, out value) && value == 1)
                {
                    return true;
                }
                return false;
            }
        }

        public bool ManagementViewEnabled
        {
            get
            {
                if (!GarraToPMModelConnection.IsConnected)
                    return false;

                BusinessObjects.Configuration config = BusinessObjectCache.Configurations[OtherConfiguration.Management_View];

                int value;
                if (config != null && int.TryParse(config.Value, out value))
                {
                    // Two values switch the management view on: 1 or 1001. For example "1001"
                    // gives true, while "0" or "1002" give false.
                    if (value == 1 || value == 1001)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same pattern as CalendarViewEnabled, applied to the Empty_Action_Group_Allowed setting:
        /// true only for the integer 1.
        /// </summary>
        public bool EmptyActionGroupSelectionEnabled
        {
            get
            {
                if (!GarraToPMModelConnection.IsConnected)
                    return false;

                BusinessObjects.Configuration config = BusinessObjectCache.Configurations[OtherConfiguration.Empty_Action_Group_Allowed];

                int value;
                if (config != null && int.TryParse(config.Value, out value) && value == 1)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same pattern for the SharePoint_Client_Sync setting: disconnected, missing, non-numeric
        /// or not 1 all mean false.
        /// </summary>
        public bool SharepointClientsSyncEnabled
        {
            get
            {
                if (!GarraToPMModelConnection.IsConnected)
                    return false;

                BusinessObjects.Configuration config = BusinessObjectCache.Configurations[OtherConfiguration.SharePoint_Client_Sync];

                int value;
                if (config != null && int.TryParse(config.Value, out value) && value == 1)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
