namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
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
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class Marker : Object {
        
        private Name nameField;
        
        public Name Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FillColorMarker : Marker {
        
        private FillColor fillColorField;
        
        public FillColor FillColor {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextColorMarker : Marker {
        
        private TextColor textColorField;
        
        public TextColor TextColor {
            get {
                return this.textColorField;
            }
            set {
                this.textColorField = value;
                this.RaisePropertyChanged("TextColor");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskResourceMarker : Marker {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskCategoryMarker : Marker {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPriorityMarker : Marker {
        
        private TaskPriority1 taskPriorityField;
        
        public TaskPriority1 TaskPriority {
            get {
                return this.taskPriorityField;
            }
            set {
                this.taskPriorityField = value;
                this.RaisePropertyChanged("TaskPriority");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPercentageMarker : Marker {
        
        private TaskPercentage taskPercentageField;
        
        public TaskPercentage TaskPercentage {
            get {
                return this.taskPercentageField;
            }
            set {
                this.taskPercentageField = value;
                this.RaisePropertyChanged("TaskPercentage");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextLabelMarker : Marker {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StockIconMarker))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class IconMarker : Marker {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomIconMarker : IconMarker {
        
        private OneCustomIcon oneCustomIconField;
        
        public OneCustomIcon OneCustomIcon {
            get {
                return this.oneCustomIconField;
            }
            set {
                this.oneCustomIconField = value;
                this.RaisePropertyChanged("OneCustomIcon");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StockIconMarker : IconMarker {
        
        private OneStockIcon oneStockIconField;
        
        public OneStockIcon OneStockIcon {
            get {
                return this.oneStockIconField;
            }
            set {
                this.oneStockIconField = value;
                this.RaisePropertyChanged("OneStockIcon");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IconMarkersSet : Object {
        
        private Name nameField;
        
        private IconMarkers iconMarkersField;
        
        private IconMarkersSetOptions iconMarkersSetOptionsField;
        
        public Name Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        public IconMarkers IconMarkers {
            get {
                return this.iconMarkersField;
            }
            set {
                this.iconMarkersField = value;
                this.RaisePropertyChanged("IconMarkers");
            }
        }
        
        public IconMarkersSetOptions IconMarkersSetOptions {
            get {
                return this.iconMarkersSetOptionsField;
            }
            set {
                this.iconMarkersSetOptionsField = value;
                this.RaisePropertyChanged("IconMarkersSetOptions");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextLabelMarkersSet : Object {
        
        private Name nameField;
        
        private TextLabelMarkers textLabelMarkersField;
        
        private TextLabelMarkersSetOptions textLabelMarkersSetOptionsField;
        
        public Name Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        public TextLabelMarkers TextLabelMarkers {
            get {
                return this.textLabelMarkersField;
            }
            set {
                this.textLabelMarkersField = value;
                this.RaisePropertyChanged("TextLabelMarkers");
            }
        }
        
        public TextLabelMarkersSetOptions TextLabelMarkersSetOptions {
            get {
                return this.textLabelMarkersSetOptionsField;
            }
            set {
                this.textLabelMarkersSetOptionsField = value;
                this.RaisePropertyChanged("TextLabelMarkersSetOptions");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FillColorMarkers : Objects {
        
        private FillColorMarker[] fillColorMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("FillColorMarker")]
        public FillColorMarker[] FillColorMarker {
            get {
                return this.fillColorMarkerField;
            }
            set {
                this.fillColorMarkerField = value;
                this.RaisePropertyChanged("FillColorMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextColorMarkers : Objects {
        
        private TextColorMarker[] textColorMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextColorMarker")]
        public TextColorMarker[] TextColorMarker {
            get {
                return this.textColorMarkerField;
            }
            set {
                this.textColorMarkerField = value;
                this.RaisePropertyChanged("TextColorMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskResourceMarkers : Objects {
        
        private TaskResourceMarker[] taskResourceMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskResourceMarker")]
        public TaskResourceMarker[] TaskResourceMarker {
            get {
                return this.taskResourceMarkerField;
            }
            set {
                this.taskResourceMarkerField = value;
                this.RaisePropertyChanged("TaskResourceMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskCategoryMarkers : Objects {
        
        private TaskCategoryMarker[] taskCategoryMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskCategoryMarker")]
        public TaskCategoryMarker[] TaskCategoryMarker {
            get {
                return this.taskCategoryMarkerField;
            }
            set {
                this.taskCategoryMarkerField = value;
                this.RaisePropertyChanged("TaskCategoryMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPriorityMarkers : Objects {
        
        private TaskPriorityMarker[] taskPriorityMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPriorityMarker")]
        public TaskPriorityMarker[] TaskPriorityMarker {
            get {
                return this.taskPriorityMarkerField;
            }
            set {
                this.taskPriorityMarkerField = value;
                this.RaisePropertyChanged("TaskPriorityMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPercentageMarkers : Objects {
        
        private TaskPercentageMarker[] taskPercentageMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPercentageMarker")]
        public TaskPercentageMarker[] TaskPercentageMarker {
            get {
                return this.taskPercentageMarkerField;
            }
            set {
                this.taskPercentageMarkerField = value;
                this.RaisePropertyChanged("TaskPercentageMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextLabelMarkers : Objects {
        
        private TextLabelMarker[] textLabelMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextLabelMarker")]
        public TextLabelMarker[] TextLabelMarker {
            get {
                return this.textLabelMarkerField;
            }
            set {
                this.textLabelMarkerField = value;
                this.RaisePropertyChanged("TextLabelMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TextLabelMarkersSets : Objects {
        
        private TextLabelMarkersSet[] textLabelMarkersSetField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextLabelMarkersSet")]
        public TextLabelMarkersSet[] TextLabelMarkersSet {
            get {
                return this.textLabelMarkersSetField;
            }
            set {
                this.textLabelMarkersSetField = value;
                this.RaisePropertyChanged("TextLabelMarkersSet");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IconMarkers : Objects {
        
        private IconMarker[] iconMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("IconMarker")]
        public IconMarker[] IconMarker {
            get {
                return this.iconMarkerField;
            }
            set {
                this.iconMarkerField = value;
                this.RaisePropertyChanged("IconMarker");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IconMarkersSets : Objects {
        
        private IconMarkersSet[] iconMarkersSetField;
        
        [System.Xml.Serialization.XmlElementAttribute("IconMarkersSet")]
        public IconMarkersSet[] IconMarkersSet {
            get {
                return this.iconMarkersSetField;
            }
            set {
                this.iconMarkersSetField = value;
                this.RaisePropertyChanged("IconMarkersSet");
            }
        }
    }
}
