using System.Xml;
using System.Xml.Serialization; 

namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager
{

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AttachmentType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum AttachmentType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:File")]
    urnmindjetFile,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Folder")]
    urnmindjetFolder,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AxesStyleType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum AxesStyleType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThreeDimensional")]
    urnmindjetThreeDimensional,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Math")]
    urnmindjetMath,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Flat")]
    urnmindjetFlat,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AxesTitleFormat", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum AxesTitleFormat {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
    urnmindjetNone,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
    urnmindjetNumber,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Currency")]
    urnmindjetCurrency,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scientific")]
    urnmindjetScientific,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Percentage")]
    urnmindjetPercentage,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="BarStyle", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum BarStyle {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Square")]
    urnmindjetSquare,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cylinder")]
    urnmindjetCylinder,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cone")]
    urnmindjetCone,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="BoundaryShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum BoundaryShape1 {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Lines")]
    urnmindjetLines,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Zigzag")]
    urnmindjetZigzag,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scallops")]
    urnmindjetScallops,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Waves")]
    urnmindjetWaves,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CurvedLine")]
    urnmindjetCurvedLine,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
    urnmindjetRectangle,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CurvedRectangle")]
    urnmindjetCurvedRectangle,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryShearedElbow")]
    urnmindjetSummaryShearedElbow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryElbow")]
    urnmindjetSummaryElbow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryArc")]
    urnmindjetSummaryArc,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryCurve")]
    urnmindjetSummaryCurve,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="CalloutFloatingTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum CalloutFloatingTopicShape1 {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
    urnmindjetNone,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CalloutLine")]
    urnmindjetCalloutLine,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RectangleBalloon")]
    urnmindjetRectangleBalloon,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangleBalloon")]
    urnmindjetRoundedRectangleBalloon,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OvalBalloon")]
    urnmindjetOvalBalloon,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThoughtBubble")]
    urnmindjetThoughtBubble,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Highlight")]
    urnmindjetHighlight,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
    urnmindjetImage,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
    urnmindjetRectangle,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
    urnmindjetHexagon,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
    urnmindjetOctagon,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="CellBorderType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum CellBorderType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CellBorderTypeNone")]
    urnmindjetCellBorderTypeNone,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CellBorderTypeSingleLine")]
    urnmindjetCellBorderTypeSingleLine,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="ChartStackedType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum ChartStackedType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SideBySide")]
    urnmindjetSideBySide,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stacked")]
    urnmindjetStacked,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stacked100Percent")]
    urnmindjetStacked100Percent,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="ConnectionShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum ConnectionShape {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoArrow")]
    urnmindjetNoArrow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Arrow")]
    urnmindjetArrow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OpenArrow")]
    urnmindjetOpenArrow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StealthArrow")]
    urnmindjetStealthArrow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DiamondArrow")]
    urnmindjetDiamondArrow,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OvalArrow")]
    urnmindjetOvalArrow,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
public enum BusinessDataType {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
    urnmindjetNone,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Custom")]
    urnmindjetCustom,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CustomProperties")]
    urnmindjetCustomProperties,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Table")]
    urnmindjetTable,
}

}
