/*
 * Exposes the control's minimum and maximum CCT settings as properties over two sliders,
 * sldMinCctValue and sldMaxCctValue, and over the status decorators attached to them. It also
 * declares the CctCurveChanged event with explicit accessors that update the shared
 * cctCurveChangedHandler field through a compare-and-swap loop instead of a lock. Accessors call
 * EnsureNotDisposed. The value, inner-bound, status and message setters pass their assignment to
 * Threading.ExecuteAction along with this control. The getters and the Minimum and Maximum setters
 * read or write the sliders directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// The widget is used for CCT override for HTM IP and Vision Center features.
    /// </summary>
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        /// An event raised whenever CCT widget is changed and a new curve is generated.
        /// </summary>
        public event EventHandler<PropertyEventArgs> CctCurveChanged
        {
            add
            {
                // Take a snapshot of the handler list. Delegates are immutable, so Combine builds
                // a new multicast delegate and leaves the shared one untouched.
                EventHandler<PropertyEventArgs> current = cctCurveChangedHandler;
                EventHandler<PropertyEventArgs> original;
                do
                {
                    original = current;
                    // Delegate.Combine with a null original simply returns value, so the first
                    // subscriber needs no special case.
                    EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(original, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the snapshot, and returns what the field actually held. For example, suppose
                    // threads adding A and B both start from null. The first swaps null for A. The
                    // second gets A back, sees it differs from its null snapshot, and loops again
                    // to combine A with B, so neither subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref cctCurveChangedHandler, combined, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler<PropertyEventArgs> current = cctCurveChangedHandler;
                EventHandler<PropertyEventArgs> original;
                do
                {
                    original = current;
                    // Delegate.Remove returns the original unchanged when value is not in the
                    // list, and returns null when the last handler is removed. Either result goes
                    // through the same swap.
                    EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(original, value);
                    // Same retry rule as in add: if another thread replaced the field after the
                    // snapshot, the removal is recomputed against the newer list.
                    current = System.Threading.Interlocked.CompareExchange(ref cctCurveChangedHandler, reduced, original);
                }
                while (current != original);
            }
        }

        #region Min CCT

        /// <summary>
        /// The min CCT value.
        /// </summary>
        public int MinCctValue
        {
            get
            {                
                this.EnsureNotDisposed();
                // Reads the slider directly, without going through Threading.ExecuteAction as the
                // setter does.
                return sldMinCctValue.Value;
            }
            set
            {
                this.EnsureNotDisposed();
                // The assignment is wrapped in a lambda so that Threading.ExecuteAction, given
                // this control, decides how to run it. The setter itself returns without reading
                // anything back.
                Threading.ExecuteAction(() => { sldMinCctValue.Value = value; }, this);
            }
        }

        /// <summary>
        /// The inner maximum.
        /// </summary>
        public int MinCctValueInnerMax
        {
            get
            {                
                this.EnsureNotDisposed();
                return sldMinCctValue.InnerMaxValue;
            }
            set
            {
                this.EnsureNotDisposed();
                // Maps to the slider's InnerMaxValue, which is a separate bound from its Maximum
                // property further below.
                Threading.ExecuteAction(() => {sldMinCctValue.InnerMaxValue = value;}, this);
            }
        }

        /// <summary>
        /// The min CCT value status.
        /// </summary>
        public BorderStatus MinCctValueStatus
        {
            get
            {
                this.EnsureNotDisposed();
                return sldMinCctValue.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => {sldMinCctValue.WidgetStatus = value;}, this);
            }
        }

        /// <summary>
        /// The min CCT status message
        /// </summary>
        public string MinCctValueStatusMessage
        {
            get
            {                
                this.EnsureNotDisposed();
                // The message lives on the status decorator, not on the slider, so it is
                // independent of the WidgetStatus value.
                return _sliderMinCctStatusDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => {_sliderMinCctStatusDecorator.StatusMessage = value;}, this);
            }
        }

        /// <summary>
        /// The minimum value of min CCT.
        /// </summary>
        public int MinimumMinCctValue
        {
            get
            {
                this.EnsureNotDisposed();
                return sldMinCctValue.Minimum;
            }
            set
            {
                this.EnsureNotDisposed();
                // Unlike the value and status setters, the range bounds are assigned directly on
                // the calling thread, not through Threading.ExecuteAction.
                sldMinCctValue.Minimum = value;
            }
        }

        /// <summary>
        /// The maximum value of min CCT.
        /// </summary>
        public int MaximumMinCctValue
        {
            get
            {
                this.EnsureNotDisposed();
                return sldMinCctValue.Maximum;
            }
            set
            {
                this.EnsureNotDisposed();
                sldMinCctValue.Maximum = value;
            }
        }
        #endregion

        #region Max CCT

        /// <summary>
        /// The max CCT value.
        /// </summary>
        public int MaxCctValue
        {
            get
            {                
                this.EnsureNotDisposed();
                // Max CCT mirrors the min CCT section but targets sldMaxCctValue, and it exposes
                // an inner minimum rather than an inner maximum.
                return sldMaxCctValue.Value;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => {sldMaxCctValue.Value = value;}, this);
            }
        }

        /// <summary>
        /// The max CCT inner minimum.
        /// </summary>
        public int MaxCctValueInnerMin
        {
            get
            {     
                this.EnsureNotDisposed();
                return sldMaxCctValue.InnerMinValue;
            }
            set
            {
                this.EnsureNotDisposed();
                // Maps to the slider's InnerMinValue, which is distinct from the Minimum bound
                // exposed by MinimumMaxCctValue.
                Threading.ExecuteAction(() => {sldMaxCctValue.InnerMinValue = value;}, this);
            }
        }

        /// <summary>
        /// The max CCT value status.
        /// </summary>
        public BorderStatus MaxCctValueStatus
        {
            get
            {                
                this.EnsureNotDisposed();
                return sldMaxCctValue.WidgetStatus;
            }
            set
            {
                Threading.ExecuteAction(() => {sldMaxCctValue.WidgetStatus = value;}, this);
                this.EnsureNotDisposed();
            }
        }

        /// <summary>
        /// The max CCT status message.
        /// </summary>
        public string MaxCctValueStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                // Read from the max slider's own decorator, so it does not affect the min CCT
                // message.
                return _sliderMaxCctStatusDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => {_sliderMaxCctStatusDecorator.StatusMessage = value;}, this);
            }
        }

        /// <summary>
        /// The minimum value of max CCT.
        /// </summary>
        public int MinimumMaxCctValue
        {
            get
            {
                this.EnsureNotDisposed();
                return sldMaxCctValue.Minimum;
            }
            set
            {
                this.EnsureNotDisposed();
                // Written directly to the slider, as in the min CCT section, without
                // Threading.ExecuteAction.
                sldMaxCctValue.Minimum = value;
            }
        }

        /// <summary>
        /// The maximum value of max CCT.
        /// </summary>
        public int MaximumMaxCctValue
        {
            get
            {
                this.EnsureNotDisposed();
                return sldMaxCctValue.Maximum;
            }
            set
            {
                this.EnsureNotDisposed();
                sldMaxCctValue.Maximum = value;
            }
        }
        #endregion
    }
}
