using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using CommLayer.InterfaceProxy;
using NetworkLayout;

/**
 * @brief Memory bank controller for the power supply state of a network node
 * @extends MemoryBankControllerBase
 * @ingroup DaliPowerSupply
 */
internal class NetworkMemoryBankController : MemoryBankControllerBase
{   
    private readonly CommunicationInterfaceProxy _commInterfaceProxy;

    /**
     * Constructor
     * 
     * @param commManager The communications manager for all communications with the power supply
     */
    public NetworkMemoryBankController(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);        
    }    

    /**
     * Used memory banks
     * 
     * @return Memory banks used
     */
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ProtocolConstants.GetValue(4) };
    }

    /**
     * Begin read request
     * 
     * @param[in] node - The node to read from
     */
    protected override void ReadEnabledNode(NetworkNode node)
    {        
        ReadMemoryBank(
            (ushort)ProtocolConstants.GetValue(4),
            (byte)ProtocolConstants.GetValue(3),
            (byte)ProtocolConstants.GetValue(0),
            SendMessage,
            node);
    }

    /**
     * Handle read result
     * 
     * @param[in] message Memory read result form target node
     */
    protected override void SendMessage(CommunicationMessage message)
    {
        // The flag is on only when the byte at index GetValue(1) equals GetValue(0), the same
        // value WriteEnabledNode writes for true.
        bool enabled = message.Data[ProtocolConstants.GetValue(1)] == ProtocolConstants.GetValue(0);
        AddEnabledRow(enabled);
    }

    /**
     * Begin write request
     * 
     * @param[in] enabled The power state to set the target to. True is on, false is off.
     * @param[in] node    The node to write to
     */
    protected override void WriteEnabledNode(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {            
            // When disabling, the enable-power-supply command is sent before the memory bank is
            // written; the enable path skips this call.
            _commInterfaceProxy.EnablePowerSupply(node);
        }
        
        byte inEnabled = (byte)(enabled ? ProtocolConstants.GetValue(0) : ProtocolConstants.GetValue(1));

        // The write is bracketed by an unlock before and a lock after, so the bank stays locked
        // once this method returns.
        UnlockMemoryBank((ushort)ProtocolConstants.GetValue(4), node);
        // The buffer length is GetValue(0), and the flag is written at index GetValue(1), so that
        // index must fall within the length.
        byte[] data = new byte[ProtocolConstants.GetValue(0)];
        data[ProtocolConstants.GetValue(1)] = inEnabled;
        WriteMemoryBank((ushort)ProtocolConstants.GetValue(4), (byte)ProtocolConstants.GetValue(3), data, node);
        LockMemoryBank((ushort)ProtocolConstants.GetValue(4), node);
    }
}
