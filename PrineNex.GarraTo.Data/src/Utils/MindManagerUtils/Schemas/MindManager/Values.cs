namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Text : Value {
        
        private Font fontField;
        
        private FontRange[] fontRangeField;
        
        private IgnoreSpellingRange[] ignoreSpellingRangeField;
        
        private string plainTextField;
        
        private bool readOnlyField;
        
        private bool readOnlyFieldSpecified;
        
        private TextAlignment textAlignmentField;
        
        private bool textAlignmentFieldSpecified;
        
        private TextCapitalization textCapitalizationField;
        
        private bool textCapitalizationFieldSpecified;
        
        public Font Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
                this.RaisePropertyChanged("Font");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FontRange")]
        public FontRange[] FontRange {
            get {
                return this.fontRangeField;
            }
            set {
                this.fontRangeField = value;
                this.RaisePropertyChanged("FontRange");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IgnoreSpellingRange")]
        public IgnoreSpellingRange[] IgnoreSpellingRange {
            get {
                return this.ignoreSpellingRangeField;
            }
            set {
                this.ignoreSpellingRangeField = value;
                this.RaisePropertyChanged("IgnoreSpellingRange");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PlainText {
            get {
                return this.plainTextField;
            }
            set {
                this.plainTextField = value;
                this.RaisePropertyChanged("PlainText");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
                this.RaisePropertyChanged("ReadOnly");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReadOnlySpecified {
            get {
                return this.readOnlyFieldSpecified;
            }
            set {
                this.readOnlyFieldSpecified = value;
                this.RaisePropertyChanged("ReadOnlySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignment TextAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
                this.RaisePropertyChanged("TextAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAlignmentSpecified {
            get {
                return this.textAlignmentFieldSpecified;
            }
            set {
                this.textAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("TextAlignmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextCapitalization TextCapitalization {
            get {
                return this.textCapitalizationField;
            }
            set {
                this.textCapitalizationField = value;
                this.RaisePropertyChanged("TextCapitalization");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextCapitalizationSpecified {
            get {
                return this.textCapitalizationFieldSpecified;
            }
            set {
                this.textCapitalizationFieldSpecified = value;
                this.RaisePropertyChanged("TextCapitalizationSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Color : Value {
        
        private byte[] fillColorField;
        
        private byte[] lineColorField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
                this.RaisePropertyChanged("FillColor");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] LineColor {
            get {
                return this.lineColorField;
            }
            set {
                this.lineColorField = value;
                this.RaisePropertyChanged("LineColor");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Offset : Value {
        
        private float cXField;
        
        private bool cXFieldSpecified;
        
        private float cYField;
        
        private bool cYFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CX {
            get {
                return this.cXField;
            }
            set {
                this.cXField = value;
                this.RaisePropertyChanged("CX");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CXSpecified {
            get {
                return this.cXFieldSpecified;
            }
            set {
                this.cXFieldSpecified = value;
                this.RaisePropertyChanged("CXSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CY {
            get {
                return this.cYField;
            }
            set {
                this.cYField = value;
                this.RaisePropertyChanged("CY");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CYSpecified {
            get {
                return this.cYFieldSpecified;
            }
            set {
                this.cYFieldSpecified = value;
                this.RaisePropertyChanged("CYSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Structure : Value {
        
        private StructureGrowthDirection structureGrowthDirectionField;
        
        private bool structureGrowthDirectionFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public StructureGrowthDirection StructureGrowthDirection {
            get {
                return this.structureGrowthDirectionField;
            }
            set {
                this.structureGrowthDirectionField = value;
                this.RaisePropertyChanged("StructureGrowthDirection");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StructureGrowthDirectionSpecified {
            get {
                return this.structureGrowthDirectionFieldSpecified;
            }
            set {
                this.structureGrowthDirectionFieldSpecified = value;
                this.RaisePropertyChanged("StructureGrowthDirectionSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AutoRoute : Value {
        
        private bool autoRoute1Field;
        
        private bool autoRoute1FieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute("AutoRoute")]
        public bool AutoRoute1 {
            get {
                return this.autoRoute1Field;
            }
            set {
                this.autoRoute1Field = value;
                this.RaisePropertyChanged("AutoRoute1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoRoute1Specified {
            get {
                return this.autoRoute1FieldSpecified;
            }
            set {
                this.autoRoute1FieldSpecified = value;
                this.RaisePropertyChanged("AutoRoute1Specified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RelationshipLineShape : Value {
        
        private LineShape lineShapeField;
        
        private bool lineShapeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineShape LineShape {
            get {
                return this.lineShapeField;
            }
            set {
                this.lineShapeField = value;
                this.RaisePropertyChanged("LineShape");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineShapeSpecified {
            get {
                return this.lineShapeFieldSpecified;
            }
            set {
                this.lineShapeFieldSpecified = value;
                this.RaisePropertyChanged("LineShapeSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LineStyle : Value {
        
        private LineDashStyle lineDashStyleField;
        
        private bool lineDashStyleFieldSpecified;
        
        private float lineWidthField;
        
        private bool lineWidthFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineDashStyle LineDashStyle {
            get {
                return this.lineDashStyleField;
            }
            set {
                this.lineDashStyleField = value;
                this.RaisePropertyChanged("LineDashStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineDashStyleSpecified {
            get {
                return this.lineDashStyleFieldSpecified;
            }
            set {
                this.lineDashStyleFieldSpecified = value;
                this.RaisePropertyChanged("LineDashStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineWidth {
            get {
                return this.lineWidthField;
            }
            set {
                this.lineWidthField = value;
                this.RaisePropertyChanged("LineWidth");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineWidthSpecified {
            get {
                return this.lineWidthFieldSpecified;
            }
            set {
                this.lineWidthFieldSpecified = value;
                this.RaisePropertyChanged("LineWidthSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextLabels : Value {
        
        private TextLabel[] textLabelField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextLabel")]
        public TextLabel[] TextLabel {
            get {
                return this.textLabelField;
            }
            set {
                this.textLabelField = value;
                this.RaisePropertyChanged("TextLabel");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Icons : Value {
        
        private Icon[] iconField;
        
        [System.Xml.Serialization.XmlElementAttribute("Icon")]
        public Icon[] Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
                this.RaisePropertyChanged("Icon");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Custom : Multiple {
        
        private System.Xml.XmlElement[] anyField;
        
        private string uriField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
                this.RaisePropertyChanged("Any");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Uri {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
                this.RaisePropertyChanged("Uri");
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomControlStripData : Value {
        
        private CustomControlStripIcon[] customControlStripIconField;
        
        [System.Xml.Serialization.XmlElementAttribute("CustomControlStripIcon")]
        public CustomControlStripIcon[] CustomControlStripIcon {
            get {
                return this.customControlStripIconField;
            }
            set {
                this.customControlStripIconField = value;
                this.RaisePropertyChanged("CustomControlStripIcon");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomControlStripIcon : Value {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class User : Value {
        
        private string nameField;
        
        private string emailField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
                this.RaisePropertyChanged("Email");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Access : Value {
        
        private User userField;
        
        public User User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
                this.RaisePropertyChanged("User");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Presence : Value {
        
        private User userField;
        
        public User User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
                this.RaisePropertyChanged("User");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Locked : Value {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NotesWindow : Value {
    }
}
