using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using DeviceLayerInterface;

/// <summary>
/// CALROLOR INVSIB LINE SWITCH CLASS
/// </summary>
internal class LineSwitchFeatureSetup : ExtendedLineSwitchController
{
    /// <summary>
    /// CALROLOR CLASS DEFAULT CONSTRUCTOR
    /// </summary>
    internal LineSwitchFeatureSetup( ICommunicationManager commManager )
        : base( commManager )
    {
        //LEVEL TWO ENABLE TABLE
        DataTable levelTwoEnabledTable = new DataTable( FeatureSet.LineSwitch.LevelTwoEnabled );
        // Each table has a single column named after its feature key, so every row holds just one
        // value. The receive handlers rely on this when they add rows as bare values.
        levelTwoEnabledTable.Columns.Add( FeatureSet.LineSwitch.LevelTwoEnabled, typeof( bool ) );
        // FeatureData is keyed by these same names, and the queue and receive methods look the
        // tables up with these keys, so a key here and a key there have to match.
        base.FeatureData.Add( FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabledTable );

        //LEVEL TWO DELAY TIME TABLE
        DataTable levelTwoDelayTimeTable = new DataTable( FeatureSet.LineSwitch.LevelTwoDelayTime );
        // The delay time is stored as an int rebuilt from two bytes on read, so a value read back
        // always lies between 0 and 65535.
        levelTwoDelayTimeTable.Columns.Add( FeatureSet.LineSwitch.LevelTwoDelayTime, typeof( int ) );
        base.FeatureData.Add( FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTimeTable );

        //LEVEL TWO VALUE TABLE
        DataTable levelTwoValueTable = new DataTable( FeatureSet.LineSwitch.LevelTwoValue );
        // Like the delay time, the value is rebuilt from two bytes, so a value read back always
        // lies between 0 and 65535.
        levelTwoValueTable.Columns.Add( FeatureSet.LineSwitch.LevelTwoValue, typeof( int ) );
        // All three tables must be added here before any queue method runs, since those methods
        // index FeatureData directly by key.
        base.FeatureData.Add( FeatureSet.LineSwitch.LevelTwoValue, levelTwoValueTable );
    }

    #region LEVEL TWO ENABLED

    /// <summary>
    /// QUEUES A READ OF LEVEL TWO ENABLED
    /// </summary>
    /// <param name="node">NODE TO READ</param>
    internal void QueueEnabledRead( NetworkNode node )
    {
        //CLEAR OLD DATA FROM TABLE
        base.FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled ].Clear();

