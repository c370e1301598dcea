/*
 * Gathers text typed into any WPF window and raises BarcodeScanned with the gathered text whenever
 * a carriage return arrives. Start empties the buffer, and only on its first call registers a
 * class handler for TextInput on Window, so later calls just reset the buffer.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace MultiOneWorkflowGUI.Services
{
    public class BarcodeScanningService : IScanningService
    {
        #region Fields

        #region private

        private string _scanResult;
        private bool _started;

        #endregion private

        #endregion Fields

        #region Public Events

        public event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        #endregion Public Events

        #region Public Methods

        /// <summary>
        /// Start scanning process and keep a flag
        /// </summary>
        public void Start()
        {
            _scanResult = string.Empty;
            if (!_started)
            {
                // Class handlers stay registered for the life of the process, so this flag keeps a
                // repeated Start from adding a second handler that would append each character
                // twice.
                _started = true;
                EventManager.RegisterClassHandler(typeof(Window), UIElement.TextInputEvent,
                    new TextCompositionEventHandler(TextInputReceived));
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Process recieved scan result, when  "\r" detected then notify BarcodeScanned event
        /// </summary>
        private void TextInputReceived(object sender, TextCompositionEventArgs textCompositionEventArgs)
        {
            var updatedText = textCompositionEventArgs.Text;
            //reset scanResult after last BarcodeScanned event
            if (updatedText == "\r")
            {
                BarcodeScanned?.Invoke(null, new BarcodeScannedEventArgs(_scanResult));

                _scanResult = string.Empty;
                return;
            }
            // Characters arrive one input at a time, so "A", "B", "\r" raises one event with "AB",
            // without the "\r".
            _scanResult += updatedText;
        }

        #endregion Private Methods
    }
}
