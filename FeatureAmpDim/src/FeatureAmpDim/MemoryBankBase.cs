using System;
using System.Collections.Generic;
using System.Data;
using NetworkLayout;
using Utility;
using FeatureGenerics;
using CommLayerInterface;
using CommLayer;

namespace FeatureAmpDim
{

    /// <summary>
    /// This class has the methods available for getting and setting the Amp Dim settings on the controller.
    /// </summary>
    internal class MemoryBankBase : Feature
    {

        #region Constructor
        /// <summary>
        /// AmpDim Constructor.
        /// </summary>
        internal MemoryBankBase(ICommunicationManager commManager)
            : base(commManager)
        {
            // Only the Enabled table is created here. GetValues and QueueRangeWrite index
            // FeatureData by Values without a check, so that table must already exist when they
            // run.
            DataTable sAmpDimEnabledDataTable = new DataTable(Utility.FeatureSet.AmpDim.Enabled);
            // The table has a single bool column, which is why AddEnabledRow can pass the flag
            // alone to Rows.Add.
            sAmpDimEnabledDataTable.Columns.Add(Utility.FeatureSet.AmpDim.Enabled, typeof(bool));
            this.FeatureData.Add(Utility.FeatureSet.AmpDim.Enabled, sAmpDimEnabledDataTable); 
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// This method returns the memory banks used by the feature.
        /// </summary>
        /// <returns>Returns the list of used memory banks</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            return FeatureSet.AmpDim.UsedMemoryBanks();
        }

        #endregion


        #region Reader/Setter Methods

