/// <summary>
/// Keeps a device's amplitude-dimming settings and its enabled flag in two tables in FeatureData,
/// and reads or writes them through actions queued on the base class against a network node. Each
/// queue method first clears the matching table, so rows added later by the parse callbacks hold
/// only the newest reply. Settings are range-checked before anything is cleared or queued. Values
/// travel as an 8-byte block of four big-endian 16-bit fields, and the enabled flag as a single
/// byte tested against a bit mask.
/// </summary>
internal class AmpDimFeature : FeatureBase
    {
        internal AmpDimFeature(CommLayer.ICommunicationManager commManager)
            : base(commManager)
        {
            // Builds a table with one bool column and registers it under the Enabled key, so that
            // ClearAndQueueEnabled, QueueEnabledState and AddEnabledRow can all reach it.
            System.Data.DataTable enabledData = new System.Data.DataTable(Utility.FeatureSet.AmpDim.Enabled);
            enabledData.Columns.Add(Utility.FeatureSet.AmpDim.Enabled, typeof(bool));
            FeatureData.Add(Utility.FeatureSet.AmpDim.Enabled, enabledData);
        }

        public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
        {
            // Returns just the single bank that ReadValues reads from.
            return new System.Collections.Generic.List<ushort>() { (ushort)ValueLookup.mr(15) };
        }

        internal override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
        {
            // The table is cleared now, but the read only runs when the queued action executes, so
            // the table stays empty until ParseValuesMessage adds its result.
            this.FeatureData[Utility.FeatureSet.AmpDim.Values].Clear();

            this.QueueAction(() => this.ReadValues(node),
                Utility.FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Action, node);
        }

        internal void ClearAndQueueEnabled(NetworkLayout.NetworkNode node)
        {
            // Same pattern as the values read: clear first, then queue the read, whose callback
            // later fills the table through AddEnabledRow.
            this.FeatureData[Utility.FeatureSet.AmpDim.Enabled].Clear();

            this.QueueAction(() => this.ReadEnabledState(node),
                Utility.FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Action, node);
        }

        internal override void QueueSettings(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
        {
            // Every check runs before the table is cleared or an action is queued, so an
            // ArgumentException leaves the stored data and the queue untouched.
            if (startVoltage < ValueLookup.mr(16))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "startVoltage", "1000"));
            }

            if (startVoltage > ValueLookup.mr(17))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "startVoltage", "1000"));
            }

            if (stopVoltage < ValueLookup.mr(18) || stopVoltage > ValueLookup.mr(11))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "stopVoltage", "1000 - 30000"));
            }

            // Both levels share the same upper bound from ValueLookup and a lower bound of zero.
            if (startlevel > ValueLookup.mr(6))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "startlevel", "1-20 percent"));
            }

            if (startlevel < 0)
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "startlevel", "1-20 percent"));
            }

            if (stopLevel > ValueLookup.mr(6))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "stopLevel", "1-20 percent"));
            }

            if (stopLevel < 0)
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "stopLevel", "1-20 percent"));
            }

            // Reached only after every range check has passed.
            this.FeatureData[Utility.FeatureSet.AmpDim.Values].Clear();

            this.QueueAction(() => this.WriteVoltageLevels(startVoltage, stopVoltage, startlevel, stopLevel, node),
                Utility.FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Write, node);
        }

        internal void QueueEnabledState(bool enabled, NetworkLayout.NetworkNode node)
        {
            this.FeatureData[Utility.FeatureSet.AmpDim.Enabled].Clear();

            this.QueueAction(() => this.WriteEnabledEntry(enabled, node),
                Utility.FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Write, node);
        }

        protected override void ReadValues(NetworkLayout.NetworkNode node)
        {
            // Reads an 8-byte block, which matches the eight bytes that ParseValuesMessage
            // indexes.
            this.ReadMemoryBank((ushort)ValueLookup.mr(15), (byte)ValueLookup.mr(2), 8, (CommLayerInterface.CommunicationMessage message) => { this.ParseValuesMessage(message); }, node);
        }

        protected virtual void ReadEnabledState(NetworkLayout.NetworkNode node)
        {
            this.ReadMemoryBank((ushort)ValueLookup.mr(19), (byte)ValueLookup.mr(20), 1, (CommLayerInterface.CommunicationMessage message) => { this.ParseEnabledMessage(message); }, node);
        }

        protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
        {
            int nstopLevel;
            byte[] data;
            // Levels are scaled by a lookup factor before packing, while voltages are written
            // unscaled.
            int nstart = startlevel * ValueLookup.mr(6);

            nstopLevel = stopLevel * ValueLookup.mr(6);
            data = new byte[8];
            // Each value goes in as a high byte then a low byte, and masking with 0xFF drops bits
            // above 16. For example, a scaled level of 0x1234 becomes 0x12 followed by 0x34.
            data[0x00] = (byte)((nstopLevel >> 8) & 0xFF);
            data[0x01] = (byte)(nstopLevel & 0xFF);
            data[ValueLookup.mr(3)] = (byte)((nstart >> 8) & 0xFF);
            data[ValueLookup.mr(4)] = (byte)(nstart & 0xFF);
            data[ValueLookup.mr(2)] = (byte)((stopVoltage >> 8) & 0xFF);
            data[ValueLookup.mr(13)] = (byte)(stopVoltage & 0xFF);
            data[ValueLookup.mr(12)] = (byte)((startVoltage >> 8) & 0xFF);
            data[ValueLookup.mr(20)] = (byte)(startVoltage & 0xFF);
            // The last argument is passed as true, as in WriteEnabledEntry.
            this.WriteCommandEntry((ushort)ValueLookup.mr(22), (byte)ValueLookup.mr(23), data, node, true);
        }

        protected virtual void WriteEnabledEntry(bool enabled, NetworkLayout.NetworkNode node)
        {
            // The buffer length comes from ValueLookup, and only the first two bytes are set here.
            byte[] data = new byte[ValueLookup.mr(3)];
            data[0x01] = (byte)ValueLookup.mr(20);
            // Byte 0 carries the flag as 1 or 0, and byte 1 holds a fixed lookup value.
            data[0x00] = (byte)(!enabled ? 0 : 1);
            this.WriteCommandEntry((ushort)ValueLookup.mr(22), (byte)ValueLookup.mr(3), data, node, true);
        }

        protected void AddEnabledRow(bool enabled)
        {
            // The single-element array fills the one bool column created in the constructor.
            this.FeatureData[Utility.FeatureSet.AmpDim.Enabled].Rows.Add(new object[1] { enabled });
        }

        protected virtual void ParseEnabledMessage(CommLayerInterface.CommunicationMessage message)
        {
            // The state counts as enabled when any bit of the lookup mask is set in the first
            // byte.
            bool enabled = (message.Data[0x00] & ValueLookup.mr(24)) > 0x00;
            this.AddEnabledRow(enabled);
        }

        private void ParseValuesMessage(CommLayerInterface.CommunicationMessage message)
        {
            // Each field is rebuilt as high byte times 256 plus low byte, the reverse of the
            // packing in WriteVoltageLevels.
            int analogValue = (message.Data[0x00] << 8) + message.Data[0x01];
            int stopLevel = (message.Data[ValueLookup.mr(3)] << 8) + message.Data[ValueLookup.mr(4)];
            // The voltages are divided by a lookup factor using integer division, so any remainder
            // is dropped.
            int stopVoltage = ((message.Data[ValueLookup.mr(2)] << 8) + message.Data[ValueLookup.mr(13)]) / ValueLookup.mr(6);
            int startVoltage = ((message.Data[ValueLookup.mr(12)] << 8) + message.Data[ValueLookup.mr(20)]) / ValueLookup.mr(6);
            // Hands the four decoded values to __nd3bff2f46df9d97c71c9e1e2.
            __nd3bff2f46df9d97c71c9e1e2(analogValue, stopLevel, stopVoltage, startVoltage);
        }
    }
