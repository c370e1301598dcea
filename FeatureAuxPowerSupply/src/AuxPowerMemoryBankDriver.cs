/*
 * Reads and writes a single memory bank on a network node for the aux power supply feature, and
 * stores a received byte as an aux supply voltage row. The read override requests one byte from
 * that bank, and the write override surrounds its write with unlock and lock calls on the same
 * bank.
 */
using CommLayer;
using CommLayerInterface;
using Feature.Generics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class AuxPowerMemoryBankDriver : NodeMemoryBankDriver
                {
                    public AuxPowerMemoryBankDriver(ICommunicationManager commManager) : base(commManager)
                    {

                    }
                    /// <summary>
                    /// Every read and write in this class uses this same ConstantTable.kv(4) bank,
                    /// so the list holds exactly one entry.
                    /// </summary>
                    public override List<ushort> UsedMemoryBanks()
                    {
                        return new List<ushort> { (ushort)ConstantTable.kv(4) };
                    }

                    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
                    {
                        // Reads a count of one byte from the bank, starting at
                        // ConstantTable.kv(3).
                        ReadMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), (byte)1, cn, node
                            );
                    }
                    protected override void WriteMemoryBankValues(byte[] values, NetworkNode node)
                    {
                        // The write is wrapped in unlock and then lock, all three on the same bank
                        // and starting position.
                        UnlockMemoryBank((ushort)ConstantTable.kv(4), node);
                        WriteMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), values, node);
                        LockMemoryBank((ushort)ConstantTable.kv(4), node);
                    }
                    protected override void AppendAuxSupplyVoltageRow(CommunicationMessage message)
                    {
                        // Only message.Data[0] is stored; any further bytes in the message are
                        // ignored.
                        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(
                            new object[] { message.Data[0] }
                        );
                    }
}
