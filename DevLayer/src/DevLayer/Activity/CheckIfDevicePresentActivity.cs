/*
 * Asks whether a device answers on the DALI line by sending one asynchronous data container read
 * to the broadcast address, then turns the reply into the activity's outcome. RunActivity starts
 * the read and returns. OnPingResponse runs when the communication manager delivers the reply. It
 * either finishes with a success purpose or records a no-device step, exit code and prefixed
 * message on the shared activity content before finishing as unsuccessful.
 */
using System;
using ActivitiesInterface;
using CommLayer;
using static CommLayer.DataCollector;
using CommLayerInterface;
using Languages;
using Languages.Resources;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class CheckIfDevicePresentActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// These three values are passed, in this order, to DataContainerRead as the only request
        /// this activity sends.
        /// </summary>
        private const ushort MB0_DC = 0;
        private const byte PING_ADDR = 0x00;
        private const byte PING_NR = 0x01;

        private readonly ICheckIfDevicePresentActivityContent _activityContent;

        public CheckIfDevicePresentActivity(ICheckIfDevicePresentActivityContent activityContent,
            bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get
            {
                return Strings.ResourceText01;
            }
        }

        protected override void ResetActivity()
        {
            // Each run starts from the WriteDaliAddress step, stored as the enum member's name
            // string.
            _activityContent.SetCurrentStep(
                Enum.GetName(typeof (CheckIfDevicePresentActivityStep),
                    CheckIfDevicePresentActivityStep.WriteDaliAddress));
        }

        protected override void RunActivity()
        {
            // Targets the broadcast address instead of one known node, so the check does not
            // depend on knowing a device's address.
            NetworkNode node = new NetworkNode(ProtocolType.Dali)
            {
                Address = new DaliAddress(DaliAddress.BroadCastAddress.Address)
            };

            _activityContent.CommunicationManager
                .DataContainerRead(node, MB0_DC, PING_ADDR, PING_NR, OnPingResponse);
        }

        private void OnPingResponse(CommunicationMessage message)
        {
            // Both results are cast to int, so their underlying numeric values are compared; any
            // result other than Success counts as no device found.
            if ((int) message.Result == (int) Result.Success)
            {
                FinishAsSuccessful();
            }
            else
            {
                FinishAsUnsuccessful(CheckIfDevicePresentActivityStep.NoDeviceFound, ExitCode.DeviceNotFound,
                    Languages.Languages.PrefixWithErrorNumber(
                        ComponentStrings.DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound));
            }
        }

        private void FinishAsSuccessful()
        {
            InvokeDone(new SuccessPurpose());
        }

        private void FinishAsUnsuccessful(CheckIfDevicePresentActivityStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;

            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof (CheckIfDevicePresentActivityStep), step), logMessage);

            FinishAsUnsuccessful();
        }
    }
}
