/*
 * Reads and writes a node's dimming-script configuration as raw bytes in one memory bank, reached
 * through the base class's memory-bank calls. Writes go straight to fixed offsets, and only the
 * enabled flag is wrapped in unlock and lock. Reads are asynchronous: each request names a
 * callback that runs when the reply arrives. FetchDynadimScript reads the scene count, and
 * HandleSceneCount queues a config read and one read per scene. Each scene reply adds to the
 * shared Scenes list and SceneIndex counter. When the counter reaches ExpectedSceneCount, the
 * collected scenes and ValidationPassed are handed to HandleAllScenesPopulated.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using Utility;
using CommLayer;


internal class DynadimmerFeature : DynadimScriptHandler
{
    internal DynadimmerFeature(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteEnabledState(bool enabled, NetworkLayout.NetworkNode node) 
    {
        //Unlock the memory bank:
        UnlockMemoryBank ( (ushort)ByteConstants.oo ( 26 ), node );

        //Write memory:
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 3 ), new byte[] {Convert.ToByte ( enabled )}, node );

        //Lock the memory bank: 
        LockMemoryBank ( (ushort)ByteConstants.oo ( 26 ), node );
    }

    protected override void RequestStatus ( NetworkLayout.NetworkNode node )
    {
        // Reads back the one byte that WriteEnabledState writes, and passes the reply to
        // ReadEnabledState.
        ReadMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 3 ), 1, ReadEnabledState, node );
    }

    #region Sunrise And Set

    protected override void WriteMidnightOffset ( int midnightLine, bool timeReference, bool overrideEnabled, NetworkLayout.NetworkNode node )
    {
        //Send Midnight line: 
        byte[] bytes = Conversion.ToBigEndianByteArray ( (ushort)midnightLine );

        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 17 ), bytes, node );

        // Bit 0 is set when timeReference is true. The oo(2) flag is added only when override is
        // disabled, so the sense is inverted. With timeReference true and overrideEnabled false,
        // the byte is 1 plus that flag.
        var dataByte = ( timeReference ? 1 : 0 ) + ( overrideEnabled ? 0 : ByteConstants.oo ( 2 ) );

        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 15 ), new[] { (byte)dataByte }, node );
    }

    #endregion

    #region Dimmer Script

    protected override void WriteSceneCount ( int scenesCount, NetworkLayout.NetworkNode node )
    {
        // Counts above 255 wrap in the byte cast.
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 14 ), new[] { (byte)scenesCount }, node );
    }

    protected override void WriteSceneEntry ( DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node )
    {
        //Get address with offset:
        int baseAddress = ByteConstants.oo ( 27 ) + sceneNumber * ByteConstants.oo ( 17 );

        //Write Hour:
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)baseAddress, new[] { (byte)scene.Hour }, node );

        //Write Minute
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)(baseAddress + 1), new[] { (byte)scene.Minute }, node );

        //Write Light:
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)(baseAddress + ByteConstants.oo ( 2 )), new[] { (byte)scene.DimLevel }, node );

        //Write Fade: 
        WriteMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)(baseAddress + ByteConstants.oo ( 7 )), Conversion.ToBigEndianByteArray ( (ushort)scene.Fade ), node );
    }

    protected override void FetchDynadimScript ( NetworkLayout.NetworkNode node )
    {
        // The node is captured so that HandleSceneCount can queue the later reads for the same
        // node.
        ReadMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 14 ), 1, message => HandleSceneCount ( message, node ), node );
    }

    protected override void FetchFeatureConfig ( NetworkLayout.NetworkNode node )
    {
        ReadMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 17 ), (byte)ByteConstants.oo ( 2 ), ValidateFlag, node );
        ReadMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)ByteConstants.oo ( 15 ), 1, ReadFeatureConfig, node );
    }

    protected override void ReadSceneEntry ( int sceneIndex, NetworkLayout.NetworkNode node )
    {
        int address = ByteConstants.oo ( 27 ) + sceneIndex * ByteConstants.oo ( 17 );

        // Reads one whole scene block. The reply's Addr later gives back the scene index.
        ReadMemoryBank ( (ushort)ByteConstants.oo ( 26 ), (byte)address, (byte)ByteConstants.oo ( 17 ), ReadDynadimScriptScene, node );
    }

    #endregion

    #region Private Methods

    void ReadEnabledState ( CommunicationMessage message )
    {
        // Any nonzero byte counts as enabled.
        HandleEnabledState ( message.Data[0] > 0 );
    }

    void ReadFeatureConfig ( CommunicationMessage message )
    {
        //Check Dymadim once:
        bool dymadimModuleEnabled = Convert.ToBoolean ( message.Data[0] & 1 );
        //Is cyled enabled based on bit-field
        bool cycleEnabled = Convert.ToBoolean ( message.Data[0] & ByteConstants.oo ( 2 ) );

        //Save values:
        ValidationPassed = ValidationPassed && ( !dymadimModuleEnabled && cycleEnabled );
    }

    void ReadDynadimScriptScene ( CommunicationMessage message )
    {
        // SceneIndex counts the replies received so far. The scene's real position comes from the
        // reply address below.
        int currentIndex = SceneIndex;
        SceneIndex = currentIndex + 1;

        //Get index of the Dynadim scene based on the starting address of it:
        int sceneIndex = ( message.Addr - ByteConstants.oo ( 27 ) ) / ByteConstants.oo ( 17 );

        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[ByteConstants.oo ( 2 )];
        int fade = ( message.Data[ByteConstants.oo ( 7 )] << ByteConstants.oo ( 14 ) ) + message.Data[ByteConstants.oo ( 3 )];

        //Create a dynadim script scene: 
        Scenes.Add ( new DynadimScriptScene ( fade, dimLevel, hour, minute, sceneIndex ) );

        // With an expected count of zero, no scene reads are queued, so this check never runs.
        if ( SceneIndex == ExpectedSceneCount )
        {
            HandleAllScenesPopulated ( Scenes, ValidationPassed );
        }
    }

    void HandleSceneCount ( CommunicationMessage message, NetworkLayout.NetworkNode node )
    {
        ExpectedSceneCount = (int)message.Data[0];

        // Counts above this limit stop here, and nothing is queued.
        if ( ExpectedSceneCount > ByteConstants.oo ( 2 ) )
            return;

        List<Action> list = new List<Action> ();

        // The config read goes into the list ahead of every scene read.
        list.Add ( () => FetchFeatureConfig ( node ) );

        for ( int sceneIndex = 0; sceneIndex < ExpectedSceneCount; sceneIndex++ )
        {
            // A for-loop variable is shared across iterations, so without this copy every lambda
            // would read the final index.
            int sceneCursor = sceneIndex;                
            list.Add ( () => ReadSceneEntry ( sceneCursor, node ) );
        }

        //Read Dynadim addresses:
        QueueActionsToExistingSubQueue ( 
            list, 
            FeatureSet.LumiStep.Scenes, 
            ReadWriteStatus.Read, 
            node );
    }

    #endregion
}
