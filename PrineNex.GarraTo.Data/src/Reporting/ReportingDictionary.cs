using System;
using System.Collections.Generic;
using combit.ListLabel21;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Reporting
{
    /// <summary>
    /// List&amp;Label Dictionary wrapper 
    /// </summary>
    [Serializable]
    public class ReportingDictionary
    {
        /// <summary>
        /// Every property below reads straight through to this instance, so variables and
        /// dictionary entries added through the wrapper land on the List &amp; Label object passed
        /// in, not on a copy.
        /// </summary>
        private ListLabel _ll;

        /// <summary>
        /// Initializes a new instance of the ReportingDictionary class.
        /// </summary>
        /// <param name="listLabel">List&amp;Label instance</param>
        public ReportingDictionary(ListLabel listLabel)
        {
            // The instance is stored as given, with no null check; a null here only fails later,
            // on the first property access.
            _ll = listLabel;
        }
        /// <summary>
        /// Gets a collection with all defined variables
        /// </summary>
        public VariableCollection Variables { get { return _ll.Variables; } }
        /// <summary>
        /// Gets access to the fields dictionary
        /// </summary>
        public ListLabelIdentifierLocalizationHelper Identifiers { get { return _ll.Dictionary.Identifiers; } }
        /// <summary>
        /// Gets access to the sortorders dictionary
        /// </summary>
        public ListLabelLocalizationHelper SortOrders { get { return _ll.Dictionary.SortOrders; } }
        /// <summary>
        /// Gets access to the tables dictionary
        /// </summary>
        public ListLabelLocalizationHelper Tables { get { return _ll.Dictionary.Tables; } }
        /// <summary>
        /// Gets access to the relations dictionary
        /// </summary>
        public ListLabelLocalizationHelper Relations { get { return _ll.Dictionary.Relations; } }
    }
}
