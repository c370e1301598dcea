/*
 * Contract for a barcode source: call Start, then receive each scan as an event.
 */
using System;

namespace MultiOneWorkflowGUI.Services
{
    public interface IScanningService
    {
        event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        void Start();
    }
}
