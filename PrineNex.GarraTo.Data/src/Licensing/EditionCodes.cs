/*
 * License edition codes, each with an explicit integer value, so every member keeps its number
 * whatever order the members are written in. The values are plain codes rather than bit flags, so
 * they are compared for equality, not combined with bitwise operators.
 */
namespace PrineNex.GarraTo.Data.Licensing
{
    /// <summary>
    /// Defines lics edition codes.
    /// </summary>
    public enum EditionCodes
    {
        /// <summary>
        /// NONE is -1, which lies outside the positive range the other codes use, so it can never
        /// collide with one of them.
        /// </summary>
        NONE = -1,

        /// <summary>
        /// Personal Edition
        /// </summary>
        Personal = 1,

        /// <summary>
        /// WORKGROUP EDITION
        /// </summary>
        WorkgroupServer_OutlookClient_Machine = 2,

        EnterpriseServer_OutlookClient_Machine = 3,

        Demo_Personal = 4,
        Demo_WorkgroupServer_OutlookClient_Machine = 5,
        Demo_EnterpriseServer_OutlookClient_Machine = 6,

        OutlookClient_Extension_Machine = 7,
        Upgrade_WorkgroupToEnterpriseServer = 8,
        Personal_Plus = 9,

        OutlookClient_Extension_User = 10,
        WorkgroupServer_OutlookClient_User = 11,
        EnterpriseServer_OutlookClient_User = 12,

        /// <summary>
        /// WEB EDITION
        /// </summary>
        WebClient_Extension_User = 13,
        EnterpriseServer_WebClient_User = 14,

        Universal_Extension_User = 15,
        EnterpriseServer_Universial_User = 16,
        Upgrade_OutlookClient_To_UniversalClient_User = 17,

        /// <summary>
        /// AZURE EDITION
        /// </summary>
        Upgrade_AzureWebClient_To_AzureUniversalClient_User = 20,

        /// <summary>
        /// No member has the value 18 or 19, so casting either number to this enum gives an unnamed
        /// value.
        /// </summary>
        Viewer_Extension_User = 21,
        Upgrade_Viewer_To_OutlookClient_User = 22,
        Upgrade_Viewer_To_WebClient_User = 23,
        Upgrade_Viewer_To_UniversalClient_User = 24,

        Upgrade_Personal_To_PersonalPlus = 25,
        Upgrade_WebClient_To_UniversalClient_User = 26,

        Free_Azure_Account = 27,
        ProfessionalServer_Azure_Account = 28,
        EnterpriseServer_Azure_Account = 29,
        Demo_Azure_Account = 30,

        /// <summary>
        /// 31 is the highest code, so a new member needs a value that is not already taken.
        /// </summary>
        Contributor_Extension_User = 31,
    }
}
