namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Connection : Value {
        
        public ObjectReference ObjectReference {
            get {
                return this.objectReferenceField;
            }
            set {
                this.objectReferenceField = value;
                this.RaisePropertyChanged("ObjectReference");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CX {
            get {
                return this.cxField;
            }
            set {
                this.cxField = value;
                this.RaisePropertyChanged("CX");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CXSpecified {
            get {
                return this.cxFieldSpecified;
            }
            set {
                this.cxFieldSpecified = value;
                this.RaisePropertyChanged("CXSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CY {
            get {
                return this.cyField;
            }
            set {
                this.cyField = value;
                this.RaisePropertyChanged("CY");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CYSpecified {
            get {
                return this.cyFieldSpecified;
            }
            set {
                this.cyFieldSpecified = value;
                this.RaisePropertyChanged("CYSpecified");
            }
        }
        
        private ObjectReference objectReferenceField;
        
        private float cxField;
        
        private bool cxFieldSpecified;
        
        private float cyField;
        
        private bool cyFieldSpecified;
        
        public Connection() {
        }
    }
}
