#region

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using LordeMex.Properties;

#endregion

namespace LordeMex.Features
{
	[ComVisible(false)]
	public partial class ZentevikCodedLightInjectorControl : UserControl
	{
		private bool _enablingAllowed;
		private bool _configuringAllowed;

		public ZentevikCodedLightInjectorControl()
		{
			_enablingAllowed = Settings.Default.IsSnakeCoil;
			_configuringAllowed = Settings.Default.IsSnakeCoil;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// initialize components for status decoration
			_useRandomDataDecorator = new ZentevikStatusDecorator(chkUseRData);
			_useCrcDecorator = new ZentevikStatusDecorator(chkUseCrc);
			_absRelDecorator = new ZentevikStatusDecorator(tlpAbsRel);
			_crcPreloadDecorator = new ZentevikStatusDecorator(tbCrcPreloadValue);
			_dataLengthDecorator = new ZentevikStatusDecorator(cbDataLength);
			_codedLightDataDecorator = new ZentevikStatusDecorator(tlpCodedLightData);
			_imiSliderDecorator = new ZentevikStatusDecorator(imiSlider);
			_ipiSliderDecorator = new ZentevikStatusDecorator(ipiSlider);
			_symbolRateDecorator = new ZentevikStatusDecorator(symbolRateSlider);
			_modDepthDecorator = new ZentevikStatusDecorator(modDepthSlider);
			ClearAllStatusBoxes();
		}

		#region Events / Properties / Chart Style Definition

		public event EventHandler FeatureEnabledChanged;
		public event EventHandler UseCrcChanged;
		public event EventHandler UseRandomDataChanged;
		public event EventHandler CrcPreloadValueChanged;

		#endregion

		#region Component Designer generated code

		private readonly ZentevikStatusDecorator _useRandomDataDecorator;
		private readonly ZentevikStatusDecorator _useCrcDecorator;
		private readonly ZentevikStatusDecorator _crcPreloadDecorator;
		private readonly ZentevikStatusDecorator _absRelDecorator;
		private readonly ZentevikStatusDecorator _dataLengthDecorator;
		private readonly ZentevikStatusDecorator _codedLightDataDecorator;
		private readonly ZentevikStatusDecorator _imiSliderDecorator;
		private readonly ZentevikStatusDecorator _ipiSliderDecorator;
		private readonly ZentevikStatusDecorator _symbolRateDecorator;
		private readonly ZentevikStatusDecorator _modDepthDecorator;

		#endregion

		private TableLayoutPanel tableLayoutPanel1;
		private ZentevikCheckBox chkUseCrc;
		private ZentevikCheckBox chkUseRData;
		private ZentevikCheckBox chkEnable;
		private ZentevikLabel zentevikLabel1;
		private ZentevikLabel zentevikLabel3;
		private ZentevikLabel zentevikLabel4;
		private ZentevikLabel zentevikLabel5;
		private ZentevikLabel zentevikLabel6;
		private ZentevikLabel zentevikLabel7;
		private ZentevikLabel zentevikLabel8;
		private ZentevikTextBox tbCrcPreloadValue;
		private ZentevikComboBox cbDataLength;
		private ZentevikSlider imiSlider;
		private ZentevikSlider ipiSlider;
		private ZentevikSlider symbolRateSlider;
		private ZentevikSlider modDepthSlider;
		private TableLayoutPanel tlpAbsRel;
		private ZentevikRadioButton rbRelative;
		private ZentevikRadioButton rbAbsolute;
		private ZentevikLabel lblAbsRel;
		private TableLayoutPanel tlpCodedLightData;
		private ZentevikLabel lblCodedLightDataByte2;
		private ZentevikLabel lblCodedLightDataByte1;
		private ZentevikLabel lblCodedLightDataByte0;
		private ZentevikLabel lblCodedLightDataByte3;
		private ZentevikLabel lblCodedLightDataByte4;
		private ZentevikTextBox tbCodedLightDataByte0;
		private ZentevikTextBox tbCodedLightDataByte4;
		private ZentevikTextBox tbCodedLightDataByte3;
		private ZentevikTextBox tbCodedLightDataByte2;
		private ZentevikTextBox tbCodedLightDataByte1;
	}
}
