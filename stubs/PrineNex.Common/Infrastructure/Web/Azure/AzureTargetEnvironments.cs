// Stands in for the maker's framework PrineNex.Common (not available): the cloud environments an installation can target.
namespace PrineNex.Common.Web.Azure
{
    public enum AzureTargetEnvironments
    {
        /// <summary>Not a cloud installation.</summary>
        None = 0,
        Development,
        Beta,
        Cloud
    }
}
