// Stands in for the maker's framework PrineNex.Common (not available): interfaces of the business object layer.
using System;
using System.Collections;
using System.Collections.Generic;
using PrineNex.Common.Utils;

namespace PrineNex.Common.Data.BusinessObjects
{
    public interface IBusinessObject
    {
        BusinessObjectState ObjectState { get; set; }
        Guid PrimaryKeyValue { get; }
        event EventHandler<BusinessObjectPropertyValueChangedEventArgs> PropertyValueChanged;
    }

    /// <summary>The free-text description attached to a business object.</summary>
    public interface IDescription
    {
    }

    /// <summary>A business object loaded through a stored procedure of the data model.</summary>
    public interface IStoredProcedure
    {
        /// <summary>The call that loads the object's result sets: model and parameters in, objects out.</summary>
        Func<IDataModel, object[], IEnumerable> ExecuteFunc();

        void SetDataModel(IDataModel dataModel);
    }

    /// <summary>The definition of a custom field (type and default value).</summary>
    public interface ICustomExpandDefault
    {
        string StringValue { get; }
        int? IntValue { get; }
        bool? BoolValue { get; }
        double? DecimalValue { get; }
        DateTime? DateTimeValue { get; }
        IQList ListValue { get; }
        IQCurrency CurrencyValue { get; }
        bool IsUnchanged { get; }
    }

    /// <summary>The value of a custom field for one business object.</summary>
    public interface ICustomExpand
    {
        ICustomExpandDefault CustomExpandDefault { get; }
        Guid ObjectId { get; set; }
        string StringValue { get; }
        int? IntValue { get; }
        bool? BoolValue { get; }
        double? DecimalValue { get; }
        byte[] ByteValue { get; }
        DateTime? DateTimeValue { get; }
        bool IsMerged { get; }
        ICustomExpand CopyCustomExpand();
    }
}
