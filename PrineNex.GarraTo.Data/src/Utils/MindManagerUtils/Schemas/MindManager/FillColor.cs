namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FillColor : Value {
        
        private byte[] fillColor1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("FillColor", DataType="hexBinary")]
        public byte[] FillColor1 {
            get {
                return this.fillColor1Field;
            }
            set {
                this.fillColor1Field = value;
                this.RaisePropertyChanged("FillColor1");
            }
        }
    }
}
