namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PrintingOptions : Value {
        
        private PrintingFont headerFontField;
        
        private PrintingFont footerFontField;
        
        private float leftMarginField;
        
        private float rightMarginField;
        
        private float topMarginField;
        
        private float bottomMarginField;
        
        private PageOrientation pageOrientationField;
        
        private uint verticalNumberOfPagesField;
        
        private uint horizontalNumberOfPagesField;
        
        private bool fitToPageField;
        
        private bool printPageSeparatorsField;
        
        private bool printPageNumbersField;
        
        private bool printBackgroundField;
        
        private bool printBorderField;
        
        private bool printHeaderField;
        
        private bool printFooterField;
        
        private byte[] borderColorField;
        
        private TextAlignment headerTextAlignmentField;
        
        private string headerTextField;
        
        private TextAlignment footerTextAlignmentField;
        
        private string footerTextField;
        
        public PrintingOptions() {
            this.leftMarginField = 5F;
            this.rightMarginField = 5F;
            this.topMarginField = 5F;
            this.bottomMarginField = 5F;
            this.pageOrientationField = PageOrientation.urnmindjetAutomatic;
            this.verticalNumberOfPagesField = ((uint)(1));
            this.horizontalNumberOfPagesField = ((uint)(1));
            this.fitToPageField = true;
            this.printPageSeparatorsField = false;
            this.printPageNumbersField = false;
            this.printBackgroundField = true;
            this.printBorderField = true;
            this.printHeaderField = false;
            this.printFooterField = true;
            this.headerTextAlignmentField = TextAlignment.urnmindjetCenter;
            this.footerTextAlignmentField = TextAlignment.urnmindjetLeft;
            this.footerTextField = "&{FILE_NAME} - &{MODIFICATION_DATE} - &{AUTHOR_NAME}";
        }
        
        public PrintingFont HeaderFont {
            get {
                return this.headerFontField;
            }
            set {
                this.headerFontField = value;
                this.RaisePropertyChanged("HeaderFont");
            }
        }
        
        public PrintingFont FooterFont {
            get {
                return this.footerFontField;
            }
            set {
                this.footerFontField = value;
                this.RaisePropertyChanged("FooterFont");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "5")]
        public float LeftMargin {
            get {
                return this.leftMarginField;
            }
            set {
                this.leftMarginField = value;
                this.RaisePropertyChanged("LeftMargin");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "5")]
        public float RightMargin {
            get {
                return this.rightMarginField;
            }
            set {
                this.rightMarginField = value;
                this.RaisePropertyChanged("RightMargin");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "5")]
        public float TopMargin {
            get {
                return this.topMarginField;
            }
            set {
                this.topMarginField = value;
                this.RaisePropertyChanged("TopMargin");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "5")]
        public float BottomMargin {
            get {
                return this.bottomMarginField;
            }
            set {
                this.bottomMarginField = value;
                this.RaisePropertyChanged("BottomMargin");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PageOrientation.urnmindjetAutomatic)]
        public PageOrientation PageOrientation {
            get {
                return this.pageOrientationField;
            }
            set {
                this.pageOrientationField = value;
                this.RaisePropertyChanged("PageOrientation");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "1")]
        public uint VerticalNumberOfPages {
            get {
                return this.verticalNumberOfPagesField;
            }
            set {
                this.verticalNumberOfPagesField = value;
                this.RaisePropertyChanged("VerticalNumberOfPages");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "1")]
        public uint HorizontalNumberOfPages {
            get {
                return this.horizontalNumberOfPagesField;
            }
            set {
                this.horizontalNumberOfPagesField = value;
                this.RaisePropertyChanged("HorizontalNumberOfPages");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool FitToPage {
            get {
                return this.fitToPageField;
            }
            set {
                this.fitToPageField = value;
                this.RaisePropertyChanged("FitToPage");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PrintPageSeparators {
            get {
                return this.printPageSeparatorsField;
            }
            set {
                this.printPageSeparatorsField = value;
                this.RaisePropertyChanged("PrintPageSeparators");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PrintPageNumbers {
            get {
                return this.printPageNumbersField;
            }
            set {
                this.printPageNumbersField = value;
                this.RaisePropertyChanged("PrintPageNumbers");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool PrintBackground {
            get {
                return this.printBackgroundField;
            }
            set {
                this.printBackgroundField = value;
                this.RaisePropertyChanged("PrintBackground");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool PrintBorder {
            get {
                return this.printBorderField;
            }
            set {
                this.printBorderField = value;
                this.RaisePropertyChanged("PrintBorder");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PrintHeader {
            get {
                return this.printHeaderField;
            }
            set {
                this.printHeaderField = value;
                this.RaisePropertyChanged("PrintHeader");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool PrintFooter {
            get {
                return this.printFooterField;
            }
            set {
                this.printFooterField = value;
                this.RaisePropertyChanged("PrintFooter");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] BorderColor {
            get {
                return this.borderColorField;
            }
            set {
                this.borderColorField = value;
                this.RaisePropertyChanged("BorderColor");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(TextAlignment.urnmindjetCenter)]
        public TextAlignment HeaderTextAlignment {
            get {
                return this.headerTextAlignmentField;
            }
            set {
                this.headerTextAlignmentField = value;
                this.RaisePropertyChanged("HeaderTextAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeaderText {
            get {
                return this.headerTextField;
            }
            set {
                this.headerTextField = value;
                this.RaisePropertyChanged("HeaderText");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(TextAlignment.urnmindjetLeft)]
        public TextAlignment FooterTextAlignment {
            get {
                return this.footerTextAlignmentField;
            }
            set {
                this.footerTextAlignmentField = value;
                this.RaisePropertyChanged("FooterTextAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("&{FILE_NAME} - &{MODIFICATION_DATE} - &{AUTHOR_NAME}")]
        public string FooterText {
            get {
                return this.footerTextField;
            }
            set {
                this.footerTextField = value;
                this.RaisePropertyChanged("FooterText");
            }
        }
    }
}
