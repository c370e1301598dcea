using System;
using System.Linq;
using System.Runtime.InteropServices;
namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Utility class containing methods to assist in marshalling the managed data to native data and vice versa 
    /// </summary>
    internal class MarshalExt
    {
        /// <summary>
        /// Method to copy data from a managed c# string to a native C++ string 
        /// </summary>
        /// <param name="source">Managed C# string variable</param>
        /// <param name="destination">Native C++ string variable to which data is to be copied</param>
        /// <param name="maxSize">Size of the destination variable</param>
        internal static unsafe void CopyString(string source, sbyte* destination, int maxSize)
        {
            sbyte* ptrConvertedString;

            // This allocates an ANSI copy of the source on the unmanaged heap; it is freed at the
            // end whether or not the copy happens.
            IntPtr ptrToConvert = Marshal.StringToHGlobalAnsi(source);
            ptrConvertedString = (sbyte*)ptrToConvert.ToPointer();
            if (IntPtr.Zero != (IntPtr)ptrConvertedString && IntPtr.Zero != (IntPtr)destination)
            {
                // strncpy does not terminate the string when the source fills maxSize bytes, so
                // the last byte is then forced to zero. For example, with maxSize 8 and a
                // 10-character source, 7 characters are kept.
                Module1.strncpy(destination, ptrConvertedString, (uint)maxSize);
                *(destination + (maxSize - 1)) = 0;
            }
            Marshal.FreeHGlobal(ptrToConvert);
        }
    }
}
