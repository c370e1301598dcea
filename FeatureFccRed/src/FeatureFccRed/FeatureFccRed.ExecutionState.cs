namespace FeatureFccRed
{
    public partial class FeatureFccRed
    {
        /// <summary>
        /// State of the FCC RED test (FRT) on the device; the view model's execution state ranges
        /// from TestNotRequested up to 1.
        /// </summary>
        public enum FccRedExecutionState : byte
        {
            TestNotRequested = 0
        }
    }
}
