// Stands in for the maker's framework PrineNex.Common (not available): the cloud role environment, which exists only inside the cloud host.
namespace PrineNex.Common.Web.Azure
{
    /// <summary>
    /// The cloud role host is not part of this installation, so the code always runs outside a role.
    /// </summary>
    public static class RoleEnvironment
    {
        public static bool IsAvailable
        {
            get { return false; }
        }
    }
}
