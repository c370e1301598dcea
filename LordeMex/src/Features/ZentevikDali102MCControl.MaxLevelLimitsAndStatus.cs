/*
 * Exposes limit, status and status-message properties for three max-level sliders and their
 * decorators on this control. Each getter calls CheckDisposed and then reads the live value from
 * the widget or decorator. Each setter calls CheckDisposed, records the value in a private field,
 * and passes the widget assignment to Utility.Threading.ExecuteAction together with this control.
 * Most setters skip the update when the new value equals the recorded field. That comparison is
 * against the last value set through the property, not against what the widget currently shows.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// Applies only to the third slider's Minimum; the first and second sliders have no
        /// counterpart here.
        /// </summary>
        public int MaxLevelMin3
        {
            get
            {
                CheckDisposed();
                return slMaxLevel3.Minimum;
            }
            set
            {
                CheckDisposed();
                // Guards on _maxLevelMin3, not slMaxLevel3.Minimum. Setting 5 twice dispatches
                // once, and if the Minimum was changed elsewhere, re-setting the cached 5 is
                // skipped.
                if (_maxLevelMin3 == value) return;
                _maxLevelMin3 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel3.Minimum = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Unlike the Min and Status properties, the inner-minimum setters have no equality guard,
        /// so every assignment dispatches, even with an unchanged value.
        /// </summary>
        public int MaxLevelMinInner
        {
            get
            {
                CheckDisposed();
                // Reads the slider itself rather than _maxLevelminInner, so it returns whatever
                // value the widget holds.
                return slMaxLevel.InnerMinValue;
            }
            set
            {
                CheckDisposed();
                _maxLevelminInner = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel.InnerMinValue = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Same pattern as MaxLevelMinInner, applied to the second slider.
        /// </summary>
        public int MaxLevelMinInner2
        {
            get
            {
                CheckDisposed();
                return slMaxLevel2.InnerMinValue;
            }
            set
            {
                CheckDisposed();
                _maxLevelminInner2 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel2.InnerMinValue = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Same pattern as MaxLevelMinInner, applied to the third slider.
        /// </summary>
        public int MaxLevelMinInner3
        {
            get
            {
                CheckDisposed();
                return slMaxLevel3.InnerMinValue;
            }
            set
            {
                CheckDisposed();
                _maxLevelminInner3 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel3.InnerMinValue = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Border status of the first slider; the getter and setter reach the widget through
        /// WidgetStatus.
        /// </summary>
        public BorderStatus MaxLevelStatus
        {
            get
            {
                CheckDisposed();
                return slMaxLevel.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                // Enum equality against the cached field, so repeating the same BorderStatus makes
                // no widget call.
                if (_maxLevelStatus == value) return;
                _maxLevelStatus = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel.WidgetStatus = value;                    
                }, this);
            }
        }

        public BorderStatus MaxLevelStatus2
        {
            get
            {
                CheckDisposed();
                return slMaxLevel2.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                if (_maxLevelStatus2 == value) return;
                _maxLevelStatus2 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel2.WidgetStatus = value;
                }, this);
            }
        }

        public BorderStatus MaxLevelStatus3
        {
            get
            {
                CheckDisposed();
                return slMaxLevel3.WidgetStatus;
            }
            set
            {
                CheckDisposed();
                if (_maxLevelStatus3 == value) return;
                _maxLevelStatus3 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    slMaxLevel3.WidgetStatus = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Message text lives on the decorator for the first slider, not on slMaxLevel.
        /// </summary>
        public String MaxLevelStatusMessage
        {
            get
            {
                CheckDisposed();
                return _decoratorMaxLevel.StatusMessage;
            }
            set
            {
                CheckDisposed();
                // String == compares by value. Equal text, or null after null, returns early
                // without touching the decorator.
                if (_maxLevelStatusMessage == value) return;
                _maxLevelStatusMessage = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    _decoratorMaxLevel.StatusMessage = value;                    
                }, this);
            }
        }

        /// <summary>
        /// Second slider's message, stored on _decoratorMaxLevel_2.
        /// </summary>
        public String MaxLevelStatusMessage2
        {
            get
            {
                CheckDisposed();
                return _decoratorMaxLevel_2.StatusMessage;
            }
            set
            {
                CheckDisposed();
                if (_maxLevelStatusMessage2 == value) return;
                _maxLevelStatusMessage2 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    _decoratorMaxLevel_2.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Third slider's message, stored on _decoratorMaxLevel_3 with the same guard and dispatch.
        /// </summary>
        public String MaxLevelStatusMessage3
        {
            get
            {
                CheckDisposed();
                return _decoratorMaxLevel_3.StatusMessage;
            }
            set
            {
                CheckDisposed();
                if (_maxLevelStatusMessage3 == value) return;
                _maxLevelStatusMessage3 = value;
                Utility.Threading.ExecuteAction(() =>
                {
                    _decoratorMaxLevel_3.StatusMessage = value;
                }, this);
            }
        }
    }
}
