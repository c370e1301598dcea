/*
 * Reads and writes tunable-white settings held in a network node's memory banks and exposes them
 * as tables in FeatureData. Each read first clears the tables it will refill. It then queues an
 * action that calls ReadMemoryBank with a bank, a start, a length and a callback, and the callback
 * parses message.Data into rows. The primary bank fills the cool, warm, duty-cycle and
 * colour-temperature tables in one pass. The status bank decides whether the flex-tune bank is
 * read next, and the secondary bank supplies the Tc offset. Writes to the primary and secondary
 * banks are each wrapped in an unlock and a lock of the same bank.
 */
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

namespace FeatureTunableWhite
{
/// <summary>
/// Supplies the bank numbers, offsets and parsers; queuing and raw bank access come from
/// TunableWhiteProfile, using the communication manager passed to the constructor.
/// </summary>
internal class TunableWhiteFeatureReader : TunableWhiteProfile
{
	public TunableWhiteFeatureReader(ICommunicationManager commManager) : base(commManager){}

    /// <summary>
    /// Lists the two banks that the write methods below target; the bank read by the status and
    /// flex-tune reads is not in this list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()     
    {

      return new List<ushort>()
      {
        (ushort)CommConstants.qu(110),
        (ushort)CommConstants.qu(111)
      };        
    }	
	
    /// <summary>
    /// Clears every table that ParseFeatureMessage fills before queuing the primary read. After the
    /// callback runs, each of those tables holds one fresh row, or 21 rows for DutyCycles, rather
    /// than appending to earlier results. The action is queued under
    /// FeatureSet.TunableWhite.Values.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
      FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
      FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
      FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
      FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
      FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
      FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();

      FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
      FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
      FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
      FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
      FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();

      FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
      
      FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
      
      FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
      FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
      FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
      FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
      
      FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
      FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();

      QueueAction(()=>ReadPrimaryBank(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)CommConstants.qu(3), node);   
    }
	
    /// <summary>
    /// Clears the flex-tune table and queues a status read rather than a direct flex-tune read. The
    /// status handler then either chains the flex-tune read or stores qu(0), so the table ends with
    /// one row either way.
    /// </summary>
    internal override void ResetFlexTuneProperties(NetworkNode node)
    {
      FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

      QueueAction(()=>ReadStatusBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommConstants.qu(3), node);
    }
	
    /// <summary>
    /// Like the reset, this clears the table first, so each call leaves one flex-tune row.
    /// </summary>
    internal override void ReadFlexTuneProperties(NetworkNode node)
    {
      FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
      QueueAction(()=>ReadFlexTuneBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommConstants.qu(3), node);
    }
	
    protected override void ReadStatusBank(NetworkNode node)
    {
      ReadMemoryBank((ushort)CommConstants.qu(112), (byte)CommConstants.qu(0), (byte)CommConstants.qu(4), __nbc07fdc0d074166add6118ab, node);
    }	
	
    protected override void ReadFlexTuneBank(NetworkNode node)
    {
      ReadMemoryBank((ushort)CommConstants.qu(112), (byte)CommConstants.qu(17), (byte)CommConstants.qu(4), StoreFlexTuneValue, node);
    }
    
