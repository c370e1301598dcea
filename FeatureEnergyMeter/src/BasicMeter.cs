/*
 * Concrete meter that adds nothing beyond the actual-power-consumption reader it extends.
 */
using CommLayer;

internal class BasicMeter : ActualPowerConsumptionReader
{
    #region Constructor
    public BasicMeter(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion
}
