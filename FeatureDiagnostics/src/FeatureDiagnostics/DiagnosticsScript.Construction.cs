using System.Collections.Generic;
using CommLayer;

namespace FeatureDiagnostics
{
    public abstract partial class DiagnosticsScript
    {
        /// <summary>
        /// The value lists start empty, so ReloadDiagnostics and GetAllDiagnosticsValues can use
        /// them before the first read.
        /// </summary>
        protected DiagnosticsScript(ICommunicationManager commManager)
            : base(commManager)
        {
            SingleDiagnosticsValues = new List<SingleDiagnosticsValue>();
            TimeDiagnosticsValues = new List<TimeDiagnosticsValue>();
            BitDiagnosticsValues = new List<BitDiagnosticsValue>();
            ListDiagnosticsValues = new List<ListDiagnosticsValue>();
        }

        /// <summary>
        /// True when all mains histogram voltages are known, from SetMainsParameters or an earlier
        /// read.
        /// </summary>
        private bool MainsParametersKnown()
        {
            return MainsStartingVoltage.HasValue
                   && MainsNominalLowVoltage.HasValue
                   && MainsNominalHighVoltage.HasValue
                   && MainsPerformanceLowVoltage.HasValue
                   && MainsPerformanceHighVoltage.HasValue;
        }
    }
}
