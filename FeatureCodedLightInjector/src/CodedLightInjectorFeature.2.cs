using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// CodedLightInjectorFeature class
/// </summary>
internal partial class CodedLightInjectorFeature
{
    /// <summary>
    /// Read coded light injector enabled state from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadEnabledSetting(NetworkNode node)
    {
        // Each read requests a fixed byte count at a fixed offset in the same bank; the callback
        // receives the reply and adds one row to the matching feature table.
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(10), 1, CodedLightInjectorEnabledRead, node);
    }

    /// <summary>
    /// Read coded light injector absolute relevance from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadAbsRelSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(16), 1, CodedLightInjectorAbsRelRead, node);
    }

    /// <summary>
    /// Read coded light injector data length from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadDataLengthSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(17), 1, CodedLightInjectorDataLengthRead, node);
    }

    /// <summary>
    /// Read coded light injector coded light data from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadCodedLightDataSetting(NetworkNode node)
    {
        // The coded light data is read as a block whose length is the constant passed here, not
        // the stored data length field.
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(18), (byte)ProtocolConstants.pk(3), CodedLightInjectorCodedLightDataRead, node);
    }

    /// <summary>
    /// Read coded light injector use CRC state from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadUseCrcSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(6), 1, CodedLightInjectorUseCrcRead, node);
    }

    /// <summary>
    /// Read coded light injector crc preload value from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadCrcPreloadSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(3), 1, CodedLightInjectorCrcPreloadValueRead, node);
    }

    /// <summary>
    /// Read coded light injector imi from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadImiSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(7), 1, CodedLightInjectorImiRead, node);
    }

    /// <summary>
    /// Read coded light injector ipi from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadIpiSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(8), 1, CodedLightInjectorIpiRead, node);
    }

    /// <summary>
    /// Read coded light injector random data enabled state from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadUseRandomDataSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(9), 1, CodedLightInjectorUseRandomDataRead, node);
    }

    /// <summary>
    /// Read coded light injector symbol rate from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadSymbolRateSetting(NetworkNode node)
    {
        // The symbol rate is a multi-byte field, so the read length is a constant rather than 1;
        // the callback reads two bytes from the reply.
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(11), (byte)ProtocolConstants.pk(1), CodedLightInjectorSymbolRateRead, node);
    }

    /// <summary>
    /// Read coded light injector modulation depth from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadModulationDepthSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(19), 1, CodedLightInjectorModulationDepthRead, node);
    }

    /// <summary>
    /// Read coded light injector crc from selected node
    /// </summary>
    /// <param name="node">Network node from selection</param>
    protected override void ReadCrcSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(20), 1, CodedLightInjectorCrcRead, node);
    }

    /// <summary>
    /// Execute read coded light injector enabled state action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorEnabledRead(CommunicationMessage message)
    {
        // Any nonzero byte is treated as enabled, so values other than 0 and 1 still read as true.
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    /// Execute read coded light injector random data enabled state action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorUseRandomDataRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    /// Execute read coded light injector symbol rate action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorSymbolRateRead(CommunicationMessage message)
    {
        // The first received byte is the high part and is shifted left before being combined with
        // the second byte, so the value is stored high byte first. The cast to ushort keeps only
        // the low 16 bits of the combined value.
        var symbolRate = (ushort)(message.Data[1] | (message.Data[0] << ProtocolConstants.pk(9)));
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolRate);
    }

    /// <summary>
    /// Execute read coded light injector coded light data action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorCodedLightDataRead(CommunicationMessage message)
    {
        // The whole reply buffer is stored as one hex string, so the row holds every byte
        // returned, not only the meaningful ones.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(Conversion.ParseByteArrayToHexString(message.Data));
    }

    /// <summary>
    /// Execute read coded light injector data length action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorDataLengthRead(CommunicationMessage message)
    {
        // The raw byte is stored without range checks; any value from 0 to 255 is accepted.
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector modulation depth action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorModulationDepthRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector absolute relevance action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorAbsRelRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector imi action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorImiRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector ipi action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorIpiRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector use CRC action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorUseCrcRead(CommunicationMessage message)
    {
        // As with the enabled flag, any nonzero byte counts as true.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    /// Execute read coded light injector crc preload value action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorCrcPreloadValueRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Execute read coded light injector crc action after memory read
    /// </summary>
    /// <param name="message">Received communication message</param>
    private void CodedLightInjectorCrcRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
}
