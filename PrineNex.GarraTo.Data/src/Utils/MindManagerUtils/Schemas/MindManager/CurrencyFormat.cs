namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CurrencyFormat : Value {
        
        private string currencySymbolField;
        
        private uint decimalPlacesField;
        
        private bool decimalPlacesFieldSpecified;
        
        private NegativeCurrencyRepresentation negativeCurrencyRepresentationField;
        
        private bool negativeCurrencyRepresentationFieldSpecified;
        
        private PositiveCurrencyRepresentation positiveCurrencyRepresentationField;
        
        private bool positiveCurrencyRepresentationFieldSpecified;
        
        private NegativeNumberRepresentation negativeRepresentationField;
        
        private bool negativeRepresentationFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CurrencySymbol {
            get {
                return this.currencySymbolField;
            }
            set {
                this.currencySymbolField = value;
                this.RaisePropertyChanged("CurrencySymbol");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
                this.RaisePropertyChanged("DecimalPlaces");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DecimalPlacesSpecified {
            get {
                return this.decimalPlacesFieldSpecified;
            }
            set {
                this.decimalPlacesFieldSpecified = value;
                this.RaisePropertyChanged("DecimalPlacesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NegativeCurrencyRepresentation NegativeCurrencyRepresentation {
            get {
                return this.negativeCurrencyRepresentationField;
            }
            set {
                this.negativeCurrencyRepresentationField = value;
                this.RaisePropertyChanged("NegativeCurrencyRepresentation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NegativeCurrencyRepresentationSpecified {
            get {
                return this.negativeCurrencyRepresentationFieldSpecified;
            }
            set {
                this.negativeCurrencyRepresentationFieldSpecified = value;
                this.RaisePropertyChanged("NegativeCurrencyRepresentationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PositiveCurrencyRepresentation PositiveCurrencyRepresentation {
            get {
                return this.positiveCurrencyRepresentationField;
            }
            set {
                this.positiveCurrencyRepresentationField = value;
                this.RaisePropertyChanged("PositiveCurrencyRepresentation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PositiveCurrencyRepresentationSpecified {
            get {
                return this.positiveCurrencyRepresentationFieldSpecified;
            }
            set {
                this.positiveCurrencyRepresentationFieldSpecified = value;
                this.RaisePropertyChanged("PositiveCurrencyRepresentationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NegativeNumberRepresentation NegativeRepresentation {
            get {
                return this.negativeRepresentationField;
            }
            set {
                this.negativeRepresentationField = value;
                this.RaisePropertyChanged("NegativeRepresentation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NegativeRepresentationSpecified {
            get {
                return this.negativeRepresentationFieldSpecified;
            }
            set {
                this.negativeRepresentationFieldSpecified = value;
                this.RaisePropertyChanged("NegativeRepresentationSpecified");
            }
        }
    }
}
