/*
 * Exposes two events whose handlers are stored in the delegate fields symbolRateHandler and
 * modulationDepthHandler, and wraps the enable, CRC and random-data check boxes as properties.
 * Each property accessor first calls CheckForInitializedComponents. Getters read the check box or
 * decorator directly, while setters pass the assignment with this control to
 * Threading.ExecuteAction. Each status pair puts the border state on the check box's WidgetStatus
 * and the text on a separate decorator's StatusMessage.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikCodedLightInjectorControl : UserControl
    {
        public event EventHandler SymbolRateChanged
        {
            add
            {
                // The handler list is updated without a lock: read the field, build the new list,
                // and write it only if the field still holds what was read.
                EventHandler current = symbolRateHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine( previous, value );
                    // CompareExchange returns the value actually in the field. If it holds A and
                    // another thread adds B before the exchange, the call returns A+B, which
                    // differs from previous A, so the loop combines again onto A+B and B is kept.
                    current = System.Threading.Interlocked.CompareExchange( ref symbolRateHandler, combined, previous );
                }
                while ( current != previous );
            }
            remove
            {
                EventHandler current = symbolRateHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove leaves the list unchanged when value is not in it. Removing
                    // the last handler yields null, which later adds accept through
                    // Delegate.Combine.
                    EventHandler reduced = (EventHandler)Delegate.Remove( previous, value );
                    current = System.Threading.Interlocked.CompareExchange( ref symbolRateHandler, reduced, previous );
                }
                while ( current != previous );
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap retry as SymbolRateChanged, but on
        /// modulationDepthHandler.
        /// </summary>
        public event EventHandler ModulationDepthChanged
        {
            add
            {
                EventHandler current = modulationDepthHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine( previous, value );
                    current = System.Threading.Interlocked.CompareExchange( ref modulationDepthHandler, combined, previous );
                }
                while ( current != previous );
            }
            remove
            {
                EventHandler current = modulationDepthHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove( previous, value );
                    current = System.Threading.Interlocked.CompareExchange( ref modulationDepthHandler, reduced, previous );
                }
                while ( current != previous );
            }
        }
        public bool FeatureEnabled
        {
            get
            {
                CheckForInitializedComponents();
                return chkEnable.Checked;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => chkEnable.Checked = value, this );
                // Comes after the Checked assignment so that UpdateEnabledState works from the new
                // enable value.
                Threading.ExecuteAction( UpdateEnabledState, this );
            }
        }
        public bool UseCrc
        {
            get
            {
                CheckForInitializedComponents();
                return chkUseCrc.Checked;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => chkUseCrc.Checked = value, this );
            }
        }
        /// <summary>
        /// The border state lives on the CRC check box itself. The matching text is on
        /// _useCrcDecorator and is set separately through UseCrcStatusMessage.
        /// </summary>
        public BorderStatus UseCrcStatus
        {
            get
            {
                CheckForInitializedComponents();
                return chkUseCrc.WidgetStatus;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => chkUseCrc.WidgetStatus = value, this );
            }
        }
        public string UseCrcStatusMessage
        {
            get
            {
                CheckForInitializedComponents();
                return _useCrcDecorator.StatusMessage;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => _useCrcDecorator.StatusMessage = value, this );
            }
        }
        /// <summary>
        /// Reads and writes the chkUseRData check box.
        /// </summary>
        public bool UseRandomData
        {
            get
            {
                CheckForInitializedComponents();
                return chkUseRData.Checked;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => chkUseRData.Checked = value, this );
            }
        }
        /// <summary>
        /// Follows the same pattern as UseCrcStatus: the border state goes on chkUseRData, and the
        /// text goes on _useRandomDataDecorator through UseRandomDataStatusMessage.
        /// </summary>
        public BorderStatus UseRandomDataStatus
        {
            get
            {
                CheckForInitializedComponents();
                return chkUseRData.WidgetStatus;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () =>  chkUseRData.WidgetStatus = value, this );
            }
        }
        public string UseRandomDataStatusMessage
        {
            get
            {
                CheckForInitializedComponents();
                return _useRandomDataDecorator.StatusMessage;
            }
            set
            {
                CheckForInitializedComponents();
                Threading.ExecuteAction( () => _useRandomDataDecorator.StatusMessage = value, this );
            }
        }
    }
}
