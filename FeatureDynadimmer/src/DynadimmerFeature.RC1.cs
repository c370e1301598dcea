using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using CommLayer;
using CommLayerInterface;
using CommLayerInterface.SetDataStructure;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.Helper;
using FeatureGenerics.XmlClasses;
using NetworkLayout;
using Utility;

internal class DynadimScenesFeature : DynadimmerFeature
{
  internal DynadimScenesFeature( ICommunicationManager commManager ) : base( commManager )
  {
    var Scenes = this.FeatureData[FeatureSet.Dynadim.Scenes];
    // Adds an extra Int32 column to the shared Scenes table; rows added in AppendSceneRows fill it
    // last.
    Scenes.Columns.Add( feagTextAndLabels.DYN_D_VALUE_LABEL, typeof( Int32 ) );
    this.FeatureData[FeatureSet.Dynadim.Scenes] = Scenes;
  }

  /// <summary>
  /// Clears the scenes in FeatureData and queues reading the scenes from the device
  /// </summary>
  /// <param name="node">Node to access</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed for this device</param>
  public void RequestScenes( NetworkNode node, int maxNumberOfScenes )
  {
    this.FeatureData[FeatureSet.Dynadim.Scenes].Clear();
    // The rows are cleared at once, while the read itself runs later through the action queue.
    this.QueueAction( () => this.WriteScenes( node, maxNumberOfScenes ) , FeatureSet.Dynadim.Scenes , ReadWriteStatus.Identify , node );
  }

  /// <summary>
  /// Starts a new scene list and reads the scene slots from the device
  /// </summary>
  /// <param name="node">Node to access</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed for this device</param>
  protected override void WriteScenes( NetworkNode node, int maxNumberOfScenes )
  {
    // A fresh list is created per read so parsed scenes are not appended to those of an earlier
    // read.
    this._scenes = new List<DynadimScriptScene>();
    this.ReadSceneSlots( node, maxNumberOfScenes );
  }

  /// <summary>
  /// Reads the memory bank holding all scenes of the device
  /// </summary>
  /// <param name="node">Node to access</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed for this device</param>
  protected override void ReadSceneBank( NetworkNode node, int maxNumberOfScenes )
  {
    // The read length is cast to a byte, so the scene bytes for SceneCount scenes must not exceed
    // 255.
    this.ReadMemoryBank( FeatureSet.Dynadim.RC1.ScenesMemoryBankID, FeatureSet.Dynadim.RC1.ScenesAddressOffset, ( byte )( FeatureSet.Dynadim.Scenes_bytes_per_scene * this.SceneCount ) , ( message ) => this.HandleSceneMessage( message, maxNumberOfScenes ) , node );
  }

  /// <summary>
  /// Writes a Dynadim scene to the device (addressed by scene number)
  /// </summary>
  /// <param name="scene">DynadimScriptScene containing the values to write</param>
  /// <param name="sceneNumber">Index of the scene to be written</param>
  /// <param name="node">Node to write to</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed by this device</param>
  public override void WriteSceneEntry( DynadimScriptScene scene , int sceneNumber , NetworkNode node , int maxNumberOfScenes )
  {
    // The address is cast to a byte, so an offset past 255 wraps around; scene slots must fit in
    // the first 256 bytes of the bank.
    var address = (byte)( FeatureSet.Dynadim.RC1.ScenesAddressOffset + sceneNumber * FeatureSet.Dynadim.Scenes_bytes_per_scene );

    var data = new byte[FeatureSet.Dynadim.Scenes_bytes_per_scene];
    data[FeatureSet.Dynadim.RC1.HourIndex] = ( byte )( ( scene.Hour ) & 0xFF );
    data[FeatureSet.Dynadim.RC1.MinuteIndex] = ( byte )( ( scene.Minute ) & 0xFF );
    data[FeatureSet.Dynadim.RC1.DimLevelIndex] = ( byte )( ( scene.DimLevel ) & 0xFF );
    // Fade and CCT are stored as 16-bit values, high byte first; a fade of 300 is written as 0x01,
    // 0x2C. Hour, minute and dim level keep only their low byte.
    data[FeatureSet.Dynadim.RC1.FadeHighIndex] = ( byte )( ( scene.Fade >> 8 ) & 0xFF );
    data[FeatureSet.Dynadim.RC1.FadeLowIndex] = ( byte )( ( scene.Fade ) & 0xFF );
    data[FeatureSet.Dynadim.RC1.CCTHighIndex] = ( byte )( ( scene.Cct >> 8 ) & 0xFF );
    data[FeatureSet.Dynadim.RC1.CCTLowIndex] = ( byte )( ( scene.Cct ) & 0xFF );

    this.WriteMemoryBank( FeatureSet.Dynadim.RC1.ScenesMemoryBankID , address , data , node );
  }

