// TEMPORARY placeholder so the infrastructure part builds alone; the Windows part defines the real IOutlookContact. Delete at merge.
namespace PrineNex.Common.Windows.Outlook
{
    public interface IOutlookContact
    {
    }
}
