using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.Grouping
{
  /// <summary>
  /// This class represents a Grouping interface port.
  /// </summary>
  internal class Grouping : InterfacePort, IGrouping
  {
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public Grouping(IGroupingOperations groupingOperations)
    {
      this.groupingOperations = groupingOperations;
    }
    #endregion


    #region Public properties

    /// <summary>
    /// This event is triggered when the creation of the controlZoneId has finished.
    /// </summary>
    public event EventHandler<ControlZoneIdEventArgs> ControlZoneIdDefined;


    /// <summary>
    /// This event is triggered when the creation of the controlAreaProfile has finished.
    /// </summary>
    public event EventHandler<ControlAreaProfileEventArgs> ControlAreaProfileDefined;


    /// <summary>
    /// This event is triggered when the controlZoneId of a ControlAreaNode is obtained.
    /// </summary>
    public event EventHandler<ControlZoneIdEventArgs> ControlZoneIdObtained;


    /// <summary>
    /// This event is triggered when the controlAreaProfile of a ZigBeeNode is obtained.
    /// </summary>
    public event EventHandler<ControlAreaProfileEventArgs> ControlAreaProfileObtained;


    /// <summary>
    /// This event is triggered when the node is added into one control zone.
    /// </summary>
    public event EventHandler<ResultEventArgs> AddedToControlZone;


    /// <summary>
    /// This event is triggered when the node is added into one control area.
    /// </summary>
    public event EventHandler<ResultEventArgs> AddedToControlArea;
    #endregion


    #region Public methods

    /// <summary>
    /// This function is called to define zone id value for all lightbulbs of specified network on which user wants to
    /// create a new control zone.
    /// </summary>
    /// <param name="extendedPanId">This parameter gives the extended network ID which will be represented by 64-bit value.</param>
    public void DefineControlZoneId(ulong extendedPanId)
    {
      // The same method serves as both completion callback and failure callback, so any start
      // error is still reported through ControlZoneIdDefined.
      CallSafeOperationStart<GroupIdCreatedEventArgs>(
        () => groupingOperations.StartCreateGroupIdOperation(extendedPanId,
          GROUPIDCOUNT_FOR_CONTROLZONE,
          OnControlZoneIdDefined),
        OnControlZoneIdDefined);
    }


    /// <summary>
    /// This function is called to define control area profile (full of three group id value) for all lightbulbs of specified
    /// network on which user wants to create and use the control area. As a result, the user will receive a struct which
    /// contains zone id value, switch id value and sensor id value for creating a control area profile.
    /// </summary>
    /// <param name="extendedPanId">This parameter gives the extended network ID which will be represented by 64-bit value.</param>
    public void DefineControlAreaProfile(ulong extendedPanId)
    {
      // Requests three group ids, consumed in order as zone, switch and sensor by
      // OnControlAreaProfileDefined.
      CallSafeOperationStart<GroupIdCreatedEventArgs>(
        () => groupingOperations.StartCreateGroupIdOperation(extendedPanId,
          GROUPIDCOUNT_FOR_CONTROLAREA,
          OnControlAreaProfileDefined),
        OnControlAreaProfileDefined);
    }


    /// <summary>
    /// This function is called to obtain zone id value of the control area node.
    /// </summary>
    /// <param name="controlAreaNode">The control area node on which obtains the zone id.</param>
    /// <param name="controlZoneKind">
    /// The specific Zone Id value "controlZoneKind" is give.
    /// This function can return ZoneId value 4, 5, 6, 7, 8, if controlZoneKind is user_defined_zone,
    /// return 1 of ZoneId, if controlZoneKind is primary_zone, return 2 of ZoneId, if controlZoneKind is 
    /// secondary_zone, return both 1 and 2, if controlZoneKind is all_zones.
    /// </param>
    public void ObtainControlZoneId(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind)
    {
      // As with the define calls, start failures are routed to the same handler that reports the
      // result.
      CallSafeOperationStart<ControlZoneIdEventArgs>(
        () => groupingOperations.StartObtainControlZoneIdOperation(controlAreaNode, controlZoneKind, OnControlZoneIdObtained),
        OnControlZoneIdObtained);
    }


    /// <summary>
    /// This function is called to obtain Control Area Profile of a light.
    /// </summary>
    /// <param name="zigBeeNode">The light's address.</param>
    public void ObtainControlAreaProfile(ZigBeeNode zigBeeNode)
    {
      CallSafeOperationStart<ControlAreaProfileEventArgs>(
        () => groupingOperations.StartObtainControlAreaProfileOperation(zigBeeNode, OnControlAreaProfileObtained),
        OnControlAreaProfileObtained);
    }
    
    /// <summary>
    /// This function is called to add node to a user defined control zone
    /// </summary>
    /// <param name="controlAreaNode">The control area node to be added.</param>
    /// <param name="controlZoneKind">
    /// The specific Zone Id of a node to be added.
    /// This function can add a node to ZoneId 4, 5, 6, 7, 8, if controlZoneKind is user_defined_zone,
    /// For primary_zone is 1, for secondary_zone is 2, for all_zones is not supported.
    /// </param>
    /// <param name="controlZoneId">The control zone ID of a node to be added</param>
    public void AddToControlZone(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, ushort controlZoneId)
    {
      CallSafeOperationStart<ResultEventArgs>(
        () => groupingOperations.StartAddToControlZoneOperation(controlAreaNode, controlZoneKind, controlZoneId, OnAddedToControlZone),
        OnAddedToControlZone);
    }


    /// <summary>
    /// This function is called to use one node as one of control areas
    /// </summary>
    /// <param name="zigBeeNode">The node address that will be used as a control area.</param>
    /// <param name="controlAreaProfile">The control area profile to which this node will be added to.</param>
    public void AddToControlArea(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile)
    {
      CallSafeOperationStart<ResultEventArgs>(
        () => groupingOperations.StartAddToControlAreaOperation(zigBeeNode, controlAreaProfile, OnAddedToControlArea),
        OnAddedToControlArea);
    }
    #endregion


    #region Private methods

    /// <summary>
    /// Helper function posting an event for defineControlZoneId method.
    /// </summary>
    private void OnControlZoneIdDefined(object sender, GroupIdCreatedEventArgs e)
    {
      // Zero is reported when no id came back, typically alongside a non-success error code.
      ushort controlZoneId = 0;
      if (e.groupIdList.Count > 0)
      {
        controlZoneId = e.groupIdList[0];
      }
      var args = new ControlZoneIdEventArgs(controlZoneId, e.Errorcode);
      EventHandler<ControlZoneIdEventArgs> handler = ControlZoneIdDefined;
      if (handler != null)
      {
        // Listeners run asynchronously, so they are not on the operation's thread and may run
        // after this method returns.
        BeginAsyncEventHandlerInvoke(handler, args);
      }
    }


    /// <summary>
    /// Helper function posting an event for defineControlAreaProfile method.
    /// </summary>
    private void OnControlAreaProfileDefined(object sender, GroupIdCreatedEventArgs e)
    {
      // All three ids stay zero unless at least three were returned; a partial list is discarded
      // entirely.
      ushort zoneId = 0;
      ushort switchId = 0;
      ushort sensorId = 0;
      if (e.groupIdList.Count > 2)
      {
        zoneId = e.groupIdList[0];
        switchId = e.groupIdList[1];
        sensorId = e.groupIdList[2];
      }
      // Order matters: index 0 is zone, 1 is switch, 2 is sensor.
      ControlAreaProfile controlAreaProfile = new ControlAreaProfile(zoneId, switchId, sensorId);
      var args = new ControlAreaProfileEventArgs(controlAreaProfile, e.Errorcode);
      EventHandler<ControlAreaProfileEventArgs> handler = ControlAreaProfileDefined;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, args);
      }
    }


    /// <summary>
    /// Helper function posting an event for obtainControlZoneId method.
    /// </summary>
    private void OnControlZoneIdObtained(object sender, ControlZoneIdEventArgs e)
    {
      // Copying the delegate to a local first avoids a race where the last subscriber detaches
      // between the null check and the call.
      EventHandler<ControlZoneIdEventArgs> handler = ControlZoneIdObtained;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }


    /// <summary>
    /// Helper function posting an event for obtainControlAreaProfile method.
    /// </summary>
    private void OnControlAreaProfileObtained(object sender, ControlAreaProfileEventArgs e)
    {
      EventHandler<ControlAreaProfileEventArgs> handler = ControlAreaProfileObtained;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }


    /// <summary>
    /// Helper function posting an event for AddToControlZone method.
    /// </summary>
    private void OnAddedToControlZone(object sender, ResultEventArgs e)
    {
      EventHandler<ResultEventArgs> handler = AddedToControlZone;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }


    /// <summary>
    /// Helper function posting an event for AddToControlArea function.
    /// </summary>
    private void OnAddedToControlArea(object sender, ResultEventArgs e)
    {
      EventHandler<ResultEventArgs> handler = AddedToControlArea;
      if (handler != null)
      {
        BeginAsyncEventHandlerInvoke(handler, e);
      }
    }
    #endregion


    #region Data

    /// <summary>
    /// These counts fix how many group ids each define request asks for; the profile handler relies
    /// on the count of three.
    /// </summary>
    private const byte GROUPIDCOUNT_FOR_CONTROLZONE = 1;
    private const byte GROUPIDCOUNT_FOR_CONTROLAREA = 3;
    private readonly IGroupingOperations groupingOperations;
    #endregion
  }
}
