/*
 * Abstract feature script for a coded light injector that keeps one single-column DataTable per
 * injector property in FeatureData and turns caller requests into queued actions. Every Dispatch
 * method clears its property's table, checks the value where a range applies, and then passes four
 * things to QueueAction: a delegate, the property key, a ReadWriteStatus and the target node. Each
 * delegate calls an abstract Request, Set or Reset method that a subclass implements to talk to
 * the device. Read dispatches pass the status from ConstantSource.pk(1), while set and reset
 * dispatches pass the status from ConstantSource.pk(6). Reset hands off to the subclass's
 * ApplyDefaults.
 */
using System;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

/// <summary>
/// Base for concrete coded light injector scripts: it owns the FeatureData layout and the argument
/// checks, and leaves all device access to the abstract methods below.
/// </summary>
internal abstract class CodedLightInjectorScript : FeatureScript
{
    /// <summary>
    /// Null character kept as a protected constant so derived scripts share one padding value.
    /// </summary>
    protected const char PADDING_CHARACTER = '\0';

    /// <summary>
    /// Registers one DataTable per injector property under its FeatureSet.CodedLightInjector key,
    /// so the tables exist before any dispatch clears or reads them.
    /// </summary>
    protected CodedLightInjectorScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Each table is named after its key and has exactly one column, also named after that key,
        // whose CLR type matches the value kind: bool for flags, byte for most settings, ushort
        // for the symbol rate and string for the coded light data.
        DataTable crcData = new DataTable(FeatureSet.CodedLightInjector.UseCrc);
        crcData.Columns.Add(FeatureSet.CodedLightInjector.UseCrc, typeof(bool));
        FeatureData.Add(FeatureSet.CodedLightInjector.UseCrc, crcData);

