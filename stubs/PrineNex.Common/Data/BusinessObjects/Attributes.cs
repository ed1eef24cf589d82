// Stands in for the maker's framework PrineNex.Common (not available): attributes that describe business object members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>The resource key of a member's display name.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method)]
    public class PromptNameAttribute : Attribute
    {
        /// <param name="name">Resource key of the display name.</param>
        /// <param name="tableName">The table (or other member) the prompt belongs to, if not the declaring one.</param>
        /// <param name="isExcludeFromEnumeration">Left out when the members are listed.</param>
        /// <param name="isGloballyNullable">May stay empty everywhere.</param>
        /// <param name="isVisibleOnList">Shown in lists.</param>
        public PromptNameAttribute(string name = null, string tableName = null, bool isExcludeFromEnumeration = false, bool isGloballyNullable = false, bool isVisibleOnList = true)
        {
            PromptName = name;
            TableName = tableName;
            ResourceAccess = true;
        }

        public string PromptName { get; private set; }
        public string TableName { get; private set; }
        /// <summary>False: the prompt name is shown as it is, not looked up in the resources.</summary>
        public bool ResourceAccess { get; set; }
        public string PromptVisibilityPropertyName { get; set; }
    }

    /// <summary>The backing field of a property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldNameAttribute : Attribute
    {
        public FieldNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The property a backing field belongs to.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PropertyNameAttribute : Attribute
    {
        public PropertyNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The sections a member is shown in. On a class it names members (by prompt or property name)
    /// for the section.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class MemberVisibilityAttribute : Attribute
    {
        public MemberVisibilityAttribute()
        {
            PromptNames = new string[0];
        }

        public MemberVisibilityAttribute(Section section, params string[] promptNames)
        {
            VisibilitySection = section;
            PromptNames = promptNames ?? new string[0];
        }

        public MemberVisibilityAttribute(params string[] promptNames)
        {
            PromptNames = promptNames ?? new string[0];
        }

        /// <summary>Shown in the detail view (Section.DetailsView).</summary>
        public MemberVisibilityAttribute(BusinessObjectSection section)
            : this(Section.DetailsView)
        {
        }

        /// <summary>Shown as a list column (Section.Columns).</summary>
        public MemberVisibilityAttribute(BusinessObjectListSection section)
            : this(Section.Columns)
        {
        }

        public Section VisibilitySection { get; set; }
        /// <summary>Set: the member is (also) shown as a list column.</summary>
        public BusinessObjectListSection Min
        {
            get { return BusinessObjectListSection.Column; }
            set { _isListColumn = true; }
        }

        private bool _isListColumn;
        public string[] PromptNames { get; private set; }

        public bool Covers(Section section)
        {
            if (VisibilitySection == section || _isListColumn && section == Section.Columns)
                return true;
            if (VisibilitySection == Section.All)
                return section != Section.Hidden;

            const long combinable = ~((1L << 40) - 1);
            return ((long)VisibilitySection & (long)section & combinable) != 0;
        }

        /// <summary>
        /// Visible: marked for the section (on the member or by name on its class); Hidden: marked
        /// hidden; Explicitly: marked for other sections only, or not marked in a report; Both: not marked at all.
        /// </summary>
        public static Visiblity IsVisibleMember(MemberInfo member, Section section)
        {
            if (member == null)
                throw new ArgumentNullException("member");

            var own = (MemberVisibilityAttribute[])GetCustomAttributes(member, typeof(MemberVisibilityAttribute), true);
            var byName = member.DeclaringType == null
                ? new MemberVisibilityAttribute[0]
                : ((MemberVisibilityAttribute[])GetCustomAttributes(member.DeclaringType, typeof(MemberVisibilityAttribute), true))
                    .Where(a => a.PromptNames.Contains(member.Name)).ToArray();

            var all = own.Concat(byName).ToList();
            // Reports name their members: an unmarked member shows there only as a table column
            // (Project.ReportBudgets and the like are marked for them).
            if (all.Count == 0)
                return section == Section.Report ? Visiblity.Explicitly : Visiblity.Both;
            // The fields a notification or report template may name are the members marked for
            // notifications or report fields: they count as shown like an unmarked member.
            if (section == Section.ReportFields && all.Any(a => a.Covers(Section.Notification) || a.VisibilitySection == Section.ReportFields))
                return Visiblity.Both;
            if (all.Any(a => a.Covers(section)))
                return Visiblity.Visible;
            if (all.Any(a => a.VisibilitySection == Section.Hidden || a.VisibilitySection == Section.NeverSerialize))
                return Visiblity.Hidden;
            return Visiblity.Explicitly;
        }
    }

    /// <summary>Keeps a member's name through obfuscation (used by reflection).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DoNotObfuscateAttribute : Attribute
    {
    }

    /// <summary>Keeps a type's name and members through obfuscation.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum)]
    public class DoNotObfuscateTypeAttribute : Attribute
    {
    }

    /// <summary>The table holding the custom fields of a type and the type whose fields they are.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExpandTableNameAttribute : Attribute
    {
        public ExpandTableNameAttribute(string tableName, Type expandTableType)
        {
            TableName = tableName;
            ExpandTableType = expandTableType;
        }

        public string TableName { get; private set; }
        public Type ExpandTableType { get; private set; }
    }

    /// <summary>Marks a business object type that has no table of its own.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExcludeTableNameAttribute : Attribute
    {
        public ExcludeTableNameAttribute(bool exclude)
        {
            Exclude = exclude;
        }

        public bool Exclude { get; private set; }
    }
}
