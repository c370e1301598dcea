/*
 * Version 1 device access for the multi-config-mode feature. The mode is one byte at address 0x04
 * of memory bank 0xA100, and it is written between an unlock and a lock of that bank. The
 * configuration values are two bytes read from address 0x15 of bank 0x4F00. Response callbacks
 * turn those bytes into rows in the tables the base class created.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using NetworkLayout;

namespace FeatureMultiConfigMode
{
    public class MultiConfigModeScriptV1 : MultiConfigModeScript
    {
        private const ushort FEATURE_MB = 0xA100; 
        private const byte FIRST_ADDRESS = 0x04;
        private const byte NUMBER_OF_BYTES = 1;

        private const ushort PROPERTY_MB = 0x4F00;  
        private const Byte PROPERY_FIRST_ADDRESS = 0x15;  
        private const Byte PROPERTY_NUMBER_OF_BYTES = 0x02;

        public MultiConfigModeScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        /// <summary>
        /// Lists FEATURE_MB alone; PROPERTY_MB is read by this class but not included in the
        /// returned list.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { FEATURE_MB };
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, ParseValuesData, node);
        }

        protected override void ReadConfiguraionValuesData(NetworkNode node)
        {
            base.ReadMemoryBank(PROPERTY_MB, PROPERY_FIRST_ADDRESS, PROPERTY_NUMBER_OF_BYTES, ParseConfigurationValuesData, node);
        }

        #region V1 Specific
        /// <summary>
        /// The order matters: the bank is unlocked before the write and locked again after it. The
        /// values array is written from FIRST_ADDRESS at its own length, so NUMBER_OF_BYTES does
        /// not cap it.
        /// </summary>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            base.UnlockMemoryBank(FEATURE_MB, node);
            base.WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);             
            base.LockMemoryBank(FEATURE_MB, node);
        }
        #endregion
        #region Private Methods
        private void ParseValuesData(CommunicationMessage message)
        {           
            // The first response byte is taken as the mode, so Data must hold at least one byte.
            this.FeatureData[FeatureSet.MultiConfigMode.ConfigurationMode].Rows.Add(message.Data[0]);
        }

        private void ParseConfigurationValuesData(CommunicationMessage message)
        {   
            // Worked example: Data[0] = 0x05 converts to "101" and pads to "00000101". Index 7
            // (bit 0) is then '1', index 6 is '0' and index 5 is '1'.
            string binValue = Convert.ToString(message.Data[0], 2).PadLeft(8, '0');
            string[] binConfigs8 = new string[binValue.Length];

            int index = 0;
            foreach (char configValue in binValue)
            {
                binConfigs8[index] = (configValue.ToString());
                index++;
            }

            // Index 7 is the least significant bit, so bit 0 goes to OneOf207 and bit 7 (index 0)
            // goes to OneOf209RGBWAFPlusXY. Each table receives a 0 or a 1.
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf207].Rows.Add(Byte.Parse(binConfigs8[7]));
            this.FeatureData[FeatureSet.MultiConfigMode.TwoOf207].Rows.Add(Byte.Parse(binConfigs8[6]));
            this.FeatureData[FeatureSet.MultiConfigMode.ThreeOf207].Rows.Add(Byte.Parse(binConfigs8[5]));
            this.FeatureData[FeatureSet.MultiConfigMode.FourOf207].Rows.Add(Byte.Parse(binConfigs8[4]));
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209TC].Rows.Add(Byte.Parse(binConfigs8[3]));
            this.FeatureData[FeatureSet.MultiConfigMode.TwoOf209TC].Rows.Add(Byte.Parse(binConfigs8[2]));
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAF].Rows.Add(Byte.Parse(binConfigs8[1]));
            this.FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY].Rows.Add(Byte.Parse(binConfigs8[0]));

            // Only the lowest bit of the second byte is used, and Data must hold two bytes. For
            // example, Data[1] = 0x03 gives "00000011", so OneOf207PlusOneOf209TC receives 1.
            string binValue2 = Convert.ToString(message.Data[1], 2).PadLeft(8, '0');
            string[] binConfigs16 = new string[binValue2.Length];

            index = 0;
            foreach (char configValue in binValue2)
            {
                binConfigs16[index] = (configValue.ToString());
                index++;
            }

            byte parsedValue = byte.Parse(binConfigs16[7]);

            this.FeatureData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].Rows.Add(parsedValue);
        }

        #endregion
    }
}
