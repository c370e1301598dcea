using System;
using System.Runtime.InteropServices;

namespace FeatureDiagnostics
{
    internal static class DataHelper
    {
        /// <summary>
        /// Lays the bytes of a device data block over the fields of T, in T's own layout. A block
        /// shorter than T leaves the rest zero.
        /// </summary>
        internal static T ConvertBytesToDfw<T>(byte[] data) where T : struct
        {
            var buffer = new byte[Marshal.SizeOf(typeof(T))];
            Array.Copy(data, buffer, Math.Min(data.Length, buffer.Length));

            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
