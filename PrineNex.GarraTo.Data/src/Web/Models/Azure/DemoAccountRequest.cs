/*
 * Collects the input for a demo account request, where annotations mark Email and Password as
 * required and Password as password data.
 */
using System.ComponentModel.DataAnnotations;

namespace PrineNex.GarraTo.Data.Web.Models.Azure
{
    public class DemoAccountRequest
    {
        public string DisplayName { get; set; }
        [Required]
        public string Email { get; set; }
        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }
        public int Languange { get; set; }
    }
}
