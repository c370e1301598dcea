/*
 * Reads one diagnostics memory bank from a motor controller node and turns its bytes into display
 * entries. ReadSpecificDiagnostics queues a read of that bank, and the read's reply is passed to
 * HandleMotorControllerDiagnostics. The handler converts the reply data into a DiagnosticsMCV1 and
 * appends move counts to SingleDiagnosticsValues and on-times, in seconds, to
 * TimeDiagnosticsValues.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using static Utility.FeatureSet;

namespace FeatureDiagnostics
{
    public class DiagnosticsMotorControllerScriptV1 : DiagnosticsScript
    {
        /// <summary>
        /// This bank is the only one UsedMemoryBanks reports and the only one
        /// ReadSpecificDiagnostics reads.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 50949;
        private const byte START_BYTE_ADDR = 4;
        public DiagnosticsMotorControllerScriptV1(ICommunicationManager commManager) : base(commManager)
        {

        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The read uses the fixed arguments 58 and 75, with this class's handler as the
            // callback. QueueAction is also given the motor controller diagnostics feature, the Ok
            // status and the node.
            QueueAction(() => ReadMemoryBank(DIAGNOSTICS_MB, 58, 75, HandleMotorControllerDiagnostics, node),
                DiagnosticsMotorController.Values,
                ReadWriteStatus.Ok,
                node);
        }

        protected void HandleMotorControllerDiagnostics(CommunicationMessage message)
        {
            // Every field below comes from this one conversion of the reply data, so the struct
            // layout must match the bytes the read returns.
            DiagnosticsMCV1 values = DataHelper.ConvertBytesToDfw<DiagnosticsMCV1>(message.Data);
            // Move counts are plain numbers and go into the single-value list. On-times go into
            // the time list with a seconds unit.
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.TiltMotorMoveCount,
                DriverValue = values.GetTiltMoveCount
            });

            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.TiltMotorOnTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
                DriverValue = values.GetTiltOnTime
            });

            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.PanMotorOnTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
                DriverValue = values.GetPanOnTime
            });

            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.PanMotorMoveCount,
                DriverValue = values.GetPanMoveCount
            });

            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ZoomMotorMoveCount,
                DriverValue = values.GetZoomMoveCount
            });

            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ZoomMotorOnTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
                DriverValue = values.GetZoomOnTime
            });

            // The lamp time is read from the same struct through LampOnTime, which has no Get
            // prefix, and is shown in seconds.
            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.LampOnTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
                DriverValue = values.LampOnTime
            });
        }
    }
}