        /// <summary>
        /// This method adds the Enabled value of the Amp Dim feature to the FeatureData DataTable.
        /// </summary>
        /// <param name="enabled"></param>
        protected void AddEnabledRow(bool enabled)
        {
            // Rows are appended rather than replaced. The queue methods clear the table first, so
            // one read leaves one row.
            FeatureData[Utility.FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
        }

        #endregion


        #region Insturction Set Handlers

        #region Read/Get Handlers
           
        /// <summary>
        /// This method handles a CommunicationMessage with a return read of the Enabled value for the AmpDim feature.  It will 
        /// write the parsed out settings to the FeatureData DataTable by calling AddEnabledRow(bool enabled);
        /// </summary>
        /// <param name="message">Assumes the Instruction Set Definition Format.</param>
        protected virtual void ParseEnabledMessage(CommunicationMessage message)
        {

            //Byte 1 
            bool ampDimEnabed = (message.Data[Memory.AmpDim.BankLocation1] & Memory.RWTerminology.READ) > Memory.RWTerminology.WRITE;

            AddEnabledRow(ampDimEnabed);
        }


        /// <summary>
        /// This method handles a CommunicationMessage with a return read of all data for the AmpDim feature. It will write the 
        /// parsed out settings to the FeatureData DataTable by calling GetValuesReader(int startVoltage, int stopVoltage, int startlevel, int stopLevel).
        /// </summary>
        /// <param name="message">Assumes the Instruction Set Definition Format.</param>
        private void GetValuesReader(CommunicationMessage message)
        {
            // Each value spans two bytes: the High byte is shifted left by
            // Memory.AmpDim.LowBitmask bits and the Low byte is added to it.
            int wholeStopVoltage = (message.Data[Memory.AmpDim.StopVoltageHigh] << Memory.AmpDim.LowBitmask) + message.Data[Memory.AmpDim.StopVoltageLow];
            int wholeStopLevel = (message.Data[Memory.AmpDim.StopLevelHigh] << Memory.AmpDim.LowBitmask) + message.Data[Memory.AmpDim.StopLevelLow];
            int wholeStartVoltage = (message.Data[Memory.AmpDim.StartVoltageHigh] << Memory.AmpDim.LowBitmask) + message.Data[Memory.AmpDim.StartVoltageLow];
            int wholeStartLevel = (message.Data[Memory.AmpDim.StartLevelHigh] << Memory.AmpDim.LowBitmask) + message.Data[Memory.AmpDim.StartLevelLow];



            // Levels are divided by StartStopInterval, which undoes the multiply in
            // BuildRangeCommand, so the table holds levels in the units QueueRangeWrite accepts.
            // Integer division drops any remainder the device reports.
            GetValuesReader(wholeStartVoltage, wholeStopVoltage, wholeStartLevel / Memory.AmpDim.StartStopInterval, wholeStopLevel / Memory.AmpDim.StartStopInterval);
 
        }

        #endregion

        #endregion



        #region Delegates and internal method calls

        /// <summary>
        /// This method gets the amp dim values. It clears the local data and queues an interface call for protected override void ReadFeatureBank(NetworkNode node)
        /// </summary>
        /// <param name="node">Address of node to perform this request against.</param>
        internal override void GetValues(NetworkNode node)
        {
            // The table is emptied before the read is queued, so callers see no rows until the
            // reply has been parsed.
            FeatureData[Utility.FeatureSet.AmpDim.Values].Clear();
            // The read does not run now; it runs when the queue reaches this entry, which is keyed
            // by the Values feature name for this node.
            QueueAction(delegate()
            {
                ReadFeatureBank(node);
            },
                FeatureSet.AmpDim.Values,
                ReadWriteStatus.None,
                node); 
        }


        /// <summary>
        /// This method sets the amp dim values. It queues an interface call for protected override void BuildRangeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
        /// </summary>
        /// <param name="startVoltage">The startVoltage (in millivolts).</param>
        /// <param name="stopVoltage">The stopVoltage (in millivolts).</param>
        /// <param name="startlevel">The startlevel (as a percentage).</param>
        /// <param name="stopLevel">The stopLevel (as a percentage).</param>
        /// <param name="node">Address of node to perform this request against.</param>
        internal override void QueueRangeWrite(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
        {
            // All range checks run before anything is cleared or queued. An out-of-range argument
            // therefore throws at the caller and leaves both the local data and the queue
            // untouched. Only the first failing value is reported.
            if (startVoltage < Memory.AmpDim.VStartMinValue || startVoltage > Memory.AmpDim.VStartMaxValue)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.AmpDim.StartVoltage, Memory.AmpDim.VStartMaxValue));
            }
            else if (stopVoltage < Memory.AmpDim.VStopMinValue || stopVoltage > Memory.AmpDim.VStopMaxValue)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.AmpDim.StopVoltage, Memory.AmpDim.VStopFullRange));
            }
            else if (startlevel > Memory.AmpDim.LevelStopMaxValue || startlevel < Memory.AmpDim.LevelStopMinValue)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.AmpDim.StartLevel, Memory.AmpDim.LevelFullRange));
            }
            else if (stopLevel > Memory.AmpDim.LevelStopMaxValue || stopLevel < Memory.AmpDim.LevelStopMinValue)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.AmpDim.StopLevel, Memory.AmpDim.LevelFullRange));
            }
            // The Values table is also cleared on a write, so rows read before the write do not
            // remain alongside the new settings.
            FeatureData[Utility.FeatureSet.AmpDim.Values].Clear();
            QueueAction(delegate()
            {
                BuildRangeCommand(startVoltage, stopVoltage, startlevel, stopLevel, node);
            },
                    FeatureSet.AmpDim.Values,
                    ReadWriteStatus.Write,
                    node); 
        }


        /// <summary>
        /// This method gets the amp dim enabled value. It clears the local data and queues an interface call for protected virtual void ReadEnabledBank(NetworkNode node)
        /// </summary>
        /// <param name="node">Address of node to perform this request against.</param>
        internal void QueueEnabledRead(NetworkNode node)
        {
            FeatureData[Utility.FeatureSet.AmpDim.Enabled].Clear();
            QueueAction(delegate()
            {
                ReadEnabledBank(node);
            },
            Utility.FeatureSet.AmpDim.Enabled,
            ReadWriteStatus.None,
            node); 
        }


        /// <summary>
        /// This method sets the amp dim enabled value. It queues an interface call for protected virtual void WriteEnableCommand(bool enabled, NetworkNode node), after first 
        /// clearing the local data.
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="node">Address of node to perform this request against.</param>
        internal void QueueEnabledWrite(bool enabled, NetworkNode node)
        {
            FeatureData[Utility.FeatureSet.AmpDim.Enabled].Clear();
            QueueAction(delegate()
            {
                WriteEnableCommand(enabled, node); 
            },
            Utility.FeatureSet.AmpDim.Enabled,
            ReadWriteStatus.Write,
            node); 
        }

        #endregion



        #region Overridden delegates

        /// <summary>
        /// This method reads the memory bank holding the amp dim values and hands the response to GetValuesReader.
        /// </summary>
        /// <param name="node">Address of node to perform this request against.</param>
        protected override void ReadFeatureBank(NetworkNode node)
        {
            ReadMemoryBank(Memory.AmpDim.BankID, Memory.AmpDim.BankSize, Memory.AmpDim.BankNum0, delegate(CommunicationMessage message)
                 {
                     GetValuesReader(message);
                 }, 
                 node);
        }

        /// <summary>
        /// This method reads the memory bank holding the amp dim enabled value and hands the response to ParseEnabledMessage.
        /// </summary>
        /// <param name="node">Address of node to perform this request against.</param>
        protected virtual void ReadEnabledBank(NetworkNode node)
        {
            // This reads the same bank, size and bank number as ReadFeatureBank; only the parsing
            // of the reply differs.
            ReadMemoryBank(Memory.AmpDim.BankID, Memory.AmpDim.BankSize, Memory.AmpDim.BankNum0, delegate(CommunicationMessage message)
                {
                    ParseEnabledMessage(message);

                },
                node); 
        }

        /// <summary>
        /// This method builds the command holding the amp dim values and writes it to the controller at a specific node.
        /// </summary>
        /// <param name="startVoltage">The startVoltage (in millivolts).</param>
        /// <param name="stopVoltage">The stopVoltage (in millivolts).</param>
        /// <param name="startlevel">The startlevel (as a percentage).</param>
        /// <param name="stopLevel">The stopLevel (as a percentage).</param>
        /// <param name="node">Address of node to perform this request against.</param>
        protected override void BuildRangeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
        {
            // Levels are multiplied by StartStopInterval before packing, and GetValuesReader
            // divides them back after a read.
            int stopLevelMilliAmps = stopLevel * Memory.AmpDim.StartStopInterval;
            int startLevelMilliAmps = startlevel * Memory.AmpDim.StartStopInterval;

            byte[] data = new byte[8];

            // The eight bytes hold four two-byte values. Each value is split by shifting with
            // LowBitmask and masking with HighBitmask, so the byte positions here must stay in
            // step with the offsets GetValuesReader reads.
            data[Memory.AmpDim.StopVoltageHigh] = (byte)(stopVoltage >> Memory.AmpDim.LowBitmask);
            data[Memory.AmpDim.StopVoltageLow] = (byte)(stopVoltage & Memory.AmpDim.HighBitmask);
            data[Memory.AmpDim.StopLevelHigh] = (byte)(stopLevelMilliAmps >> Memory.AmpDim.LowBitmask);
            data[Memory.AmpDim.StopLevelLow] = (byte)(stopLevelMilliAmps & Memory.AmpDim.HighBitmask);
            data[Memory.AmpDim.StartVoltageHigh] = (byte)(startVoltage >> Memory.AmpDim.LowBitmask);
            data[Memory.AmpDim.StartVoltageLow] = (byte)(startVoltage & Memory.AmpDim.HighBitmask);
            data[Memory.AmpDim.StartLevelHigh] = (byte)(startLevelMilliAmps >> Memory.AmpDim.LowBitmask);
            data[Memory.AmpDim.StartLevelLow] = (byte)(startLevelMilliAmps & Memory.AmpDim.HighBitmask);

            WriteCommandEntry(Memory.AmpDim.BankID, Memory.AmpDim.BankSize, data, node, true);
        }

        /// <summary>
        /// This method writes the Enabled value of the Amp Dim feature on the given node.
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="node">Address of node to perform this request against.</param>
        protected virtual void WriteEnableCommand(bool enabled, NetworkNode node)
        {
            // The whole bank is written. Byte 0 carries the status marker, byte 1 the flag, and
            // every other byte goes out as zero.
            byte[] data = new byte[Memory.AmpDim.BankSize];
            //Byte 0
            data[Memory.AmpDim.BankLocation0] = (byte)Memory.Status.IsJV;
            //Byte 1
            data[Memory.AmpDim.BankLocation1] = (byte)(enabled ? 0x01 : 0x00);

            // This calls base.WriteCommandEntry directly, so any override of WriteCommandEntry in
            // a derived class is bypassed.
            base.WriteCommandEntry(Memory.AmpDim.BankID, Memory.AmpDim.BankSize, data, node, true);
        }

        #endregion

    }
}
