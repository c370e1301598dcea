using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

/// <summary>
/// MemoryBank communication methods for Active Cooling.
/// </summary>
internal class FanController : MemoryBankDevice
{
    #region Internal Methods

    internal FanController( ICommunicationManager commManager )
        : base( commManager ) { }

    #endregion
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ParamLookup.Get( 8 ), 
                                  (ushort)ParamLookup.Get( 9 ) };
    }
    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void PollTemperature( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ParamLookup.Get( 9 ), (byte)ParamLookup.Get( 10 ),
            (byte)ParamLookup.Get( 3 ), HandleTemperatureReport, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void PollFanSpeed( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ParamLookup.Get( 9 ), (byte)ParamLookup.Get( 11 ),
            (byte)ParamLookup.Get( 3 ), HandleFanSpeedReport, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void PollFanSettingsA( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ParamLookup.Get( 8 ), (byte)ParamLookup.Get( 12 ),
            (byte)ParamLookup.Get( 3 ), OnFanSettingsRead, node );
        ReadMemoryBank( (ushort)ParamLookup.Get( 8 ), (byte)ParamLookup.Get( 5 ),
            (byte)ParamLookup.Get( 2 ), OnFanSettingsRead, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void PollFanSettingsB( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ParamLookup.Get( 8 ), (byte)ParamLookup.Get( 13 ),
            (byte)ParamLookup.Get( 3 ), HandleFanReportSecondary, node );
        ReadMemoryBank( (ushort)ParamLookup.Get( 8 ), (byte)ParamLookup.Get( 1 ),
            (byte)ParamLookup.Get( 2 ), HandleFanReportSecondary, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void PollFanLevel( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ParamLookup.Get( 8 ), (byte)ParamLookup.Get( 14 ),
            (byte)ParamLookup.Get( 2 ), HandleFanLevelReport, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="fanTemp">The fan temperature to set.</param>
    /// <param name="fanLevel">The fan level to set.</param>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void WriteFanSettingsA( int fanTemp, int fanLevel, NetworkNode node )
    {
        // need to convert int to byte[2]
        byte[] fanTempBytes = BitConverter.GetBytes( Convert.ToUInt16( fanTemp ) );

        ushort memoryBank = (ushort)ParamLookup.Get( 8 );
        byte level = Convert.ToByte( fanLevel );
        Array.Reverse( fanTempBytes );

        UnlockMemoryBank( memoryBank, node );
        WriteMemoryBank( memoryBank, (byte)ParamLookup.Get( 12 ), fanTempBytes, node );
        byte[] data = new byte[ParamLookup.Get( 2 )];
        data[ParamLookup.Get( 0 )] = level;
        WriteMemoryBank( memoryBank, (byte)ParamLookup.Get( 5 ), data, node );
        LockMemoryBank( memoryBank, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="fanTemp">The fan temperature to set.</param>
    /// <param name="fanLevel">The fan level to set.</param>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void WriteFanSettingsB( int fanTemp, int fanLevel, NetworkNode node )
    {
        // need to convert int to byte[2]
        byte[] fanTempBytes = BitConverter.GetBytes( Convert.ToUInt16( fanTemp ) );

        ushort memoryBank = (ushort)ParamLookup.Get( 8 );
        byte level = Convert.ToByte( fanLevel );
        Array.Reverse( fanTempBytes );

        UnlockMemoryBank( memoryBank, node );
        WriteMemoryBank( memoryBank, (byte)ParamLookup.Get( 13 ), fanTempBytes, node );
        byte[] data = new byte[ParamLookup.Get( 2 )];
        data[ParamLookup.Get( 0 )] = level;
        WriteMemoryBank( memoryBank, (byte)ParamLookup.Get( 1 ), data, node );
        LockMemoryBank( memoryBank, node );
    }

    /// <summary>
    /// Inherited from base
    /// </summary>
    /// <param name="fanLevel">The fan level to set.</param>
    /// <param name="node">The NetworkNode (to be passed directly through to the CommunicationManager).</param>
    protected override void WriteFanLevel( int fanLevel, NetworkNode node )
    {
        byte level = Convert.ToByte( fanLevel );
        ushort memoryBank = (ushort)ParamLookup.Get( 8 );

        UnlockMemoryBank( memoryBank, node );
        byte[] data = new byte[ParamLookup.Get( 2 )];
        data[ParamLookup.Get( 0 )] = level;
        WriteMemoryBank( memoryBank, (byte)ParamLookup.Get( 14 ), data, node );
        LockMemoryBank( memoryBank, node );
    }

    /// <summary>
    /// Handles the read completed event for the first set of fan settings
    /// </summary>
    /// <param name="message">CommunicationMessage</param>
    protected override void HandleFanReportPrimary( CommunicationMessage message )
    {
        byte addr = message.Addr;

        if( addr == ParamLookup.Get( 12 ) )
        {
            _fanTemp = ( message.Data[ParamLookup.Get( 0 )] << ParamLookup.Get( 13 ) ) + message.Data[ParamLookup.Get( 2 )];
        }
        else if( message.Addr == ParamLookup.Get( 5 ) )
        {                
            _fanLevel = message.Data[ParamLookup.Get( 0 )];
            OnFanLevelRefresh( _fanTemp, _fanLevel );
        }
    }

    /// <summary>
    /// Handles the read completed event for the second set of fan settings
    /// </summary>
    /// <param name="message">CommunicationMessage</param>
    protected override void HandleFanReportSecondary( CommunicationMessage message )
    {
        byte addr = message.Addr;

        if( addr == ParamLookup.Get( 13 ) )
        {
            _fanTemp = ( message.Data[ParamLookup.Get( 0 )] << ParamLookup.Get( 13 ) ) + message.Data[ParamLookup.Get( 2 )];
        }
        else if( message.Addr == ParamLookup.Get( 1 ) )
        {
            _fanLevel = message.Data[ParamLookup.Get( 0 )];
            OnFanTempRefresh( _fanTemp, _fanLevel );
        }
    }

    /// <summary>
    /// Handles the fan level read completed (ReadMemoryBank) event
    /// </summary>
    /// <param name="message">CommunicationMessage</param>
    protected override void HandleFanLevelReport( CommunicationMessage message )
    {
        OnFanLevelRefresh( (int)message.Data[ParamLookup.Get( 0 )] );
    }

    #region private methods
   
    /// <summary>
    /// Handles the read temperature completed (ReadMemoryBank) event
    /// </summary>
    /// <param name="message">CommunicationMessage</param>
    private void HandleTemperatureReport( CommunicationMessage message )
    {
        int fanTemp = ( message.Data[ParamLookup.Get( 0 )] << ParamLookup.Get( 13 ) ) + message.Data[ParamLookup.Get( 2 )];
        OnFanTempRefresh( fanTemp );
    }

    /// <summary>
    /// Handles the fan speed read completed (ReadMemoryBank) event
    /// </summary>
    /// <param name="message">CommunicationMessage</param>
    private void HandleFanSpeedReport( CommunicationMessage message )
    {
        int fanSpeed = ( message.Data[ParamLookup.Get( 0 )] << ParamLookup.Get( 13 ) ) + message.Data[ParamLookup.Get( 2 )];
        OnFanSpeedRefresh( fanSpeed );
    }

    #endregion private methods
}