        //QUEUE READ
        base.QueueAction( new Action( () => ReadLevelTwoEnabled( node ) ), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Reading, node );
    }

    /// <summary>
    /// QUEUES A WRITE OF LEVEL TWO ENABLED
    /// </summary>
    /// <param name="enabled">ENABLED</param>
    /// <param name="node">NODE TO WRITE TO</param>
    internal void QueueEnabledWrite( bool enabled, NetworkNode node )
    {
        //CLEAR OLD DATA FROM TABLE
        base.FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled ].Clear();

        //QUEUE WRITE
        base.QueueAction( new Action( () => WriteLevelTwoEnabled( enabled, node ) ), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Writing, node );
    }

    /// <summary>
    /// READS LEVEL TWO ENABLED
    /// </summary>
    /// <param name="node">NODE TO READ</param>
    private void ReadLevelTwoEnabled( NetworkNode node )
    {
        //READ LEVEL TWO ENABLED
        base.ReadMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoEnabled, MemoryBankLengths.LineSwitch.LevelTwoEnabled, ReceiveReadLevelTwoEnabled, node );
    }

    /// <summary>
    /// HANDLES RESPONSE FOR LEVEL TWO ENABLED READ
    /// </summary>
    /// <param name="message">MESSAGE RETURNED FROM READ</param>
    private void ReceiveReadLevelTwoEnabled( CommunicationMessage message )
    {
        //ADD DATA TO TABLE
        base.FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled ].Rows.Add( message.Data[ 0 ] == 1 );
    }

    /// <summary>
    /// WRITES LEVEL TWO ENABLED
    /// </summary>
    /// <param name="enabled">ENABLED</param>
    /// <param name="node">NODE TO WRITE TO</param>
    private void WriteLevelTwoEnabled( bool enabled, NetworkNode node )
    {
        //BUILD DATA
        byte[] data = new byte[] { (byte)( enabled ? 1 : 0 ) };

        //UNLOCK MEMORY BANK
        base.UnlockMemoryBank( MemoryBanks.LineSwitch, node );

        //WRITE LEVEL TWO ENABLED
        base.WriteMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoEnabled, data, node );

        //LOCK MEMORY BANK
        base.LockMemoryBank( MemoryBanks.LineSwitch, node );
    }

    #endregion LEVEL TWO ENABLED

    #region LEVEL TWO DELAY TIME

    /// <summary>
    /// QUEUES A READ OF LEVEL TWO DELAY TIME
    /// </summary>
    /// <param name="node">NODE TO READ</param>
    internal void QueueDelayRead( NetworkNode node )
    {
        //CLEAR OLD DATA FROM TABLE
        base.FeatureData[ FeatureSet.LineSwitch.LevelTwoDelayTime ].Clear();

        //QUEUE READ
        base.QueueAction( new Action( () => ReadLevelTwoDelayTime( node ) ), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Reading, node );
    }

    /// <summary>
    /// QUEUES A WRITE OF LEVEL TWO DELAY TIME
    /// </summary>
    /// <param name="levelTwoDelayTime">LEVEL TWO DELAY TIME</param>
    /// <param name="node">NODE TO WRITE TO</param>
    internal void QueueDelayWrite( int levelTwoDelayTime, NetworkNode node )
    {
        //QUEUE WRITE
        base.QueueAction( new Action( () => WriteLevelTwoDelayTime( levelTwoDelayTime, node ) ), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Writing, node );
    }

    /// <summary>
    /// WRITES LEVEL TWO DELAY TIME
    /// </summary>
    /// <param name="levelTwoDelayTime">LEVEL TWO DELAY TIME</param>
    /// <param name="node">NODE TO WRITE TO</param>
    private void WriteLevelTwoDelayTime( int levelTwoDelayTime, NetworkNode node )
    {
        //BUILD DATA
        byte[] data = new byte[] { 0, 0, 0 };

        //FILL DATA
        data[ 0 ] = (byte)( levelTwoDelayTime >> 8 & 0x0FF );
        // The value goes out high byte first in data[0] and low byte in data[1], and the third
        // byte stays 0. Only the low 16 bits are sent, so 300 (0x012C) is written as 0x01, 0x2C,
        // 0x00, while 70000 (0x11170) loses its top bits and is written as 0x11, 0x70, 0x00.
        data[ 1 ] = (byte)( levelTwoDelayTime & 0x0FF );

        //UNLOCK MEMORY BANK
        base.UnlockMemoryBank( MemoryBanks.LineSwitch, node );

        //WRITE LEVEL TWO DELAY TIME
        base.WriteMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoDelayTime, data, node );

        //LOCK MEMORY BANK
        base.LockMemoryBank( MemoryBanks.LineSwitch, node );
    }
    
    /// <summary>
    /// READS LEVEL TWO DELAY TIME
    /// </summary>
    /// <param name="node">NODE TO READ TO</param>
    private void ReadLevelTwoDelayTime( NetworkNode node )
    {
        //READ LEVEL TWO DELAY TIME
        base.ReadMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoDelayTime, MemoryBankLengths.LineSwitch.LevelTwoDelayTime, ReceiveReadLevelTwo, node );
    }

    #endregion LEVEL TWO DELAY TIME

    #region LEVEL TWO VALUE

    /// <summary>
    /// QUEUES A READ OF LEVEL TWO VALUE
    /// </summary>
    /// <param name="node">NODE TO READ</param>
    internal void QueueValueRead( NetworkNode node )
    {
        //CLEAR OLD DATA FROM TABLE
        base.FeatureData[ FeatureSet.LineSwitch.LevelTwoValue ].Clear();

        //QUEUE READ
        base.QueueAction( new Action( () => ReadLevelTwoValue( node ) ), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Reading, node );
    }

    /// <summary>
    /// QUEUES A WRITE OF LEVEL TWO VALUE
    /// </summary>
    /// <param name="levelTwo">LEVEL TWO VALUE</param>
    /// <param name="node">NODE TO WRITE TO</param>
    internal void QueueValueWrite( int levelTwo, NetworkNode node )
    {
        //QUEUE WRITE
        base.QueueAction( new Action( () => WriteLevelTwoValue( levelTwo, node ) ), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Writing, node );
    }

    /// <summary>
    /// WRITES LEVEL TWO VALUE
    /// </summary>
    /// <param name="levelTwoValue">LEVEL TWO VALUE</param>
    /// <param name="node">NODE TO WRITE TO</param>
    private void WriteLevelTwoValue( int levelTwoValue, NetworkNode node )
    {
        //BUILD DATA
        byte[] data = new byte[] { 0, 0, 0 };

        //FILL DATA
        data[ 0 ] = (byte)( levelTwoValue >> 8 & 0x0FF );
        // Same layout as the delay time: high byte, low byte, then a trailing 0. For example 1000
        // (0x03E8) becomes 0x03, 0xE8, 0x00, and anything above 65535 is cut to its low 16 bits.
        data[ 1 ] = (byte)( levelTwoValue & 0x0FF );

        //UNLOCK MEMORY BANK
        base.UnlockMemoryBank( MemoryBanks.LineSwitch, node );

        //WRITE LEVEL TWO VALUE
        base.WriteMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoValue, data, node );

        //LOCK MEMORY BANK
        base.LockMemoryBank( MemoryBanks.LineSwitch, node );
    }

    /// <summary>
    /// READS LEVEL TWO VALUE
    /// </summary>
    /// <param name="node">NODE TO READ TO</param>
    private void ReadLevelTwoValue( NetworkNode node )
    {
        //READ LEVEL TWO VALUE
        base.ReadMemoryBank( MemoryBanks.LineSwitch, MemoryBankAddresses.LineSwitch.LevelTwoValue, MemoryBankLengths.LineSwitch.LevelTwoValue, ReceiveReadLevelTwo, node );
    }

    /// <summary>
    /// HANDLES RESPONSE FOR LEVEL TWO DELAY TIME AND LEVEL TWO VALUE READS
    /// </summary>
    /// <param name="message">MESSAGE RETURNED FROM READ</param>
    private void ReceiveReadLevelTwo( CommunicationMessage message )
    {
        // One handler serves both the delay time and value reads, so the reply address decides
        // which table gets the row; a reply from any other address adds nothing.
        if( message.Addr == MemoryBankAddresses.LineSwitch.LevelTwoDelayTime )
        {
            //CONVERT BYTES TO INTEGER
            int levelTwoDelayTime = ( message.Data[ 0 ] << 8 ) + ( message.Data[ 1 ] );

            //UPDATE TABLE WITH NEW LEVEL TWO DELAY TIME
            base.FeatureData[ FeatureSet.LineSwitch.LevelTwoDelayTime ].Rows.Add( levelTwoDelayTime );
        }
        else if( message.Addr == MemoryBankAddresses.LineSwitch.LevelTwoValue )
        {
            //CONVERT BYTES TO INTEGER
            int levelTwoValue = ( message.Data[ 0 ] << 8 ) + ( message.Data[ 1 ] );

            //UPDATE TABLE WITH NEW LEVEL TWO VALUE
            base.FeatureData[ FeatureSet.LineSwitch.LevelTwoValue ].Rows.Add( levelTwoValue );
        }
    }

    #endregion LEVEL TWO VALUE
}
