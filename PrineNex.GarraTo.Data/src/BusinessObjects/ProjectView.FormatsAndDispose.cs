/*
 * Supplies the grid and card display settings for ProjectView, plus its conversion to Project and
 * its cleanup. Two static properties each build a format object on first read. They register
 * per-column formats (percent, date, currency, effort) keyed by property-name constants, then
 * cache the object in a static field so later reads return the same instance. The implicit
 * conversion turns a view into a Project that carries the view's data model and object state.
 * Dispose releases the view's image after the base cleanup.
 */
using System;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.Common.Data;
using DevExpress.XtraGrid;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class ProjectView : BusinessObjectBase, PrineNex.GarraTo.Data.Security.IPermissionObject, IDisposable
    {
        /// <summary>
        /// Built once and shared by every caller, so a change one caller makes to the returned
        /// object is seen by all later callers. Besides the column formats it also sets up the
        /// favorite flag's editor, a conditional style and a category column.
        /// </summary>
        public static IQDataGridViewFormat FormatColumns {
            get {
                if (_formatColumns == null) {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(STATUSPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(COMPUTEDPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(STARTDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(ENDDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(AMOUNTACTIVITYCOST_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTREVENUES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPLANNEDPROFIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPLANNEDREVENUES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTCOSTSOTHER_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPLANNEDCOSTSRESOURCES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPLANNEDCOSTSOTHER_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPROFIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTPROFITDIFFERENCE_PROPERTYNAME, ColumnFormats.Currency);
                    // The favorite flag is named twice: here with a check-box editor, and again
                    // below through AddEditableColumn. Both calls refer to the same property.
                    _formatColumns.AddEditorColumn(ISFAVORITE_PROPERTYNAME, EditorTypes.CheckEditor);
                    _formatColumns.AddColumnFormat(AMOUNTPLANNEDCOSTS_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNTACTUALCOSTS_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(COMPLETEACTUAL_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(COMPLETEPLAN_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddColumnFormat(COMPLETEPLANACTUAL_PROPERTYNAME, ColumnFormats.Percent);
                    _formatColumns.AddEditableColumn(ISFAVORITE_PROPERTYNAME);
                    _formatColumns.AddColumnFormat(TOTALEFFORT_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTTIMETRACKING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTCOMPLETE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTPLAN_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTPLANDUE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(TOTALEFFORTOVERDUE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(PROJECTDURATIONREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(PROJECTDURATION_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(PLANNEDDURATIONREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatColumns.AddColumnFormat(PLANNEDDURATION_PROPERTYNAME, ColumnFormats.Effort);

                    // Gray strikeout text applies only when status progress equals exactly 100.
                    // Because the condition is Equal rather than a range, a value of 99.9 or 100.5
                    // does not match.
                    _formatColumns.AddFormatCondition(STATUSPROGRESS_PROPERTYNAME, 100, FontStyle.Strikeout, Color.Gray, FormatConditionEnum.Equal);
                    // The category column is registered with ";" as its delimiter string.
                    _formatColumns.SetCategoryColumn(CATEGORIES_PROPERTYNAME, ";");
                }

                // Later reads skip the block above and return the cached instance, so the
                // registrations run only on the first read.
                return _formatColumns;
            }
        }

        /// <summary>
        /// Card-layout counterpart of FormatColumns, cached the same way in its own field. It
        /// registers the same set of percent, date, currency and effort formats. It adds no
        /// favorite editor, no strikeout condition and no category column, so those settings exist
        /// only in FormatColumns.
        /// </summary>
        public static IQCardGridViewFormat FormatCard
        {
            get
            {
                // A null field is the only trigger for building, so the registrations below run
                // once unless the field is set back to null.
                if (_formatCard == null)
                {
                    _formatCard = new IQCardGridViewFormat();
                    _formatCard.AddColumnFormat(STATUSPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatCard.AddColumnFormat(COMPUTEDPROGRESS_PROPERTYNAME, ColumnFormats.Percent);
                    _formatCard.AddColumnFormat(STARTDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatCard.AddColumnFormat(ENDDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatCard.AddColumnFormat(AMOUNTACTIVITYCOST_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTREVENUES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPLANNEDREVENUES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPLANNEDPROFIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTCOSTSOTHER_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPLANNEDCOSTSRESOURCES_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPLANNEDCOSTSOTHER_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPROFIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPROFITDIFFERENCE_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTPLANNEDCOSTS_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(AMOUNTACTUALCOSTS_PROPERTYNAME, ColumnFormats.Currency);
                    _formatCard.AddColumnFormat(COMPLETEACTUAL_PROPERTYNAME, ColumnFormats.Percent);
                    _formatCard.AddColumnFormat(COMPLETEPLAN_PROPERTYNAME, ColumnFormats.Percent);
                    _formatCard.AddColumnFormat(COMPLETEPLANACTUAL_PROPERTYNAME, ColumnFormats.Percent);
                    _formatCard.AddColumnFormat(TOTALEFFORT_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTTIMETRACKING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTCOMPLETE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTPLAN_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTPLANDUE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(TOTALEFFORTOVERDUE_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(PROJECTDURATIONREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(PROJECTDURATION_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(PLANNEDDURATIONREMAINING_PROPERTYNAME, ColumnFormats.Effort);
                    _formatCard.AddColumnFormat(PLANNEDDURATION_PROPERTYNAME, ColumnFormats.Effort);
                }

                return _formatCard;
            }
        }

        /// <summary>
        /// Because the operator is implicit, a ProjectView can be passed wherever a Project is
        /// expected, and each conversion builds a new Project. The data model is set before Copy
        /// runs. The result is attached only after copying, with the view's data model and
        /// ObjectState.
        /// </summary>
        public static implicit operator Project(ProjectView projectView)
        {
            var project = new Project();
            project.SetDataModel(projectView.DataModel);

            // The return value of Copy replaces the local variable. The object that is attached
            // and returned is therefore whatever Copy hands back, not necessarily the instance
            // created above.
            project = projectView.Copy(project, false);
            project.Attach(projectView.DataModel, projectView.ObjectState);

            return project;
        }

        /// <summary>
        /// The base cleanup runs first, then the image is released. Setting the field to null makes
        /// a second Dispose call skip the image instead of disposing it again.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (_decyptedImage != null)
            {
                _decyptedImage.Dispose();
                _decyptedImage = null;
            }
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IPermissionObject reference, that
        /// forwards the class's own IsCreated.
        /// </summary>
        bool PrineNex.GarraTo.Data.Security.IPermissionObject.IsCreated
        {
            get { return IsCreated; }
        }
    }
}
