namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Keywords : Value {
        
        private string keywords1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("Keywords")]
        public string Keywords1 {
            get {
                return this.keywords1Field;
            }
            set {
                this.keywords1Field = value;
                this.RaisePropertyChanged("Keywords1");
            }
        }
    }
}
