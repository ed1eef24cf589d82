using System;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using PrineNex.Common;
using System.Windows.Forms;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region ReportView

    /// <summary>
    /// A read-only inventory of the report list.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ReportView), false, true)]
    [ViewMetaData(@"
            VIEW $ReportView$ AS 
            SELECT       $ShowInActions$, $ShowInMindMap$, $ShowInPlanning$, $ShowInDocuments$, $ShowInBudgets$, 
                         $ShowInWorkPackages$, $ShowInManage$, $ShowInCheckList$, $Name$,  $ReportId$, $ReportEngine$
            FROM         $Report$")]
    public partial class ReportView : BusinessObjectBase, IComparable
    {
        #region Create

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public ReportView()
            : base()
        {
            // Every new view starts with its own random identifier, so it never has an empty
            // ReportId. The serialization constructor does not chain here, so a deserialized view
            // keeps the identifier read from the stream.
            _reportId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="parent">
        /// Parent BusinessObject of this object.
        /// </param>
        public ReportView(BusinessObject parent)
            : this()
        {
            // This chains to the default constructor first, so the view gets a fresh ReportId
            // before it is linked to its parent.
            SetParentBusinessObject(parent);
        }

        #endregion Create

        #region Serialization

        /// <summary>
        /// Initializes a new instance of this class for serialization.
        /// </summary>
        /// <param name="info">
        /// Serialization data.
        /// </param>
        /// <param name="context">
        /// Serialization context.
        /// </param>
        public ReportView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This is removed from serializable fields. Set it to 'not marked as dirty'.
            ObjectState = BusinessObjectState.MarkedAsClean;
        }

        #endregion Serialization

        #region Static

        /// <summary>
        /// Gets the loader that creates business objects of this type. This method always returns a new instance.
        /// </summary>
        public static BusinessObjectDataLoader<ReportView> GetLoader()
        {
            // A new model is built on every call, so no loader state is shared between callers.
            return new GarraToPMModel().GetLoader<ReportView>();
        }

        #endregion Static
    }

    #endregion ReportView

}
