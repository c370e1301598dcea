/*
 * Passes initialization, abort and finalization requests for a network node to the handler the
 * communication manager returns for the node's device type, but only when that handler implements
 * ICommInitialization. Completion comes back through the handler's done events. The proxy
 * subscribes to them on each call, unsubscribes when they fire, and re-raises them as its own
 * CommInitializationDone and CommFinalizationDone with itself as sender. When there is no suitable
 * handler, the matching done event is raised at once with a StatusEventArgs built from two false
 * values, so callers still get a completion event.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace CommLayer.InterfaceProxy
{
    public class CommInitializationProxy
    {
        private readonly ICommunicationManager _commManager;
        public event EventHandler<StatusEventArgs> CommInitializationDone;
        public event EventHandler<StatusEventArgs> CommFinalizationDone;

        public CommInitializationProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text)
        {
            // The out parameters must be assigned before the call. They stay empty when no
            // ICommInitialization handler exists.
            header = string.Empty;
            text = string.Empty;
            // Comparing with true turns the null from a missing handler into false.
            return (_commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as ICommInitialization)?.InitializationRequiresUserAction(node, out header, out text) == true;
        }

        public bool InitializationRequired(NetworkNode node)
        {
            return (_commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as ICommInitialization)?.InitializationRequired(node) == true;
        }

        public void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
        {
            var commInitClass = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as ICommInitialization;
            if (commInitClass == null)
            {
                // With no handler, completion is reported right away and no work is started.
                CommInitializationCommDoneHandler(new StatusEventArgs(false, false));
                return;
            }
            // The subscription is made before the call, so a completion raised synchronously on
            // the Canweb path is not missed.
            commInitClass.CommInitializationDone += ICommInitializationCommDoneHandler;
            // Canweb initializes on the calling thread. Other types run it through
            // ThreadedExecution, so the done event may arrive on another thread.
            if (_commManager.CurrentCommType == CommType.Canweb)
                commInitClass.InitializeCommunication(node, status, setFactoryMode);
            else
                Utility.Threading.ThreadedExecution(() => commInitClass.InitializeCommunication(node, status, setFactoryMode), "CommInitialization");
        }

        public void AbortInitialization(CommType commType)
        {
            // Takes a CommType directly, and does nothing if that handler lacks
            // ICommInitialization.
            if (_commManager.GetCommunicationHandler(commType) is ICommInitialization commInitClass)
            {
                commInitClass.AbortInitialization();
            }
        }

        public bool AbortInitializationSupported(NetworkNode node)
        {
            return (_commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as ICommInitialization)?.AbortInitializationSupported == true;
        }

        public void FinalizeCommunication(NetworkNode node)
        {
            if (_commManager.GetCommunicationHandler(node.Type.ToCommDevice()) is ICommInitialization commInitClass)
            {
                commInitClass.CommFinalizationDone += ICommInitializationFinalizationDoneHandler;
                // Finalization is threaded whatever the current comm type is.
                Utility.Threading.ThreadedExecution(() => commInitClass.FinalizeCommunication(node), "CommFinalization");
            }
            else
                ICommInitializationFinalizationDoneHandler(new StatusEventArgs(false, false));
        }

        private void ICommInitializationCommDoneHandler(object sender, StatusEventArgs e)
        {
            // Removing the handler keeps each subscription to one firing. Without this, repeated
            // calls would stack handlers and re-raise the event several times.
            if (sender is ICommInitialization commInitClass)
                commInitClass.CommInitializationDone -= ICommInitializationCommDoneHandler;

            CommInitializationCommDoneHandler(e);
        }

        private void ICommInitializationFinalizationDoneHandler(object sender, StatusEventArgs e)
        {
            if (sender is ICommInitialization commInitClass)
                commInitClass.CommFinalizationDone -= ICommInitializationFinalizationDoneHandler;

            // Forwards to the overload that takes only the StatusEventArgs, which raises the
            // public event.
            ICommInitializationFinalizationDoneHandler(e);
        }

        private void CommInitializationCommDoneHandler(StatusEventArgs result)
        {
            CommInitializationDone?.Invoke(this, result);
        }

        private void ICommInitializationFinalizationDoneHandler(StatusEventArgs result)
        {
            CommFinalizationDone?.Invoke(this, result);
        }
    }
}
