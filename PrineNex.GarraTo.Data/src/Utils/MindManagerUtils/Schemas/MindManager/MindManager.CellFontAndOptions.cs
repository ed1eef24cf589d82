namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CellFontRange : CellFormatRangeBase {
        
        private bool boldField;
        
        private bool boldFieldSpecified;
        
        private bool italicField;
        
        private bool italicFieldSpecified;
        
        private bool underlineField;
        
        private bool underlineFieldSpecified;
        
        private string nameField;
        
        private float sizeField;
        
        private bool sizeFieldSpecified;
        
        private byte[] colorField;
        
        private bool strikethroughField;
        
        private bool strikethroughFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Bold {
            get {
                return this.boldField;
            }
            set {
                this.boldField = value;
                this.RaisePropertyChanged("Bold");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BoldSpecified {
            get {
                return this.boldFieldSpecified;
            }
            set {
                this.boldFieldSpecified = value;
                this.RaisePropertyChanged("BoldSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Italic {
            get {
                return this.italicField;
            }
            set {
                this.italicField = value;
                this.RaisePropertyChanged("Italic");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItalicSpecified {
            get {
                return this.italicFieldSpecified;
            }
            set {
                this.italicFieldSpecified = value;
                this.RaisePropertyChanged("ItalicSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Underline {
            get {
                return this.underlineField;
            }
            set {
                this.underlineField = value;
                this.RaisePropertyChanged("Underline");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnderlineSpecified {
            get {
                return this.underlineFieldSpecified;
            }
            set {
                this.underlineFieldSpecified = value;
                this.RaisePropertyChanged("UnderlineSpecified");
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
        public float Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
                this.RaisePropertyChanged("Size");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SizeSpecified {
            get {
                return this.sizeFieldSpecified;
            }
            set {
                this.sizeFieldSpecified = value;
                this.RaisePropertyChanged("SizeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Strikethrough {
            get {
                return this.strikethroughField;
            }
            set {
                this.strikethroughField = value;
                this.RaisePropertyChanged("Strikethrough");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StrikethroughSpecified {
            get {
                return this.strikethroughFieldSpecified;
            }
            set {
                this.strikethroughFieldSpecified = value;
                this.RaisePropertyChanged("StrikethroughSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CrossPlatformOptions : Value {
        
        private bool saveAlternateImagesField;
        
        private bool saveChartPreviewImagesField;
        
        public CrossPlatformOptions() {
            this.saveAlternateImagesField = true;
            this.saveChartPreviewImagesField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SaveAlternateImages {
            get {
                return this.saveAlternateImagesField;
            }
            set {
                this.saveAlternateImagesField = value;
                this.RaisePropertyChanged("SaveAlternateImages");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SaveChartPreviewImages {
            get {
                return this.saveChartPreviewImagesField;
            }
            set {
                this.saveChartPreviewImagesField = value;
                this.RaisePropertyChanged("SaveChartPreviewImages");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class DocumentSpellingOptions : Value {
        
        private bool autoSpellingEnabledField;
        
        public DocumentSpellingOptions() {
            this.autoSpellingEnabledField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool AutoSpellingEnabled {
            get {
                return this.autoSpellingEnabledField;
            }
            set {
                this.autoSpellingEnabledField = value;
                this.RaisePropertyChanged("AutoSpellingEnabled");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class DocumentPath : Value {
        
        private string documentPath1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("DocumentPath")]
        public string DocumentPath1 {
            get {
                return this.documentPath1Field;
            }
            set {
                this.documentPath1Field = value;
                this.RaisePropertyChanged("DocumentPath1");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class TextLabelMarkersSetOptions : Value {
        
        private bool mutuallyExclusiveField;
        
        public TextLabelMarkersSetOptions() {
            this.mutuallyExclusiveField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MutuallyExclusive {
            get {
                return this.mutuallyExclusiveField;
            }
            set {
                this.mutuallyExclusiveField = value;
                this.RaisePropertyChanged("MutuallyExclusive");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class IconMarkersSetOptions : Value {
        
        private bool mutuallyExclusiveField;
        
        private bool readOnlyField;
        
        public IconMarkersSetOptions() {
            this.mutuallyExclusiveField = true;
            this.readOnlyField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool MutuallyExclusive {
            get {
                return this.mutuallyExclusiveField;
            }
            set {
                this.mutuallyExclusiveField = value;
                this.RaisePropertyChanged("MutuallyExclusive");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
                this.RaisePropertyChanged("ReadOnly");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class InkScaleFactors : Value {
        
        private float horizontalInkScaleFactorField;
        
        private bool horizontalInkScaleFactorFieldSpecified;
        
        private float verticalInkScaleFactorField;
        
        private bool verticalInkScaleFactorFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float HorizontalInkScaleFactor {
            get {
                return this.horizontalInkScaleFactorField;
            }
            set {
                this.horizontalInkScaleFactorField = value;
                this.RaisePropertyChanged("HorizontalInkScaleFactor");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HorizontalInkScaleFactorSpecified {
            get {
                return this.horizontalInkScaleFactorFieldSpecified;
            }
            set {
                this.horizontalInkScaleFactorFieldSpecified = value;
                this.RaisePropertyChanged("HorizontalInkScaleFactorSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float VerticalInkScaleFactor {
            get {
                return this.verticalInkScaleFactorField;
            }
            set {
                this.verticalInkScaleFactorField = value;
                this.RaisePropertyChanged("VerticalInkScaleFactor");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalInkScaleFactorSpecified {
            get {
                return this.verticalInkScaleFactorFieldSpecified;
            }
            set {
                this.verticalInkScaleFactorFieldSpecified = value;
                this.RaisePropertyChanged("VerticalInkScaleFactorSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class PdfExportOptions : Value {
        
        private bool openPdfAfterExportField;
        
        private bool preserveCompatibilityField;
        
        private string titleField;
        
        private string subjectField;
        
        private string authorField;
        
        private string keywordField;
        
        private string creatorField;
        
        private string producerField;
        
        private PdfVersion pdfVersionField;
        
        private uint standardPageTypeField;
        
        private bool isPageStandardField;
        
        private float customWidthField;
        
        private float customHeightField;
        
        private PdfUnits pdfUnitsField;
        
        private float marginField;
        
        private PdfResolution pdfResolutionField;
        
        private uint scalingField;
        
        private PdfPagePerSheet pdfPagePerSheetField;
        
        private PdfPageOrder pdfPageOrderField;
        
        private bool useSecurityField;
        
        private bool passwordRequiredOpenDocumentField;
        
        private bool passwordRequiredChangePermissionsField;
        
        private string passwordOpenDocumentField;
        
        private string passwordChangePermissionsField;
        
        private PdfEncryptionLevel pdfEncryptionLevelField;
        
        private bool allowPrintingField;
        
        private bool allowingChangingDocumentField;
        
        private bool allowContentCopyingField;
        
        private bool allowChangingCommentsField;
        
        private bool allowContentAccessField;
        
        private bool allowContentCopyingAndExtractionField;
        
        private PdfChangesAllowed pdfChangesAllowedField;
        
        private PdfPrintingDocument pdfPrintingDocumentField;
        
        public PdfExportOptions() {
            this.openPdfAfterExportField = true;
            this.preserveCompatibilityField = true;
            this.pdfVersionField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfVersion.urnmindjetPdfVersion1_4;
            this.standardPageTypeField = ((uint)(1));
            this.isPageStandardField = true;
            this.customWidthField = 8.5F;
            this.customHeightField = 11F;
            this.pdfUnitsField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfUnits.urnmindjetPdfUnitsInches;
            this.marginField = 0F;
            this.pdfResolutionField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfResolution.urnmindjetPdfResolution300;
            this.scalingField = ((uint)(100));
            this.pdfPagePerSheetField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPagePerSheet.urnmindjetPdfPagePerSheet1;
            this.pdfPageOrderField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPageOrder.urnmindjetPdfPageOrderNone;
            this.useSecurityField = false;
            this.passwordRequiredOpenDocumentField = false;
            this.passwordRequiredChangePermissionsField = false;
            this.pdfEncryptionLevelField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfEncryptionLevel.urnmindjetPdfEncryptionLevel40Bit;
            this.allowPrintingField = false;
            this.allowingChangingDocumentField = false;
            this.allowContentCopyingField = false;
            this.allowChangingCommentsField = false;
            this.allowContentAccessField = false;
            this.allowContentCopyingAndExtractionField = false;
            this.pdfChangesAllowedField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfChangesAllowed.urnmindjetNone;
            this.pdfPrintingDocumentField = PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPrintingDocument.urnmindjetNotAllowed;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool OpenPdfAfterExport {
            get {
                return this.openPdfAfterExportField;
            }
            set {
                this.openPdfAfterExportField = value;
                this.RaisePropertyChanged("OpenPdfAfterExport");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool PreserveCompatibility {
            get {
                return this.preserveCompatibilityField;
            }
            set {
                this.preserveCompatibilityField = value;
                this.RaisePropertyChanged("PreserveCompatibility");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
                this.RaisePropertyChanged("Title");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
                this.RaisePropertyChanged("Subject");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
                this.RaisePropertyChanged("Author");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Keyword {
            get {
                return this.keywordField;
            }
            set {
                this.keywordField = value;
                this.RaisePropertyChanged("Keyword");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Creator {
            get {
                return this.creatorField;
            }
            set {
                this.creatorField = value;
                this.RaisePropertyChanged("Creator");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Producer {
            get {
                return this.producerField;
            }
            set {
                this.producerField = value;
                this.RaisePropertyChanged("Producer");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfVersion.urnmindjetPdfVersion1_4)]
        public PdfVersion PdfVersion {
            get {
                return this.pdfVersionField;
            }
            set {
                this.pdfVersionField = value;
                this.RaisePropertyChanged("PdfVersion");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "1")]
        public uint StandardPageType {
            get {
                return this.standardPageTypeField;
            }
            set {
                this.standardPageTypeField = value;
                this.RaisePropertyChanged("StandardPageType");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsPageStandard {
            get {
                return this.isPageStandardField;
            }
            set {
                this.isPageStandardField = value;
                this.RaisePropertyChanged("IsPageStandard");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "8.5")]
        public float CustomWidth {
            get {
                return this.customWidthField;
            }
            set {
                this.customWidthField = value;
                this.RaisePropertyChanged("CustomWidth");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "11")]
        public float CustomHeight {
            get {
                return this.customHeightField;
            }
            set {
                this.customHeightField = value;
                this.RaisePropertyChanged("CustomHeight");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfUnits.urnmindjetPdfUnitsInches)]
        public PdfUnits PdfUnits {
            get {
                return this.pdfUnitsField;
            }
            set {
                this.pdfUnitsField = value;
                this.RaisePropertyChanged("PdfUnits");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "0")]
        public float Margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
                this.RaisePropertyChanged("Margin");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfResolution.urnmindjetPdfResolution300)]
        public PdfResolution PdfResolution {
            get {
                return this.pdfResolutionField;
            }
            set {
                this.pdfResolutionField = value;
                this.RaisePropertyChanged("PdfResolution");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "100")]
        public uint Scaling {
            get {
                return this.scalingField;
            }
            set {
                this.scalingField = value;
                this.RaisePropertyChanged("Scaling");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPagePerSheet.urnmindjetPdfPagePerSheet1)]
        public PdfPagePerSheet PdfPagePerSheet {
            get {
                return this.pdfPagePerSheetField;
            }
            set {
                this.pdfPagePerSheetField = value;
                this.RaisePropertyChanged("PdfPagePerSheet");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPageOrder.urnmindjetPdfPageOrderNone)]
        public PdfPageOrder PdfPageOrder {
            get {
                return this.pdfPageOrderField;
            }
            set {
                this.pdfPageOrderField = value;
                this.RaisePropertyChanged("PdfPageOrder");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool UseSecurity {
            get {
                return this.useSecurityField;
            }
            set {
                this.useSecurityField = value;
                this.RaisePropertyChanged("UseSecurity");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PasswordRequiredOpenDocument {
            get {
                return this.passwordRequiredOpenDocumentField;
            }
            set {
                this.passwordRequiredOpenDocumentField = value;
                this.RaisePropertyChanged("PasswordRequiredOpenDocument");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PasswordRequiredChangePermissions {
            get {
                return this.passwordRequiredChangePermissionsField;
            }
            set {
                this.passwordRequiredChangePermissionsField = value;
                this.RaisePropertyChanged("PasswordRequiredChangePermissions");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PasswordOpenDocument {
            get {
                return this.passwordOpenDocumentField;
            }
            set {
                this.passwordOpenDocumentField = value;
                this.RaisePropertyChanged("PasswordOpenDocument");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PasswordChangePermissions {
            get {
                return this.passwordChangePermissionsField;
            }
            set {
                this.passwordChangePermissionsField = value;
                this.RaisePropertyChanged("PasswordChangePermissions");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfEncryptionLevel.urnmindjetPdfEncryptionLevel40Bit)]
        public PdfEncryptionLevel PdfEncryptionLevel {
            get {
                return this.pdfEncryptionLevelField;
            }
            set {
                this.pdfEncryptionLevelField = value;
                this.RaisePropertyChanged("PdfEncryptionLevel");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowPrinting {
            get {
                return this.allowPrintingField;
            }
            set {
                this.allowPrintingField = value;
                this.RaisePropertyChanged("AllowPrinting");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowingChangingDocument {
            get {
                return this.allowingChangingDocumentField;
            }
            set {
                this.allowingChangingDocumentField = value;
                this.RaisePropertyChanged("AllowingChangingDocument");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowContentCopying {
            get {
                return this.allowContentCopyingField;
            }
            set {
                this.allowContentCopyingField = value;
                this.RaisePropertyChanged("AllowContentCopying");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowChangingComments {
            get {
                return this.allowChangingCommentsField;
            }
            set {
                this.allowChangingCommentsField = value;
                this.RaisePropertyChanged("AllowChangingComments");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowContentAccess {
            get {
                return this.allowContentAccessField;
            }
            set {
                this.allowContentAccessField = value;
                this.RaisePropertyChanged("AllowContentAccess");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowContentCopyingAndExtraction {
            get {
                return this.allowContentCopyingAndExtractionField;
            }
            set {
                this.allowContentCopyingAndExtractionField = value;
                this.RaisePropertyChanged("AllowContentCopyingAndExtraction");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfChangesAllowed.urnmindjetNone)]
        public PdfChangesAllowed PdfChangesAllowed {
            get {
                return this.pdfChangesAllowedField;
            }
            set {
                this.pdfChangesAllowedField = value;
                this.RaisePropertyChanged("PdfChangesAllowed");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager.PdfPrintingDocument.urnmindjetNotAllowed)]
        public PdfPrintingDocument PdfPrintingDocument {
            get {
                return this.pdfPrintingDocumentField;
            }
            set {
                this.pdfPrintingDocumentField = value;
                this.RaisePropertyChanged("PdfPrintingDocument");
            }
        }
    }
}
