/*
 * Reads a node's actual power consumption as a two-byte value and keeps it in a one-column
 * DataTable in FeatureData, alongside the tables set up by EnergyCounterReader.
 * RequestPowerConsumption clears the table and queues ReadPowerConsumptionBank. Its ReadMemoryBank
 * reply goes to OnReadActualPowerConsumption, which combines the two bytes and calls
 * StorePowerConsumption to append a row.
 */
using System;
using CommLib         = global::CommLayer;
using CommLayerInterface;
using System.Data;
using Utility;
using NetworkLayout;
using Utility.Report;


    class NetworkEnergyReaderBase : EnergyCounterReader
    //----------------------------------
    {
        public NetworkEnergyReaderBase(CommLib.ICommunicationManager commManager) : base(commManager)
        //------------------------------------------------------------
        {
            DataTable dataTable;
            dataTable = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
            dataTable.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));
            FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption,dataTable);
            return;
        }

        /// <summary>
        ///  Queues action to read Actual power consumption
        ///  Uses Read Memory bank procedure.
        /// </summary>
        internal void RequestPowerConsumption(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            Action action = delegate
                            {
                                ReadPowerConsumptionBank(node);
                            };
            // Removes any earlier value, so the table stays empty until this request's reply is
            // stored.
            FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
            QueueAction(action, FeatureSet.EnergyMeter.ActualPowerConsumption,
                    ReadWriteStatus.Read, node);
            return;
        }

        /// <summary>
        ///  Read Actual power consumption
        /// </summary>
        protected virtual void ReadPowerConsumptionBank(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            // The third argument is 2 here, matching the two reply bytes the handler combines.
            this.ReadMemoryBank(8198, 0, 2, OnReadActualPowerConsumption, node);
            return;
        }

        protected virtual void OnReadActualPowerConsumption(CommLayerInterface.CommunicationMessage message)
        //------------------------------------------------------------
        {
            int actualPowerConsumption;
            // Data[0] is the high byte and Data[1] the low byte: 0x01 and 0x2C give (1 << 8) | 44
            // = 300.
            actualPowerConsumption = (message.Data[0] << 8) | message.Data[1];
            this.StorePowerConsumption(actualPowerConsumption);
            return;
        }

        protected void StorePowerConsumption(int actualPowerConsumption)
        //----------------------------
        {
            FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
        }
    }
