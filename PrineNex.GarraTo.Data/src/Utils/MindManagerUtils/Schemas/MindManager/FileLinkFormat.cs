namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class FileLinkFormat : Value {
        
        private bool openfileDefaultField;
        
        private bool openfileDefaultFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OpenfileDefault {
            get {
                return this.openfileDefaultField;
            }
            set {
                this.openfileDefaultField = value;
                this.RaisePropertyChanged("OpenfileDefault");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpenfileDefaultSpecified {
            get {
                return this.openfileDefaultFieldSpecified;
            }
            set {
                this.openfileDefaultFieldSpecified = value;
                this.RaisePropertyChanged("OpenfileDefaultSpecified");
            }
        }
    }
}
