namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager
{
    using System.Xml.Serialization;
	
    // Dieser Quellcode wurde automatisch von xsd, Version=3.5.20706.1., generiert.
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class SubTopicsShape : Value {
        
        private float distanceFromParentField;
        
        private bool distanceFromParentFieldSpecified;
        
        private float verticalDistanceFromParentField;
        
        private bool verticalDistanceFromParentFieldSpecified;
        
        private float distanceBetweenSiblingsField;
        
        private bool distanceBetweenSiblingsFieldSpecified;
        
        private float verticalDistanceBetweenSiblingsField;
        
        private bool verticalDistanceBetweenSiblingsFieldSpecified;
        
        private SubTopicsShape1 subTopicsShape1Field;
        
        private bool subTopicsShape1FieldSpecified;
        
        private float subTopicsShapeWidthFactorField;
        
        private bool subTopicsShapeWidthFactorFieldSpecified;
        
        private uint subTopicsDepthField;
        
        private bool subTopicsDepthFieldSpecified;
        
        private SubTopicsAlignment subTopicsAlignmentField;
        
        private bool subTopicsAlignmentFieldSpecified;
        
        private SubTopicsAlignment subTopicsAlignmentDualVerticalField;
        
        private bool subTopicsAlignmentDualVerticalFieldSpecified;
        
        private SubTopicsVerticalAlignment subTopicsVerticalAlignmentField;
        
        private bool subTopicsVerticalAlignmentFieldSpecified;
        
        private SubTopicsGrowth subTopicsGrowthField;
        
        private bool subTopicsGrowthFieldSpecified;
        
        private SubTopicsGrowthDirection subTopicsGrowthDirectionField;
        
        private bool subTopicsGrowthDirectionFieldSpecified;
        
        private SubTopicsVerticalGrowthDirection subTopicsVerticalGrowthDirectionField;
        
        private bool subTopicsVerticalGrowthDirectionFieldSpecified;
        
        private SubTopicsConnectionPoint subTopicsConnectionPointField;
        
        private bool subTopicsConnectionPointFieldSpecified;
        
        private SubTopicsConnectionPoint subTopicsTreeConnectionPointField;
        
        private bool subTopicsTreeConnectionPointFieldSpecified;
        
        private SubTopicsConnectionStyle subTopicsConnectionStyleField;
        
        private bool subTopicsConnectionStyleFieldSpecified;
        
        private SubTopicsConnectionStyle verticalSubTopicsConnectionStyleField;
        
        private bool verticalSubTopicsConnectionStyleFieldSpecified;
        
        private SubTopicsConnectionPoint verticalSubTopicsConnectionPointField;
        
        private bool verticalSubTopicsConnectionPointFieldSpecified;
        
        private SubTopicsConnectionPoint verticalSubTopicsTreeConnectionPointField;
        
        private bool verticalSubTopicsTreeConnectionPointFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float DistanceFromParent {
            get {
                return this.distanceFromParentField;
            }
            set {
                this.distanceFromParentField = value;
                this.RaisePropertyChanged("DistanceFromParent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceFromParentSpecified {
            get {
                return this.distanceFromParentFieldSpecified;
            }
            set {
                this.distanceFromParentFieldSpecified = value;
                this.RaisePropertyChanged("DistanceFromParentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float VerticalDistanceFromParent {
            get {
                return this.verticalDistanceFromParentField;
            }
            set {
                this.verticalDistanceFromParentField = value;
                this.RaisePropertyChanged("VerticalDistanceFromParent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalDistanceFromParentSpecified {
            get {
                return this.verticalDistanceFromParentFieldSpecified;
            }
            set {
                this.verticalDistanceFromParentFieldSpecified = value;
                this.RaisePropertyChanged("VerticalDistanceFromParentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float DistanceBetweenSiblings {
            get {
                return this.distanceBetweenSiblingsField;
            }
            set {
                this.distanceBetweenSiblingsField = value;
                this.RaisePropertyChanged("DistanceBetweenSiblings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceBetweenSiblingsSpecified {
            get {
                return this.distanceBetweenSiblingsFieldSpecified;
            }
            set {
                this.distanceBetweenSiblingsFieldSpecified = value;
                this.RaisePropertyChanged("DistanceBetweenSiblingsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float VerticalDistanceBetweenSiblings {
            get {
                return this.verticalDistanceBetweenSiblingsField;
            }
            set {
                this.verticalDistanceBetweenSiblingsField = value;
                this.RaisePropertyChanged("VerticalDistanceBetweenSiblings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalDistanceBetweenSiblingsSpecified {
            get {
                return this.verticalDistanceBetweenSiblingsFieldSpecified;
            }
            set {
                this.verticalDistanceBetweenSiblingsFieldSpecified = value;
                this.RaisePropertyChanged("VerticalDistanceBetweenSiblingsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("SubTopicsShape")]
        public SubTopicsShape1 SubTopicsShape1 {
            get {
                return this.subTopicsShape1Field;
            }
            set {
                this.subTopicsShape1Field = value;
                this.RaisePropertyChanged("SubTopicsShape1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsShape1Specified {
            get {
                return this.subTopicsShape1FieldSpecified;
            }
            set {
                this.subTopicsShape1FieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsShape1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float SubTopicsShapeWidthFactor {
            get {
                return this.subTopicsShapeWidthFactorField;
            }
            set {
                this.subTopicsShapeWidthFactorField = value;
                this.RaisePropertyChanged("SubTopicsShapeWidthFactor");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsShapeWidthFactorSpecified {
            get {
                return this.subTopicsShapeWidthFactorFieldSpecified;
            }
            set {
                this.subTopicsShapeWidthFactorFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsShapeWidthFactorSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint SubTopicsDepth {
            get {
                return this.subTopicsDepthField;
            }
            set {
                this.subTopicsDepthField = value;
                this.RaisePropertyChanged("SubTopicsDepth");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsDepthSpecified {
            get {
                return this.subTopicsDepthFieldSpecified;
            }
            set {
                this.subTopicsDepthFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsDepthSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsAlignment SubTopicsAlignment {
            get {
                return this.subTopicsAlignmentField;
            }
            set {
                this.subTopicsAlignmentField = value;
                this.RaisePropertyChanged("SubTopicsAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsAlignmentSpecified {
            get {
                return this.subTopicsAlignmentFieldSpecified;
            }
            set {
                this.subTopicsAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsAlignmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsAlignment SubTopicsAlignmentDualVertical {
            get {
                return this.subTopicsAlignmentDualVerticalField;
            }
            set {
                this.subTopicsAlignmentDualVerticalField = value;
                this.RaisePropertyChanged("SubTopicsAlignmentDualVertical");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsAlignmentDualVerticalSpecified {
            get {
                return this.subTopicsAlignmentDualVerticalFieldSpecified;
            }
            set {
                this.subTopicsAlignmentDualVerticalFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsAlignmentDualVerticalSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsVerticalAlignment SubTopicsVerticalAlignment {
            get {
                return this.subTopicsVerticalAlignmentField;
            }
            set {
                this.subTopicsVerticalAlignmentField = value;
                this.RaisePropertyChanged("SubTopicsVerticalAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsVerticalAlignmentSpecified {
            get {
                return this.subTopicsVerticalAlignmentFieldSpecified;
            }
            set {
                this.subTopicsVerticalAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsVerticalAlignmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsGrowth SubTopicsGrowth {
            get {
                return this.subTopicsGrowthField;
            }
            set {
                this.subTopicsGrowthField = value;
                this.RaisePropertyChanged("SubTopicsGrowth");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsGrowthSpecified {
            get {
                return this.subTopicsGrowthFieldSpecified;
            }
            set {
                this.subTopicsGrowthFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsGrowthSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsGrowthDirection SubTopicsGrowthDirection {
            get {
                return this.subTopicsGrowthDirectionField;
            }
            set {
                this.subTopicsGrowthDirectionField = value;
                this.RaisePropertyChanged("SubTopicsGrowthDirection");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsGrowthDirectionSpecified {
            get {
                return this.subTopicsGrowthDirectionFieldSpecified;
            }
            set {
                this.subTopicsGrowthDirectionFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsGrowthDirectionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsVerticalGrowthDirection SubTopicsVerticalGrowthDirection {
            get {
                return this.subTopicsVerticalGrowthDirectionField;
            }
            set {
                this.subTopicsVerticalGrowthDirectionField = value;
                this.RaisePropertyChanged("SubTopicsVerticalGrowthDirection");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsVerticalGrowthDirectionSpecified {
            get {
                return this.subTopicsVerticalGrowthDirectionFieldSpecified;
            }
            set {
                this.subTopicsVerticalGrowthDirectionFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsVerticalGrowthDirectionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionPoint SubTopicsConnectionPoint {
            get {
                return this.subTopicsConnectionPointField;
            }
            set {
                this.subTopicsConnectionPointField = value;
                this.RaisePropertyChanged("SubTopicsConnectionPoint");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsConnectionPointSpecified {
            get {
                return this.subTopicsConnectionPointFieldSpecified;
            }
            set {
                this.subTopicsConnectionPointFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsConnectionPointSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionPoint SubTopicsTreeConnectionPoint {
            get {
                return this.subTopicsTreeConnectionPointField;
            }
            set {
                this.subTopicsTreeConnectionPointField = value;
                this.RaisePropertyChanged("SubTopicsTreeConnectionPoint");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsTreeConnectionPointSpecified {
            get {
                return this.subTopicsTreeConnectionPointFieldSpecified;
            }
            set {
                this.subTopicsTreeConnectionPointFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsTreeConnectionPointSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionStyle SubTopicsConnectionStyle {
            get {
                return this.subTopicsConnectionStyleField;
            }
            set {
                this.subTopicsConnectionStyleField = value;
                this.RaisePropertyChanged("SubTopicsConnectionStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsConnectionStyleSpecified {
            get {
                return this.subTopicsConnectionStyleFieldSpecified;
            }
            set {
                this.subTopicsConnectionStyleFieldSpecified = value;
                this.RaisePropertyChanged("SubTopicsConnectionStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionStyle VerticalSubTopicsConnectionStyle {
            get {
                return this.verticalSubTopicsConnectionStyleField;
            }
            set {
                this.verticalSubTopicsConnectionStyleField = value;
                this.RaisePropertyChanged("VerticalSubTopicsConnectionStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalSubTopicsConnectionStyleSpecified {
            get {
                return this.verticalSubTopicsConnectionStyleFieldSpecified;
            }
            set {
                this.verticalSubTopicsConnectionStyleFieldSpecified = value;
                this.RaisePropertyChanged("VerticalSubTopicsConnectionStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionPoint VerticalSubTopicsConnectionPoint {
            get {
                return this.verticalSubTopicsConnectionPointField;
            }
            set {
                this.verticalSubTopicsConnectionPointField = value;
                this.RaisePropertyChanged("VerticalSubTopicsConnectionPoint");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalSubTopicsConnectionPointSpecified {
            get {
                return this.verticalSubTopicsConnectionPointFieldSpecified;
            }
            set {
                this.verticalSubTopicsConnectionPointFieldSpecified = value;
                this.RaisePropertyChanged("VerticalSubTopicsConnectionPointSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicsConnectionPoint VerticalSubTopicsTreeConnectionPoint {
            get {
                return this.verticalSubTopicsTreeConnectionPointField;
            }
            set {
                this.verticalSubTopicsTreeConnectionPointField = value;
                this.RaisePropertyChanged("VerticalSubTopicsTreeConnectionPoint");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalSubTopicsTreeConnectionPointSpecified {
            get {
                return this.verticalSubTopicsTreeConnectionPointFieldSpecified;
            }
            set {
                this.verticalSubTopicsTreeConnectionPointFieldSpecified = value;
                this.RaisePropertyChanged("VerticalSubTopicsTreeConnectionPointSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ThreeDLook : Value {
        
        private float cxField;
        
        private bool cxFieldSpecified;
        
        private float cyField;
        
        private bool cyFieldSpecified;
        
        private float alphaField;
        
        private bool alphaFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CX {
            get {
                return this.cxField;
            }
            set {
                this.cxField = value;
                this.RaisePropertyChanged("CX");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CXSpecified {
            get {
                return this.cxFieldSpecified;
            }
            set {
                this.cxFieldSpecified = value;
                this.RaisePropertyChanged("CXSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CY {
            get {
                return this.cyField;
            }
            set {
                this.cyField = value;
                this.RaisePropertyChanged("CY");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CYSpecified {
            get {
                return this.cyFieldSpecified;
            }
            set {
                this.cyFieldSpecified = value;
                this.RaisePropertyChanged("CYSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Alpha {
            get {
                return this.alphaField;
            }
            set {
                this.alphaField = value;
                this.RaisePropertyChanged("Alpha");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlphaSpecified {
            get {
                return this.alphaFieldSpecified;
            }
            set {
                this.alphaFieldSpecified = value;
                this.RaisePropertyChanged("AlphaSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class BackgroundFill : Value {
        
        private byte[] fillColorField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Visibility : Value {
        
        private bool hiddenField;
        
        private bool fadedField;
        
        private bool condensedField;
        
        public Visibility() {
            this.hiddenField = false;
            this.fadedField = false;
            this.condensedField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
                this.RaisePropertyChanged("Hidden");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Faded {
            get {
                return this.fadedField;
            }
            set {
                this.fadedField = value;
                this.RaisePropertyChanged("Faded");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Condensed {
            get {
                return this.condensedField;
            }
            set {
                this.condensedField = value;
                this.RaisePropertyChanged("Condensed");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Hyperlink : Value {
        
        private string urlField;
        
        private string nameField;
        
        private bool hiddenField;
        
        private string targetField;
        
        private bool absoluteField;
        
        private string cachedNameField;
        
        private HyperlinkType hyperlinkTypeField;
        
        private bool hyperlinkTypeFieldSpecified;
        
        private HyperlinkSourceHandling hyperlinkSourceHandlingField;
        
        private bool hyperlinkSourceHandlingFieldSpecified;
        
        public Hyperlink() {
            this.hiddenField = false;
            this.absoluteField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
                this.RaisePropertyChanged("Url");
            }
        }
        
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
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
                this.RaisePropertyChanged("Hidden");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
                this.RaisePropertyChanged("Target");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Absolute {
            get {
                return this.absoluteField;
            }
            set {
                this.absoluteField = value;
                this.RaisePropertyChanged("Absolute");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CachedName {
            get {
                return this.cachedNameField;
            }
            set {
                this.cachedNameField = value;
                this.RaisePropertyChanged("CachedName");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HyperlinkType HyperlinkType {
            get {
                return this.hyperlinkTypeField;
            }
            set {
                this.hyperlinkTypeField = value;
                this.RaisePropertyChanged("HyperlinkType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HyperlinkTypeSpecified {
            get {
                return this.hyperlinkTypeFieldSpecified;
            }
            set {
                this.hyperlinkTypeFieldSpecified = value;
                this.RaisePropertyChanged("HyperlinkTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HyperlinkSourceHandling HyperlinkSourceHandling {
            get {
                return this.hyperlinkSourceHandlingField;
            }
            set {
                this.hyperlinkSourceHandlingField = value;
                this.RaisePropertyChanged("HyperlinkSourceHandling");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HyperlinkSourceHandlingSpecified {
            get {
                return this.hyperlinkSourceHandlingFieldSpecified;
            }
            set {
                this.hyperlinkSourceHandlingFieldSpecified = value;
                this.RaisePropertyChanged("HyperlinkSourceHandlingSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Task : Value {
        
        private TaskPriority taskPriorityField;
        
        private bool taskPriorityFieldSpecified;
        
        private uint durationHoursField;
        
        private bool durationHoursFieldSpecified;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime deadlineDateField;
        
        private bool deadlineDateFieldSpecified;
        
        private byte taskPercentageField;
        
        private bool taskPercentageFieldSpecified;
        
        private string categoriesField;

        private string resourcesField;

        private DurationUnit durationUnitField;
        
        private bool durationUnitFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TaskPriority TaskPriority {
            get {
                return this.taskPriorityField;
            }
            set {
                this.taskPriorityField = value;
                this.RaisePropertyChanged("TaskPriority");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaskPrioritySpecified {
            get {
                return this.taskPriorityFieldSpecified;
            }
            set {
                this.taskPriorityFieldSpecified = value;
                this.RaisePropertyChanged("TaskPrioritySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint DurationHours {
            get {
                return this.durationHoursField;
            }
            set {
                this.durationHoursField = value;
                this.RaisePropertyChanged("DurationHours");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationHoursSpecified {
            get {
                return this.durationHoursFieldSpecified;
            }
            set {
                this.durationHoursFieldSpecified = value;
                this.RaisePropertyChanged("DurationHoursSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("StartDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
                this.RaisePropertyChanged("StartDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime DeadlineDate {
            get {
                return this.deadlineDateField;
            }
            set {
                this.deadlineDateField = value;
                this.RaisePropertyChanged("DeadlineDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeadlineDateSpecified {
            get {
                return this.deadlineDateFieldSpecified;
            }
            set {
                this.deadlineDateFieldSpecified = value;
                this.RaisePropertyChanged("DeadlineDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte TaskPercentage {
            get {
                return this.taskPercentageField;
            }
            set {
                this.taskPercentageField = value;
                this.RaisePropertyChanged("TaskPercentage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaskPercentageSpecified {
            get {
                return this.taskPercentageFieldSpecified;
            }
            set {
                this.taskPercentageFieldSpecified = value;
                this.RaisePropertyChanged("TaskPercentageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
                this.RaisePropertyChanged("Categories");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Resources {
            get {
                return this.resourcesField;
            }
            set {
                this.resourcesField = value;
                this.RaisePropertyChanged("Resources");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DurationUnit DurationUnit {
            get {
                return this.durationUnitField;
            }
            set {
                this.durationUnitField = value;
                this.RaisePropertyChanged("DurationUnit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationUnitSpecified {
            get {
                return this.durationUnitFieldSpecified;
            }
            set {
                this.durationUnitFieldSpecified = value;
                this.RaisePropertyChanged("DurationUnitSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ScrollPosition : Value {
        
        private float cxField;
        
        private bool cxFieldSpecified;
        
        private float cyField;
        
        private bool cyFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CX {
            get {
                return this.cxField;
            }
            set {
                this.cxField = value;
                this.RaisePropertyChanged("CX");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CXSpecified {
            get {
                return this.cxFieldSpecified;
            }
            set {
                this.cxFieldSpecified = value;
                this.RaisePropertyChanged("CXSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CY {
            get {
                return this.cyField;
            }
            set {
                this.cyField = value;
                this.RaisePropertyChanged("CY");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CYSpecified {
            get {
                return this.cyFieldSpecified;
            }
            set {
                this.cyFieldSpecified = value;
                this.RaisePropertyChanged("CYSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Selection : Value {
        
        private ObjectReference[] objectReferenceField;
        
        [System.Xml.Serialization.XmlElementAttribute("ObjectReference")]
        public ObjectReference[] ObjectReference {
            get {
                return this.objectReferenceField;
            }
            set {
                this.objectReferenceField = value;
                this.RaisePropertyChanged("ObjectReference");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ZoomFactor : Value {
        
        private float zoomFactor1Field;
        
        public ZoomFactor() {
            this.zoomFactor1Field = 1F;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("ZoomFactor")]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "1")]
        public float ZoomFactor1 {
            get {
                return this.zoomFactor1Field;
            }
            set {
                this.zoomFactor1Field = value;
                this.RaisePropertyChanged("ZoomFactor1");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Collapsed : Value {
        
        private bool collapsed1Field;
        
        public Collapsed() {
            this.collapsed1Field = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Collapsed")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Collapsed1 {
            get {
                return this.collapsed1Field;
            }
            set {
                this.collapsed1Field = value;
                this.RaisePropertyChanged("Collapsed1");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Language : Value {
        
        private string language1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("Language", DataType="language")]
        public string Language1 {
            get {
                return this.language1Field;
            }
            set {
                this.language1Field = value;
                this.RaisePropertyChanged("Language1");
            }
        }
    }
}