    protected override void ReadPrimaryBank(NetworkNode node)
    {

      // The length passed here must cover every index ParseFeatureMessage reads, up to the last
      // duty-cycle entry, or that parse will index past the end of data.
      ReadMemoryBank((ushort)CommConstants.qu(110), (byte)CommConstants.qu(12), (byte)CommConstants.qu(103), ParseFeatureMessage, node);
    }	
    
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
      ReadMemoryBank((ushort)CommConstants.qu(111), (byte)CommConstants.qu(12), (byte)CommConstants.qu(3), StoreTcOffset, node);
    }
    
    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
       // The same bank number goes to all three calls, and the write sits between the unlock and
       // the lock. Values are written from offset qu(12), the same start that ReadPrimaryBank
       // reads from.
       UnlockMemoryBank((ushort)CommConstants.qu(110), node);
       
       WriteMemoryBank((ushort)CommConstants.qu(110), (byte)CommConstants.qu(12), values, node);
       
       LockMemoryBank((ushort)CommConstants.qu(110), node);
    }   
    
    protected override void WriteSecondaryBank(byte[] values, NetworkNode node)
    {
       // Same unlock, write and lock order as the primary write, on the bank and start offset that
       // the Tc-offset read uses.
       UnlockMemoryBank((ushort)CommConstants.qu(111), node);
       
       WriteMemoryBank((ushort)CommConstants.qu(111), (byte)CommConstants.qu(12), values, node);
       
       LockMemoryBank((ushort)CommConstants.qu(111), node);
    }   
    
    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
      byte[] data = message.Data;

      // The first byte is stored unconverted as the configuration method.
      byte responsivityMethod = data[CommConstants.qu(0)];

      FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new object[]{responsivityMethod});
           
      // Each two-byte value is built by Conversion.ToUShort from a pair of bytes in the order
      // written, so swapping a pair changes the value. Each value becomes a one-column row in its
      // own table.
      ushort coolX = Conversion.ToUShort(new byte[]{data[CommConstants.qu(4)], data[CommConstants.qu(3)]});
      ushort coolY = Conversion.ToUShort(new byte[]{data[CommConstants.qu(11)], data[CommConstants.qu(12)]});
      ushort tcPhysicalCoolest = Conversion.ToUShort(new byte[]{data[CommConstants.qu(13)], data[CommConstants.qu(14)]});
      ushort coolRatedLm = Conversion.ToUShort(new byte[]{data[CommConstants.qu(15)], data[CommConstants.qu(16)]});
      ushort coolRatedCurrent = Conversion.ToUShort(new byte[]{data[CommConstants.qu(17)], data[CommConstants.qu(18)]});
      
      FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new object[]{coolX});
      FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new object[]{coolY});
      FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new object[]{tcPhysicalCoolest});
      FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new object[]{coolRatedLm});
      FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new object[]{coolRatedCurrent});
      
      ushort warmX = Conversion.ToUShort(new byte[]{data[CommConstants.qu(19)], data[CommConstants.qu(20)]});
      ushort warmY = Conversion.ToUShort(new byte[]{data[CommConstants.qu(21)], data[CommConstants.qu(22)]});
      ushort tcPhysicalWarmest = Conversion.ToUShort(new byte[]{data[CommConstants.qu(23)], data[CommConstants.qu(24)]});
      ushort warmRatedLm = Conversion.ToUShort(new byte[]{data[CommConstants.qu(25)], data[CommConstants.qu(26)]});
      ushort warmRatedCurrent = Conversion.ToUShort(new byte[]{data[CommConstants.qu(27)], data[CommConstants.qu(28)]});
      
      FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new object[]{warmX});
      FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new object[]{warmY});
      FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new object[]{tcPhysicalWarmest});
      FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new object[]{warmRatedLm});
      FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new object[]{warmRatedCurrent});
      
      // A single raw byte is stored here, not a two-byte value.
      FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new object[]{data[CommConstants.qu(29)]});
      
      ushort coolLANRALIN = Conversion.ToUShort(new byte[]{data[CommConstants.qu(30)], data[CommConstants.qu(31)]});
      ushort warmLANRALIN = Conversion.ToUShort(new byte[]{data[CommConstants.qu(38)], data[CommConstants.qu(39)]});
      
      FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new object[]{coolLANRALIN});
      FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new object[]{warmLANRALIN});
      
      // Reads 21 three-byte entries at offsets 40, 43 and so on up to 100, so the last entry
      // reaches offset 102. Each row holds the entry's first byte plus a ushort built from its
      // next two bytes.
      for(int offset = 40; offset <= 100; offset += 3)
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]{data[CommConstants.qu(offset)], Conversion.ToUShort(new byte[]{data[CommConstants.qu(offset + 1)], data[CommConstants.qu(offset + 2)]})});
    }	
    
    protected override void StoreTcOffset(CommunicationMessage message)
    {
      byte[] data = message.Data;
      
      // Builds a signed value with Conversion.ToShort. The row is added without clearing the table
      // first, so repeated reads accumulate rows.
      short tcOffset = Conversion.ToShort(new byte[]{data[CommConstants.qu(0)], data[CommConstants.qu(4)]});
      FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new object[]{tcOffset});

    }
    
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)                                                              
    {
      byte[] data = message.Data;
      
      // The first byte is compared with qu(17). On a match, the flex-tune bank is read from the
      // node that sent this message and StoreFlexTuneValue adds the row. Otherwise qu(0) is stored
      // directly, so the table still gets exactly one row.
      int memoryVersion = data[CommConstants.qu(0)];
      
      if(memoryVersion == CommConstants.qu(17))
      {
        ReadMemoryBank((ushort)CommConstants.qu(112), (byte)CommConstants.qu(17), (byte)CommConstants.qu(4), StoreFlexTuneValue, message.Node);
      }
      else
      {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[]{CommConstants.qu(0)});
      }
    }
    
    protected override void StoreFlexTuneValue(CommunicationMessage message)
    {
      // Only the first byte of the flex-tune read is kept as the table's row.
      FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[]{message.Data[CommConstants.qu(0)]});
    }
}
}
