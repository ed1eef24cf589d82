/*
 * Orders documents by FullName using string.Compare.
 */
using System.Collections.Generic;

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class DocumentPathComparer : IComparer<Document>
    {
        public int Compare(Document x, Document y)
        {
            Document first = x;
            Document second = y;

            // If either argument is null, the pair counts as equal.
            if (first != null && second != null)
            {
                return string.Compare(first.FullName, second.FullName);
            }

            return 0;
        }
    }
}
