// Stands in for the maker's framework PrineNex.Common (not available): the outcome of copying a file into a document store.
namespace PrineNex.Common.Utils
{
    public enum CopyToStoreResult
    {
        NotCopied = 0,
        Copied = 1,
        /// <summary>Same as <see cref="Copied"/>.</summary>
        Success = Copied,
        /// <summary>Same as <see cref="Copied"/>.</summary>
        OK = Copied,
        ERROR = 2
    }
}
