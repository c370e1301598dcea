/*
 * Resets the short address of a commissioned device node through an AddressingProxy. It finishes
 * later from the proxy's AddressReset event with success or failure. Nodes that are not DeviceNode
 * instances fail with DeviceNotCommissioned. Commissioned nodes in a commission-all run, and nodes
 * that are not commissioned, skip the reset and succeed immediately. Failure records an exit code
 * and a step/message pair on the shared content before finishing as unsuccessful.
 */
using System;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using Languages;
using Languages.Resources;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class ResetShortAddressActivity : ActivitiesInterface.Activity
    {
        private readonly IResetShortAddressActivityContent _activityContent;
        /// <summary>
        /// Kept as a field so the event handler can detach from the same proxy instance that raised
        /// the event.
        /// </summary>
        private AddressingProxy _addressingProxy;

        public ResetShortAddressActivity(IResetShortAddressActivityContent activityContent, bool waitForUserInput) : base(
            activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.ResourceText16;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ResetShortAddressActivityStep),
                ResetShortAddressActivityStep.Reset));
        }

        protected override void RunActivity()
        {
            // A null node also fails this pattern test and so takes the failure branch.
            if (_activityContent.ReadDevice.Node is DeviceNode deviceNode)
            {
                if (deviceNode.IsCommissioned)
                {
                    if (!_activityContent.CommissionAll)
                    {
                        // Can only reset addresses for commissioned devices
                        InvokeLoggableEvent(string.Format(@"Resetting address of {0}",
                            _activityContent.ReadDevice.DisplayName), LoggableEventArgs.Levels.Trace);
                        // A fresh proxy is made on every run, and the handler is attached before
                        // ResetAddress so the result is not missed.
                        _addressingProxy = new AddressingProxy(_activityContent.CommunicationManager);
                        _addressingProxy.AddressReset += AddressingProxy_AddressReset;
                        _addressingProxy.ResetAddress(deviceNode);
                        // Returns early because completion comes from
                        // AddressingProxy_AddressReset, not from the ResetComplete call below.
                        return;
                    }
                }
            }
            else
            {
                ResetShortAddressFailure(ResetShortAddressActivityStep.Reset, ExitCode.DeviceNotCommissioned,
                    Languages.Languages.PrefixWithErrorNumber(
                        ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure));
                return;
            }

            // Reached by commissioned nodes when CommissionAll is set, and by device nodes that
            // are not commissioned. Both count as success without any reset.
            ResetComplete();
        }

        private void AddressingProxy_AddressReset(object sender, Utility.EventArgs.ResultEventArgs args)
        {
            // Unsubscribed before handling the result so that one proxy raises at most one
            // completion for this activity.
            _addressingProxy.AddressReset -= AddressingProxy_AddressReset;
            if (args.Result)
            {
                ResetComplete();
            }
            else
            {
                ResetShortAddressFailure(ResetShortAddressActivityStep.Reset, ExitCode.DeviceNotCommissioned,
                    Languages.Languages.PrefixWithErrorNumber(
                        ComponentStrings.DeviceLayer_Activity_ResetShortAddressActivity_ResetFailure));
            }
        }

        private void ResetComplete()
        {
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// LastExitCode and StepAndGuiMessage are set before FinishAsUnsuccessful, so anything
        /// reacting to the finish can already read them.
        /// </summary>
        private void ResetShortAddressFailure(ResetShortAddressActivityStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;

            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(
                typeof(ResetShortAddressActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }
    }
}
