/*
 * Exposes the eco-on level slider and the background light level slider of this partial user
 * control as public properties. Every getter and setter first calls EnsureNotDisposed, and every
 * write to a slider or decorator goes through Threading.ExecuteAction with this control. The
 * value, range and inner-range setters wrap the write between two SetXEnableState calls. The first
 * call takes its flag from ValueLookup entry 2 and the second from entry 0. The status and
 * status-message setters skip that wrapping.
 */
using System.Security;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {

        #region Class properties

        /// <summary>Gets or sets EcoOnLevel.</summary>
        public byte EcoOnLevel
        {
            get
            {
                // The disposal check runs before the slider is touched, so reads on a disposed
                // control stop here.
                EnsureNotDisposed();
                // The slider's value is narrowed to byte; in the default unchecked context a value
                // such as 300 would wrap to 44.
                return (byte)slrEcoOnLevel.Value;
            }

            set
            {
                EnsureNotDisposed();
                // The byte is widened for the comparison, so an unchanged value skips both
                // enable-state calls and the write.
                if (slrEcoOnLevel.Value != value)
                {
                    // This enable-state call takes its flag from lookup entry 2 and runs before
                    // the new value is written.
                    SetEcoOnLevelEnableState(ValueLookup.GetValue(2) != 0);

                    // The assignment is passed as a lambda to Threading.ExecuteAction with this
                    // control, not made directly.
                    Threading.ExecuteAction(() => slrEcoOnLevel.Value = value, this);

                    // This second enable-state call runs after the write and takes its flag from
                    // lookup entry 0, so the order of the three steps matters.
                    SetEcoOnLevelEnableState(ValueLookup.GetValue(0) != 0);
                }
            }
        }

        /// <summary>Gets or sets EcoOnLevelStatus</summary>
        public BorderStatus EcoOnLevelStatus { get { EnsureNotDisposed(); return slrEcoOnLevel.WidgetStatus; } set { EnsureNotDisposed(); Threading.ExecuteAction(() => slrEcoOnLevel.WidgetStatus = value, this); } }

        /// <summary> Gets or sets EcoOnLevelMin</summary>
        public int EcoOnLevelMin { get { EnsureNotDisposed(); return slrEcoOnLevel.Minimum; } set { EnsureNotDisposed(); SetEcoOnLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrEcoOnLevel.Minimum = value, this); SetEcoOnLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        /// <summary> Gets or sets EcoOnLevelMax</summary>
        public int EcoOnLevelMax { get { EnsureNotDisposed(); return slrEcoOnLevel.Maximum; } set { EnsureNotDisposed(); SetEcoOnLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrEcoOnLevel.Maximum = value, this); SetEcoOnLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        /// <summary> Gets or sets EcoOnLevelInnerMin</summary>
        public int EcoOnLevelInnerMin { get { EnsureNotDisposed(); return slrEcoOnLevel.InnerMinValue; } set { EnsureNotDisposed(); SetEcoOnLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrEcoOnLevel.InnerMinValue = value, this); SetEcoOnLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        /// <summary> Gets or sets EcoOnLevelInnerMax</summary>
        public int EcoOnLevelInnerMax { get { EnsureNotDisposed(); return slrEcoOnLevel.InnerMaxValue; } set { EnsureNotDisposed(); SetEcoOnLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrEcoOnLevel.InnerMaxValue = value, this); SetEcoOnLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        /// <summary> Gets or sets EcoOnLevelStatusMessage</summary>
        public string EcoOnLevelStatusMessage { get { EnsureNotDisposed(); return _ecoOnLevelStatusDecorator.StatusMessage; } set { EnsureNotDisposed(); Threading.ExecuteAction(() => _ecoOnLevelStatusDecorator.StatusMessage = value, this); } }

        /// <summary>Gets or sets BackgroundLightLevel.</summary>
        public int BackgroundLightLevel
        {
            get
            {
                EnsureNotDisposed();
                // The value is returned as int with no narrowing, unlike EcoOnLevel.
                return slrBackgroundLightLevel.Value;
            }

            set
            {
                EnsureNotDisposed();
                // Setting the current value again does nothing, including no enable-state changes.
                if (slrBackgroundLightLevel.Value != value)
                {
                    SetBackgroundLightLevelEnableState(ValueLookup.GetValue(2) != 0);

                    Threading.ExecuteAction(() => slrBackgroundLightLevel.Value = value, this);

                    // This mirrors EcoOnLevel: the call before the write uses lookup entry 2 and
                    // this one uses entry 0.
                    SetBackgroundLightLevelEnableState(ValueLookup.GetValue(0) != 0);
                }
            }
        }

        /// <summary>Gets or sets BackgroundLightLevelMin.</summary>
        public int BackgroundLightLevelMin { get { EnsureNotDisposed(); return slrBackgroundLightLevel.Minimum; } set { EnsureNotDisposed(); SetBackgroundLightLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrBackgroundLightLevel.Minimum = value, this); SetBackgroundLightLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        /// <summary>Gets or sets BackgroundLightLevelMax.</summary>
        public int BackgroundLightLevelMax { get { EnsureNotDisposed(); return slrBackgroundLightLevel.Maximum; } set { EnsureNotDisposed(); SetBackgroundLightLevelEnableState(ValueLookup.GetValue(2) != 0); Threading.ExecuteAction(() => slrBackgroundLightLevel.Maximum = value, this); SetBackgroundLightLevelEnableState(ValueLookup.GetValue(0) != 0); } }

        #endregion
    }
}
