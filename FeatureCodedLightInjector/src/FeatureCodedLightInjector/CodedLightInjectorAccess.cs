/*
 * Reads and writes the coded light injector settings of a network node, each at a fixed offset in
 * the one memory bank cg.pk(15). Each Apply method first records the bytes it will write in
 * _calculateCrc, keyed by offset, and then unlocks the bank, writes the bytes and locks it again.
 * ComputeCrc joins the recorded bytes in offset order, computes a CRC over them and writes it to
 * the offset ReadCrc reads. So values should be applied after ResetCrcTable and before ComputeCrc.
 * Each Read method passes a private handler to ReadMemoryBank, and the handler turns the reply
 * bytes into one row of the matching FeatureData table.
 */
using CommLayerInterface;
using DeviceLayerInterface.Helper;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// Overrides the read, apply and CRC members declared by e, using concrete offsets and the CRC
    /// table _calculateCrc.
    /// </summary>
    internal class CodedLightInjectorAccess : e
    {
        /// <summary>
        /// Starts with an empty CRC table, so ComputeCrc called before any Apply covers no bytes.
        /// </summary>
        public CodedLightInjectorAccess(CommLayer.ICommunicationManager commManager) : base(commManager) { _calculateCrc = new Dictionary<byte, List<byte>>(); }

        /// <summary>
        /// Lists only bank cg.pk(15), which is the bank every read and write below addresses.
        /// </summary>
        public override List<ushort> UsedMemoryBanks() { return new List<ushort>() { (ushort)cg.pk(15) }; }

        protected override void ApplyUseRandomData(bool enabled, NetworkNode node)
        {
            // The flag becomes one of two bytes: cg.pk(0) for true and cg.pk(2) for false.
            // ApplyEnabled and ApplyIpi use the same mapping.
            byte value = (byte)(enabled ? cg.pk(0) : cg.pk(2));
            // Dictionary.Add throws if this offset is already in the table, so a second call
            // before ResetCrcTable fails here, before anything is sent to the node.
            _calculateCrc.Add((byte)cg.pk(9), new List<byte>() { value });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = value;
            // The write is wrapped in unlock and lock of the same bank. The CRC entry is already
            // recorded even if one of these calls fails.
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(9), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads from the offset ApplyEnabled writes and passes OnEnabledRead as the handler for
        /// the reply.
        /// </summary>
        protected override void ReadEnabled(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(10), (byte)cg.pk(0), OnEnabledRead, node); }

        /// <summary>
        /// Follows the same stage, unlock, write and lock order as ApplyUseRandomData, at offset
        /// cg.pk(10).
        /// </summary>
        protected override void ApplyEnabled(bool enabled, NetworkNode node)
        {
            byte value = (byte)(enabled ? cg.pk(0) : cg.pk(2));
            _calculateCrc.Add((byte)cg.pk(10), new List<byte>() { value });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = value;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(10), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Offset cg.pk(16) is the one ApplyCodedLightData writes, so the value read here lands in
        /// the AbsRel table.
        /// </summary>
        protected override void ReadAbsRel(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(16), (byte)cg.pk(0), OnAbsRelRead, node); }

        protected override void ApplyCodedLightData(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(16), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(16), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        protected override void ReadDataLength(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(17), (byte)cg.pk(0), OnDataLengthRead, node); }

        /// <summary>
        /// Stages and writes one value at offset cg.pk(17), the offset ReadDataLength reads.
        /// </summary>
        protected override void ApplyDataLengthValue(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(17), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(17), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Passes cg.pk(3) as the length argument, where the single-value reads pass cg.pk(0), at
        /// the offset ApplyCodedLightBytes writes.
        /// </summary>
        protected override void ReadCodedLightData(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(18), (byte)cg.pk(3), OnCodedLightDataRead, node); }

        protected override void ApplyCodedLightBytes(byte[] data, NetworkNode node)
        {
            // The List constructor copies the array, so later changes to data by the caller do not
            // alter the staged CRC input.
            _calculateCrc.Add((byte)cg.pk(18), new List<byte>(data));
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(18), data, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads offset cg.pk(6), the offset ApplyIpi writes, and reports it through OnUseCrcRead
        /// as a flag.
        /// </summary>
        protected override void ReadUseCrc(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(6), (byte)cg.pk(0), OnUseCrcRead, node); }

        protected override void ApplyIpi(bool enabled, NetworkNode node)
        {
            byte value = (byte)(enabled ? cg.pk(0) : cg.pk(2));
            _calculateCrc.Add((byte)cg.pk(6), new List<byte>() { value });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = value;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(6), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Offset cg.pk(3) is the one ApplySymbolRate writes.
        /// </summary>
        protected override void ReadCrcPreloadValue(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(3), (byte)cg.pk(0), OnCrcPreloadValueRead, node); }

        protected override void ApplySymbolRate(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(3), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(3), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads offset cg.pk(7), which ApplyImiValue writes.
        /// </summary>
        protected override void ReadImi(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(7), (byte)cg.pk(0), OnImiRead, node); }

        protected override void ApplyImiValue(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(7), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(7), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads offset cg.pk(8), which ApplyIpiValue writes.
        /// </summary>
        protected override void ReadIpi(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(8), (byte)cg.pk(0), OnIpiRead, node); }

        protected override void ApplyIpiValue(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(8), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(8), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads offset cg.pk(9), which ApplyUseRandomData writes.
        /// </summary>
        protected override void ReadUseRandomData(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(9), (byte)cg.pk(0), OnUseRandomDataRead, node); }

        /// <summary>
        /// Reads from offset cg.pk(11), which ApplyUseCrc writes, with cg.pk(1) as the length.
        /// OnSymbolRateRead joins the reply bytes into a ushort.
        /// </summary>
        protected override void ReadSymbolRate(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(11), (byte)cg.pk(1), OnSymbolRateRead, node); }

        protected override void ApplyUseCrc(byte[] data, NetworkNode node)
        {
            // Reverses the caller's array in place before staging and writing, so the caller also
            // sees it reversed afterwards. For example, {0x12, 0x34} is stored and written as
            // {0x34, 0x12}.
            Array.Reverse(data);
            _calculateCrc.Add((byte)cg.pk(11), new List<byte>(data));
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(11), data, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Offset cg.pk(19) is the one ApplyDataLength writes.
        /// </summary>
        protected override void ReadModulationDepth(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(19), (byte)cg.pk(0), OnModulationDepthRead, node); }

        protected override void ApplyDataLength(byte data, NetworkNode node)
        {
            _calculateCrc.Add((byte)cg.pk(19), new List<byte>() { data });
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = data;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(19), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Reads the offset that ComputeCrc writes its result to.
        /// </summary>
        protected override void ReadCrc(NetworkNode node) { ReadMemoryBank((ushort)cg.pk(15), (byte)cg.pk(20), (byte)cg.pk(0), OnCrcRead, node); }

        /// <summary>
        /// Replaces the table rather than clearing it. Call it before staging a new set of values,
        /// because the Apply methods throw on an offset already present.
        /// </summary>
        protected override void ResetCrcTable() { _calculateCrc = new Dictionary<byte, List<byte>>(); }

        protected override void ComputeCrc(NetworkNode node)
        {
            List<byte> data = new List<byte>();
            // OrderBy sorts by offset, so the CRC input depends only on which offsets were staged
            // and their bytes, not on the order the Apply methods ran. A multi-byte entry adds all
            // its bytes in stored order.
            foreach (var i in _calculateCrc.OrderBy(o => o.Key)) { data.AddRange(i.Value.ToArray()); }
            // Only values applied through this instance since the last reset are covered. Values
            // already on the node but not applied here are not included.
            byte resultValue = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(data.ToArray());
            byte[] buffer = new byte[cg.pk(0)];
            buffer[cg.pk(2)] = resultValue;
            UnlockMemoryBank((ushort)cg.pk(15), node);
            // The result goes to offset cg.pk(20), which is never added to the table, so it does
            // not feed into a later CRC.
            WriteMemoryBank((ushort)cg.pk(15), (byte)cg.pk(20), buffer, node);
            LockMemoryBank((ushort)cg.pk(15), node);
        }

        /// <summary>
        /// Each handler builds a row array of length cg.pk(0), puts the decoded value at index
        /// cg.pk(2) and appends the row to the FeatureData table named for the handler.
        /// </summary>
        private void OnUseCrcRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            // The false byte the Apply methods write, cg.pk(2), reads back as false, and any
            // larger byte reads as true.
            row[cg.pk(2)] = message.Data[cg.pk(2)] > cg.pk(2);
            FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(row);
        }

        private void OnCrcPreloadValueRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(row);
        }

        private void OnImiRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(row);
        }

        private void OnIpiRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(row);
        }

        private void OnUseRandomDataRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)] > cg.pk(2);
            FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(row);
        }

        private void OnEnabledRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)] > cg.pk(2);
            FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(row);
        }

        private void OnSymbolRateRead(CommunicationMessage message)
        {
            // The byte at index cg.pk(0) forms the low part and the byte at index cg.pk(2),
            // shifted left by cg.pk(9), forms the high part. The ushort cast drops anything above
            // 16 bits.
            ushort value = (ushort)(message.Data[cg.pk(0)] | (message.Data[cg.pk(2)] << cg.pk(9)));
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = value;
            FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(row);
        }

        private void OnModulationDepthRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(row);
        }

        private void OnAbsRelRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(row);
        }

        private void OnDataLengthRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(row);
        }

        private void OnCodedLightDataRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            // Unlike the other handlers, this one stores all reply bytes as one hex string instead
            // of a single byte.
            row[cg.pk(2)] = Conversion.ParseByteArrayToHexString(message.Data);
            FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(row);
        }

        /// <summary>
        /// Shows the stored byte at the CRC offset, so it can be compared with what ComputeCrc last
        /// wrote.
        /// </summary>
        private void OnCrcRead(CommunicationMessage message)
        {
            object[] row = new object[cg.pk(0)];
            row[cg.pk(2)] = message.Data[cg.pk(2)];
            FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(row);
        }
    }
}
