namespace Utility
{
    /// <summary>
    /// Fixed names of the EnergyMeter feature group; each value key reads as its own member name.
    /// </summary>
    public class EnergyMeterFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "EnergyMeter"; }
        }

        public string LongName
        {
            get { return "EnergyMeter"; }
        }

        public string ShortName
        {
            get { return "EnergyMeter"; }
        }

        public string UnitOfEnergyConsumedTotal
        {
            get { return "UnitOfEnergyConsumedTotal"; }
        }

        public string UnitOfEnergyConsumed
        {
            get { return "UnitOfEnergyConsumed"; }
        }

        public string ActualPowerConsumption
        {
            get { return "ActualPowerConsumption"; }
        }

        public string EnergyConsumed
        {
            get { return "EnergyConsumed"; }
        }

        public string EnergyConsumedTotal
        {
            get { return "EnergyConsumedTotal"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ResetEnabled
        {
            get { return "ResetEnabled"; }
        }

        public string UnitForPower
        {
            get { return "UnitForPower"; }
        }

        public string UnitForEnergyResettable
        {
            get { return "UnitForEnergyResettable"; }
        }

        public string UnitForEnergy
        {
            get { return "UnitForEnergy"; }
        }

        public string ApparentPower
        {
            get { return "ApparentPower"; }
        }

        public string ApparentEnergyResettable
        {
            get { return "ApparentEnergyResettable"; }
        }

        public string ApparentEnergy
        {
            get { return "ApparentEnergy"; }
        }

        public string ActivePowerLoadside
        {
            get { return "ActivePowerLoadside"; }
        }

        public string ActivePower
        {
            get { return "ActivePower"; }
        }

        public string ActiveEnergyResettable
        {
            get { return "ActiveEnergyResettable"; }
        }

        public string ActiveEnergyLoadsideResettable
        {
            get { return "ActiveEnergyLoadsideResettable"; }
        }

        public string ActiveEnergyLoadside
        {
            get { return "ActiveEnergyLoadside"; }
        }

        public string ActiveEnergy
        {
            get { return "ActiveEnergy"; }
        }
    }
}
