namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextColor : Value {
        
        private byte[] textColor1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("TextColor", DataType="hexBinary")]
        public byte[] TextColor1 {
            get {
                return this.textColor1Field;
            }
            set {
                this.textColor1Field = value;
                this.RaisePropertyChanged("TextColor1");
            }
        }
    }
}
