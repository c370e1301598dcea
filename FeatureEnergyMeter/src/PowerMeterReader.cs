/// <summary>
/// Adds nothing to ActualPowerReader and only forwards the communication manager to it.
/// </summary>
class PowerMeterReader : ActualPowerReader
{
	public PowerMeterReader(CommLayer.ICommunicationManager commManager)
		: base( commManager )
	{
	}
}
