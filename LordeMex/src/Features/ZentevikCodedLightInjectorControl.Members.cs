using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// The members the other pieces of this control call but do not hold: the event fields, the
    /// layout's handlers, the checks, the enabling, and the slider values, limits and statuses and
    /// the data length choices the host sets.
    /// </summary>
    public partial class ZentevikCodedLightInjectorControl : UserControl
    {
        private EventHandler absRelHandler;
        private EventHandler dataLengthHandler;
        private EventHandler codedLightDataHandler;
        private EventHandler imiHandler;
        private EventHandler ipiHandler;
        private EventHandler symbolRateHandler;
        private EventHandler modulationDepthHandler;

        public bool EnablingAllowed
        {
            get { VerifyAccess(); return _enablingAllowed; }
            set { VerifyAccess(); _enablingAllowed = value; Threading.ExecuteAction(UpdateEnabledState, this); }
        }

        public bool ConfiguringAllowed
        {
            get { VerifyAccess(); return _configuringAllowed; }
            set { VerifyAccess(); _configuringAllowed = value; Threading.ExecuteAction(UpdateEnabledState, this); }
        }

        public int Imi { get => SliderValue(imiSlider); set => SliderValue(imiSlider, value); }
        public int Ipi { get => SliderValue(ipiSlider); set => SliderValue(ipiSlider, value); }
        public int SymbolRate { get => SliderValue(symbolRateSlider); set => SliderValue(symbolRateSlider, value); }
        public int ModulationDepth { get => SliderValue(modDepthSlider); set => SliderValue(modDepthSlider, value); }

        public BorderStatus ImiStatus { set => SliderStatus(imiSlider, value); }
        public BorderStatus IpiStatus { set => SliderStatus(ipiSlider, value); }
        public BorderStatus SymbolRateStatus { set => SliderStatus(symbolRateSlider, value); }
        public BorderStatus ModulationDepthStatus { set => SliderStatus(modDepthSlider, value); }

        /// <summary>
        /// Sets the range of the IMI, IPI, symbol rate and modulation depth sliders, before their
        /// values.
        /// </summary>
        public void InitializeLimits(int imiMin, int imiMax, int ipiMin, int ipiMax, int symbolRateMin, int symbolRateMax, int modulationDepthMin, int modulationDepthMax)
        {
            VerifyAccess();
            Threading.ExecuteAction(() =>
            {
                SetRange(imiSlider, imiMin, imiMax);
                SetRange(ipiSlider, ipiMin, ipiMax);
                SetRange(symbolRateSlider, symbolRateMin, symbolRateMax);
                SetRange(modDepthSlider, modulationDepthMin, modulationDepthMax);
            }, this);
        }

        /// <summary>
        /// The data length choices, each listed by its decimal text, which DataLength selects and
        /// reads.
        /// </summary>
        public void DataLengthConfigurations(IEnumerable<byte> dataLengths)
        {
            VerifyAccess();
            Threading.ExecuteAction(() =>
            {
                cbDataLength.Items.Clear();
                cbDataLength.Items.AddRange(dataLengths.Select(length => (object)length.ToString()).ToArray());
            }, this);
        }

        private static int SliderValue(ZentevikSlider slider)
        {
            return slider.Value;
        }

        private void SliderValue(ZentevikSlider slider, int value)
        {
            VerifyAccess();
            Threading.ExecuteAction(() => slider.Value = value, this);
        }

        private void SliderStatus(ZentevikSlider slider, BorderStatus status)
        {
            VerifyAccess();
            Threading.ExecuteAction(() => slider.WidgetStatus = status, this);
        }

        private static void SetRange(ZentevikSlider slider, int minimum, int maximum)
        {
            slider.Minimum = minimum;
            slider.Maximum = maximum;
            slider.InnerMinValue = minimum;
            slider.InnerMaxValue = maximum;
        }

        private void VerifyAccess()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void CheckForInitializedComponents()
        {
            VerifyAccess();
        }

        /// <summary>
        /// The enable box follows EnablingAllowed; every setting follows ConfiguringAllowed.
        /// </summary>
        private void UpdateEnabledState()
        {
            chkEnable.Enabled = _enablingAllowed;
            foreach (Control control in new Control[] { chkUseCrc, chkUseRData, tbCrcPreloadValue, cbDataLength, tlpCodedLightData, imiSlider, ipiSlider, symbolRateSlider, modDepthSlider, tlpAbsRel })
            {
                control.Enabled = _configuringAllowed;
            }
        }

        private void ClearAllStatusBoxes()
        {
            UseCrcStatus = BorderStatus.Normal;
            UseRandomDataStatus = BorderStatus.Normal;
            CrcPreloadValueStatus = BorderStatus.Normal;
            DataLengthStatus = BorderStatus.Normal;
            CodedLightDataStatus = BorderStatus.Normal;
            foreach (ZentevikSlider slider in new[] { imiSlider, ipiSlider, symbolRateSlider, modDepthSlider })
            {
                slider.WidgetStatus = BorderStatus.Normal;
            }
        }

        private byte GetDataLength()
        {
            return byte.Parse((string)cbDataLength.SelectedItem);
        }

        private static void Raise(EventHandler handler, object sender)
        {
            handler?.Invoke(sender, EventArgs.Empty);
        }

        private void OnEnableChanged(object sender, EventArgs e)
        {
            Raise(FeatureEnabledChanged, this);
        }

        private void UseCrcHandler(object sender, EventArgs e)
        {
            Raise(UseCrcChanged, this);
        }

        private void UseRDataHandler(object sender, EventArgs e)
        {
            Raise(UseRandomDataChanged, this);
        }

        private void crcPreLoadValueHandler(object sender, CancelEventArgs e)
        {
            Raise(CrcPreloadValueChanged, this);
        }

        private void datalengthChangedHandler(object sender, EventArgs e)
        {
            Raise(dataLengthHandler, this);
        }

        private void byteTextValidatingHandler(object sender, CancelEventArgs e)
        {
            Raise(codedLightDataHandler, this);
        }

        private void imiChangedHandler(object sender, EventArgs e)
        {
            Raise(imiHandler, this);
        }

        private void ipiChangedHandler(object sender, EventArgs e)
        {
            Raise(ipiHandler, this);
        }

        private void symbolRateChangedHandler(object sender, EventArgs e)
        {
            Raise(symbolRateHandler, this);
        }

        private void modDepthChangedHandler(object sender, EventArgs e)
        {
            Raise(modulationDepthHandler, this);
        }

        private void relAbsChangedHandler(object sender, EventArgs e)
        {
            Raise(absRelHandler, this);
        }

        /// <summary>
        /// The data bytes are typed in hexadecimal.
        /// </summary>
        private void OnHexKeyPressHandler(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && !Uri.IsHexDigit(e.KeyChar);
        }

        /// <summary>
        /// The preload value is read back as a decimal byte (CrcPreloadValue), so only digits are
        /// taken.
        /// </summary>
        private void HexadecimalValueValidatingHandler(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar);
        }
    }
}
