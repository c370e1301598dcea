#define ADVANCED
#region Using Directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Resources;

using Utility;
using System.Runtime.InteropServices;
#endregion
namespace LordeMex.Features
{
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
				// Both accessors call ThrowIfObjectDisposed before touching the slider, so the minimum is
				// never read or written ahead of that call.
				ThrowIfObjectDisposed();
				return slLightLevel.Minimum;
			}
			set
			{
				ThrowIfObjectDisposed();
				// The slider minimum is set through Utility.Threading.ExecuteAction with this
				// control instead of directly, while the getter reads it directly.
				Utility.Threading.ExecuteAction(() => { slLightLevel.Minimum = value; }, this);
			}
		}
		#endregion
	}
}
