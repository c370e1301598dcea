using NetworkLayout;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;

internal class TuningWriteTask : MemoryBankTask
{
	public TuningWriteTask(ICommunicationManager commManager) : base(commManager)
    {
    }

	public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryMap.ky(6) };
    }

	protected override void ReadTuningValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryMap.ky(6), (byte)MemoryMap.ky(5), (byte)MemoryMap.ky(1), HandleReadResponse, node);
    }

	protected override void WriteTuningValue(int fieldTaskTuningValue, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryMap.ky(6), node);

        int addr = MemoryMap.ky(6);
        int bank = MemoryMap.ky(5);
        byte[] fieldTaskTuningData = new byte[MemoryMap.ky(1)];
        fieldTaskTuningData[MemoryMap.ky(0)] = (byte)fieldTaskTuningValue;
        base.WriteMemoryBank((ushort)addr, (byte)bank, fieldTaskTuningData, node);

        base.LockMemoryBank((ushort)MemoryMap.ky(6), node);
    }

	protected override void HandleReadResponse(CommunicationMessage message)
    {
        StoreTuningValue(message.Data[MemoryMap.ky(0)]);
    }
}
