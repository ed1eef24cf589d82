namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PreviewOptions : Value {
        
        private bool includeDocumentPreviewField;
        
        public PreviewOptions() {
            this.includeDocumentPreviewField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IncludeDocumentPreview {
            get {
                return this.includeDocumentPreviewField;
            }
            set {
                this.includeDocumentPreviewField = value;
                this.RaisePropertyChanged("IncludeDocumentPreview");
            }
        }
    }
}
