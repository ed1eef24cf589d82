// Stands in for DevExpress.DataAccess (not available): ObjectDataSource of
// DevExpress.DataAccess.ObjectBinding, a report component that binds an object or a type.
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource : Component
    {
        /// <summary>
        /// The component's name in the report's component storage.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The bound object, a list of objects, or a Type when only the schema is bound.
        /// </summary>
        public object DataSource { get; set; }
    }
}
