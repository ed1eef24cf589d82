// Stands in for the maker's framework PrineNex.Common (not available): extension methods on SecureString.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace PrineNex.Common.Security
{
    public static class SecureStringExtensions
    {
        public static string ToUnSecureString(this SecureString value)
        {
            if (value == null)
                return null;

            IntPtr pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                if (pointer != IntPtr.Zero)
                    Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
