/*
 * Reads and writes a dimming feature's settings in a node's memory banks: an enabled flag, a mode
 * byte, a dim level and a table of timed scenes. Reads call ReadMemoryBank with a callback that
 * decodes the reply and passes it to a base-class response method. Writes to UserCustomBank are
 * wrapped in unlock and lock calls. Scene retrieval is a chain: BeginSceneRetrieval resets state,
 * the count read stores SceneCount, and that count sizes the one read of all the entries that
 * follows. Mode changes read the stored mode byte first, so the bit that is not being changed is
 * written back as it was.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureDynadimmer
{
    class DynadimSceneFeature : DynadimOverrideController
    {
        internal DynadimSceneFeature( ICommunicationManager commManager ) : base( commManager )
        { }

        /// <summary>
        /// Holds the scene count read from the node. It sizes the entry read and bounds the parse
        /// loop, and BeginSceneRetrieval resets it to zero.
        /// </summary>
        protected int SceneCount { get; set; }

        private static ushort UserCustomBank { get { return ( ushort ) ConstantProvider.vc( 99 ); } }
        private static ushort MinDimLevelBank { get { return ( ushort ) ConstantProvider.vc( 110 ); } }
        private static byte EnabledAddress { get { return ( byte ) ConstantProvider.vc( 3 ); } }
        private static byte MinDimLevelAddress { get { return ( byte ) ConstantProvider.vc( 3 ); } }
        private static byte DimLevelAddress { get { return ( byte ) ConstantProvider.vc( 4 ); } }
        private static byte ScenesCountAddress { get { return ( byte ) ConstantProvider.vc( 14 ); } }
        private static byte ModesAddress { get { return ( byte ) ConstantProvider.vc( 15 ); } }
        private static byte ScenesAddress { get { return ( byte ) ConstantProvider.vc( 18 ); } }
        private static int SceneSize { get { return ConstantProvider.vc( 4 ); } }
        private static int MaxScenes { get { return ConstantProvider.vc( 4 ); } }
        private static int FadeLowIndex { get { return ConstantProvider.vc( 3 ); } }
        private static int FadeHighIndex { get { return ConstantProvider.vc( 6 ); } }
        private static int ByteMask { get { return ConstantProvider.vc( 90 ); } }
        private static int UnusedSceneValue { get { return ConstantProvider.vc( 105 ); } }

        public override void AddOrRemoveScenes( List<DynadimScriptScene> scenes , NetworkNode node , int maxNumberOfScenes )
        {
            QueueAction( ( ) => SendSortedScenes( scenes , node , maxNumberOfScenes ) , FeatureSet.Dynadim.Scenes , ReadWriteStatus.Write , node );
        }

        public override void QueueTimeBasedActions( bool timeBased , NetworkNode node )
        {
            // Clears any old rows, then queues a read followed by a save. The save reads
            // _overrideModeBuffer when it runs, not when it is queued, so it can keep the override
            // bit loaded by ReadStoredModes and replace only the time-based bit.
            FeatureData[FeatureSet.Dynadim.TimeBased].Clear( );
            List<Action> actions = new List<Action>( );
            actions.Add( ( ) => ReadStoredModes( node ) );
            actions.Add( ( ) => SaveModes( node , timeBased , _overrideModeBuffer ) );
            QueueActions( actions , FeatureSet.Dynadim.TimeBased , ReadWriteStatus.Write , node );
        }

        public override void WriteSceneEntry( DynadimScriptScene scene , int sceneNumber , NetworkNode node , int maxNumberOfScenes )
        {
            // Each scene has a fixed slot of SceneSize bytes after ScenesAddress, so scene n
            // starts at ScenesAddress + n * SceneSize. The cast to byte wraps if that sum passes
            // 255.
            byte sceneAddress = ( byte ) ( ScenesAddress + sceneNumber * SceneSize );
            byte[] value = new byte[SceneSize];
            value[0] = ( byte ) ( scene.Hour & ByteMask );
            value[1] = ( byte ) ( scene.Minute & ByteMask );
            value[2] = ( byte ) ( scene.DimLevel & ByteMask );
            // Fade takes two bytes, high and low, stored at their own indexes. OnScenesRead
            // rebuilds it from the same two indexes.
            value[FadeHighIndex] = ( byte ) ( scene.Fade >> 8 & ByteMask );
            value[FadeLowIndex] = ( byte ) ( scene.Fade & ByteMask );
            WriteMemoryBank( UserCustomBank , sceneAddress , value , node );
        }

        internal override void ApplyOverride( bool overrideEnabled , NetworkNode node )
        {
            // Mirrors QueueTimeBasedActions. The stored modes are read first, so the save keeps
            // the buffered time-based bit and changes only the override bit.
            FeatureData[FeatureSet.Dynadim.Override].Clear( );
            List<Action> actions = new List<Action>( );
            actions.Add( ( ) => ReadStoredModes( node ) );
            actions.Add( ( ) => SaveModes( node , _timeBasedBuffer , overrideEnabled ) );
            QueueActions( actions , FeatureSet.Dynadim.Override , ReadWriteStatus.Write , node );
        }

        protected override void WriteEnabledState( bool enabled , NetworkNode node )
        {
            // The enabled flag is one byte, 1 or 0, written between an unlock and a lock of the
            // bank.
            UnlockMemoryBank( UserCustomBank , node );
            byte[] value = new byte[] { Convert.ToByte( enabled ) };
            WriteMemoryBank( UserCustomBank , EnabledAddress , value , node );
            LockMemoryBank( UserCustomBank , node );
        }

        protected override void ReadEnabledState( NetworkNode node )
        {
            ReadMemoryBank( UserCustomBank , EnabledAddress , ( byte ) 1 , ( CommunicationMessage message ) => OnEnabledRead( message ) , node );
        }

        protected override void ReadSceneHeader( NetworkNode node )
        {
            // Unlike the other reads, this one uses MinDimLevelBank, and it passes the node on to
            // the handler.
            ReadMemoryBank( MinDimLevelBank , MinDimLevelAddress , ( byte ) 1 , ( CommunicationMessage message ) => OnMinDimLevelRead( message , node ) , node );
        }

        protected override void ReadOverrideBank( NetworkNode node )
        {
            ReadMemoryBank( UserCustomBank , ModesAddress , ( byte ) 1 , ( CommunicationMessage message ) => OnOverrideRead( message ) , node );
        }

        protected override void BeginSceneRetrieval( NetworkNode node , int maxNumberOfScenes )
        {
            // Starts a fresh list and count before the chained reads, so entries from an earlier
            // retrieval do not carry over.
            _scenes = new List<DynadimScriptScene>( );
            SceneCount = 0;
            ReadSceneCount( node , maxNumberOfScenes );
        }

        protected override void UnlockMidnightLineInternal( int midnightLine , NetworkNode node )
        {
            UnlockMemoryBank( UserCustomBank , node );
            // Stores the value as two big-endian bytes at DimLevelAddress, the same two bytes that
            // ReadDimLevel reads. For example, 300 (0x012C) is written as { 0x01, 0x2C }.
            byte[] realPasswordResponse = ValueToBytes( ( short ) midnightLine );
            WriteMemoryBank( UserCustomBank , DimLevelAddress , realPasswordResponse , node );
            LockMemoryBank( UserCustomBank , node );
        }

        protected override void ReadSceneEntries( NetworkNode node , int maxNumberOfScenes )
        {
            // Reads every entry in one request, SceneSize * SceneCount bytes long. It depends on
            // SceneCount having been set by ProcessSceneMessage. The length is cast to byte.
            ReadMemoryBank( UserCustomBank , ScenesAddress , ( byte ) ( SceneSize * SceneCount ) , ( CommunicationMessage message ) => OnScenesRead( message , maxNumberOfScenes ) , node );
        }

        protected override void ReadTimeBased( NetworkNode node )
        {
            ReadMemoryBank( UserCustomBank , ModesAddress , ( byte ) 1 , ( CommunicationMessage message ) => OnTimeBasedRead( message ) , node );
        }

        protected override void OnEnabledRead( CommunicationMessage message )
        {
            AppendEnabledRow( Convert.ToBoolean( message.Data[0] ) );
        }

        protected override void ReadDimLevel( NetworkNode node )
        {
            ReadMemoryBank( UserCustomBank , DimLevelAddress , ( byte ) 2 , ( CommunicationMessage message ) => OnDimLevelRead( message ) , node );
        }

        protected override void ReadSceneCount( NetworkNode node , int maxNumberOfScenes )
        {
            ReadMemoryBank( UserCustomBank , ScenesCountAddress , ( byte ) 1 , ( CommunicationMessage message ) => ProcessSceneMessage( message , maxNumberOfScenes ) , node );
        }

        protected override void OnTimeBasedRead( CommunicationMessage message )
        {
            // Bit 0 of the mode byte is the time-based flag.
            ReadTimeBasedResponse( Convert.ToBoolean( message.Data[0] & 1 ) );
        }

        protected override void OnOverrideRead( CommunicationMessage message )
        {
            // Bit 1 is inverted: a clear bit means override is enabled. SaveModes writes 2 when
            // override is disabled.
            StoreOverrideValue( ( message.Data[0] & 2 ) == 0 );
        }

        protected void ProcessSceneMessage( CommunicationMessage message , int maxNumberOfScenes )
        {
            // The first reply byte is the count, and it is kept for ReadSceneEntries and
            // OnScenesRead.
            SceneCount = message.Data[0];
            GetScenesCountResponse( SceneCount );

            List<Action> actions = new List<Action>( );
            actions.Add( ( ) => ReadSceneEntries( message.Node , maxNumberOfScenes ) );

            // The entry read goes into the existing Scenes sub-queue, so it runs as part of the
            // same read sequence that asked for the count.
            QueueActionsToExistingSubQueue( actions , FeatureSet.Dynadim.Scenes , ReadWriteStatus.Read , message.Node );
        }

        protected override void OnScenesRead( CommunicationMessage message , int maxNumberOfScenes )
        {
            // If the node reports more scenes than allowed, no entries are parsed. The list from
            // BeginSceneRetrieval is then passed on with a false state.
            bool scenesState = SceneCount <= maxNumberOfScenes;

            if ( scenesState )
            {
                int offset = 0;

                for ( int i = 0 ; i < SceneCount ; i++ , offset += SceneSize )
                {
                    int hour = message.Data[offset];
                    int minute = message.Data[offset + 1];
                    int dimLevel = message.Data[offset + 2];
                    // Rebuilds the 16-bit fade. For example, a high byte of 1 and a low byte of 44
                    // give 256 + 44 = 300.
                    int fade = ( message.Data[offset + FadeHighIndex] << 8 ) + message.Data[offset + FadeLowIndex];

                    // Slots marked with UnusedSceneValue are skipped. Since i still advances, each
                    // kept scene keeps its slot index as its number.
                    if ( hour == UnusedSceneValue || minute == UnusedSceneValue )
                    {
                        continue;
                    }

                    _scenes.Add( new DynadimScriptScene( fade , dimLevel , hour , minute , i ) );
                }
            }

            ReadScenesResponse( _scenes , scenesState );
        }

        private static byte[] ValueToBytes( short value )
        {
            byte[] bytes = new byte[2];
            // Big-endian: the high byte goes in index 0 and the low byte in index 1.
            bytes[1] = ( byte ) value;
            bytes[0] = ( byte ) ( value >> 8 );
            return bytes;
        }

        private void SaveModes( NetworkNode node , bool timeReference = false , bool overrideEnabled = false )
        {
            // Bit 0 is set for time-based, and bit 1 is set when override is disabled. For
            // example, time-based on with override off gives 1 + 2 = 3.
            int modes = timeReference ? 1 : 0;
            modes += overrideEnabled ? 0 : 2;

            UnlockMemoryBank( UserCustomBank , node );
            WriteMemoryBank( UserCustomBank , ModesAddress , new byte[] { ( byte ) modes } , node );
            LockMemoryBank( UserCustomBank , node );
        }

        private void ReadStoredModes( NetworkNode node )
        {
            ReadMemoryBank( UserCustomBank , ModesAddress , ( byte ) 1 , ( CommunicationMessage message ) => OnStoredModesRead( message ) , node );
        }

        private void OnStoredModesRead( CommunicationMessage message )
        {
            // Ignores replies for any other address, so the buffers change only from a read of the
            // mode byte.
            if ( message.Addr == ModesAddress )
            {
                _timeBasedBuffer = ( message.Data[0] & 1 ) == 1;
                // Uses the same inverted bit-1 rule as OnOverrideRead.
                _overrideModeBuffer = ( message.Data[0] & 2 ) == 0;
            }
        }

        private void WriteScenesCount( int scenesCount , NetworkNode node )
        {
            WriteMemoryBank( UserCustomBank , ScenesCountAddress , new byte[] { ( byte ) scenesCount } , node );
        }

        protected virtual void SendSortedScenes( List<DynadimScriptScene> scenes , NetworkNode node , int maxNumberOfScenes )
        {
            foreach ( DynadimScriptScene scene in scenes )
            {
                // Every scene is validated before the bank is unlocked or written.
                ValidateScene( scene );
            }

            UnlockMemoryBank( UserCustomBank , node );

            // The count written is the caller's real count, taken before padding.
            int scenesCount = scenes.Count;
            WriteScenesCount( scenesCount , node );

            for ( ; scenesCount < MaxScenes ; scenesCount++ )
            {
                // Pads the caller's own list with placeholder scenes until it has MaxScenes
                // entries. Each placeholder has hour and minute set to UnusedSceneValue, so a
                // later read skips those slots.
                scenes.Add( new DynadimScriptScene( 0 , 0 , UnusedSceneValue , UnusedSceneValue ) );
            }

            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear( );

            // Sorts by hour and then minute. Each scene's slot therefore comes from its sorted
            // position, not its order in the input.
            List<DynadimScriptScene> sortedScenes = scenes.OrderBy( x => x.Hour ).ThenBy( x => x.Minute ).ToList( );

            for ( int i = 0 ; i < sortedScenes.Count ; i++ )
            {
                int sceneNumber = i;
                AddOrRemoveScene( sortedScenes[sceneNumber] , sceneNumber , node , maxNumberOfScenes );
            }

            // A single lock follows all the slot writes, matching the one unlock before the count
            // write.
            LockMemoryBank( UserCustomBank , node );
        }

        protected virtual int PadScenes( int scenesCount , List<DynadimScriptScene> scenes )
        {
            // Adds the same placeholder scenes as SendSortedScenes until scenesCount reaches
            // MaxScenes, and returns the padded count. If the count is already at or above
            // MaxScenes, nothing is added.
            while ( scenesCount < MaxScenes )
            {
                scenes.Add( new DynadimScriptScene( 0 , 0 , UnusedSceneValue , UnusedSceneValue ) );
                scenesCount++;
            }

            return scenesCount;
        }
    }
}
