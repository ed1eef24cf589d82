/*
 * Holds a table's index name together with its fragmentation value.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    class IndexFragmentation
    {
        internal string TableName { get; set; }
        
        internal string IndexName { get; set; }

        internal double Fragmentation { get; set; }
    }
}