  /// <summary>
  /// Queues writing the scenes in a list to the device
  /// </summary>
  /// <param name="scenes">List of scenes to write to device</param>
  /// <param name="node">Node to write to</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed for this device</param>
  public override void WriteScenes( List<DynadimScriptScene> scenes , NetworkNode node , int maxNumberOfScenes )
  {
    this.QueueAction( () => this.WriteSceneList( scenes , node , maxNumberOfScenes ) , FeatureSet.Dynadim.Scenes , ReadWriteStatus.Write , node );
  }

  /// <summary>
  /// Validates the scenes, writes the number of scenes, pads the list with unused scenes,
  /// and writes the scenes sorted by time to the device.
  /// </summary>
  /// <param name="scenes">List of scenes to write to device</param>
  /// <param name="node">Node to write to</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes allowed for this device</param>
  protected override void WriteSceneList( List<DynadimScriptScene> scenes , NetworkNode node , int maxNumberOfScenes )
  {
    foreach ( var scene in scenes )
    {
      this.ValidateScene2( scene );
    }

    // The bank is unlocked before the first write and locked again only after the last scene. If
    // validation throws, nothing is written because validation runs before the unlock; an
    // exception later leaves the bank unlocked.
    this.UnlockMemoryBank( FeatureSet.Dynadim.RC1.ScenesMemoryBankID , node );

    // The count is taken before padding, so the device records only the caller's scenes, not the
    // unused padding slots.
    var readIndex = scenes.Count;
    this.WriteNumberOfScenes( readIndex , node );

    // Lists shorter than the minimum are padded with unused scenes so every required slot is
    // overwritten; lists at or above the minimum get no padding.
    for ( ; readIndex < FeatureSet.Dynadim.RC1.MinNumberOfScenes; readIndex++ )
    {
      // The caller's list is modified here, so the padding scenes remain in it after the call.
      scenes.Add( new DynadimScriptScene( 0 , feagDeviceSpecificsAndFeatureProperties.DynadimLumMaxValue , FeatureSet.Dynadim.RC1.UnusedSceneTime , FeatureSet.Dynadim.RC1.UnusedSceneTime , feagDeviceSpecificsAndFeatureProperties.DynadimCctDefaultValue , 0 ) );
    }

    this.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
    // Slots are written in time order, so slot numbers follow the caller's order only when the
    // list is already sorted. Padding scenes sort by the unused time marker, which sets where they
    // land among real scenes.
    var listed = scenes.OrderBy( x => x.Hour ).ThenBy( x => x.Minute ).ToList();
    for ( var i = 0 ; i < listed.Count ; i++ )
    {
      var index = i;
      this.ApplyScene( listed[ index ] , index , node , maxNumberOfScenes );
    }
    this.LockMemoryBank( FeatureSet.Dynadim.RC1.ScenesMemoryBankID , node );
  }

  /// <summary>
  /// Writes the number of scenes to the device
  /// </summary>
  /// <param name="scenesCount">Number of scenes</param>
  /// <param name="node">Node to write to</param>
  private void WriteNumberOfScenes( Int32 scenesCount , NetworkNode node )
  {
    var data = new byte[FeatureSet.Dynadim.RC1.NumberOfScenesLength];
    // The count is truncated to one byte, so counts above 255 are not stored as given.
    data[FeatureSet.Dynadim.RC1.NumberOfScenesIndex_Value] = ( Byte )scenesCount;

    this.WriteMemoryBank( FeatureSet.Dynadim.RC1.ScenesMemoryBankID , FeatureSet.Dynadim.RC1.NumberOfScenesAddressOffset , data , node );
  }

