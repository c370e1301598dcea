#define ADVANCED
#region Using Directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Resources;
using Languages.Generation;
using ZentevikGeneric.AttrConfig;
using ZentevikGeneric.Types.Attr;

using Utility;
using ZentevikGeneric.Types;
using ZentevikGeneric.AttrConfig.VirtualObjects;
using ZentevikGeneric.Types.Attr.DeviceOptions.Led;
using ZentevikGeneric.Types.Attr.DeviceOptions.Led.DriverOptions;
using ZentevikGeneric.Types.Attr.DeviceOptions.Led.DriverOptions.Dim;
using ZentevikGeneric.Helpers;
using System.Runtime.InteropServices;
#endregion
namespace LordeMex.Features
{
	[ComVisibleAttribute(false)]
	public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
	{

		#region Events

		public event EventHandler<EventArgs> FadeOnTimeValueChanged;



		public event EventHandler<EventArgs> FadeOffTimeValueChanged;


		public event EventHandler EnabledFastFadeChanged;


		public event EventHandler Enabled05SwitchOffThresholdChanged;

		public event EventHandler Enabled10SwitchOffThresholdChanged;


		/// <summary>
		/// Lightlevel minimum of the hardware (0% is 0) 
		/// </summary>
		public int LightLevelMinimum
		{
			get
			{
				// Both accessors call SetupCorrectly before touching the slider, so the minimum is
				// never read or written ahead of that call.
				SetupCorrectly();
				return slLightLevel.Minimum;
			}
			set
			{
				SetupCorrectly();
				// The slider minimum is set through Utility.Threading.ExecuteAction with this
				// control instead of directly, while the getter reads it directly.
				Utility.Threading.ExecuteAction(() => { slLightLevel.Minimum = value; }, this);
			}
		}
		#endregion
	}
}
