// Stands in for the maker's framework PrineNex.Common (not available): the keys of the applications that host the library.
namespace PrineNex.Common
{
    /// <summary>
    /// The application that hosts the library. 0 is the desktop application.
    /// </summary>
    public enum AppKeys
    {
        GarraTo = 0,
        GarraToClient,
        GarraToAnywhere,
        GarraToProductivity,
        Outlook,
        Manager,
        ResourcePlanning,
        Server,
        Web,
        WebApp,
        GARRATO_PM_APP_WEBACCESS,
        BusinessLogicTest
    }
}
