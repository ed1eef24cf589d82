namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SpellingOptions : Value {
        
        private bool spellTextField;
        
        private bool spellNotesField;
        
        public SpellingOptions() {
            this.spellTextField = true;
            this.spellNotesField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SpellText {
            get {
                return this.spellTextField;
            }
            set {
                this.spellTextField = value;
                this.RaisePropertyChanged("SpellText");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SpellNotes {
            get {
                return this.spellNotesField;
            }
            set {
                this.spellNotesField = value;
                this.RaisePropertyChanged("SpellNotes");
            }
        }
    }
}
