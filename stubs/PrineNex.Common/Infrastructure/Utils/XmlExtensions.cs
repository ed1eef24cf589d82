// Stands in for the maker's framework PrineNex.Common (not available): lookups in XML node lists.
using System.Xml;

namespace PrineNex.Common.Utils
{
    public static class XmlExtensions
    {
        /// <summary>
        /// The first node of the list with the given name (as XmlNode.Name gives it, prefix
        /// included); null when there is none.
        /// </summary>
        public static XmlNode Item(this XmlNodeList nodes, string name)
        {
            if (nodes == null)
                return null;

            foreach (XmlNode node in nodes)
            {
                if (node.Name == name)
                    return node;
            }
            return null;
        }
    }
}
