using System;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureWorkingHours
{
    /// <summary>
    /// The value is still scaled and range-checked by the base ApplyWorkingHours; only the storage
    /// path changes, writing directly into the MSM bank that the base reader uses.
    /// </summary>
    class EncodedWorkingHoursCommand : WorkingHoursMinutesCommand
    {
        public EncodedWorkingHoursCommand(ICommunicationManager commManager)
            : base(commManager) { }

        #region member methods/callbacks

        /// <summary> Writes the value as three little endian bytes to the Memory bank </summary>
        protected override void WriteWorkingHours(int value, NetworkNode node)
        {
            byte[] valueToWrite = GetValueAsArray(value);
            UnlockMemoryBank(WORKING_HOURS_WRITE_MSM_BANK, node);
            WriteMemoryBank(WORKING_HOURS_WRITE_MSM_BANK, WH_MSM_OFFSET, valueToWrite, node);
            LockMemoryBank(WORKING_HOURS_WRITE_MSM_BANK, node);
        }

        /// <summary> Converts minutes value to array of bytes </summary>
        /// <param name="value"> value to convert </param>
        private byte[] GetValueAsArray(int value)
        {
            // The array length follows WH_MEM_WRITE_LENGTH, while only three bytes are filled;
            // anything above 2^24 - 1 is cut off, and 0x012345 is stored as 45 23 01.
            byte[] valueToWrite = new byte[WH_MEM_WRITE_LENGTH];
            valueToWrite[0] = (byte)(value);
            valueToWrite[1] = (byte)(value >> 8);
            valueToWrite[2] = (byte)(value >> 16);
            return valueToWrite;
        }
        #endregion
    }

}
