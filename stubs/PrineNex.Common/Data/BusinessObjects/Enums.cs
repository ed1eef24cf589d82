// Stands in for the maker's framework PrineNex.Common (not available): small enums of the business object layer.
namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>How a member is visible in a section (see MemberVisibilityAttribute.IsVisibleMember).</summary>
    public enum Visiblity
    {
        /// <summary>No visibility attribute: shown wherever members are shown.</summary>
        Both,
        /// <summary>Marked for the asked section.</summary>
        Visible,
        /// <summary>Marked for other sections only.</summary>
        Explicitly,
        /// <summary>Marked hidden.</summary>
        Hidden,
        Invisible,
        InvisibleAndNoneDBField
    }

    /// <summary>
    /// Value types of custom fields and checklist columns; spellings of one type are one value, except
    /// Money, which a switch in CustomExpandDefault lists beside Currency.
    /// </summary>
    public enum DataTypes
    {
        String = 0,
        Text = String,
        TECHS_Memo = 1,
        Int = 2,
        Integer = Int,
        Number = Int,
        Decimal = 3,
        Percent = 4,
        Currency = 5,
        Money = 11,
        Bool = 6,
        Boolean = Bool,
        Bit = Bool,
        YesNo = Bool,
        DateTime = 7,
        Date = 8,
        List = 9,
        TextList = List,
        Enum = 10
    }

    public enum BusinessObjectSection
    {
        DetailView
    }

    public enum BusinessObjectListSection
    {
        Column
    }
}
