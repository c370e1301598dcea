/*
 * Replaces the base device's single-command writes with direct memory-bank access. Each write
 * unlocks the bank, writes one or more entries at fixed addresses, then locks it again. Reads
 * fetch one entry and hand the reply's first data byte to a handler. Fade values are written to
 * the same bank and addresses that the inherited ReadFadeSettings reads, so a later read returns
 * what was written here.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LevelSwitchFeature : FadeSettingsFeature {

    internal LevelSwitchFeature ( ICommunicationManager commManager ) : base(commManager) {}

    protected override void WriteLevelSettings ( int activeLevel , int inactiveLevel , int polarity ,
                                                 NetworkNode node ) {
        // Every write between this unlock and the lock at the end depends on the bank staying
        // unlocked, so the order of these calls must be kept.
        UnlockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
        // Active and inactive levels are truncated to ushort and stored as two big-endian bytes
        // each, at separate addresses.
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 1 ) ,
            Conversion . ToBigEndianByteArray (( ushort ) activeLevel) , node);
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 8 ) ,
            Conversion . ToBigEndianByteArray (( ushort ) inactiveLevel) , node);
        byte [ ] polarityData = new byte [ Constants . oi ( 0 ) ];
        // Polarity is cast to a byte, so only its low eight bits are stored.
        polarityData [ Constants . oi ( 2 ) ] = ( byte ) polarity;
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 7 ) , polarityData , node);
        LockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
    }

    protected override void WriteFadeCommand ( int fadeOnTime , int switchOffDelayTime , int fadeOffTime ,
                                               NetworkNode node ) {
        UnlockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
        byte [ ] fadeOnData = new byte [ Constants . oi ( 0 ) ];
        fadeOnData [ Constants . oi ( 2 ) ] = ( byte ) fadeOnTime;
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 22 ) , fadeOnData , node);
        // The delay is written as two big-endian bytes at the address from which the base callback
        // rebuilds it.
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 23 ) ,
            Conversion . ToBigEndianByteArray (( ushort ) switchOffDelayTime) , node);
        byte [ ] fadeOffData = new byte [ Constants . oi ( 0 ) ];
        fadeOffData [ Constants . oi ( 2 ) ] = ( byte ) fadeOffTime;
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 24 ) , fadeOffData , node);
        LockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
    }

    /// <summary>
    /// Follows the same unlock, write, lock order as the other writes, storing the flag as a single
    /// byte.
    /// </summary>
    protected override void WriteEnableEntry ( bool enabled , NetworkNode node ) {
        UnlockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
        byte [ ] enabledData = new byte [ Constants . oi ( 0 ) ];
        enabledData [ Constants . oi ( 2 ) ] = Conversion . ToByte ( enabled);
        WriteMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 25 ) , enabledData , node) ;
        LockMemoryBank (( ushort ) Constants . oi ( 9 ) , node);
    }

    protected override void ReadEnableEntry ( NetworkNode node ) {
        ReadMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 25 ) ,
            ( byte ) Constants . oi ( 0 ) , OnSwitchBankReceived , node);
    }

    protected override void ReadLevelSettings ( NetworkNode node ) {
        ReadMemoryBank (( ushort ) Constants . oi ( 26 ) , ( byte ) Constants . oi ( 1 ) ,
            ( byte ) Constants . oi ( 0 ) , OnLevelSettingReceived , node);
    }

    protected override void OnSwitchBankReceived ( CommunicationMessage message ) {
        // Convert.ToBoolean on a byte yields true for any nonzero value, so only zero reads as
        // disabled.
        AppendEnabledRow(Convert . ToBoolean (message . Data [ Constants . oi ( 2 ) ]));
    }

    protected void OnLevelSettingReceived ( CommunicationMessage message ) {
        ee( (int) message . Data [ Constants . oi ( 2 ) ]);
    }
}
