/*
 * Reads and writes a line switch's three fade settings (fade-on time, switch-off delay, fade-off
 * time) through queued device actions. A read clears the shared table and queues three memory-bank
 * reads that all report to one callback. That callback caches each reply in a field and adds a
 * table row only when the third address arrives, so the row combines values from separate replies.
 * A write range-checks each value before queuing a command that packs all three into one byte
 * array.
 */
using System;
using Class = Utility.FeatureSet.LineSwitch;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;

internal class FadeSettingsFeature : LineSwitchDevice {

    /// <summary>
    /// These fields carry values between separate read replies and are never reset, so a row can
    /// include a value left from an earlier read.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    /// <summary>
    /// The table gets three int columns and is registered in FeatureData under Class.FadeValues,
    /// which the read callbacks and QueueFadeRead look up later.
    /// </summary>
    public FadeSettingsFeature ( ICommunicationManager commManager ) : base(commManager) {
        DataTable fadeValues = new DataTable (Class . FadeValues);
        fadeValues.Columns.Add (Strings . of ( 23323 ) , typeof (int));
        fadeValues.Columns.Add (Strings . of ( 23312 ) , typeof (int));
        fadeValues.Columns.Add (Strings . of ( 23311 ) , typeof (int));
        FeatureData.Add (Class . FadeValues , fadeValues);
    }

    /// <summary>
    /// Lists the one bank that ReadFadeSettings reads from.
    /// </summary>
    public override List<ushort> UsedMemoryBanks ( ) {
        return new List<ushort> {
            (ushort) Constants . oi ( 9 )
        };
    }

    /// <summary>
    /// The switch-off delay is split into two bytes by a shift and a mask, while each fade time is
    /// cast straight to a byte, keeping only its low eight bits. Subclasses may override this to
    /// write the bank directly instead of sending one command.
    /// </summary>
    protected virtual void WriteFadeCommand ( int fadeOnTime , int switchOffDelayTime , int fadeOffTime , NetworkNode node ) {
        byte [ ] addrArr = new byte [ Constants . oi ( 12 ) ];
        addrArr [ Constants . oi ( 2 ) ] = ( byte ) fadeOffTime;
        addrArr [ Constants . oi ( 0 ) ] = ( byte )
            ( switchOffDelayTime >> Constants . oi ( 7 ) & Constants . oi ( 13 ) );
        addrArr [ Constants . oi ( 3 ) ] = ( byte )
            ( switchOffDelayTime & Constants . oi ( 13 ) );
        addrArr [ Constants . oi ( 4 ) ] = ( byte ) fadeOnTime;
        addrArr [ Constants . oi ( 1 ) ] = ( byte ) Constants . oi ( 0 );
        WriteCommandEntry (( ushort ) Constants . oi ( 14 ) ,
            ( byte ) Constants . oi ( 21 ) , addrArr , node , Constants . oi ( 0 ) != 0 );
    }

    /// <summary>
    /// The three reads are queued in order and share one callback, which tells the replies apart
    /// only by their address.
    /// </summary>
    private void ReadFadeSettings ( NetworkNode node ) {
        ReadMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 22 ) ,
            ( byte ) Constants . oi ( 0 ) , OnFadeSettingReceived , node );
        ReadMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 23 ) ,
            ( byte ) Constants . oi ( 3 ) , OnFadeSettingReceived , node );
        ReadMemoryBank (( ushort ) Constants . oi ( 9 ) , ( byte ) Constants . oi ( 24 ) ,
            ( byte ) Constants . oi ( 0 ) , OnFadeSettingReceived , node );
    }

    /// <summary>
    /// Replies with any other address are ignored.
    /// </summary>
    private void OnFadeSettingReceived ( CommunicationMessage message ) {
        if ( message . Addr == Constants . oi ( 22 ) ) {
            _fadeOnTime = message . Data [ Constants . oi ( 2 ) ];
        } else if ( message . Addr == Constants . oi ( 23 ) ) {
            // The delay is rebuilt from two data bytes by shifting one left and adding the other.
            _switchOffDelayTime = ( message . Data [ Constants . oi ( 2 ) ] << Constants . oi ( 7 ) ) +
                                  message . Data [ Constants . oi ( 0 ) ];
        } else if ( message . Addr == Constants . oi ( 24 ) ) {
            _fadeOffTime = message . Data [ Constants . oi ( 2 ) ];
            // The row is added only on this reply, using whatever the two other fields hold at
            // that moment.
            AddFadeRow (_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    private void AddFadeRow ( int fadeOnTime , int switchOffDelayTime , int fadeOffTime ) {
        // FeatureData[Class.FadeValues] must already exist, which the constructor ensures.
        DataRowCollection dataRows = FeatureData [ Class . FadeValues ] . Rows;
        object [ ] values = new object [ Constants . oi ( 4 ) ];
        values [ Constants . oi ( 2 ) ] = fadeOnTime;
        values [ Constants . oi ( 0 ) ] = switchOffDelayTime;
        values [ Constants . oi ( 3 ) ] = fadeOffTime;
        dataRows . Add (values);
    }

    internal void QueueFadeRead ( NetworkNode node ) {
        // Clearing first means the table holds only rows from this read once the callbacks finish.
        FeatureData [ Class . FadeValues ] . Clear ( );
        QueueAction (() => ReadFadeSettings ( node ) , Class . FadeValues , ( ReadWriteStatus ) Constants . oi ( 3 ) , node );
    }

    /// <summary>
    /// Checks run on the caller's thread, so an out-of-range value throws ArgumentException and
    /// nothing is queued.
    /// </summary>
    internal void QueueFadeWrite ( int fadeOnTime , int switchOffDelayTime , int fadeOffTime , NetworkNode node ) {
        // Range Check
        if ( fadeOnTime < Constants . oi ( 2 ) || fadeOnTime > Constants . oi ( 19 ) )
            throw new ArgumentException (string . Format (FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
                                                          Strings . of ( 23397 ) , Strings . of ( 23408 )));
        if ( switchOffDelayTime < Constants . oi ( 2 ) || switchOffDelayTime > Constants . oi ( 20 ) )
            throw new ArgumentException (string . Format (FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
                                                          Strings . of ( 23369 ) , Strings . of ( 23379 )));
        // Fade-off uses the same bounds and the same range text as fade-on.
        if ( fadeOffTime < Constants . oi ( 2 ) || fadeOffTime > Constants . oi ( 19 ) )
            throw new ArgumentException (string . Format (FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
                                                          Strings . of ( 23466 ) , Strings . of ( 23408 )));

        // The lambda captures the validated arguments, which are used when the queued action runs.
        QueueAction ( () => WriteFadeCommand ( fadeOnTime , switchOffDelayTime , fadeOffTime , node ) , Class . FadeValues ,
            ( ReadWriteStatus ) Constants . oi ( 1 ) , node );
    }
}
