namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkersSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Style))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapPart))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Map))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarkersSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Marker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FillColorMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextColorMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskResourceMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskCategoryMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriorityMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPercentageMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StockIconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkersSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Relationship))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkSketch))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlternateImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Image))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Boundary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Topic))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class Object : System.ComponentModel.INotifyPropertyChanged {
        
        private Custom[] customField;
        
        private byte[] oIdField;
        
        private byte[] pOIdField;
        
        private byte[] genField;
        
        private byte[] dirtyField;

        [System.Xml.Serialization.XmlElement("Custom")]
        public Custom[] Custom {
            get {
                return this.customField;
            }
            set {
                this.customField = value;
                this.RaisePropertyChanged("Custom");
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType="base64Binary")]
        public byte[] OId {
            get {
                return this.oIdField;
            }
            set {
                this.oIdField = value;
                this.RaisePropertyChanged("OId");
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType="base64Binary")]
        public byte[] POId {
            get {
                return this.pOIdField;
            }
            set {
                this.pOIdField = value;
                this.RaisePropertyChanged("POId");
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType="hexBinary")]
        public byte[] Gen {
            get {
                return this.genField;
            }
            set {
                this.genField = value;
                this.RaisePropertyChanged("Gen");
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType="hexBinary")]
        public byte[] Dirty {
            get {
                return this.dirtyField;
            }
            set {
                this.dirtyField = value;
                this.RaisePropertyChanged("Dirty");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Custom))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class Multiple : Value {
        
        private uint indexField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XhtmlData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesXhtmlData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlainTextData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BinaryData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesInkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Multiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Custom))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesWindow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Access))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Locked))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Presence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicBookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicReview))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerFormatting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomControlStripData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomControlStripIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartAxesOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartSeriesShapesOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralChartOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileLinkFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListOption))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MaskedFieldFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertyValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertyGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertiesBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBusinessViewData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFormula))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Cell))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Row))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Column))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PercentageFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CurrencyFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NumberFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFormatRangeBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellBorderRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellDataFormatRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellTextAlignmentRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFillColorRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFontRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrossPlatformOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentSpellingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentPath))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarkersSetOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkersSetOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkScaleFactors))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PdfExportOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesDefaultFont))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkRecognitionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentsPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpellingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FillColor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextColor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriority1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPercentage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneStockIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneCustomIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Name))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommentsOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Comments))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Connection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpacingStretchFactors))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HyperlinkOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Category))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifiedProtected))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Company))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Keywords))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Description))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DateTimeStamps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Statistics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageSize))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Version))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VisibilityStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectionStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicsVisibility))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicsShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThreeDLook))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundFill))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Visibility))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Hyperlink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScrollPosition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Selection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZoomFactor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Collapsed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Language))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(User))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Structure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Color))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutoRoute))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipLineShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabels))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Icons))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Text))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class Value : Property {
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesXhtmlData))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class XhtmlData : Value {
        
        private System.Xml.XmlElement anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
                this.RaisePropertyChanged("Any");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NotesXhtmlData : XhtmlData {
        
        private string previewPlainTextField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PreviewPlainText {
            get {
                return this.previewPlainTextField;
            }
            set {
                this.previewPlainTextField = value;
                this.RaisePropertyChanged("PreviewPlainText");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class PlainTextData : Value {
        
        private string plainTextField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PlainText {
            get {
                return this.plainTextField;
            }
            set {
                this.plainTextField = value;
                this.RaisePropertyChanged("PlainText");
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesInkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class BinaryData : Value {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("Base64", typeof(byte[]), DataType="base64Binary", IsNullable=true)]
        [System.Xml.Serialization.XmlElementAttribute("Uri", typeof(string), DataType="anyURI", IsNullable=true)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class AttachmentData : BinaryData {
        
        private uint indexField;

        private bool indexFieldSpecified;

        private string fileNameField;

        private float fileSizeField;

        private bool fileSizeFieldSpecified;

        private System.DateTime fileCreatedField;

        private bool fileCreatedFieldSpecified;

        private System.DateTime fileModifiedField;

        private bool fileModifiedFieldSpecified;

        private AttachmentType typeField;

        private bool typeFieldSpecified;

        private byte[] attachmentIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexSpecified {
            get {
                return this.indexFieldSpecified;
            }
            set {
                this.indexFieldSpecified = value;
                this.RaisePropertyChanged("IndexSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
                this.RaisePropertyChanged("FileSize");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileSizeSpecified {
            get {
                return this.fileSizeFieldSpecified;
            }
            set {
                this.fileSizeFieldSpecified = value;
                this.RaisePropertyChanged("FileSizeSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime FileCreated {
            get {
                return this.fileCreatedField;
            }
            set {
                this.fileCreatedField = value;
                this.RaisePropertyChanged("FileCreated");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileCreatedSpecified {
            get {
                return this.fileCreatedFieldSpecified;
            }
            set {
                this.fileCreatedFieldSpecified = value;
                this.RaisePropertyChanged("FileCreatedSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime FileModified {
            get {
                return this.fileModifiedField;
            }
            set {
                this.fileModifiedField = value;
                this.RaisePropertyChanged("FileModified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileModifiedSpecified {
            get {
                return this.fileModifiedFieldSpecified;
            }
            set {
                this.fileModifiedFieldSpecified = value;
                this.RaisePropertyChanged("FileModifiedSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AttachmentType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
                this.RaisePropertyChanged("TypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] AttachmentId {
            get {
                return this.attachmentIdField;
            }
            set {
                this.attachmentIdField = value;
                this.RaisePropertyChanged("AttachmentId");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NotesData : BinaryData {
        
        private ImageData[] alternateImagesField;

        private uint indexField;

        private string imageUriField;

        [System.Xml.Serialization.XmlElementAttribute("AlternateImages")]
        public ImageData[] AlternateImages {
            get {
                return this.alternateImagesField;
            }
            set {
                this.alternateImagesField = value;
                this.RaisePropertyChanged("AlternateImages");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageUri {
            get {
                return this.imageUriField;
            }
            set {
                this.imageUriField = value;
                this.RaisePropertyChanged("ImageUri");
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ImageData : BinaryData {
        
        private ImageType imageTypeField;

        private bool imageTypeFieldSpecified;

        private string customImageTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ImageType ImageType {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
                this.RaisePropertyChanged("ImageType");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified {
            get {
                return this.imageTypeFieldSpecified;
            }
            set {
                this.imageTypeFieldSpecified = value;
                this.RaisePropertyChanged("ImageTypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomImageType {
            get {
                return this.customImageTypeField;
            }
            set {
                this.customImageTypeField = value;
                this.RaisePropertyChanged("CustomImageType");
            }
        }
    }
}
