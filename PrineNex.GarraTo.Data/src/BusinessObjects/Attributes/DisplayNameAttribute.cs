/*
 * Maps an enum member to a display text and sort ordinal stored on its field as this attribute.
 * The static helpers read the first such attribute by reflection and fall back to an empty string
 * or 0 when none is present.
 */
using System;

namespace PrineNex.GarraTo.Data.BusinessObjects.Attributes
{
    public class DisplayNameAttribute : Attribute
    {
        private string _value;
        private uint _ordinal;

        public DisplayNameAttribute(string value, uint ordinal)
        {
            this._value = value;
            this._ordinal = ordinal;
        }

        public string Value
        {
            get { return this._value; }
        }

        public uint Ordinal
        {
            get { return this._ordinal; }
        }

        public static string GetString(Enum value)
        {
            string output = string.Empty;
            // The value must be a single named member: GetField looks up the field by the name
            // ToString returns, so a combined or undefined value finds no field and fails before
            // any attribute is read.
            var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(PrineNex.GarraTo.Data.BusinessObjects.Attributes.DisplayNameAttribute), false) as PrineNex.GarraTo.Data.BusinessObjects.Attributes.DisplayNameAttribute[];

            if (attributes.Length > 0)
            {
                output = attributes[0].Value;
            }

            return output;
        }

        public static uint GetOrdinal(Enum value)
        {
            uint output = 0;
            // Same lookup as GetString, but returns 0 when the member carries no attribute.
            var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(PrineNex.GarraTo.Data.BusinessObjects.Attributes.DisplayNameAttribute), false) as PrineNex.GarraTo.Data.BusinessObjects.Attributes.DisplayNameAttribute[];

            if (attributes.Length > 0)
            {
                output = attributes[0].Ordinal;
            }

            return output;
        }
    }
}
