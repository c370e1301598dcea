/*
 * Event data carrying one settable integer point index, defaulting to zero.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public class GraphChangedEventArgs : EventArgs
    {
        public int PointIndex { get; set; }
    }
}
