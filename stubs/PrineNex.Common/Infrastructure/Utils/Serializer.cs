// Stands in for the maker's framework PrineNex.Common (not available): the serializers BinaryUtils can use.
namespace PrineNex.Common.Utils
{
    public enum Serializer
    {
        /// <summary>BinaryFormatter.</summary>
        Binary = 0,
        /// <summary>NetDataContractSerializer (types marked [DataContract] or [Serializable]).</summary>
        DataContract = 1
    }
}
