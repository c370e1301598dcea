/*
 * Gives a network node a new short address by sending three commands in a fixed order through the
 * communication manager: terminal command, DTR preparation and selection, then set address. Each
 * sent function code is added to a pending list, and each response removes its code. The node's
 * address object takes the new value, and AddressAssigned fires, only after the list empties, so
 * the node keeps its old address until all three replies are in.
 */
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;

internal class DeviceAddressSetter
{
    #region Fields

    private readonly ICommunicationManager _commManager;
    /// <summary>
    /// Function codes of the commands that are still waiting for a response.
    /// </summary>
    private readonly List<int> _messageQueue;
    private byte _newShortAddress;
    private NetworkNode _node;

    #endregion

    #region Events

    internal event EventHandler<AddressSetEventArgs> AddressAssigned;

    #endregion

    #region Constructors

    internal DeviceAddressSetter(ICommunicationManager commManager)
    {
        _commManager = commManager;
        _messageQueue = new List<int>();
    }

    #endregion

    #region Methods

    internal void WriteShortAddress(NetworkNode node, byte newShortAddress)
    {
        _node = node;

        _commManager.CmdWrite(node, new[] { DALIFunctionCode.TerminalCommand }, new byte[0], OnCommandResponsed);
        _messageQueue.Add(DALIFunctionCode.TerminalCommand);

        // Shifts the address left and sets the low bit. For example, address 5 gives (5 << 1) + 1
        // = 11, the byte sent with the set-address command.
        var newAddress = (byte)((newShortAddress << 1) + 1);

        _commManager.CmdWrite(node, new[] { DALIFunctionCode.PrepareDTRAndSelection }, new byte[0], OnCommandResponsed);
        _messageQueue.Add(DALIFunctionCode.PrepareDTRAndSelection);

        _commManager.CmdWrite(node, new[] { DALIFunctionCode.SetAddress }, new[] { newAddress }, OnCommandResponsed);
        _messageQueue.Add(DALIFunctionCode.SetAddress);

        _newShortAddress = newShortAddress;
    }

    private void OnCommandResponsed(CommunicationMessage message)
    {
        // Removes one pending entry for each reply, matched by the function code in the reply's
        // command bytes.
        _messageQueue.Remove(message.Cmd[CommonConsts.FunctionCode]);

        // Replies are still outstanding, so the node is left untouched for now.
        if (_messageQueue.Any())
        {
            return;
        }

        ((DaliAddress)_node.Address).Address = _newShortAddress;

        RaiseAddressSet(_node);
    }

    private void RaiseAddressSet(NetworkNode node)
    {
        if (AddressAssigned == null)
        {
            return;
        }

        AddressAssigned(this, new AddressSetEventArgs { NetworkNode = node });
    }

    #endregion
}
