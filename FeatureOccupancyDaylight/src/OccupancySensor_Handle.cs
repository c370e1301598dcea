/*
 * Decodes sensor memory-bank messages and reports the full settings once both banks have arrived.
 * The message's DC picks the bank: SETUP_A bytes become timing values and SETUP_B bytes become
 * flags. Both go into the shared holder that ClearData recreates.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal partial class OccupancySensor : MemoryBankDevice
{
    protected override void ProcessMessage(CommunicationMessage message)
    {
        if (message.DC == (ushort)MemoryBanks.SETUP_A)
        {
            int holdTime = message.Data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_HOLD];
            int prolongTime = message.Data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_PROLONG];
            int graceFading = message.Data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_GRACE_FADING];
            int backgroundLightLevel = message.Data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_BG_LIGHT_LEVEL];

            _occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }
        else if (message.DC == (ushort)MemoryBanks.SETUP_B)
        {
            // Any byte other than the ON value reads as false, including OFF and unexpected
            // values.
            bool ledIndicator = (message.Data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.SWITCH_MUX] == (int)_STATE_SERIALIZATION.ON);
            bool occupancy = (message.Data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.OCCUPANCY] == (int)_STATE_SERIALIZATION.ON);
            bool daylightBasedControl = (message.Data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.DAYLIGHT] == (int)_STATE_SERIALIZATION.ON);

            _occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
        }

        // DataRead runs only once both halves have arrived, in either order. The flags stay set,
        // so any later message, even one for another DC, reports again. Messages for other DC
        // values store nothing but still reach this check.
        if (_occupancyDaylightData.IsLoaded && _occupancyDaylightData.IsPending)
            DataRead(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
    }
}
