/*
 * Supplies the application key that the inherited license manager reads through the Application
 * override. The constructor sets it once, and passes the other arguments unchanged to the base
 * constructor.
 */
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Licensing
{
    public class IQAppLicenseManager : IQLicenseManager
    {
        private AppKeys _application;

        protected override AppKeys Application
        {
            get { return _application; }
        }

        public IQAppLicenseManager(BusinessObjectList<MasterLicense> masterLicenses, ILicenseUser contact,
            bool tryCreateLicense, AppKeys application)
            : base(masterLicenses, contact, tryCreateLicense)
        {
            _application = application;
        }
    }
}
