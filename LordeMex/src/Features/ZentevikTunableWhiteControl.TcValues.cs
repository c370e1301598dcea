/*
 * Exposes the tunable white control's colour-temperature sliders as public properties, each backed
 * by a slider field and, for most, a decorator that carries a status message. Every getter and
 * setter first calls EnsureNotDisposed, so any access after disposal goes through that check
 * before a slider is touched. Setters do not assign directly; they pass the assignment as a
 * delegate to Utility.Threading.ExecuteAction together with this control. The coolest and warmest
 * setters then also run ApplyTemperatureLimits, so changing either bound feeds into the limit
 * handling.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        #region properties

        #region slSystemFailureTc
        /// <summary>
        /// The getter reads slSystemFailureTc.Value straight away, while the setter hands the
        /// assignment to ExecuteAction, so reads never go through that helper.
        /// </summary>
        public int SystemFailureTc
        {
            get
            {
                EnsureNotDisposed();
                return slSystemFailureTc.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slSystemFailureTc.Value = value, this);
            }
        }

        /// <summary>
        /// The status lives on the slider widget itself, but the matching message text lives on
        /// _decoratorSystemFailureTc, so the two are set independently.
        /// </summary>
        public BorderStatus SystemFailureTcStatus
        {
            get { EnsureNotDisposed(); return slSystemFailureTc.WidgetStatus; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => slSystemFailureTc.WidgetStatus = value, this); }
        }

        public string SystemFailureTcMessage
        {
            get { EnsureNotDisposed(); return _decoratorSystemFailureTc.StatusMessage; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => _decoratorSystemFailureTc.StatusMessage = value, this); }
        }
        #endregion slSystemFailureTc

        #region slTcCoolest
        /// <summary>
        /// Setting this makes two separate ExecuteAction calls, one for the value and one for
        /// ApplyTemperatureLimits, rather than one combined delegate.
        /// </summary>
        public int TcCoolest
        {
            get { EnsureNotDisposed(); return slTcCoolest.Value; }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slTcCoolest.Value = value, this);
                // ApplyTemperatureLimits is called after the value assignment so it works with the coolest
                // limit just set; swapping the two calls would reverse that order.
                Utility.Threading.ExecuteAction(ApplyTemperatureLimits, this);
            }
        }

        public BorderStatus TcCoolestStatus
        {
            get { EnsureNotDisposed(); return slTcCoolest.WidgetStatus; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => slTcCoolest.WidgetStatus = value, this); }
        }

        public string TcCoolestMessage
        {
            get { EnsureNotDisposed(); return _decoratorTcCoolest.StatusMessage; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => _decoratorTcCoolest.StatusMessage = value, this); }
        }
        #endregion slTcCoolest

        #region slTcWarmest
        public int TcWarmest
        {
            get { EnsureNotDisposed(); return slTcWarmest.Value; }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => slTcWarmest.Value = value, this);
                // Same order as for TcCoolest: the warmest limit is stored before ApplyTemperatureLimits
                // runs.
                Utility.Threading.ExecuteAction(ApplyTemperatureLimits, this);
            }
        }

        public BorderStatus TcWarmestStatus
        {
            get { EnsureNotDisposed(); return slTcWarmest.WidgetStatus; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => slTcWarmest.WidgetStatus = value, this); }
        }

        public string TcWarmestMessage
        {
            get { EnsureNotDisposed(); return _decoratorTcWarmest.StatusMessage; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => _decoratorTcWarmest.StatusMessage = value, this); }
        }
        #endregion slTcWarmest

        #region slTcOffset
        /// <summary>
        /// Unlike the coolest and warmest setters, this one does not call ApplyTemperatureLimits,
        /// and the offset has no message property here, only value and status.
        /// </summary>
        public int TcOffset
        {
            get { EnsureNotDisposed(); return slTcOffset.Value; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => slTcOffset.Value = value, this); }
        }

        public BorderStatus TcOffsetStatus
        {
            get { EnsureNotDisposed(); return slTcOffset.WidgetStatus; }
            set { EnsureNotDisposed(); Utility.Threading.ExecuteAction(() => slTcOffset.WidgetStatus = value, this); }
        }
        #endregion slTcOffset

        #endregion properties
    }
}
