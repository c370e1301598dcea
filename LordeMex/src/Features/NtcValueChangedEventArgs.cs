/*
 * Event data naming which of three changes (StartDim, StopDim or DimLevel) occurred; the
 * constructor sets it and outside code can only read it.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// Hides this type from COM clients.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class NtcValueChangedEventArgs : EventArgs
    {
        public enum NtcValueChanged
        {
            StartDim,
            StopDim,
            DimLevel
        }

        public NtcValueChangedEventArgs(NtcValueChanged valueChanged)
        {
            ValueChanged = valueChanged;
        }

        public NtcValueChanged ValueChanged { get; private set; }
    }
}
