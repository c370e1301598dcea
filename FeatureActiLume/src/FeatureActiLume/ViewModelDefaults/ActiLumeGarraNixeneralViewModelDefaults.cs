/*
 * Static defaults for a general view model: two flags fixed at false, tables mapping integer codes
 * to display text for IR channels and occupancy-mode overrides, and minimum/maximum pairs for
 * region, calibrated setpoint and setpoint correction factor. Each table getter builds a new
 * dictionary on every read, so one caller's edits never reach another; keys and text come from
 * ConstantTable and StringTable.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
	public static class ActiLumeGarraNixeneralViewModelDefaults
	{
		/// <summary>
		/// The wireless general feature has no enable switch.
		/// </summary>
		public static bool HasEnabled => false;

		/// <summary>
		/// Burn-in is off by default.
		/// </summary>
		public static bool BurnIn => false;

		/// <summary>
		/// Seven entries; the ConstantTable keys must be distinct, or the initializer throws
		/// ArgumentException on every read.
		/// </summary>
		public static Dictionary<int, string> IrChannels
		{
			get
			{
				return new Dictionary<int, string>()
				{
					{ ConstantTable.arr(0), StringTable.aro(25733) }, { ConstantTable.arr(2), StringTable.aro(25737) }, { ConstantTable.arr(4), StringTable.aro(25741) }, { ConstantTable.arr(5), StringTable.aro(25743) }, { ConstantTable.arr(8), StringTable.aro(25739) }, { ConstantTable.arr(7), StringTable.aro(25713) }, { ConstantTable.arr(10), StringTable.aro(25735) }
				};
			}
		}		

		public static int MinRegion
		{
			get
			{
				return ConstantTable.arr(0);
			}
		}

		public static int MaxRegion
		{
			get
			{
				return ConstantTable.arr(2);
			}
		}				
				
		/// <summary>
		/// Reads the same ConstantTable entries as the calibrated setpoint pair in
		/// ActiLumeWirelessModeViewModelDefaults.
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
		
		public static int MinSetpointCorrectionFactor
		{
			get
			{
				return ConstantTable.arr(25);
			}
		}

		public static int MaxSetpointCorrectionFactor
		{
			get
			{
				return ConstantTable.arr(21);
			}
		}

		public static Dictionary<int, string> OccupancyModeOverrideValues
		{
			get
			{
				return new Dictionary<int, string>()
				{
					{ ConstantTable.arr(0), StringTable.aro(25731) }, { ConstantTable.arr(2), StringTable.aro(25744) }, { ConstantTable.arr(4), StringTable.aro(25754) }
				};
			}
		}
	}
}
