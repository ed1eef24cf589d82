/*
 * Defines a contract for template models with one parameterless Resolve call.
 */
namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    public interface IBaseTemplateModel
    {
        /// <summary>
        /// Returns nothing, so any result must show in the implementing model itself.
        /// </summary>
        void Resolve();
    }
}
