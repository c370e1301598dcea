using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

internal class LineSwitchFeature : CommandFeature
{

  /// <summary>
  /// Constructor
  /// </summary>
  public LineSwitchFeature (ICommunicationManager commManager) :
    base (commManager)
  {
    var data = new System.Data.DataTable ( FeatureSet.LineSwitch.Enabled ) ;

    data.Columns.Add ( FeatureSet.LineSwitch.Enabled , typeof (bool) ) ;

    FeatureData.Add ( FeatureSet.LineSwitch.Enabled , data ) ;
  } // LineSwitchFeature

  /// <summary>
  /// Return a list of memory banks that are used by this feature to
  /// the caller.
  /// </summary>
  public override List<UInt16> UsedMemoryBanks () =>
    new List<UInt16> { } ;

  /// <summary>
  /// Clear the result table and queue a read of the Line Switch
  /// Enabled / Disabled status.
  /// </summary>
  internal void BeginFeatureRead ( NetworkNode node )
  {
    FeatureData[ FeatureSet.LineSwitch.Enabled ].Clear ( ) ;

    QueueAction ( ( ) => CandidateIsEnabled ( node ) ,
                  FeatureSet.LineSwitch.Enabled ,
                  ReadWriteStatus.Pending ,
                  node ) ;
  } // BeginFeatureRead

  /// <summary>
  /// Clear the result table and queue the command that enables / disables
  /// the Line Switch.
  /// </summary>
  internal void BeginFeatureWrite ( bool enabled , NetworkNode node )
  {
    FeatureData[ FeatureSet.LineSwitch.Enabled ].Clear ( ) ;

    QueueAction ( ( ) => WriteEnabledCommand ( enabled , node ) ,
                  FeatureSet.LineSwitch.Enabled ,
                  ReadWriteStatus.Pending ,
                  node ) ;
  } // BeginFeatureWrite

  /// <summary>
  /// Send the active and inactive signal levels and the polarity as a
  /// Line Switch command.
  /// </summary>
  protected override void WriteLevelCommand ( int               activeLevel ,
                                              int               inactiveLevel ,
                                              int               polarity ,
                                              NetworkNode       node )
  {
    var bank = new byte[ sizeof ( byte ) * 6 ] ;
    bank[ 2 ] = ( byte ) ( inactiveLevel >> 7 & 0x7f ) ;
    bank[ 0 ] = ( byte ) ( inactiveLevel & 0x7f ) ;
    bank[ 3 ] = ( byte ) polarity ;
    bank[ 4 ] = ( byte ) ( activeLevel >> 7 & 0x7f ) ;
    bank[ 1 ] = ( byte ) ( activeLevel & 0x7f ) ;

    WriteCommandEntry ( (UInt16) CommandAddress.LineSwitch ,
                        (Byte) LineSwitchCommands.SignalLevels ,
                        bank ,
                        node ) ;
  } // WriteLevelCommand

  /// <summary>
  /// Read the Enabled / Disabled status for Line Switch.
  /// </summary>
  protected virtual void CandidateIsEnabled ( NetworkNode node ) =>
    ReadMemoryBank ( (UInt16) eMemoryBanks.LineSwitch ,
                     (Byte) LineSwitchBankOffsets.Enabled ,
                     sizeof ( Byte ) ,
                     OnFeatureRead ,
                     node ) ;

  /// <summary>
  /// Set the Node Enabled / Disabled status for Line Switch.
  /// </summary>
  protected virtual void WriteEnabledCommand ( bool enabled , NetworkNode node )
  {
    var bank = new Byte[ 2 ] ;
    bank[ 1 ] = (Byte) LineSwitchCommands.Enable ;
    bank[ 0 ] = enabled
                ? (Byte) LineSwitchOnOff.On
                : (Byte) LineSwitchOnOff.Off ;
    WriteCommandEntry ( (UInt16) CommandAddress.LineSwitch ,
                        (Byte) LineSwitchCommands.Enabled ,
                        bank ,
                        node ) ;

  } // WriteEnabledCommand

  /// <summary>
  /// Evaluate the Enabled / Disabled status read from the node.
  /// </summary>
  protected virtual void OnFeatureRead ( CommunicationMessage message )
  {
    var isEnabled = ( message.Data[ 2 ] & (Byte) LineSwitchOnOff.On ) >
                      (Byte) LineSwitchOnOff.Off ;

    AddFeatureRow ( isEnabled ) ;
  } // OnFeatureRead

  /// <summary>
  /// Place the result into the DataTable.
  /// </summary>
  protected void AddFeatureRow ( bool enabled ) =>
    FeatureData[ FeatureSet.LineSwitch.Enabled ].Rows.Add ( enabled ) ;

} // class LineSwitchFeature
