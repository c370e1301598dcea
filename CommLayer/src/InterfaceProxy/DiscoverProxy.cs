/*
 * Wraps the discovery handler for the manager's current communication type and re-raises its
 * status and completion events with this proxy as the sender. Discover and Identify attach
 * forwarders to the handler's events, then pass the work to Threading.ThreadedExecution. The
 * completion forwarders detach both of their operation's handlers before re-raising. When the
 * handler does not implement IDiscover, starting an operation reports Failed at once and the abort
 * methods return false.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace CommLayer.InterfaceProxy
{
    public class DiscoverProxy
    {
        private readonly IDiscover _discover;

        public DiscoverProxy(ICommunicationManager commManager)
        {
            ICommHandler comm = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            // The `as` cast yields null when the handler lacks IDiscover, and every public method
            // checks for that null first.
            _discover = comm as IDiscover;
        }

        #region EventSection

        public event EventHandler<DiscoverResultEventArgs> DiscoveryDone;
        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        public event EventHandler<IdentifyResultEventArgs> IdentifyDone;
        public event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent;

        #endregion

        #region DiscoverSection

        public void Discover(NetworkNode node)
        {
            if (_discover != null)
            {
                // Forwarders are attached before the work starts, so events raised as soon as it
                // begins are not lost.
                _discover.DiscoverStatusEvent += OnDiscoverStatus;
                _discover.DiscoveryDone += OnDiscoverDone;
                Threading.ThreadedExecution(() => _discover.Discover(node), "Discover");
            }
            else
            {
                // With no handler, the failure result is raised synchronously on the caller's
                // thread instead of through ThreadedExecution.
                OnDiscoverDone(new DiscoverResultEventArgs(Status.Failed));
            }
        }

        public void Identify(NetworkNode node)
        {
            if (_discover != null)
            {
                _discover.IdentifyStatusEvent += OnIdentifyStatus;
                _discover.IdentifyDone += OnIdentifyDone;
                Threading.ThreadedExecution(() => _discover.Identify(node), "Identify");
            }
            else
            {
                OnIdentifyDone(new IdentifyResultEventArgs(Status.Failed));
            }
        }

        /// <summary>
        /// Only the status forwarder is detached here, so a DiscoveryDone raised after the abort
        /// still reaches OnDiscoverDone, which detaches the rest.
        /// </summary>
        public bool AbortDiscover()
        {
            if (_discover != null)
            {
                _discover.DiscoverStatusEvent -= OnDiscoverStatus;
                return _discover.AbortDiscover();
            }
            return false;
        }

        public bool AbortIdentify()
        {
            if (_discover != null)
            {
                _discover.IdentifyStatusEvent -= OnIdentifyStatus;
                return _discover.AbortIdentify();
            }
            return false;
        }

        public bool AbortSupported()
        {
            if (_discover != null)
            {
                return _discover.AbortSupported();
            }
            return false;
        }

        /// <summary>
        /// Detaching both forwarders before re-raising means the next Discover call starts with one
        /// subscription of each.
        /// </summary>
        private void OnDiscoverDone(object sender, DiscoverResultEventArgs eventArgs)
        {
            _discover.DiscoveryDone -= OnDiscoverDone;
            _discover.DiscoverStatusEvent -= OnDiscoverStatus;
            OnDiscoverDone(eventArgs);
        }

        private void OnDiscoverStatus(object sender, DiscoverStatusEventArgs eventArgs)
        {
            // Copying the event to a local means a subscriber removed after the null check cannot
            // make the call fail.
            EventHandler<DiscoverStatusEventArgs> handler = DiscoverStatusEvent;
            if (handler == null)
            {
                return;
            }
            handler(this, eventArgs);
        }
        #endregion

        #region IdentifySection

        private void OnIdentifyDone(object sender, IdentifyResultEventArgs eventArgs)
        {
            _discover.IdentifyDone -= OnIdentifyDone;
            _discover.IdentifyStatusEvent -= OnIdentifyStatus;
            OnIdentifyDone(eventArgs);
        }

        private void OnIdentifyStatus(object sender, IdentifyStatusEventArgs eventArgs)
        {
            EventHandler<IdentifyStatusEventArgs> handler = IdentifyStatusEvent;
            if (handler == null)
            {
                return;
            }
            handler(this, eventArgs);
        }
        #endregion


        #region privatemethods

        /// <summary>
        /// This overload is shared by the real completion path and the no-handler failure path.
        /// </summary>
        private void OnDiscoverDone(DiscoverResultEventArgs args)
        {
            EventHandler<DiscoverResultEventArgs> handler = DiscoveryDone;
            if (handler == null)
            { 
                return;
            }
            handler(this, args);
        }

        private void OnIdentifyDone(IdentifyResultEventArgs args)
        {
            EventHandler<IdentifyResultEventArgs> handler = IdentifyDone;
            if (handler == null)
            {
                return;
            }
            handler(this, args);
        }



        #endregion
    }
}