  /// <summary>
  /// Updates the scene list when a read action on the device is complete.
  /// Scenes are only taken over when the number of scenes does not exceed the maximum.
  /// </summary>
  /// <param name="message">Response of the Read Action</param>
  /// <param name="maxNumberOfScenes">Maximum number of scenes</param>
  protected override void HandleSceneMessage( CommLayerInterface.CommunicationMessage message , int maxNumberOfScenes )
  {
    // If the count read from the device exceeds the maximum, no scenes are parsed. Rows are still
    // appended from the list, marked invalid.
    var configurationValid = !( this.SceneCount > maxNumberOfScenes );
    if ( configurationValid )
    {
      var scenePointer = 0;
      // Slots are laid out back to back, each Scenes_bytes_per_scene long, and scenePointer
      // advances by that amount per slot even when a slot is skipped.
      for ( var sceneNumber = 0 ; sceneNumber < this.SceneCount ; sceneNumber++ )
      {
        int sceneHour = message.Data[scenePointer + FeatureSet.Dynadim.RC1.HourIndex];
        int sceneMinutes = message.Data[scenePointer + FeatureSet.Dynadim.RC1.MinuteIndex];
        int sceneDimLevel = message.Data[scenePointer + FeatureSet.Dynadim.RC1.DimLevelIndex];
        // Inverse of the write layout: high byte shifted by 8 plus low byte, so 0x01, 0x2C reads
        // back as 300.
        int sceneFade = ( message.Data[scenePointer + FeatureSet.Dynadim.RC1.FadeHighIndex] << 8 ) + message.Data[scenePointer + FeatureSet.Dynadim.RC1.FadeLowIndex];
        int sceneCCT = ( message.Data[scenePointer + FeatureSet.Dynadim.RC1.CCTHighIndex] << 8 ) + message.Data[scenePointer + FeatureSet.Dynadim.RC1.CCTLowIndex];

        // unused scene slots are skipped
        if ( sceneHour != FeatureSet.Dynadim.RC1.UnusedSceneTime && sceneMinutes != FeatureSet.Dynadim.RC1.UnusedSceneTime )
        {
          // The slot number is kept as the scene's index, so skipped slots leave gaps in the
          // numbering.
          DynadimScriptScene scene = new DynadimScriptScene( sceneFade , sceneDimLevel , sceneHour , sceneMinutes , sceneCCT , sceneNumber );
          this._scenes.Add( scene );
        }

        scenePointer += FeatureSet.Dynadim.Scenes_bytes_per_scene;
      }
    }

    this.AppendSceneRows( this._scenes , configurationValid );
  }

  /// <summary>
  /// Writes the items in the scenes list to FeatureData
  /// </summary>
  /// <param name="scenes">Scene list</param>
  /// <param name="configurationValid">true if the number of scenes does not exceed the maximum</param>
  public void AppendSceneRows( List<DynadimScriptScene> scenes , Boolean configurationValid )
  {
    foreach ( var scene in scenes )
    {
      // Argument order must match the column order of the Scenes table, which ends with the column
      // added in the constructor.
      this.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add( scene.Fade , scene.DimLevel , scene.Hour , scene.Minute , configurationValid , scene.Cct );
    }
  }

  /// <summary>
  /// Verifies that the scene values are within their ranges
  /// </summary>
  /// <param name="scene">Scene to verify</param>
  protected void ValidateScene2( DynadimScriptScene scene )
  {
    if ( scene.Fade < (UInt16)CommConstants.FormatDataType_Min_UInt16
      || scene.Fade > (UInt16)feagDeviceSpecificsAndFeatureProperties.DynadimFadeMaxValue )
    {
      throw new System.ArgumentException( string.Format(
      FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
        feagTextAndLabels.DYN_S_FADE_TIME_LABEL , feagDeviceSpecificsAndFeatureProperties.DynadimFadeMaxValue ) );
    }

    if ( scene.DimLevel < (byte)feagDeviceSpecificsAndFeatureProperties.DynadimLumMinValue
      || scene.DimLevel > (byte)feagDeviceSpecificsAndFeatureProperties.DynadimLumMaxValue )
    {
      throw new System.ArgumentException( string.Format(
        FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
        feagTextAndLabels.DYN_S_DLVR_LABEL , feagDeviceSpecificsAndFeatureProperties.DynadimLumMaxValue ) );
    }

    if ( scene.Hour > feagDeviceSpecificsAndFeatureProperties.DynadimHourMaxValue
      || scene.Hour < CommConstants.FormatDataType_Min_Byte )
    {
      throw new System.ArgumentException( string.Format(
        FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
        feagTextAndLabels.GEN_HOURS_LABEL , feagDeviceSpecificsAndFeatureProperties.DynadimHourMaxValue ) );
    }

    if ( scene.Minute > feagDeviceSpecificsAndFeatureProperties.DynadimMinuteMaxValue
      || scene.Minute < CommConstants.FormatDataType_Min_Byte )
    {
      throw new System.ArgumentException( string.Format(
        FeatureGenericStrings.Script_FeatureValueNotWithinRange ,
        feagTextAndLabels.GEN_MINUTES_LABEL , feagDeviceSpecificsAndFeatureProperties.DynadimMinuteMaxValue ) );
    }
  }
}
