using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

// Writes the line switch signal levels directly into the line switch
// memory bank of a node.

internal class LevelCommandWriter : CommandFeature
{

  /// <summary>
  /// Constructor
  /// </summary>
  public LevelCommandWriter (ICommunicationManager commManager) :
    base (commManager)
  {
  } // LevelCommandWriter

  /// <summary>
  /// Return a list of memory banks that are used by this feature to
  /// the caller.
  /// </summary>
  public override List<UInt16> UsedMemoryBanks () =>
    new List<UInt16> { (UInt16) eMemoryBanks.LineSwitch } ;

  /// <summary>
  /// Write the active and inactive signal levels and the polarity to the
  /// line switch memory. The bank is unlocked, written and locked again.
  /// </summary>
  protected override void ApplyLevelConfiguration ( int               activeLevel ,
                                                    int               inactiveLevel ,
                                                    int               polarity ,
                                                    NetworkNode       node )
  {
    var bank = new byte[ sizeof ( byte ) * 6 ] ;
    bank[ 2 ] = ( byte ) ( activeLevel >> 7 & 0x7f ) ;
    bank[ 0 ] = ( byte ) ( activeLevel & 0x7f ) ;
    bank[ 3 ] = ( byte ) ( inactiveLevel >> 7 & 0x7f ) ;
    bank[ 4 ] = ( byte ) ( inactiveLevel & 0x7f ) ;
    bank[ 1 ] = ( byte ) polarity ;

    UnlockMemoryBank ( (UInt16) eMemoryBanks.LineSwitch ,
                       node ) ;

    WriteMemoryBank ( (UInt16) eMemoryBanks.LineSwitch ,
                      (Byte) LineSwitchBankOffsets.ActiveLevelLow ,
                      bank ,
                      node ) ;

    LockMemoryBank ( (UInt16) eMemoryBanks.LineSwitch ,
                     node ) ;

  } // ApplyLevelConfiguration

} // class LevelCommandWriter
