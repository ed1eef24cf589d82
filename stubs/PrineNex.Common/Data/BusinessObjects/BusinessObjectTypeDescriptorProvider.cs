// Stands in for the maker's framework PrineNex.Common (not available): the type descriptor of business objects for data binding.
using System;
using System.ComponentModel;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>
    /// Registered for BusinessObject: grids and reports bound to business objects see the
    /// properties of the business classes, not the framework's bookkeeping members declared by
    /// BusinessObject itself (state, data model, parent, meta data...) unless a class maps one to a
    /// column.
    /// </summary>
    public class BusinessObjectTypeDescriptorProvider : TypeDescriptionProvider
    {
        public BusinessObjectTypeDescriptorProvider()
            : base(TypeDescriptor.GetProvider(typeof(BusinessObject)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance));
        }

        private sealed class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent)
                : base(parent)
            {
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return WithoutFrameworkMembers(base.GetProperties());
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return WithoutFrameworkMembers(base.GetProperties(attributes));
            }

            private static PropertyDescriptorCollection WithoutFrameworkMembers(PropertyDescriptorCollection properties)
            {
                var kept = properties.Cast<PropertyDescriptor>()
                    .Where(p => typeof(BusinessObject).GetProperty(p.Name) == null || p.Attributes[typeof(ColumnInfoAttribute)] != null)
                    .ToArray();
                return new PropertyDescriptorCollection(kept, true);
            }
        }
    }
}
