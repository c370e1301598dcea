using System;
using System.Windows.Forms;
using System.Resources;
using global::System.Runtime.InteropServices;

namespace LordeMex.Features
{
	public partial class ZentevikDali102MC4Control : UserControl
	{
		//
		//	Class that adheres to Service Model Specification for
		//			DALI-2 Control Device - Sensor [102] Multi Level Sensor.
		//
		//	Document number:	5227 000 05240
		//	Version date:		2022-05-27
		//	Version nmbr:		01
		//		3.1.2.3 A Control Feature - Fade Rate
		//		3.1.2.4 X Control Feature - Extended Fade Time Base
		//		3.1.2.5 X Control Feature - Extended Fade Time Multiplier
		//		3.1.2.6 X Control Feature - Operating Mode
		//		3.1.2.7 A Control Feature - Short Address
		//

		//
		//	Events for DALI-2 Control Device - Light [4] Control:
		//	==========================================================
		//
		public event EventHandler ChangedFadeRate;					// R/W (A)
		/// <summary>
		/// The time base and the multiplier each raise their own event, so a handler that needs the
		/// combined extended fade time should subscribe to both.
		/// </summary>
		public event EventHandler ChangedExtendedFadeTimeBase;		// R/W (X)
		public event EventHandler ChangedExtendedFadeTimeMultiplier;// R/W (X)
		public event EventHandler ChangedOperatingMode;             // R/W (X)
		/// <summary>
		/// Plain EventArgs carry no value, so a handler must read the new address itself. Each
		/// event is null until subscribed.
		/// </summary>
		public event EventHandler ChangedShortAddress;				// R/W (A)

	}	//	Class ZentevikDali102MC4Control
}   //	Namespace LordeMex.Features
