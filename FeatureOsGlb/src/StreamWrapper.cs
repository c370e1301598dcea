using System;
using System.IO;

internal sealed class StreamWrapper
{
    internal static Stream Wrap(Stream source)
    {
        // Without this file to read there can be no valid data.
        if (source == null)
        {
            throw new InvalidOperationException("No LumX data");
        }

        return StreamAdapter.ma(source);
    }
}
