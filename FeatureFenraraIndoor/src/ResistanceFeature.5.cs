using System;
using System.Linq;
using System.Text;
using System.Data;


#region FEATURE GENERIC ABSTRACT
/// <summary>
/// Adds a resistance/beta table to the inherited FeatureData. Reads and writes go through
/// QueueAction per node, so callbacks fill the table later, not during the call.
/// </summary>
internal class ResistanceFeature : DimmerNode
{
    #region constructor, initializtion and navigation

    internal ResistanceFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // FENRARA Indoor initialization
        {
            // attenuation
            var tableResistance = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
            {
                // Column order matters: ReadAttenuationCB adds rows positionally as resistance
                // first, then beta value, matching this column order.
                tableResistance.Columns.Add("resistance", typeof(int));
                tableResistance.Columns.Add("betaValue", typeof(int));
            }
            // FeatureData is keyed by this id; every Clear and Rows.Add below depends on this
            // entry existing, so it must be added before any request is queued.
            this.FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Resistance, tableResistance);
        }

    }
    #endregion

    #region interaction / public API

    /// <summary>   
    /// Starts reading the resistance and beta value of the given node.
    /// </summary>  
    /// <param name="node">The node to read.</param>  
    internal void RequestResistance(NetworkLayout.NetworkNode node)
    {
        // data tables should be emptied
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

        // get the resistance value
        QueueAction (() => ReadResistance(node), Utility.FeatureSet.FenraraIndoor.Resistance, CommLayerInterface.ReadWriteStatus.SingleRead, node);
    }

    /// <summary>   
    /// Starts writing the resistance and beta value of the given node.
    /// </summary>  
    /// <param name="node">The node to write.</param>  
    internal void SetResistance(int resistance, int betaValue, NetworkLayout.NetworkNode node)
    {
        // check resistance value: 
        if (resistance >= IntTable.tb(2) & (resistance <= IntTable.tb(12)))
        {
            // check beta value: 
            if (betaValue >= IntTable.tb(2) & (betaValue <= IntTable.tb(12)))
            {
                // data tables should be emptied
                FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

                // The table is cleared before queuing, so a caller sees no stale row while the
                // write is pending.
                QueueAction(() => WriteResistance(resistance, betaValue, node), Utility.FeatureSet.FenraraIndoor.Resistance, CommLayerInterface.ReadWriteStatus.SingleWrite, node);
            }
            else
            {
                // Beta is validated only after resistance passes, so when both are out of range
                // the exception names resistance.
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.FenraraIndoor.BetaValue, Utility.LoggerSet.FenraraIndoor.Version));
            }
        }
        else
        {
            throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.FenraraIndoor.Resistance, Utility.LoggerSet.FenraraIndoor.Version));
        }
    }

    #endregion

    #region "private methods"

    /// <summary>   
    /// A concrete device specific implementation for reading the resitance and beta value 
    /// </summary>  
    /// <param name="node">The node to read.</param>  
    private void ReadResistance(NetworkLayout.NetworkNode node)
    {

        // read bank beta value
        ReadMemoryBank((UInt16)IntTable.tb(31), (byte)IntTable.tb(33), (byte)IntTable.tb(3), ReadAttenuationCB, node);

        // read bank resistance
        ReadMemoryBank((UInt16)IntTable.tb(31), (byte)IntTable.tb(34), (byte)IntTable.tb(3), ReadAttenuationCB, node);
    }

    /// <summary>   
    /// A concrete device specific implementation for writing the resitance and beta value 
    /// </summary>  
    /// <param name="node">The node to write.</param>  
    private void WriteResistance(int resistance, int betaValue, NetworkLayout.NetworkNode node)
    {
        // BitConverter follows machine endianness, and Array.Reverse on a little-endian host puts
        // the high byte first. Convert.ToUInt16 throws OverflowException for values outside
        // 0..65535, which the range check in SetResistance is meant to keep out.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        {
            byte[] data2 = BitConverter.GetBytes(Convert.ToUInt16(resistance));
            Array.Reverse(data);
            Array.Reverse(data2);

            // unlock memory bank: 
            var meter = (UInt16)IntTable.tb(31);
            // Unlock, both writes, then lock must stay in this order and in one queued action;
            // locking between the two writes would leave the second bank unwritten.
            UnlockMemoryBank(meter, node);
            {
                // write memory bank beta value
                var bankBeta = (byte)IntTable.tb(33);
                WriteMemoryBank((UInt16)IntTable.tb(31), bankBeta, data, node);
                {
                    //write memory bank resistance value
                    var bankResistance = (byte)IntTable.tb(34);
                    WriteMemoryBank((UInt16)IntTable.tb(31), bankResistance, data2, node);
                    {
                        // lock memory bank: 
                        LockMemoryBank((UInt16)IntTable.tb(31), node);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Both bank reads share this callback. The beta reply only caches _betaValue, and the
    /// resistance reply emits the row, so the row is correct only if the beta reply arrives first,
    /// as ReadResistance issues it.
    /// </summary>
    private void ReadAttenuationCB(CommLayerInterface.CommunicationMessage message)
    {
        // address of the memory bank that was read
        byte address = message.Addr;

        // first the bank holding the beta value
        if (address == IntTable.tb(33))
        {
            // Combines two bytes of the reply into one integer, the byte shifted being the high
            // part, matching the reversed byte order used when writing.
            _betaValue = (message.Data[IntTable.tb(2)] << IntTable.tb(32)) + message.Data[IntTable.tb(0)];
            // done with beta value, return
            return;
        }
        else if (message.Addr == IntTable.tb(34))
        {
            var resistance = (message.Data[IntTable.tb(2)] << IntTable.tb(32)) + message.Data[IntTable.tb(0)];
            // If no beta reply came first, _betaValue still holds whatever was left from an
            // earlier read.
            FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Rows.Add(new object[] { resistance, _betaValue });
        }
    }
    #endregion


}


#endregion
