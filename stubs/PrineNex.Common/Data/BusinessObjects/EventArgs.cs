// Stands in for the maker's framework PrineNex.Common (not available): event arguments of business objects.
using System;
using System.ComponentModel;

namespace PrineNex.Common.Data.BusinessObjects
{
    public class BusinessObjectPropertyValueChangingEventArgs : CancelEventArgs
    {
        public BusinessObjectPropertyValueChangingEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public class BusinessObjectPropertyValueChangedEventArgs : EventArgs
    {
        public BusinessObjectPropertyValueChangedEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public class BusinessObjectStateChangedEventArgs : EventArgs
    {
        public BusinessObjectStateChangedEventArgs(BusinessObjectState previousState, BusinessObjectState currentState)
        {
            PreviousState = previousState;
            CurrentState = currentState;
        }

        public BusinessObjectState PreviousState { get; private set; }
        public BusinessObjectState CurrentState { get; private set; }
    }

    /// <summary>Raised before a navigation property is read; a handler may refuse the access.</summary>
    public class BusinessObjectNavigationPropertyBeforeAcessEventArgs : EventArgs
    {
        public BusinessObjectNavigationPropertyBeforeAcessEventArgs(string propertyName)
        {
            PropertyName = propertyName;
            AllowAccess = true;
        }

        public string PropertyName { get; private set; }
        public bool AllowAccess { get; set; }
    }
}
