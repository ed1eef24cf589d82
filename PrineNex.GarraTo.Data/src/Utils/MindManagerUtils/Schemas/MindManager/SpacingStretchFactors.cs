namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SpacingStretchFactors : Value {
        
        private float verticalSpacingStretchFactorField;
        
        private float horizontalSpacingStretchFactorField;
        
        public SpacingStretchFactors() {
            this.verticalSpacingStretchFactorField = 1F;
            this.horizontalSpacingStretchFactorField = 1F;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "1")]
        public float VerticalSpacingStretchFactor {
            get {
                return this.verticalSpacingStretchFactorField;
            }
            set {
                this.verticalSpacingStretchFactorField = value;
                this.RaisePropertyChanged("VerticalSpacingStretchFactor");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "1")]
        public float HorizontalSpacingStretchFactor {
            get {
                return this.horizontalSpacingStretchFactorField;
            }
            set {
                this.horizontalSpacingStretchFactorField = value;
                this.RaisePropertyChanged("HorizontalSpacingStretchFactor");
            }
        }
    }
}
