using System;

internal sealed class StreamHelper
{
    internal static global::System.IO.Stream OpenStream(global::System.IO.Stream stream)
    {
        if (stream == null)
        {
            throw new global::System.InvalidOperationException("ResourceFeature_EN.Designer.cs");
        }
        return StreamTransform.ma(stream);
    }
}
