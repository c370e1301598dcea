/*
 * Reads fault codes from one diagnostics memory bank and turns them into display values.
 * ReadSpecificDiagnostics queues the read, and HandleHistoryFaultCodes handles the reply by
 * walking the returned bytes and adding a value for each nonzero code.
 */
using CommLayer;
using CommLayerInterface;
using FileHandler;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset4ScriptV1 : DiagnosticsScript
    {
        const UInt16 DIAGNOSTICS_MB = 0x2900;

        const Byte HISTOGRAM_FAULT_CODES_ADDR = 4;

        const Byte FEATURE_NOT_AVAILABLE = 0;

        public DiagnosticsLedSubset4ScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {

        }

        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16> { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The read is only queued here with Pending status, so nothing is read until the queue
            // runs the action.
            QueueAction(() => ReadHistoryFaultCodesValues(node), FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Pending, node);
        }

        protected void ReadHistoryFaultCodesValues(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_FAULT_CODES_ADDR, HISTOGRAM_FAULT_CODES_ADDR, HandleHistoryFaultCodes, node);
        }

        protected void HandleHistoryFaultCodes(CommunicationMessage message)
        {
            Int32 diagnosticsNumber = DiagnosticsConstants.DIAGNOSTICS_OFFSET;

            Byte[] data = message.Data;
            Int32 index = 0;

            // Only the byte at each index is read. The label number advances together with the
            // index, so skipped slots still use up a number: for data {0, 5}, code 5 is labelled
            // DIAGNOSTICS_OFFSET + DIAGNOSTICS_INCREMENT.
            while (index < data.Length)
            {
                Byte offset = data[index];

                // A zero byte means that slot holds no code, so no value is added for it.
                Boolean valid = offset == FEATURE_NOT_AVAILABLE ? false : true;

                if (valid)
                {
                    SingleDiagnosticsValues.Add(
                        new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.HistoryFaultCode,
                            DisplayNameExt = diagnosticsNumber,
                            DriverValue = offset,
                        });
                }

                diagnosticsNumber += DiagnosticsConstants.DIAGNOSTICS_INCREMENT;
                index += DiagnosticsConstants.DIAGNOSTICS_INCREMENT;
            }

        }
    }
}
