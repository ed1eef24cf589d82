namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class TextFormat : Value {
        
        private uint maximumLengthField;
        
        private bool maximumLengthFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint MaximumLength {
            get {
                return this.maximumLengthField;
            }
            set {
                this.maximumLengthField = value;
                this.RaisePropertyChanged("MaximumLength");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumLengthSpecified {
            get {
                return this.maximumLengthFieldSpecified;
            }
            set {
                this.maximumLengthFieldSpecified = value;
                this.RaisePropertyChanged("MaximumLengthSpecified");
            }
        }
    }
}
