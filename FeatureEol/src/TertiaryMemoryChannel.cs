using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class TertiaryMemoryChannel : SecondaryMemoryChannel
{
    public TertiaryMemoryChannel(ICommunicationManager commManager)
        :base(commManager)
    {

    }

    protected override void ReadFlag(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.lt(10), (byte)ConstantTable.lt(16), (byte)1, FeedBackResult, node);
    }

    protected override void WriteFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = enabled ? (byte)1 : (byte)0;
        for (int step = 2; step >= 0; step--)
        {
            switch (step)
            {
                case 2:
                    this.UnlockMemoryBank((ushort)ConstantTable.lt(10), node);
                    break;
                case 1:
                    this.WriteMemoryBank((ushort)ConstantTable.lt(10), (byte)ConstantTable.lt(16), data, node);
                    break;
                case 0:
                    this.LockMemoryBank((ushort)ConstantTable.lt(10), node);
                    break;
            }
        }
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(value / PercentInt);
        for (int step = 2; step >= 0; step--)
        {
            switch (step)
            {
                case 2:
                    this.UnlockMemoryBank((ushort)ConstantTable.lt(10), node);
                    break;
                case 1:
                    this.WriteMemoryBank((ushort)ConstantTable.lt(10), (byte)ConstantTable.lt(4), data, node);
                    break;
                case 0:
                    this.LockMemoryBank((ushort)ConstantTable.lt(10), node);
                    break;
            }
        }
    }
}
