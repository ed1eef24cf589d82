/*
 * Names the kinds of data and file formats a converter handles.
 */
namespace PrineNex.GarraTo.Data.Utils.Converter
{
    public enum DataType
    {
        Planning,

        MindMap
    }

    public enum ConverterFileFormat
    {
        MPP,
        MPX,
        MMAP,
        MMXML,
        XML,
        INL
    }
}
