/*
 * Reads two single-byte energy unit settings from a network node and keeps each in its own
 * one-column DataTable in FeatureData. Each Request method empties the matching table and queues a
 * delegate that calls the matching Read method. That Read method calls ReadMemoryBank with a
 * handler, and the handler casts the first reply byte to sbyte and passes it to a Store method,
 * which appends a row. The constructor must register both tables before any Request or Store call,
 * because those methods look the tables up in FeatureData by the same keys.
 */
using System;
using CommLib         = global::CommLayer;
using CommLayerInterface;
using System.Data;
using Utility;
using NetworkLayout;
using Utility.Report;


    class EnergyConsumptionReader : SimpleEnergyReader
    //----------------------------------
    {
        public EnergyConsumptionReader(CommLib.ICommunicationManager commManager) : base(commManager)
        //------------------------------------------------------------
        {
            // Each table and its single column are both named after the feature key, so the value
            // is found in FeatureData under that key and read from the column of the same name.
            DataTable dataTable,dataTable1;
            dataTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
            dataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
            FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed,dataTable);
            dataTable1 = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
            dataTable1.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
            FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,dataTable1);
            return;
        }

        /// <summary>
        ///  Queues action to Read unit of energy consumed
        ///  Uses Read Memory bank procedure.
        /// </summary>
        internal void RequestUnitOfEnergyConsumed(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            // The read is deferred: the delegate captures node so the queue can run it later, and
            // QueueAction also receives the feature key and the Read status.
            Action action = delegate
                            {
                                ReadUnitOfEnergyConsumed(node);
                            };
            // Clearing before queueing means the table holds no row from an earlier request until
            // the new reply has been stored.
            FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
            QueueAction(action, FeatureSet.EnergyMeter.UnitOfEnergyConsumed,
                    ReadWriteStatus.Read, node);
            return;
        }

        /// <summary>
        ///  Read unit of energy consumed
        /// </summary>
        protected virtual void ReadUnitOfEnergyConsumed(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            // The call differs from the total read below only in its second argument and handler,
            // 15 here and 16 there; the handler uses just one byte of the reply.
            this.ReadMemoryBank(8198, 15, 1, HandleUnitOfEnergyConsumedMessage, node);
            return;
        }

        protected virtual void HandleUnitOfEnergyConsumedMessage(CommLayerInterface.CommunicationMessage message)
        //------------------------------------------------------------
        {
            sbyte unitOfEnergyConsumed;
            // The sbyte cast turns high values negative: a raw value of 254 (0xFE) is stored as -2
            // in the default unchecked context.
            unitOfEnergyConsumed = (sbyte)message.Data[0];
            this.StoreUnitOfEnergyConsumed(unitOfEnergyConsumed);
            return;
        }

        /// <summary>
        ///  Queues action to Read unit of energy consumed total
        ///  Uses Read Memory bank procedure.
        /// </summary>
        internal void RequestUnitOfEnergyConsumedTotal(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            Action action = delegate
                            {
                                ReadUnitOfEnergyConsumedTotalBank(node);
                            };
            FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
            QueueAction(action, FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,
                    ReadWriteStatus.Read, node);
            return;
        }

        /// <summary>
        ///  Read unit of energy consumed total
        /// </summary>
        protected virtual void ReadUnitOfEnergyConsumedTotalBank(NetworkLayout.NetworkNode node)
        //-------------------------------------------------------------
        {
            this.ReadMemoryBank(8198, 16, 1, OnReadUnitOfEnergyConsumedTotal, node);
            return;
        }

        protected virtual void OnReadUnitOfEnergyConsumedTotal(CommLayerInterface.CommunicationMessage message)
        //------------------------------------------------------------
        {
            sbyte unitOfEnergyConsumedTotal;
            unitOfEnergyConsumedTotal = (sbyte)message.Data[0];
            this.StoreUnitOfEnergyConsumedTotal(unitOfEnergyConsumedTotal);
            return;
        }

        /// <summary>
        /// Rows.Add appends rather than replaces, so the table gains one row for each reply handled
        /// since the last Clear in the Request method.
        /// </summary>
        protected void StoreUnitOfEnergyConsumed(sbyte unitOfEnergyConsumed)
        //----------------------------
        {
            FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
        }

        protected void StoreUnitOfEnergyConsumedTotal(sbyte unitOfEnergyConsumedTotal)
        //----------------------------
        {
            FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
        }
    }
