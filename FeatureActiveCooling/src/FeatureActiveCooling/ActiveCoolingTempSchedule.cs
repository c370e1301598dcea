using System;

namespace FeatureActiveCooling
{
    /// <summary>
    /// The fan start and fan max temperatures in celsius, calculated from the schedule's
    /// resistance values. A changed value raises ParameterChanged.
    /// </summary>
    public class ActiveCoolingTempSchedule
    {
        private int _fanStart;
        private int _fanMax;

        public event EventHandler ParameterChanged;

        /// <summary>
        /// Temperature at which the fan starts.
        /// </summary>
        public int FanStart
        {
            get { return _fanStart; }
            set
            {
                if (_fanStart != value)
                {
                    _fanStart = value;
                    ParameterChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Temperature at which the fan runs at its maximum level.
        /// </summary>
        public int FanMax
        {
            get { return _fanMax; }
            set
            {
                if (_fanMax != value)
                {
                    _fanMax = value;
                    ParameterChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
