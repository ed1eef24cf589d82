// Stands in for the maker's framework PrineNex.Common (not available): shows a 0..1 fraction as a percentage and reads it back.
using System;
using System.ComponentModel;
using System.Globalization;

namespace PrineNex.Common.Utils
{
    /// <summary>
    /// 0.25f shows as "25 %"; "25 %", "25%" and "25" read back as 0.25f.
    /// </summary>
    public class FloatPercentConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            text = text.Replace("%", string.Empty).Trim();
            if (text.Length == 0)
                return 0f;

            double percent = double.Parse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture);
            return (float)(percent / 100.0);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value == null)
                    return string.Empty;
                double fraction = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return (fraction * 100.0).ToString("0.##", culture ?? CultureInfo.CurrentCulture) + " %";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
