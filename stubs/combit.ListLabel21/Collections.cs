// Stands in for combit List & Label 21 (not available): the collections behind ListLabel's
// Variables, Dictionary, ExportOptions, ProjectParameters and DesignerWorkspace.
using System;
using System.Collections;
using System.Collections.Generic;

namespace combit.ListLabel21
{
    /// <summary>
    /// The variables of a project; adding a name again replaces its value. The order of adding is
    /// kept for the export.
    /// </summary>
    public class VariableCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (!_values.ContainsKey(name))
            {
                _names.Add(name);
            }
            _values[name] = value;
        }

        public bool Contains(string name)
        {
            return name != null && _values.ContainsKey(name);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var name in _names)
            {
                yield return new KeyValuePair<string, object>(name, _values[name]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Display texts for names of one kind (tables, relations, sort orders).
    /// </summary>
    public class ListLabelLocalizationHelper
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>(StringComparer.Ordinal);

        public void Add(string name, string displayText)
        {
            _texts[name] = displayText;
        }

        public bool Contains(string name)
        {
            return name != null && _texts.ContainsKey(name);
        }

        /// <summary>
        /// The display text of a name, or null when none was added.
        /// </summary>
        public string GetDisplayText(string name)
        {
            string text;
            return name != null && _texts.TryGetValue(name, out text) ? text : null;
        }
    }

    /// <summary>
    /// Display texts for field and variable identifiers (the last part of a name).
    /// </summary>
    public class ListLabelIdentifierLocalizationHelper : ListLabelLocalizationHelper
    {
    }

    public class ListLabelDictionary
    {
        public ListLabelDictionary()
        {
            Identifiers = new ListLabelIdentifierLocalizationHelper();
            SortOrders = new ListLabelLocalizationHelper();
            Tables = new ListLabelLocalizationHelper();
            Relations = new ListLabelLocalizationHelper();
        }

        public ListLabelIdentifierLocalizationHelper Identifiers { get; private set; }

        public ListLabelLocalizationHelper SortOrders { get; private set; }

        public ListLabelLocalizationHelper Tables { get; private set; }

        public ListLabelLocalizationHelper Relations { get; private set; }
    }

    /// <summary>
    /// Export options by name; an enum option stands for its name ("Export.Target", "Export.File",
    /// "Export.Path", "Export.Quiet", "Export.ClearExportDir"). Adding a name again replaces its
    /// value.
    /// </summary>
    public class ExportOptionCollection
    {
        internal const string TargetName = "Export.Target";
        internal const string FileName = "Export.File";
        internal const string PathName = "Export.Path";
        internal const string QuietName = "Export.Quiet";
        internal const string ClearDirectoryName = "Export.ClearExportDir";

        private readonly Dictionary<string, string> _options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void Add(LlExportOption option, string value)
        {
            Add(GetName(option), value);
        }

        public void Add(string name, string value)
        {
            _options[name] = value;
        }

        public void Clear()
        {
            _options.Clear();
        }

        /// <summary>
        /// The value of an option, or null when it was not set.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return _options.TryGetValue(name, out value) ? value : null;
            }
        }

        private static string GetName(LlExportOption option)
        {
            switch (option)
            {
                case LlExportOption.Target: return TargetName;
                case LlExportOption.Filename: return FileName;
                case LlExportOption.DestinationPath: return PathName;
                case LlExportOption.NoDialogs: return QuietName;
                case LlExportOption.ClearExportDir: return ClearDirectoryName;
                default: throw new ArgumentOutOfRangeException(nameof(option));
            }
        }
    }

    /// <summary>
    /// Parameters a project can read and set, such as "LL.MAIL.To".
    /// </summary>
    public class ProjectParameterCollection
    {
        public void NewParameter(string name, string value)
        {
        }
    }

    /// <summary>
    /// Designer settings: the actions the designer must not offer.
    /// </summary>
    public class DesignerWorkspace
    {
        public DesignerWorkspace()
        {
            ProhibitedActions = new List<LlDesignerAction>();
        }

        public List<LlDesignerAction> ProhibitedActions { get; private set; }
    }

    /// <summary>
    /// Raised for every field the engine defines from the data source; Suppress leaves it out.
    /// </summary>
    public class AutoDefineElementEventArgs : EventArgs
    {
        public AutoDefineElementEventArgs(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public bool Suppress { get; set; }
    }
}
