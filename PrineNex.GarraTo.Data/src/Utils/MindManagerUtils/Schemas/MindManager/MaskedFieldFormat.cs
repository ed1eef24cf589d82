namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class MaskedFieldFormat : Value {
        
        private string maskField;
        
        private string literalField;
        
        private string validCharsField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
                this.RaisePropertyChanged("Mask");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Literal {
            get {
                return this.literalField;
            }
            set {
                this.literalField = value;
                this.RaisePropertyChanged("Literal");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValidChars {
            get {
                return this.validCharsField;
            }
            set {
                this.validCharsField = value;
                this.RaisePropertyChanged("ValidChars");
            }
        }
    }
}
