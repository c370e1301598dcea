/*
 * Static defaults for the wireless-mode view model: code-to-text tables for light status,
 * occupancy modes and retention time, and minimum/maximum pairs for hold timer, prolong timer,
 * background level and calibrated setpoint. Every minimum reads ConstantTable.arr(0), while each
 * maximum here reads a different entry; tables are rebuilt on every access.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
	public static class ActiLumeWirelessModeViewModelDefaults
	{
		public static Dictionary<int, string> LightStatusValues
		{
			get
			{
				return new Dictionary<int, string>()
				{
					{ ConstantTable.arr(0), StringTable.aro(25763) }, { ConstantTable.arr(2), StringTable.aro(25782) }
				};
			}
		}		

		public static Dictionary<int, string> OccupancyModes
		{
			get
			{
				return new Dictionary<int, string>()
				{
					{ ConstantTable.arr(0), StringTable.aro(25804) }, { ConstantTable.arr(2), StringTable.aro(25819) }, { ConstantTable.arr(4), StringTable.aro(25828) }
				};
			}
		}		

		/// <summary>
		/// Eight entries, the largest table here; as with the others, duplicate ConstantTable keys
		/// would make the initializer throw ArgumentException.
		/// </summary>
		public static Dictionary<int, string> RetentionTime
		{
			get
			{
				return new Dictionary<int, string>()
				{
					{ ConstantTable.arr(0), StringTable.aro(26383) }, { ConstantTable.arr(2), StringTable.aro(26381) }, { ConstantTable.arr(4), StringTable.aro(26376) }, { ConstantTable.arr(5), StringTable.aro(26375) }, { ConstantTable.arr(8), StringTable.aro(26370) }, { ConstantTable.arr(7), StringTable.aro(26369) }, { ConstantTable.arr(10), StringTable.aro(26397) }, { ConstantTable.arr(9), StringTable.aro(26393) }
				};
			}
		}
		
		public static int MinHoldTimer
		{
			get
			{
				return ConstantTable.arr(0);
			}
		}

		public static int MaxHoldTimer
		{
			get
			{
				return ConstantTable.arr(22);
			}
		}

		public static int MinProlongTimer
		{
			get
			{
				return ConstantTable.arr(0);
			}
		}

		public static int MaxProlongTimer
		{
			get
			{
				return ConstantTable.arr(23);
			}
		}
		
		public static int MinBackgroundLevel
		{
			get
			{
				return ConstantTable.arr(0);
			}
		}
		
		/// <summary>
		/// Shares its ConstantTable entry with MaxSetpointCorrectionFactor in
		/// ActiLumeGarraNixeneralViewModelDefaults.
		/// </summary>
		public static int MaxBackgroundLevel
		{
			get
			{
				return ConstantTable.arr(21);
			}
		}
		
		/// <summary>
		/// Same pair as the calibrated setpoint bounds of the general defaults.
		/// </summary>
		public static int MinCalibratedSetpoint
		{
			get
			{
				return ConstantTable.arr(0);
			}
		}

		public static int MaxCalibratedSetpoint
		{
			get
			{
				return ConstantTable.arr(19);
			}
		}
	}
}
