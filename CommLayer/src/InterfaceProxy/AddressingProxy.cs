/*
 * Forwards address reset and set requests for a network node to the communication handler that the
 * manager returns for the node's device type, and re-raises the handler's completion result as
 * this object's own event. Each request subscribes a one-shot callback before starting the
 * operation. That callback passes on the boolean result and then unsubscribes itself from the
 * handler that raised it. If the handler, or the sender of its event, is not IAddressing, the code
 * throws InvalidCastException.
 */
using System;
using CommLayerInterface;

namespace CommLayer.InterfaceProxy
{
    public class AddressingProxy
    {
        /// <summary>
        /// Stores the manager as given. No null check is made, so a null manager fails only on the
        /// first request.
        /// </summary>
        public AddressingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #region Public Events

        public event EventHandler<Utility.EventArgs.ResultEventArgs> AllAddressesReset;

        public event EventHandler<Utility.EventArgs.ResultEventArgs> AddressReset;

        public event EventHandler<Utility.EventArgs.ResultEventArgs> AddressSet;

        #endregion

        public void ResetAllAddresses(NetworkLayout.NetworkNode rootNode)
        {
            var handler = _commManager.GetCommunicationHandler(rootNode.Type.ToCommDevice());

            // The type pattern both tests and binds the handler. A null handler also fails the
            // test, so it throws here instead of at the subscription.
            if (!(handler is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            // Subscribing before the call means a completion raised synchronously inside
            // ResetAllAddresses is still received. Each call adds one subscription, so two calls
            // made before a completion leave two, and that completion runs both.
            addressingHandler.AllAddressesReset += OnResetAllAddresses;
            addressingHandler.ResetAllAddresses(rootNode);
        }

        public void ResetAddress(NetworkLayout.NetworkNode nodeToReset)
        {
            var handler = _commManager.GetCommunicationHandler(nodeToReset.Type.ToCommDevice());

            if (!(handler is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            addressingHandler.AddressReset += OnResetAddress;
            addressingHandler.ResetAddress(nodeToReset);
        }

        public void SetAddress(NetworkLayout.NetworkNode nodeToSet, NetworkLayout.NetworkAddress addressToSet)
        {
            var handler = _commManager.GetCommunicationHandler(nodeToSet.Type.ToCommDevice());

            if (!(handler is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            addressingHandler.AddressSet += OnSetAddress;
            addressingHandler.SetAddress(nodeToSet, addressToSet);
        }

        private readonly ICommunicationManager _commManager;

        private void OnSetAddress(object sender, Utility.EventArgs.ResultEventArgs e)
        {
            if (!(sender is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            // The result is forwarded before the unsubscribe, so if a subscriber to AddressSet
            // throws, this callback stays attached to the handler.
            OnSetAddress(e.Result);
            addressingHandler.AddressSet -= OnSetAddress;
        }

        private void OnResetAddress(object sender, Utility.EventArgs.ResultEventArgs e)
        {
            if (!(sender is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            OnResetAddress(e.Result);
            addressingHandler.AddressReset -= OnResetAddress;
        }

        private void OnResetAllAddresses(object sender, Utility.EventArgs.ResultEventArgs e)
        {
            if (!(sender is CommLayerInterface.IAddressing addressingHandler))
            {
                throw new InvalidCastException(Properties.Strings.InvalidHandlerCastExceptionMessageString);
            }

            OnResetAllAddresses(e.Result);
            addressingHandler.AllAddressesReset -= OnResetAllAddresses;
        }

        /// <summary>
        /// Only the boolean is passed on; the other two ResultEventArgs arguments are null here.
        /// </summary>
        private void OnResetAllAddresses(bool result)
        {
            AllAddressesReset?.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
        }

        private void OnResetAddress(bool result)
        {
            AddressReset?.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
        }

        private void OnSetAddress(bool result)
        {
            AddressSet?.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
        }
    }
}
