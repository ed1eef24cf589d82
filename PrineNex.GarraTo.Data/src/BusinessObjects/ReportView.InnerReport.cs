using System;
using System.Diagnostics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The ReportView.
    /// </summary>
    public partial class ReportView
    {
        #region Fields

        /// <summary>
        /// The wrapped inner object on which the read-only properties of this instance are based.
        /// </summary>
        private Report _innerReport;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the wrapped inner object on which the read-only properties of this instance are based.
        /// </summary>
        protected Report InnerReport
        {
            // The first access loads the report from the data store, and later calls return the
            // cached instance without reloading it.
            [DebuggerStepThrough]
            get
            {
                // Lazy loading of inner objects.
                if (_innerReport == null)
                {
                    // This loads by ReportId, so a view built with the default constructor looks
                    // up its new random identifier. What comes back then depends on LoadSingle. If
                    // the result is null, the next access tries to load it again.
                    _innerReport = Report.GetLoader().LoadSingle(ReportId);
                }

                return _innerReport;
            }
        }        
        
        #endregion Properties

        #region Methods

        /// <summary>
        /// Performs an implicit conversion to type Report.
        /// </summary>
        /// <param name="reportView">The report view.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator Report(ReportView reportView)
        {
            // This throws NullReferenceException when reportView is null, and converting it can
            // trigger a load from the data store.
            return reportView.InnerReport;
        }

        #endregion Methods
    }
}
