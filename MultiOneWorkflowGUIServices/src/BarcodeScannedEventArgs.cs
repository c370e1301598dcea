using System;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Carries the code collected by a scanning service up to the closing "\r".
    /// </summary>
    public class BarcodeScannedEventArgs : EventArgs
    {
        public BarcodeScannedEventArgs(string barcode)
        {
            Barcode = barcode;
        }

        public string Barcode { get; }
    }
}
