#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Attributes;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PlanningReservation = PrineNex.GarraTo.Data.BusinessObjects.PlanningReservation;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.MetaData
{
    /// <summary>
    ///     Metadaten mit Erweiterungen fuer eine Geschaeftklasse
    /// </summary>
    public class BusinessObjectExpandMetaData : BusinessObjectMetaData
    {
        /// <summary>
        ///     The _expand column names
        /// </summary>
        private ObserverList<String> _expandColumnNames;

        /// <summary>
        ///     The _default custom expands
        /// </summary>
        private ObserverList<CustomExpandDefault> _defaultCustomExpands;

        /// <summary>
        ///     Initialisiert eine neue Instanz der <see cref="BusinessObjectExpandMetaData" />-Klasse.
        /// </summary>
        /// <param name="businessObjectType">Type of the business object.</param>
        public BusinessObjectExpandMetaData(Type businessObjectType)
            : base(businessObjectType)
        {
        }

        /// <summary>
        ///     Gets the default column values.
        /// </summary>
        /// <value>The default custom expands.</value>
        internal ObserverList<CustomExpandDefault> DefaultCustomExpands
        {
            get
            {
                // Built once per instance; later changes to the cached defaults are not picked up.
                if (_defaultCustomExpands == null)
                {
                    _defaultCustomExpands = new ObserverList<CustomExpandDefault>();
                    if (ExpandTableType != null)
                    {
                        // Defaults are matched on the expand table type's simple Name, not its
                        // full name.
                        var select = from expandDefault in BusinessObjectCache.CustomExpandDefaults
                            where expandDefault.TableName == ExpandTableType.Name
                            select expandDefault;

                        _defaultCustomExpands = new ObserverList<CustomExpandDefault>(select);
                    }
                }
                return _defaultCustomExpands;
            }
        }

        /// <summary>
        ///     Gets the column names of the ExpandTable.
        /// </summary>
        /// <value>The expand column names.</value>
        public ObserverList<String> ExpandColumnNames
        {
            get
            {
                if (_expandColumnNames == null)
                {
                    // The names follow the order of DefaultCustomExpands and use DisplayName, so
                    // duplicate display names appear twice.
                    _expandColumnNames = new ObserverList<string>();
                    foreach (CustomExpandDefault customExpand in DefaultCustomExpands)
                    {
                        _expandColumnNames.Add(customExpand.DisplayName);
                    }
                }
                return _expandColumnNames;
            }
        }
    }
}
