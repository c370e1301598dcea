using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Adds the enable flag to the inherited brown-out and toggle-limit writes, all kept in the same
/// memory bank.
/// </summary>
internal class TouchAndDimSetting : IgnoreToggleLimitsFeature
{
  private const byte ENABLED_ADDR = 6;

  public TouchAndDimSetting( ICommunicationManager commManager )
    : base( commManager )
  {
    // The table takes its name from the ignore-toggle-limits key but is stored under the Enabled
    // key, which is the key readers must use.
    DataTable enabledTable = new DataTable( FeatureSet.TouchAndDim.IgnoreToggleLimits );
    enabledTable.Columns.Add( FeatureSet.TouchAndDim.Enabled, typeof( bool ) );

    FeatureData.Add( FeatureSet.TouchAndDim.Enabled, enabledTable );

  }

  /// <summary>
  /// Queue a read of the Enabled property
  /// </summary>
  /// <param name="node">The node to read the enabled state from</param>
  internal void QueueEnabledRead( NetworkNode node )
  {
    // The table is emptied before queueing so a row seen later comes only from this read, not from
    // an earlier one.
    FeatureData[FeatureSet.TouchAndDim.Enabled].Clear();
    base.QueueAction( () => this.ReadEnabledState( node ), FeatureSet.TouchAndDim.Enabled, ReadWriteStatus.Read, node );
  }

  /// <summary>
  /// Queue a write of the Enabled property
  /// </summary>
  /// <param name="enabled">The enabled state to write</param>
  /// <param name="node">The node to write the enabled state to</param>
  internal void QueueEnabledWrite( bool enabled, NetworkNode node )
  {
    // Clearing on write too means no stale read value remains after a new state is sent; the table
    // stays empty until another read.
    FeatureData[FeatureSet.TouchAndDim.Enabled].Clear();
    base.QueueAction( () => this.WriteEnabledState( enabled, node ), FeatureSet.TouchAndDim.Enabled, ReadWriteStatus.Write, node );
  }

  /// <summary>
  /// Reads Touch And Dim Enabled Property
  /// </summary>
  /// <param name="node">Selected Network Node</param>
  protected void ReadEnabledState( NetworkNode node )
  {
      base.ReadMemoryBank(
        FEATURE_MB,
        ENABLED_ADDR,
        1,
        ( ccsm ) => this.OnEnabledRead( ccsm ),
        node
      );
  }

  /// <summary>
  /// Sets Touch And Dim Enable To User Specified Value
  /// </summary>
  /// <param name="node">Selected Network Node</param>
  protected void WriteEnabledState( bool enabled, NetworkNode node )
  {
    // Each write follows unlock, write, lock in that order, so every write to this bank reopens
    // and closes it itself.
    base.UnlockMemoryBank( FEATURE_MB, node );

    base.WriteMemoryBank(
          FEATURE_MB,
          ENABLED_ADDR,
          new byte[1] { Convert.ToByte( enabled ) },
          node
          );

    // Relocks after the write so the bank is not left open; the unlock and write above must come
    // first or the write would target a locked bank.
    base.LockMemoryBank( FEATURE_MB, node );

  }

  /// <summary>
  /// Sets Brown Out Level To User Specified Value
  /// </summary>
  /// <param name="node">Selected Network Node</param>
  protected override void WriteBrownOutLevel( int brownOutLevel, NetworkNode node )
  {
    base.UnlockMemoryBank( FEATURE_MB, node );

    // Convert.ToByte throws an OverflowException for values outside 0 to 255, so an out-of-range
    // level fails before anything is written, but after the bank was unlocked.
    base.WriteMemoryBank(
          FEATURE_MB,
          BROWN_OUT_LEVEL_ADDR,
          new byte[1] { Convert.ToByte( brownOutLevel ) },
          node
          );

    base.LockMemoryBank( FEATURE_MB, node );
  }

  /// <summary>
  /// Sets Ignore Toggle Limits To User Specified Value
  /// </summary>
  /// <param name="node">Selected Network Node</param>
  protected override void WriteIgnoreToggleLimits( bool ignoreToggleLimits, NetworkNode node )
  {
    base.UnlockMemoryBank( FEATURE_MB, node );

    base.WriteMemoryBank(
          FEATURE_MB,
          IGNORE_TOGGLE_LIMITS_LEVEL_ADDR,
          new byte[1] { Convert.ToByte( ignoreToggleLimits ) },
          node
          );

    base.LockMemoryBank( FEATURE_MB, node );
  }


  /// <summary>
  /// Create the result of the get enabled request
  /// </summary>
  /// <param name="message">The result of the get to parse out the data from</param>
  protected void OnEnabledRead( CommunicationMessage message )
  {

    // Only the first data byte is used; any nonzero byte reads as true, and an empty payload would
    // throw.
    this.AddEnabledRow( Convert.ToBoolean( message.Data[0] ) );
  }

  /// <summary>
  /// Create the result of the enabled by commands changing
  /// </summary>
  /// <param name="enabled">The new state of enabled</param>
  protected void AddEnabledRow( bool enabled )
  {
    // Notify The Feature Set That There Is Data Present
    FeatureData[FeatureSet.TouchAndDim.Enabled].Rows.Add( new object[] { enabled } );

  }
}
