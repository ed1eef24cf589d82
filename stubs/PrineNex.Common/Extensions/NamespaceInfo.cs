// Stands in for the maker's framework PrineNex.Common (not available): the namespace PrineNex.Common.Extensions.
// Seven product files import it, but every extension method they call lives in another namespace of
// this stand-in (found by compiling them without the import); a namespace exists only with a type in it.
namespace PrineNex.Common.Extensions
{
    internal static class NamespaceInfo
    {
    }
}
