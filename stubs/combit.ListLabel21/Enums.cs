// Stands in for combit List & Label 21 (not available): the enums of combit.ListLabel21 that the
// product names.
using System;

namespace combit.ListLabel21
{
    /// <summary>
    /// The language of the engine's dialogs; ReportingBase matches the names against the English
    /// culture name, e.g. "German" in "German (Germany)".
    /// </summary>
    public enum LlLanguage
    {
        DEFAULT,
        English,
        German,
        French,
        Italian,
        Spanish,
        Dutch,
        Portuguese,
        Polish,
        Czech,
        Danish,
        Swedish,
        Norwegian,
        Finnish,
        Russian,
        Japanese,
        Chinese
    }

    /// <summary>
    /// The kind of project; DisableUserProject is combined with a kind.
    /// </summary>
    [Flags]
    public enum LlProject
    {
        Label = 0x1,
        List = 0x2,
        Card = 0x4,
        FormWithList = 0x8,
        DisableUserProject = 0x10000
    }

    [Flags]
    public enum LlPrintMode
    {
        Normal = 0x0,
        Export = 0x1,
        Silent = 0x2,
        Preview = 0x4
    }

    public enum LlBoxType
    {
        None,
        Normal,
        Emptyabort,
        Emptywait
    }

    [Flags]
    public enum LlDebug
    {
        Disabled = 0x0,
        Enabled = 0x1,
        LogToFile = 0x2
    }

    public enum LlOption
    {
        EnableBarCodeSupport,
        TaskDialog,
        DesignIsEnabled,
        Showprinterdialog,
        ShowPredefVars,
        SortVariables
    }

    /// <summary>
    /// Export options; each stands for the option name given in ExportOptionCollection.
    /// </summary>
    public enum LlExportOption
    {
        Target,
        Filename,
        DestinationPath,
        NoDialogs,
        ClearExportDir
    }

    public enum LlDesignerAction
    {
        NewDesign,
        SaveAs,
        CtlDefineFields,
        CtlDefineVariables,
        WzdNewDetachedTable,
        WzdNewGroupHeader,
        WzdNewFrame,
        WzdNewChart,
        ChangeTableObject,
        ChangePictureObject,
        ChangeCrossTabObject,
        ChangeObjectBarcode,
        ChangeChart,
        CreateChart,
        DatabaseImportDemoXml,
        FileImportListLabel5,
        SelectInvalidTextMarker,
        ObjectEditTitleBarText,
        ObjectEditMenuText,
        ObjectEditStatusBarText,
        ObjectAddToolbox,
        ObjectAssignProperties,
        ObjectInsertFile,
        ObjectInsertTable,
        ObjectDistribute,
        PrintEditor
    }
}
