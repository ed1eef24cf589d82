using System.Xml.Serialization;

namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.mindjet.com/MindManager/Delta/2003")]
    public class AddObjectDelta : Delta
    {

        private ObjectReference parentObjectReferenceField;

        private PropertyReference containingPropertyReferenceField;

        private object toAddObjectField;

        private uint indexInPropertyField;

        private bool indexInPropertyFieldSpecified;

        public ObjectReference ParentObjectReference
        {
            get
            {
                return this.parentObjectReferenceField;
            }
            set
            {
                this.parentObjectReferenceField = value;
                this.RaisePropertyChanged("ParentObjectReference");
            }
        }

        public PropertyReference ContainingPropertyReference
        {
            get
            {
                return this.containingPropertyReferenceField;
            }
            set
            {
                this.containingPropertyReferenceField = value;
                this.RaisePropertyChanged("ContainingPropertyReference");
            }
        }

        public object ToAddObject
        {
            get
            {
                return this.toAddObjectField;
            }
            set
            {
                this.toAddObjectField = value;
                this.RaisePropertyChanged("ToAddObject");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint IndexInProperty
        {
            get
            {
                return this.indexInPropertyField;
            }
            set
            {
                this.indexInPropertyField = value;
                this.RaisePropertyChanged("IndexInProperty");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexInPropertySpecified
        {
            get
            {
                return this.indexInPropertyFieldSpecified;
            }
            set
            {
                this.indexInPropertyFieldSpecified = value;
                this.RaisePropertyChanged("IndexInPropertySpecified");
            }
        }
    }
}