        DataTable crcPreloadData = new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue);
        crcPreloadData.Columns.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, crcPreloadData);

        DataTable imiData = new DataTable(FeatureSet.CodedLightInjector.Imi);
        imiData.Columns.Add(FeatureSet.CodedLightInjector.Imi, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.Imi, imiData);

        DataTable ipiData = new DataTable(FeatureSet.CodedLightInjector.Ipi);
        ipiData.Columns.Add(FeatureSet.CodedLightInjector.Ipi, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.Ipi, ipiData);

        DataTable useRandomData = new DataTable(FeatureSet.CodedLightInjector.UseRandomData);
        useRandomData.Columns.Add(FeatureSet.CodedLightInjector.UseRandomData, typeof(bool));
        FeatureData.Add(FeatureSet.CodedLightInjector.UseRandomData, useRandomData);

        DataTable enableData = new DataTable(FeatureSet.CodedLightInjector.Enabled);
        enableData.Columns.Add(FeatureSet.CodedLightInjector.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.CodedLightInjector.Enabled, enableData);

        DataTable symbolRate = new DataTable(FeatureSet.CodedLightInjector.SymbolRate);
        symbolRate.Columns.Add(FeatureSet.CodedLightInjector.SymbolRate, typeof(ushort));
        FeatureData.Add(FeatureSet.CodedLightInjector.SymbolRate, symbolRate);

        DataTable modulationDepth = new DataTable(FeatureSet.CodedLightInjector.ModulationDepth);
        modulationDepth.Columns.Add(FeatureSet.CodedLightInjector.ModulationDepth, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.ModulationDepth, modulationDepth);

        DataTable absRel = new DataTable(FeatureSet.CodedLightInjector.AbsRel);
        absRel.Columns.Add(FeatureSet.CodedLightInjector.AbsRel, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.AbsRel, absRel);

        DataTable dataLength = new DataTable(FeatureSet.CodedLightInjector.DataLength);
        dataLength.Columns.Add(FeatureSet.CodedLightInjector.DataLength, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.DataLength, dataLength);

        DataTable codedLightData = new DataTable(FeatureSet.CodedLightInjector.CodedLightData);
        codedLightData.Columns.Add(FeatureSet.CodedLightInjector.CodedLightData, typeof(string));
        FeatureData.Add(FeatureSet.CodedLightInjector.CodedLightData, codedLightData);

        // The Crc table holds a byte column and is cleared both by DispatchCrcRequest and by
        // DispatchCrcReset.
        DataTable htiData = new DataTable(FeatureSet.CodedLightInjector.Crc);
        htiData.Columns.Add(FeatureSet.CodedLightInjector.Crc, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightInjector.Crc, htiData);
    }

    /// <summary>
    /// Restores the injector defaults; what those defaults are and how they are applied is decided
    /// entirely by the subclass's ApplyDefaults.
    /// </summary>
    internal void Reset()
    {
        ApplyDefaults();
    }

    #region Variable Property Value Functions

    /// <summary>
    /// This function gets the requested property value from the network
    /// </summary>
    internal void DispatchUseCrcRequest(NetworkNode node)
    {
        // Clearing before queuing removes rows left by an earlier operation on this property, so
        // the table is empty when the queued action begins.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
        // The anonymous delegate captures node, so the action uses the node given here whenever
        // the queue invokes it; the property key and status tell QueueAction which property and
        // which kind of operation this is.
        QueueAction(delegate { RequestUseCrc(node); }, FeatureSet.CodedLightInjector.UseCrc, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="enabled">setting enable/disable</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchUseCrcSet(bool enabled, NetworkNode node)
    {
        // Set dispatches clear the same table as their matching request, so a write also discards
        // any previously read value.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
        QueueAction(delegate { SetUseCrc(enabled, node); }, FeatureSet.CodedLightInjector.UseCrc, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    /// <summary>
    /// Same clear-then-queue pattern as the other request dispatches; the value is captured by the
    /// closure and is not validated, so any byte reaches SetCrcPreload.
    /// </summary>
    internal void DispatchCrcPreloadRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
        QueueAction(delegate { RequestCrcPreload(node); }, FeatureSet.CodedLightInjector.CrcPreloadValue, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchCrcPreloadSet(byte data, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
        QueueAction(delegate { SetCrcPreload(data, node); }, FeatureSet.CodedLightInjector.CrcPreloadValue, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchImiRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
        QueueAction(delegate { RequestImi(node); }, FeatureSet.CodedLightInjector.Imi, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchImiSet(byte data, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
        QueueAction(delegate { SetImi(data, node); }, FeatureSet.CodedLightInjector.Imi, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchIpiRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
        QueueAction(delegate { RequestIpi(node); }, FeatureSet.CodedLightInjector.Ipi, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchIpiSet(byte data, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
        QueueAction(delegate { SetIpi(data, node); }, FeatureSet.CodedLightInjector.Ipi, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchUseRandomDataRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
        QueueAction(delegate { RequestUseRandomData(node); }, FeatureSet.CodedLightInjector.UseRandomData, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="enabled">setting enable/disable</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchUseRandomDataSet(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
        QueueAction(delegate { SetUseRandomData(enabled, node); }, FeatureSet.CodedLightInjector.UseRandomData, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchEnabledRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
        QueueAction(delegate { RequestEnabled(node); }, FeatureSet.CodedLightInjector.Enabled, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="enabled">setting enable/disable</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchEnabledSet(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
        QueueAction(delegate { SetEnabled(enabled, node); }, FeatureSet.CodedLightInjector.Enabled, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchSymbolRateRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();
        QueueAction(delegate { RequestSymbolRate(node); }, FeatureSet.CodedLightInjector.SymbolRate, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchSymbolRateSet(ushort data, NetworkNode node)
    {
        // Lower bound check; it runs before the table is cleared, so a rejected value leaves the
        // existing rows untouched and queues nothing.
        if (data < ConstantSource.pk(12))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ph(11728), ResourceStrings.ph(11713)));
        // Upper bound check with the same message as the lower one, so the caller cannot tell from
        // the message which bound was crossed.
        if (data > ConstantSource.pk(13))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ph(11728), ResourceStrings.ph(11713)));

        // Reached only when data lies within both bounds, inclusive at each end.
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();

        // BitConverter.GetBytes turns the ushort into two bytes in the platform's byte order; on a
        // little-endian machine 0x1234 becomes {0x34, 0x12}, and subclasses receive that array
        // instead of the number.
        QueueAction(delegate { SetSymbolRate(BitConverter.GetBytes(data), node); }, FeatureSet.CodedLightInjector.SymbolRate, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchModulationDepthRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();
        QueueAction(delegate { RequestModulationDepth(node); }, FeatureSet.CodedLightInjector.ModulationDepth, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchModulationDepthSet(byte data, NetworkNode node)
    {
        // Modulation depth must lie between the ConstantSource.pk(11) and pk(14) bounds, both
        // inclusive, or an ArgumentException is thrown before anything is cleared or queued.
        if (data < ConstantSource.pk(11))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ph(11720), ResourceStrings.ph(11769)));
        if (data > ConstantSource.pk(14))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ph(11720), ResourceStrings.ph(11769)));

        // Clearing happens only after both range checks pass.
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();

        QueueAction(delegate { SetModulationDepth(data, node); }, FeatureSet.CodedLightInjector.ModulationDepth, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchAbsRelRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();
        QueueAction(delegate { RequestAbsRel(node); }, FeatureSet.CodedLightInjector.AbsRel, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchAbsRelSet(byte data, NetworkNode node)
    {
        // Single upper check: any value equal to or above ConstantSource.pk(1) is rejected; there
        // is no separate lower check, so the lower end is whatever the byte type allows.
        if (data >= ConstantSource.pk(1))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ph(11751), ResourceStrings.ph(11758)));

        // Reached only for values below the pk(1) limit.
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();

        QueueAction(delegate { SetAbsRel(data, node); }, FeatureSet.CodedLightInjector.AbsRel, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchDataLengthRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();
        QueueAction(delegate { RequestDataLength(node); }, FeatureSet.CodedLightInjector.DataLength, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="data">sets data</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchDataLengthSet(byte data, NetworkNode node)
    {
        // Data length is checked against ConstantSource.pk(0) and pk(3), inclusive; unlike the
        // other range checks, the exception message here is a single resource string rather than
        // the formatted out-of-range text.
        if (data < ConstantSource.pk(0))
            throw new ArgumentException(ResourceStrings.ph(11754));
        if (data > ConstantSource.pk(3))
            throw new ArgumentException(ResourceStrings.ph(11754));

        // As with the other validated setters, the table is cleared only after the value has been
        // accepted.
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();

        QueueAction(delegate { SetDataLength(data, node); }, FeatureSet.CodedLightInjector.DataLength, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchCodedLightDataRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();
        QueueAction(delegate { RequestCodedLightData(node); }, FeatureSet.CodedLightInjector.CodedLightData, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// This function sets the requested property value for the network
    /// </summary>
    /// <param name="value">sets value string</param>
    /// <param name="node">network node on which to set</param>
    internal void DispatchCodedLightDataSet(string value, NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();

        // The hex string is parsed inside the delegate, so parsing happens only when the queued
        // action runs, not during this call; a malformed string therefore fails at that later
        // point, after the table has already been cleared.
        QueueAction(delegate { SetCodedLightData(Conversion.ParseHexStringToByteArray(value), node); }, FeatureSet.CodedLightInjector.CodedLightData, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    internal void DispatchCrcRequest(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
        QueueAction(delegate { RequestCrc(node); }, FeatureSet.CodedLightInjector.Crc, (ReadWriteStatus)ConstantSource.pk(1), node);
    }

    /// <summary>
    /// Queues ResetCrc with the set status and clears the Crc table, so a reset is treated like a
    /// write to the Crc property.
    /// </summary>
    internal void DispatchCrcReset(NetworkNode node)
    {
        FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
        QueueAction(delegate { ResetCrc(node); }, FeatureSet.CodedLightInjector.Crc, (ReadWriteStatus)ConstantSource.pk(6), node);
    }

    /// <summary>
    /// Request methods run from the queued delegates and receive only the target node; each
    /// subclass decides how the value is fetched.
    /// </summary>
    protected abstract void RequestUseCrc(NetworkNode node);

    protected abstract void RequestCrcPreload(NetworkNode node);

    protected abstract void RequestImi(NetworkNode node);

    protected abstract void RequestIpi(NetworkNode node);

    protected abstract void RequestUseRandomData(NetworkNode node);

    protected abstract void RequestEnabled(NetworkNode node);

    protected abstract void RequestSymbolRate(NetworkNode node);

    protected abstract void RequestModulationDepth(NetworkNode node);

    protected abstract void RequestAbsRel(NetworkNode node);

    protected abstract void RequestDataLength(NetworkNode node);

    protected abstract void RequestCodedLightData(NetworkNode node);

    protected abstract void RequestCrc(NetworkNode node);

    protected abstract void ResetCrc(NetworkNode node);

    /// <summary>
    /// The boolean setters receive the flag exactly as the caller passed it, with no checks in this
    /// class.
    /// </summary>
    protected abstract void SetUseCrc(bool enabled, NetworkNode node);

    protected abstract void SetUseRandomData(bool enabled, NetworkNode node);

    protected abstract void SetEnabled(bool enabled, NetworkNode node);

    /// <summary>
    /// Receives the two-byte array built by DispatchSymbolRateSet, already range-checked and in
    /// platform byte order.
    /// </summary>
    protected abstract void SetSymbolRate(byte[] data, NetworkNode node);

    /// <summary>
    /// Receives the bytes parsed from the caller's hex string; its length is not checked against
    /// the DataLength property here.
    /// </summary>
    protected abstract void SetCodedLightData(byte[] data, NetworkNode node);

    protected abstract void SetCrcPreload(byte data, NetworkNode node);

    protected abstract void SetImi(byte data, NetworkNode node);

    protected abstract void SetIpi(byte data, NetworkNode node);

    protected abstract void SetModulationDepth(byte data, NetworkNode node);

    protected abstract void SetAbsRel(byte data, NetworkNode node);

    protected abstract void SetDataLength(byte data, NetworkNode node);

    #endregion Variable Property Value Functions

    #region Internal Request functions

    /// <summary>
    /// Called by Reset and implemented by each subclass to put the injector properties back to
    /// their default values.
    /// </summary>
    protected abstract void ApplyDefaults();

    #endregion Internal Request functions
}
