// Stands in for DevExpress.Data (not available): the shared enums and the display name interface
// the product's files name.
namespace DevExpress.Data
{
    /// <summary>
    /// Implemented by a data source that gives its own display names to the designer field list.
    /// </summary>
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();

        /// <summary>
        /// Returns the display name of the field reached through the accessors, or null to hide it.
        /// </summary>
        string GetFieldDisplayName(string[] fieldAccessors);
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// A three-state flag: Default leaves the decision to the owner.
    /// </summary>
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The comparison a grid format condition applies to a cell value.
    /// </summary>
    public enum FormatConditionEnum
    {
        None,
        Equal,
        NotEqual,
        Between,
        NotBetween,
        Less,
        Greater,
        GreaterOrEqual,
        LessOrEqual,
        Expression
    }
}
