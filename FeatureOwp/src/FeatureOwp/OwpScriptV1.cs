using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureOwp
{
    /// <summary>
    /// First OWP script: the four password bytes and one enabled flag.
    /// </summary>
    public class OwpScriptV1 : OwpScript
    {
        // No file gives the OWP memory bank or its locations; the bank is the minimum, 0, the
        // password takes the first four locations and the flags follow it (see the README's
        // "Values that no file gives").
        internal const ushort OWP_MB = 0;
        internal const byte PASSWORD_ADDR = 0;
        internal const byte ENABLED_ADDR = 4;

        public OwpScriptV1(ICommunicationManager commManager) : base(commManager)
        {
            DataTable enabledTable = new DataTable(FeatureSet.Owp.Enabled);
            enabledTable.Columns.Add(FeatureSet.Owp.Enabled, typeof(bool));
            FeatureData.Add(FeatureSet.Owp.Enabled, enabledTable);
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { OWP_MB };
        }

        public void ReadEnabled(NetworkNode node)
        {
            FeatureData[FeatureSet.Owp.Enabled].Clear();
            QueueAction(() => ReadMemoryBank(OWP_MB, ENABLED_ADDR, 1, HandleEnabled, node), FeatureSet.Owp.Enabled, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// The flag reaches the device only when configuration writing is allowed.
        /// </summary>
        public void WriteEnabled(bool enabled, NetworkNode node, bool allowConfigurationWrite)
        {
            FeatureData[FeatureSet.Owp.Enabled].Clear();
            QueueAction(() =>
            {
                if (!allowConfigurationWrite)
                    return;

                UnlockMemoryBank(OWP_MB, node);
                WriteMemoryBank(OWP_MB, ENABLED_ADDR, new[] { Convert.ToByte(enabled) }, node);
                LockMemoryBank(OWP_MB, node);
            }, FeatureSet.Owp.Enabled, ReadWriteStatus.Write, node);
        }

        protected override void ReadPasswordData(NetworkNode node)
        {
            ReadMemoryBank(OWP_MB, PASSWORD_ADDR, 4, HandlePasswordData, node);
        }

        /// <summary>
        /// The password reaches the device only when enabled writing is allowed.
        /// </summary>
        protected override void WritePasswordData(byte[] password, NetworkNode node, bool allowEnabledWrite)
        {
            if (allowEnabledWrite)
                WritePasswordValues(password, node, OWP_MB, PASSWORD_ADDR);
        }

        protected override void HandlePasswordData(CommunicationMessage message)
        {
            // The four bytes in the order WritePasswordValues writes them, first byte highest.
            StorePasswordData((uint)(message.Data[0] << 24 | message.Data[1] << 16 | message.Data[2] << 8 | message.Data[3]));
        }

        private void HandleEnabled(CommunicationMessage message)
        {
            FeatureData[FeatureSet.Owp.Enabled].Rows.Add(message.Data[0] != 0);
        }
    }
}
