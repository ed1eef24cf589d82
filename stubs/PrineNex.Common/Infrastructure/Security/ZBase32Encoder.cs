// Stands in for the maker's framework PrineNex.Common (not available): z-base-32 decoding (the licence key format).
using System;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// z-base-32: 5 bits a character, alphabet "ybndrfg8ejkmcpqxot1uwisza345h769", most
    /// significant bit first; trailing bits that don't fill a byte are dropped.
    /// </summary>
    public class ZBase32Encoder
    {
        private const string Alphabet = "ybndrfg8ejkmcpqxot1uwisza345h769";

        public byte[] Decode(string data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            var result = new byte[data.Length * 5 / 8];
            int buffer = 0;
            int bits = 0;
            int index = 0;

            foreach (char c in data)
            {
                int value = Alphabet.IndexOf(char.ToLowerInvariant(c));
                if (value < 0)
                    throw new ArgumentException("'" + c + "' is not a z-base-32 character.", "data");

                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    result[index++] = (byte)(buffer >> bits);
                    buffer &= (1 << bits) - 1;
                }
            }

            return result;
        }
    }
}
