using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DeviceLayerInterface;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureWorkingHours
{
    class WorkingHoursMinutesCommand : MemoryBankCommandBase
    {
        public WorkingHoursMinutesCommand(ICommunicationManager commManager)
            : base(commManager) { }

        #region Feature Setters

        /// <summary> Sets the Working Hours feature dataObject, but does not actually write the value to the network </summary>
        /// <exception cref="System.ArgumentException"> throws error if out of range </exception>
        /// <param name="workingHours"> Working hours value, converted to minutes before it is checked and written </param>
        /// <param name="node"> NetworkNode that should be set </param>
        public override void ApplyWorkingHours(int workingHours, NetworkNode node)
        {
            // The input is scaled before the range check, so MAX_WORKING_HOURS limits the scaled
            // value, not the raw argument; a large input can overflow int here and wrap before the
            // check.
            int workingHoursInMinutes = workingHours * WH_CONVERSION_SECONDS_MINUTES;

            //below for range check
            if (workingHoursInMinutes > MAX_WORKING_HOURS || workingHoursInMinutes < 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                            LBL_WORKING_HOURS_INDEX, LBL_NUM_HOURS_IN_A_DAY));
            }
            this.FeatureData[FeatureSet.WorkingHours.Value].Clear();
            // The lambda captures the already scaled value, so WriteWorkingHours receives the
            // converted number rather than the raw input.
            this.QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
        }


        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { WORKING_HOURS_WRITE_MSM_BANK };
        }

        /// <summary> Reads and sets WorkingHours Feature from the Memory bank </summary>
        protected override void ReadWorkingHoursFeature(NetworkNode node)
        {
            ReadMemoryBank(WORKING_HOURS_WRITE_MSM_BANK, WH_MSM_OFFSET, WH_MEM_WRITE_LENGTH, HandleResponse, node);

        }

        /// <summary> Writes the specified value as a command entry </summary>
        /// <param name="workingHours"> value to write </param>

        protected override void WriteWorkingHours(int workingHours, NetworkNode node)
        {
            byte[] valueToWrite = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

            // After the reverse the bytes are big-endian; for 0x00012345 the array is 00 01 23 45.
            Array.Reverse(valueToWrite);

            // Shifting drops the top byte and appends a zero, so 00 01 23 45 becomes 01 23 45 00;
            // any value at or above 2^24 loses its top byte.
            byte[] permutedValue = PermuteBytes(valueToWrite);
            WriteCommandEntry(WORKING_HOURS_COMMAND_BANK, WORKING_HOURS_COMMAND_OFFSET_FIXED, permutedValue, node, true);
        }

        /// <summary> Shifts the bytes one position to the front and sets the last byte to zero </summary>
        /// <param name="param"> bytes to shift </param>
        protected byte[] PermuteBytes(byte[] param)
        {
            byte[] result = new byte[param.Length];
            // Starting at 1 skips param[0]; an empty array would make the final assignment index
            // -1 and throw.
            for (int i = 1; i < param.Length; i++)
            {
                result[i - 1] = param[i];
            }
            // The new array is already zeroed, so this line only states the trailing zero
            // explicitly.
            result[result.Length - 1] = 0;
            return result;
        }

        #endregion Feature Setters

        #region Member Methods/Call Backs

        /// <summary> Callback method for reading the working hours memory bank </summary> 
        protected override void HandleResponse(CommunicationMessage message)
        {
            byte[] data = message.Data;
            // Only the first three bytes are used, least significant first: bytes 45 23 01 give
            // 0x012345.
            int workingHoursMinutes = (data[2] << 16) +
                (data[1] << 8) + data[0]; // Little endian read first bytes at the first read
            // Integer division truncates, so a stored count that is not a multiple of
            // WH_CONVERSION_SECONDS_MINUTES is rounded down on read.
            int workingHoursSecond = workingHoursMinutes / WH_CONVERSION_SECONDS_MINUTES;
            SetWorkingHoursFeat(workingHoursSecond);
        }

        #endregion Member Methods/Call Backs
    }
}
