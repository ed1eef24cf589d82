/*
 * Holds one application feedback entry as four settable values, with no checks.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
  public class ApplicationFeedback
  {
    public string Application { get; set; }
    public string ApplicationVersion { get; set; }
    /// <summary>
    /// Any int is accepted, since no range is enforced here.
    /// </summary>
    public int Rating { get; set; }
    public string Comment { get; set; }
  }
}
