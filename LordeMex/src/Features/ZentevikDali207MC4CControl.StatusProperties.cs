/*
 * Exposes status text and border status for the control's fade-time decorators and dimming-curve
 * widgets so callers can mark each field. Every getter calls ThrowIfDisposed and then reads the
 * live value from the widget or decorator. Every setter calls ThrowIfDisposed and compares the new
 * value with a private cached field. Only when they differ does it store the value in that cache
 * and hand the widget write to Threading.ExecuteAction together with this control. Because the
 * check uses the cache rather than the widget, setting a value already cached leaves the widget
 * untouched.
 */
using System.Windows.Forms;
using LordeMex.Features;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        public string FadeTimeStatusMessage
        {
            // The getter reads the decorator, not the cached field, so it returns whatever the
            // decorator currently holds.
            get { ThrowIfDisposed(); return _decoratorFadeTime.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                // String inequality compares by value, so null and an empty string count as
                // different and switching between them still triggers a write.
                if (_fastfadeTimeStatusMessage != value)
                {
                    // The cache is updated before the widget write is handed off, so an identical
                    // second assignment is skipped even if the handed-off action has not run yet.
                    _fastfadeTimeStatusMessage = value;
                    // The lambda captures the setter's value, so the widget receives exactly the
                    // value that was compared and cached.
                    Threading.ExecuteAction(() => { _decoratorFadeTime.StatusMessage = value; }, this);
                }
            }
        }


        /// <summary>
        /// Second fade-time message, backed by _decoratorFadeTime2 and cached in
        /// _fastfadeTimeStatusMessage2.
        /// </summary>
        public string FadeTimeStatusMessage2
        {
            get { ThrowIfDisposed(); return _decoratorFadeTime2.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_fastfadeTimeStatusMessage2 != value)
                {
                    _fastfadeTimeStatusMessage2 = value;
                    Threading.ExecuteAction(() => { _decoratorFadeTime2.StatusMessage = value; }, this);
                }
            }
        }

        /// <summary>
        /// Despite the MC2 suffix, this property reads and writes _decoratorFadeTime3 and caches in
        /// _fastfadeTimeStatusMessageMC3.
        /// </summary>
        public string FadeTimeStatusMessageMC2
        {
            get { ThrowIfDisposed(); return _decoratorFadeTime3.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_fastfadeTimeStatusMessageMC3 != value)
                {
                    _fastfadeTimeStatusMessageMC3 = value;
                    Threading.ExecuteAction(() => { _decoratorFadeTime3.StatusMessage = value; }, this);
                }
            }
        }

        public string FadeTimeStatusMessageMC4
        {
            get { ThrowIfDisposed(); return _decoratorFadeTime4.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_fastfadeTimeStatusMessageMC4 != value)
                {
                    _fastfadeTimeStatusMessageMC4 = value;
                    Threading.ExecuteAction(() => { _decoratorFadeTime4.StatusMessage = value; }, this);
                }
            }
        }


        /// <summary>
        /// Border status of the cboDimmingCurve combo's frame; BorderStatus values are compared
        /// with != against the cached _dimmingCurveStatus.
        /// </summary>
        public BorderStatus DimmingCurveStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboDimmingCurve.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatus != value)
                {
                    _dimmingCurveStatus = value;
                    Threading.ExecuteAction(() => { cboDimmingCurve.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern for cboDimmingCurve2, cached in _dimmingCurveStatus2.
        /// </summary>
        public BorderStatus DimmingCurveStatus2
        {
            get
            {
                ThrowIfDisposed();
                return cboDimmingCurve2.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatus2 != value)
                {
                    _dimmingCurveStatus2 = value;
                    Threading.ExecuteAction(() => { cboDimmingCurve2.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// The third dimming-curve status targets cboDimmingCurveMC2 and caches in
        /// _dimmingCurveStatusMC3.
        /// </summary>
        public BorderStatus DimmingCurveStatus3
        {
            get
            {
                ThrowIfDisposed();
                return cboDimmingCurveMC2.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatusMC3 != value)
                {
                    _dimmingCurveStatusMC3 = value;
                    Threading.ExecuteAction(() => { cboDimmingCurveMC2.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// The fourth status targets cboDimmingCurveMC4, cached in _dimmingCurveStatusMC4.
        /// </summary>
        public BorderStatus DimmingCurveStatus4
        {
            get
            {
                ThrowIfDisposed();
                return cboDimmingCurveMC4.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatusMC4 != value)
                {
                    _dimmingCurveStatusMC4 = value;
                    Threading.ExecuteAction(() => { cboDimmingCurveMC4.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// Message text for the first dimming-curve decorator; only the first two dimming curves
        /// have message properties here.
        /// </summary>
        public string DimmingCurveStatusMessage
        {
            get { ThrowIfDisposed(); return _decoratorDimCurve.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatusMessage != value)
                {
                    _dimmingCurveStatusMessage = value;
                    Threading.ExecuteAction(() => { _decoratorDimCurve.StatusMessage = value; }, this);
                }
            }
        }

        /// <summary>
        /// Message text for _decoratorDimCurve2, with its own cache so the two messages change
        /// independently.
        /// </summary>
        public string DimmingCurveStatusMessage2
        {
            get { ThrowIfDisposed(); return _decoratorDimCurve2.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                if (_dimmingCurveStatusMessage2 != value)
                {
                    _dimmingCurveStatusMessage2 = value;
                    Threading.ExecuteAction(() => { _decoratorDimCurve2.StatusMessage = value; }, this);
                }
            }
        }
    }
}
