using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using PrineNex.Common;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Licensing;
using static PrineNex.GarraTo.Data.BusinessObjects.ClientLicense;

namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>
    /// Grants the features of the installed master licences to one user. A master licence counts
    /// only when its key decodes to a known edition, it has not expired and the running version lies
    /// in its version range. The edition is that of the valid base licence (upgrades applied); the
    /// seats of each client licence type are the sum of the valid licences' client counts. The user
    /// needs a client licence of a type the application accepts: his own, or (when asked to) a new
    /// one while seats of that type are free; it is leased to this session. Without all of that the
    /// features are those of no edition.
    /// </summary>
    public abstract class IQLicenseManager
    {
        private static IQLicenseManager _instance;

        private readonly List<MasterLicense> _masterLicenses;
        private readonly ILicenseUser _user;
        private readonly bool _tryCreateLicense;
        private readonly string _lease;
        private IQFeatureManager _features;

        /// <summary>
        /// The licence manager created last; without one, a manager without any licence.
        /// </summary>
        public static IQLicenseManager Instance
        {
            get { return _instance ?? (_instance = new UnlicensedManager()); }
        }

        /// <summary>
        /// The application the licence is checked for.
        /// </summary>
        protected abstract AppKeys Application { get; }

        /// <summary>
        /// The features of the licence found for the user (worked out on first use).
        /// </summary>
        public IQFeatureManager Features
        {
            get
            {
                if (_features == null)
                    _features = GetFeatures();
                return _features;
            }
        }

        protected IQLicenseManager(BusinessObjectList<MasterLicense> masterLicenses, ILicenseUser user, bool tryCreateLicense)
        {
            _masterLicenses = masterLicenses != null ? masterLicenses.ToList() : new List<MasterLicense>();
            _user = user;
            _tryCreateLicense = tryCreateLicense;
            _lease = (user != null && user.SessionId.HasValue ? user.SessionId.Value : Guid.NewGuid()).ToString();
            _instance = this;
        }

        private IQFeatureManager GetFeatures()
        {
            var none = new IQFeatureManager(EditionCodes.NONE, default(ClientLicenseType));

            var valid = _masterLicenses.Where(IsValid).ToList();
            EditionCodes edition = GetEdition(valid);
            if (edition == EditionCodes.NONE || _user == null)
                return none;

            ClientLicense clientLicense = GetClientLicense(GetSeats(valid));
            if (clientLicense == null)
                return none;

            return new IQFeatureManager(edition, clientLicense.LicenseType);
        }

        private static bool IsValid(MasterLicense license)
        {
            int edition = license.Edition;
            if (!license.Decrypted || edition == (int)EditionCodes.NONE || !Enum.IsDefined(typeof(EditionCodes), edition))
                return false;

            if (license.DateExpiration.Date < DateTime.Today)
                return false;

            Version version = AppConfig.AssemblyVersion;
            long current = version.Major * 10L + Math.Min(version.Minor, 9);
            long min = license.MinGarraToVersion * 10 + license.MinGarraToSubVersion;
            long max = license.MaxGarraToVersion * 10 + license.MaxGarraToSubVersion;
            return current >= min && current <= max;
        }

        /// <summary>
        /// The edition of the valid base licence that runs longest, with the valid upgrades applied.
        /// Extension licences only add seats.
        /// </summary>
        private static EditionCodes GetEdition(List<MasterLicense> valid)
        {
            var editions = valid.Select(l => (EditionCodes)l.Edition).ToList();
            var baseLicense = valid.Where(l => IsBaseEdition((EditionCodes)l.Edition))
                .OrderByDescending(l => l.DateExpiration).FirstOrDefault();
            if (baseLicense == null)
                return EditionCodes.NONE;

            var edition = (EditionCodes)baseLicense.Edition;
            if (editions.Contains(EditionCodes.Upgrade_WorkgroupToEnterpriseServer))
            {
                if (edition == EditionCodes.WorkgroupServer_OutlookClient_Machine)
                    edition = EditionCodes.EnterpriseServer_OutlookClient_Machine;
                else if (edition == EditionCodes.WorkgroupServer_OutlookClient_User)
                    edition = EditionCodes.EnterpriseServer_OutlookClient_User;
            }
            if (editions.Contains(EditionCodes.Upgrade_Personal_To_PersonalPlus) && edition == EditionCodes.Personal)
                edition = EditionCodes.Personal_Plus;

            return edition;
        }

        private static bool IsBaseEdition(EditionCodes edition)
        {
            string name = edition.ToString();
            return !name.Contains("_Extension_") && !name.StartsWith("Upgrade_");
        }

        /// <summary>
        /// Seats per client licence type: what each valid licence brings, less what the client
        /// upgrades move to another type.
        /// </summary>
        private static Dictionary<ClientLicenseType, int> GetSeats(List<MasterLicense> valid)
        {
            var seats = Enum.GetValues(typeof(ClientLicenseType)).Cast<ClientLicenseType>().ToDictionary(t => t, t => 0);
            foreach (var license in valid)
            {
                int count = license.MaxClientCount;
                switch ((EditionCodes)license.Edition)
                {
                    case EditionCodes.Personal:
                    case EditionCodes.Personal_Plus:
                    case EditionCodes.Demo_Personal:
                    case EditionCodes.WorkgroupServer_OutlookClient_Machine:
                    case EditionCodes.EnterpriseServer_OutlookClient_Machine:
                    case EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine:
                    case EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine:
                    case EditionCodes.OutlookClient_Extension_Machine:
                        seats[ClientLicenseType.MachineLicense] += count;
                        break;
                    case EditionCodes.OutlookClient_Extension_User:
                    case EditionCodes.WorkgroupServer_OutlookClient_User:
                    case EditionCodes.EnterpriseServer_OutlookClient_User:
                        seats[ClientLicenseType.OlUserLicense] += count;
                        break;
                    case EditionCodes.WebClient_Extension_User:
                    case EditionCodes.EnterpriseServer_WebClient_User:
                        seats[ClientLicenseType.WebUserLicense] += count;
                        break;
                    case EditionCodes.Universal_Extension_User:
                    case EditionCodes.EnterpriseServer_Universial_User:
                    case EditionCodes.Free_Azure_Account:
                    case EditionCodes.ProfessionalServer_Azure_Account:
                    case EditionCodes.EnterpriseServer_Azure_Account:
                    case EditionCodes.Demo_Azure_Account:
                        seats[ClientLicenseType.UniversalLicense] += count;
                        break;
                    case EditionCodes.Viewer_Extension_User:
                        seats[ClientLicenseType.ViewerLicense] += count;
                        break;
                    case EditionCodes.Contributor_Extension_User:
                        seats[ClientLicenseType.Contributors] += count;
                        break;
                    case EditionCodes.Upgrade_OutlookClient_To_UniversalClient_User:
                        Move(seats, ClientLicenseType.OlUserLicense, ClientLicenseType.UniversalLicense, count);
                        break;
                    case EditionCodes.Upgrade_WebClient_To_UniversalClient_User:
                    case EditionCodes.Upgrade_AzureWebClient_To_AzureUniversalClient_User:
                        Move(seats, ClientLicenseType.WebUserLicense, ClientLicenseType.UniversalLicense, count);
                        break;
                    case EditionCodes.Upgrade_Viewer_To_OutlookClient_User:
                        Move(seats, ClientLicenseType.ViewerLicense, ClientLicenseType.OlUserLicense, count);
                        break;
                    case EditionCodes.Upgrade_Viewer_To_WebClient_User:
                        Move(seats, ClientLicenseType.ViewerLicense, ClientLicenseType.WebUserLicense, count);
                        break;
                    case EditionCodes.Upgrade_Viewer_To_UniversalClient_User:
                        Move(seats, ClientLicenseType.ViewerLicense, ClientLicenseType.UniversalLicense, count);
                        break;
                }
            }
            return seats;
        }

        private static void Move(Dictionary<ClientLicenseType, int> seats, ClientLicenseType from, ClientLicenseType to, int count)
        {
            count = Math.Min(count, seats[from]);
            seats[from] -= count;
            seats[to] += count;
        }

        /// <summary>
        /// The client licence types with which the application may be used, in the order a new
        /// licence is taken.
        /// </summary>
        private IEnumerable<ClientLicenseType> AcceptedTypes
        {
            get
            {
                switch (Application)
                {
                    case AppKeys.Outlook:
                        return new[] { ClientLicenseType.OlUserLicense, ClientLicenseType.MachineLicense, ClientLicenseType.UniversalLicense, ClientLicenseType.ViewerLicense, ClientLicenseType.Contributors };
                    case AppKeys.Web:
                    case AppKeys.WebApp:
                    case AppKeys.GarraToAnywhere:
                    case AppKeys.GARRATO_PM_APP_WEBACCESS:
                        return new[] { ClientLicenseType.WebUserLicense, ClientLicenseType.UniversalLicense, ClientLicenseType.ViewerLicense, ClientLicenseType.Contributors };
                    default:
                        return new[] { ClientLicenseType.MachineLicense, ClientLicenseType.OlUserLicense, ClientLicenseType.UniversalLicense, ClientLicenseType.WebUserLicense, ClientLicenseType.ViewerLicense, ClientLicenseType.Contributors };
                }
            }
        }

        /// <summary>
        /// The user's client licence of an accepted type, leased to this session; a new one when
        /// asked to and a seat of an accepted type is free. Null when there is none.
        /// </summary>
        private ClientLicense GetClientLicense(Dictionary<ClientLicenseType, int> seats)
        {
            string key = GetLicenseKey(_user.Sid);
            if (key == null)
                return null;

            var accepted = AcceptedTypes.Where(t => seats[t] > 0).ToList();
            var model = new GarraToPMModel();
            var all = model.GetLoader<ClientLicense>().LoadAll();

            var clientLicense = all.FirstOrDefault(l => string.Equals(l.LicenseKey, key, StringComparison.OrdinalIgnoreCase)
                                                        && accepted.Contains(l.LicenseType));
            if (clientLicense == null)
            {
                if (!_tryCreateLicense)
                    return null;

                var type = accepted.Where(t => all.Count(l => l.LicenseType == t) < seats[t])
                    .Cast<ClientLicenseType?>().FirstOrDefault();
                if (type == null)
                    return null;

                clientLicense = new ClientLicense();
                clientLicense.LicenseKey = key;
                clientLicense.SetLicenseType(type.Value);
                clientLicense.UserName = _user.DisplayName;
                clientLicense.ClientName = Environment.MachineName;
                model.Add(clientLicense);
            }

            clientLicense.UpdateLease(_lease);
            clientLicense.AccessedDateTime = DateTime.Now;
            if (AppConfig.Application == AppKeys.Outlook)
                clientLicense.RequestingVersion = AppConfig.AssemblyVersion.ToString();
            else
                clientLicense.RequestingWebVersion = AppConfig.AssemblyVersion.ToString();
            model.SaveChanges();

            return clientLicense.IsValidLease(_lease) ? clientLicense : null;
        }

        /// <summary>
        /// A client licence holds the user's SID in binary form, written as hex digits.
        /// </summary>
        private static string GetLicenseKey(string sid)
        {
            if (string.IsNullOrEmpty(sid))
                return null;
            try
            {
                var identifier = new SecurityIdentifier(sid);
                var bytes = new byte[identifier.BinaryLength];
                identifier.GetBinaryForm(bytes, 0);
                return BitConverter.ToString(bytes).Replace("-", string.Empty);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private sealed class UnlicensedManager : IQLicenseManager
        {
            public UnlicensedManager()
                : base(null, null, false)
            {
            }

            protected override AppKeys Application
            {
                get { return AppConfig.Application; }
            }
        }
    }
}
