/*
 * Runs the shared two-stage finalization for communication activities. RunActivity first lets the
 * write device finalize its memory bank write when it reports one is needed, then waits for its
 * completion event. The parameterless continuation then finalizes communication on the layout's
 * root node through the proxy, but only if that root requires it; otherwise it ends with success.
 * Each event handler detaches itself before continuing, and the proxy's result is handed to the
 * abstract OnCommFinalizationDone that derived classes implement.
 */
using System;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

namespace DevLayer.Activity
{
    public abstract class FinalizeCommunicationActivityBase : ActivitiesInterface.Activity
    {
        private CommInitializationProxy _proxy;

        protected FinalizeCommunicationActivityBase(IInitializeFinalizeCommunicationActivityContent activityContent,
            bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            ActivityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText05; }
        }

        protected IInitializeFinalizeCommunicationActivityContent ActivityContent { get; }

        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(
                Enum.GetName(typeof (InitializeFinalizeCommunicationActivityStep),
                    InitializeFinalizeCommunicationActivityStep.FinalizeCommunication));
        }

        protected override void RunActivity()
        {
            // Created on every run, before either branch, because the continuation below always
            // uses it.
            _proxy = new CommInitializationProxy(ActivityContent.CommunicationManager);

            if (ActivityContent.WriteDevice != null)
            {
                if (ActivityContent.WriteDevice.FinalizeMemorybankWriteRequired())
                {
                    // Subscribing before starting the write means a completion raised during the
                    // call is still handled.
                    ActivityContent.WriteDevice.FinalizeMemorybankWriteDone += OnWriteFinalizableContainerComplete;
                    ActivityContent.WriteDevice.FinalizeMemorybankWrite();
                }
                else
                {
                    OnWriteFinalizableContainerComplete();
                }
            }
            else
            {
                OnWriteFinalizableContainerComplete();
            }
        }

        protected void FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep step, ExitCode code,
            string logMessage)
        {
            ActivityContent.LastExitCode = code;

            ActivityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof (InitializeFinalizeCommunicationActivityStep), step), logMessage);

            FinishAsUnsuccessful();
        }

        private void OnWriteFinalizableContainerComplete()
        {
            NetworkNode root = ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;

            // The check that decides whether initialization was needed also decides whether
            // finalization is done; when it is not needed, no proxy event is awaited.
            if (_proxy.InitializationRequired(root))
            {
                _proxy.CommFinalizationDone += OnCommFinalizationDone;
                _proxy.FinalizeCommunication(root);
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }

        private void OnWriteFinalizableContainerComplete(object sender, EventArgs e)
        {
            // Detaching keeps a later run, which subscribes again, from running the continuation
            // twice.
            ActivityContent.WriteDevice.FinalizeMemorybankWriteDone -= OnWriteFinalizableContainerComplete;

            OnWriteFinalizableContainerComplete();
        }

        protected abstract void OnCommFinalizationDone(StatusEventArgs eventArgs);

        private void OnCommFinalizationDone(object sender, StatusEventArgs e)
        {
            _proxy.CommFinalizationDone -= OnCommFinalizationDone;

            OnCommFinalizationDone(e);
        }
    }
}
