using System.Runtime.InteropServices;

namespace FeatureDiagnostics
{
    /// <summary>
    /// The 75-byte motor controller diagnostics block. No file gives where each counter lies in it;
    /// every offset is 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 75)]
    internal struct DiagnosticsMCV1
    {
        [FieldOffset(0)] private uint _tiltMoveCount;
        [FieldOffset(0)] private uint _tiltOnTime;
        [FieldOffset(0)] private uint _panMoveCount;
        [FieldOffset(0)] private uint _panOnTime;
        [FieldOffset(0)] private uint _zoomMoveCount;
        [FieldOffset(0)] private uint _zoomOnTime;
        [FieldOffset(0)] private uint _lampOnTime;

        internal uint GetTiltMoveCount => _tiltMoveCount;

        internal uint GetTiltOnTime => _tiltOnTime;

        internal uint GetPanMoveCount => _panMoveCount;

        internal uint GetPanOnTime => _panOnTime;

        internal uint GetZoomMoveCount => _zoomMoveCount;

        internal uint GetZoomOnTime => _zoomOnTime;

        internal uint LampOnTime => _lampOnTime;
    }
}
