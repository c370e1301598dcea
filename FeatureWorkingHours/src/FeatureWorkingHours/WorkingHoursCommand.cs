using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;

namespace FeatureWorkingHours
{
    class WorkingHoursCommand : MemoryBankCommandBase
    {
        public WorkingHoursCommand(ICommunicationManager commManager)
            : base(commManager) { }

        #region WorkingHours

        /// <summary> Sets the Working Hours feature dataObject, but does not actually write the value to the network </summary>
        /// <exception cref="System.ArgumentException"> throws error if out of range </exception>
        /// <param name="workingHours"> Working hours value to set </param>
        /// <param name="node"> NetworkNode that should be set </param>
        public override void ApplyWorkingHours(int workingHours, NetworkNode node)
        {
            //below for range check
            if (workingHours > MAX_WORKING_HOURS_SECONDS || workingHours < 2)
            {
                // Values below 2 or above MAX_WORKING_HOURS_SECONDS are rejected before any state
                // is cleared or any write is queued.
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                            LBL_WORKING_HOURS_INDEX, LBL_NUM_HOURS_IN_A_DAY));
            }
            // Clearing the stored feature value before queuing keeps a stale value from being
            // reported while the write is pending.
            this.FeatureData[FeatureSet.WorkingHours.Value].Clear();
            this.QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { WORKING_HOURS_BANK };
        }

        /// <summary> Reads and sets WorkingHours Feature from the Memory bank </summary>
        protected override void ReadWorkingHoursFeature(NetworkNode node)
        {
            ReadMemoryBank(WORKING_HOURS_BANK, WH_OFFSET, WH_MEM_READ_LENGTH, HandleResponse, node);

        }

        /// <summary> Writes the specified value to meter memory under Working Hours </summary>
        /// <param name="workingHours"> value to write </param>

        protected override void WriteWorkingHours(int workingHours, NetworkNode node)
        {
            // BitConverter gives host byte order, which is little-endian on .NET Framework on
            // x86/x64, so the reverse puts the most significant byte first.
            byte[] valueToWrite = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

            Array.Reverse(valueToWrite);

            // The write sits between unlock and lock of the same bank; the lock runs only if
            // WriteMemoryBank returns without throwing.
            UnlockMemoryBank(WORKING_HOURS_BANK, node);
            WriteMemoryBank(WORKING_HOURS_BANK, WH_OFFSET, valueToWrite, node);
            LockMemoryBank(WORKING_HOURS_BANK, node);
        }
        #endregion WorkingHours

        #region Member Methods/Call Backs

        /// <summary> Callback method for reading the working hours memory bank </summary> 
        protected override void HandleResponse(CommunicationMessage message)
        {
            byte[] data = message.Data;

            // Reversing the big-endian reply makes the bytes little-endian for BitConverter;
            // reading from index 2 then takes four bytes, so the reply must hold at least six
            // bytes.
            Array.Reverse(data);
            SetWorkingHoursFeat(BitConverter.ToInt32(data, 2));
        }
        #endregion Member Methods/Call Backs
    }
}
