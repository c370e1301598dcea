using System;
using System.Linq;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// Manages power amplifier dimming through the node's memory bank.
/// </summary>
internal class VoltageProfileWriter : MemoryBankDeviceBase
{
    #region Class Instance Constructors

    /// <summary>
    /// Initializes a new instance of the VoltageProfileWriter class
    /// </summary>
    /// <param name="commManager">Communication manager instance used for message passing</param>
    internal VoltageProfileWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// Configures the RF Power amplifier voltage limits and levels
    /// </summary>
    /// <param name="startVoltage">The smallest voltage allowed for the rf power amplifier</param>
    /// <param name="stopVoltage">The largest voltage allowed for the rf power amplifier</param>
    /// <param name="startlevel">Level written for the start voltage</param>
    /// <param name="stopLevel">Level written for the stop voltage</param>
    /// <param name="node">Destination for message</param>
    protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        bool finished = false;
        int state = 0;
        int stopSentLevel = 0;

        int startSentLevel = startlevel * (0xFF / 10);

        while (!finished)
        {
            switch (state)
            {
                case 0:
                    stopSentLevel = stopLevel * (0xFF / 10);
                    ++state;
                    break;
                case 1:
                    UnlockMemoryBank(0x000F, node);
                    ++state;
                    break;
                case 2:
                    WriteMemoryBank(0x000F, 0x02, Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
                    ++state;
                    break;
                case 3:
                    WriteMemoryBank(0x000F, 0x0C, Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
                    ++state;
                    break;
                case 4:
                    WriteMemoryBank(0x000F, 0x0E, Conversion.ToBigEndianByteArray((ushort)startSentLevel), node);
                    ++state;
                    break;
                case 5:
                    WriteMemoryBank(0x000F, 0x19, Conversion.ToBigEndianByteArray((ushort)stopSentLevel), node);
                    ++state;
                    break;
                case 6:
                    LockMemoryBank(0x000F, node);
                    ++state;
                    break;
                case 7:
                default:
                    finished = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Configures the dimming to be enabled or disabled
    /// </summary>
    /// <param name="enabled">Which mode to configure the dimming: true if enabled</param>
    /// <param name="node">Destination for message</param>
    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        bool finished = false;
        int state = 8;

        while (!finished)
        {
            switch (state)
            {
                case 8:
                    UnlockMemoryBank(0x000F, node);
                    ++state;
                    break;
                case 9:
                    WriteMemoryBank(0x000F, 0x1A, new byte[1]{Conversion.ToByte(enabled) }, node);
                    ++state;
                    break;
                case 10:
                    LockMemoryBank(0x000F, node);
                    ++state;
                    break;
                case 11:
                default:
                    finished = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Requests dimming status. The reply is handled by HandleEnabledRead.
    /// </summary>
    /// <param name="node">Destination for the message</param>
    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank(0x000F, 0x1A, 1, HandleEnabledRead, node);
    }

    /// <summary>
    /// Extract the enable status from the message
    /// </summary>
    /// <param name="message">Received message</param>
    protected override void HandleEnabledRead(CommunicationMessage message)
    {
        RaiseEnableStateReceivedEvent(Convert.ToBoolean(message.Data[0]));
    }
    #endregion
}
