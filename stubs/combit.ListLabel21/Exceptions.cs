// Stands in for combit List & Label 21 (not available): the exceptions of combit.ListLabel21 that
// the product catches.
using System;

namespace combit.ListLabel21
{
    [Serializable]
    public class ListLabelException : Exception
    {
        public ListLabelException(string message) : base(message)
        {
        }

        public ListLabelException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    [Serializable]
    public class LL_User_Aborted_Exception : ListLabelException
    {
        public LL_User_Aborted_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_Printing_Job_Exception : ListLabelException
    {
        public LL_Printing_Job_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_Printing_Exception : ListLabelException
    {
        public LL_Printing_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_CfgNotFound_Exception : ListLabelException
    {
        public LL_CfgNotFound_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_No_Object_Exception : ListLabelException
    {
        public LL_No_Object_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_No_Printer_Exception : ListLabelException
    {
        public LL_No_Printer_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_Bad_Printer_Exception : ListLabelException
    {
        public LL_Bad_Printer_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_Expression_Exception : ListLabelException
    {
        public LL_Expression_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_Exporting_Exception : ListLabelException
    {
        public LL_Exporting_Exception(string message, Exception innerException) : base(message, innerException) { }
    }

    [Serializable]
    public class LLSTG_Read_Exception : ListLabelException
    {
        public LLSTG_Read_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_CannotCreateTempFile_Exception : ListLabelException
    {
        public LL_CannotCreateTempFile_Exception(string message) : base(message) { }
    }

    [Serializable]
    public class LL_BadDatabaseStructure_Exception : ListLabelException
    {
        public LL_BadDatabaseStructure_Exception(string message) : base(message) { }
    }
}
