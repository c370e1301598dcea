/*
 * Runs a traceability programming session or log read through a TraceabilityFacade, and turns the
 * facade's stored data into form records. RunProgrammingSession keeps the session parameters in
 * fields, builds a new facade and starts the session. When the session-started event fires, the
 * handler either reports the result at once or starts a verification that reuses the same fields,
 * then reports in Verify mode. Each event handler unsubscribes itself on its first call, so one
 * request gives one report. FormData reads the current facade, so one of the two entry methods
 * must have run first.
 */
using CommLayer;
using FeaturesHandler;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Traceability;
using Utility;

internal class TraceabilityHandler : TraceabilitySessionBase
{
  private const string EXPERT_PREFIX = "e";

  private long _userId;

  private int _programmerType;

  private int _interfaceType;

  private SimpleVersion _programmerVersion;

  private int _timeStamp;

  private TraceabilityFacade _facade;

  private NetworkNode _node;

  private bool _reversedSearch;

  private bool _verifySessionData;

  /// <summary>
  /// Rebuilt on every read from the facade's current data, and throws while _facade is still null.
  /// </summary>
  internal override TraceabilityFormData FormData => CreateFormData(_facade.TraceabilityData);

  internal override void RunProgrammingSession(ICommunicationManager commManager, NetworkNode node, TraceabilityProgrammerType programmerType, TraceabilityInterfaceType interfaceType, SimpleVersion programmerVersion, string orderString, bool verifySessionData)
  {
    _verifySessionData = verifySessionData;
    _programmerType = (int)programmerType;
    _interfaceType = (int)interfaceType;
    _programmerVersion = programmerVersion;
    _userId = GetUserId(orderString);
    // Taken once and truncated to int minutes, so the later verification sends the very timestamp
    // that the start request wrote.
    _timeStamp = (int)OrderIds.ToTimestampMinutes(DateTime.Now);
    _node = node;
    // Every programmer type except Wireless searches in reverse. The flag is only used by the
    // verification request.
    _reversedSearch = IsReversedSearch(programmerType);
    // Each call makes its own facade, so handlers from an earlier session stay on the old
    // instance.
    _facade = new TraceabilityFacade(commManager);
    _facade.SessionStarted += OnSessionStarted;
    _facade.StartSession(_programmerType, _interfaceType, _userId, _programmerVersion, _timeStamp, _node);
  }

  internal override void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node)
  {
    _facade = new TraceabilityFacade(commManager);
    _facade.TraceabilityLogRead += OnTraceabilityLogRead;
    _facade.ReadTraceabilityLog(node);
  }

  private void OnSessionStarted(object sender, TraceabilityEventArgs traceabilityEventArgs)
  {
    // Detached before going on, so a repeated event from the facade cannot start a second
    // verification.
    _facade.SessionStarted -= OnSessionStarted;
    if (_verifySessionData)
    {
      // Only after verification succeeds or fails is SessionStarted raised, with mode Verify
      // rather than Start.
      VerifySessionData();
    }
    else
    {
      RaiseSessionStarted(TraceabilitySessionMode.Start, traceabilityEventArgs.Success);
    }
  }

  private void OnTraceabilityLogRead(object sender, TraceabilityEventArgs traceabilityEventArgs)
  {
    // Detached first, so this handler forwards the event arguments just once.
    _facade.TraceabilityLogRead -= OnTraceabilityLogRead;
    RaiseTraceabilityLogRead(traceabilityEventArgs);
  }

  private void VerifySessionData()
  {
    _facade.SessionDataVerified += OnSessionDataVerified;
    _facade.VerifySession(_programmerType, _interfaceType, _userId, _programmerVersion, _timeStamp, _node, _reversedSearch);
  }

  private void OnSessionDataVerified(object sender, TraceabilityEventArgs traceabilityEventArgs)
  {
    _facade.SessionDataVerified -= OnSessionDataVerified;
    RaiseSessionStarted(TraceabilitySessionMode.Verify, traceabilityEventArgs.Success);
  }

  private TraceabilityFormData CreateFormData(TraceabilityData data)
  {
    TraceabilityFormData traceabilityFormData = new TraceabilityFormData();
    traceabilityFormData.SessionCount = data.SessionCount;
    traceabilityFormData.LastUnknownConfigurationTimeStamp = data.InternalTimeCode;
    foreach (TraceabilityRecord traceabilityRecord in data.TraceabilityRecords)
    {
      TraceabilityFormRecord traceabilityFormRecord;
      // A zero session timestamp marks an unused slot, whatever the other fields hold.
      if (traceabilityRecord.SessionTimeStamp == 0)
      {
        traceabilityFormRecord = new TraceabilityEmptyRecord();
      }
      else
      {
        // A used slot with programmer id 0 becomes an unknown record. Its ProgrammerType is still
        // ToProgrammerType(0), the enum value 0.
        if (traceabilityRecord.ProgrammerId == 0)
        {
          TraceabilityUnknownRecord unknownRecord = new TraceabilityUnknownRecord();
          unknownRecord.UnknownConfigurationTimeStamp = traceabilityRecord.SessionTimeStamp;
          unknownRecord.ProgrammerType = this.ToProgrammerType(traceabilityRecord.ProgrammerId);
          unknownRecord.InterfaceType = this.ToInterfaceType(traceabilityRecord.InterfaceId);
          traceabilityFormRecord = unknownRecord;
        }
        else
        {
          TraceabilityKnownRecord traceabilityKnownRecord = new TraceabilityKnownRecord();
          traceabilityKnownRecord.ProgrammerType = this.ToProgrammerType(traceabilityRecord.ProgrammerId);
          traceabilityKnownRecord.InterfaceType = this.ToInterfaceType(traceabilityRecord.InterfaceId);
          OrderInformation orderInformation;
          // Alphabetic user ids carry a prefix and an order id. Other ids split into seed, variant
          // and master-reference flag.
          if (OrderIds.IsAlphabeticUserId(traceabilityRecord.UserId))
          {
            long userId = OrderIds.DecodeAlphabeticUserId(traceabilityRecord.UserId, out string alphabeticPrefix);
            orderInformation = this.CreateAlphabeticOrderInformation(userId, alphabeticPrefix);
          }
          else
          {
            OrderIds.SplitUserId(traceabilityRecord.UserId, out long seedId, out int variant, out bool isMasterRef);
            orderInformation = new RegularOrderInformation(seedId, variant, isMasterRef);
          }
          traceabilityKnownRecord.OrderInformation = orderInformation;
          traceabilityKnownRecord.ProgrammerVersionNumber = new SimpleVersion(traceabilityRecord.ProgrammerVersionMajor, traceabilityRecord.ProgrammerVersionMinor, traceabilityRecord.ProgrammerVersionMicro, traceabilityRecord.ProgrammerVersionUpdate);
          traceabilityKnownRecord.SessionTimeStamp = OrderIds.ToDateTime(traceabilityRecord.SessionTimeStamp);
          traceabilityFormRecord = traceabilityKnownRecord;
        }
      }
      traceabilityFormData.TraceabilityRecords.Add(traceabilityFormRecord);
    }
    // Removes at most one trailing empty record. For example, known, empty, empty becomes known,
    // empty, and an empty list is left alone.
    if (traceabilityFormData.TraceabilityRecords.Any() && traceabilityFormData.TraceabilityRecords.Last() is TraceabilityEmptyRecord)
      traceabilityFormData.TraceabilityRecords.Remove(traceabilityFormData.TraceabilityRecords.Last());
    return traceabilityFormData;
  }

  private AlphabeticOrderInformation CreateAlphabeticOrderInformation(long orderId, string alphabeticPrefix)
  {
    // The prefix "e" gives an ExpertOrderInformation, and any other prefix gives a plain
    // AlphabeticOrderInformation.
    return !(alphabeticPrefix == "e") ? new AlphabeticOrderInformation(orderId, alphabeticPrefix) : new ExpertOrderInformation(orderId, alphabeticPrefix);
  }

  private TraceabilityProgrammerType ToProgrammerType(int programmerId)
  {
    // Ids 0 to 2 are cast straight to the enum. For example, 3 or -1 map to Unknown.
    return programmerId > 2 || programmerId < 0 ? TraceabilityProgrammerType.Unknown : (TraceabilityProgrammerType)programmerId;
  }

  private TraceabilityInterfaceType ToInterfaceType(int interfaceId)
  {
    // Uses the same 0 to 2 range as ToProgrammerType. Any id outside it maps to Unknown.
    return interfaceId > 2 || interfaceId < 0 ? TraceabilityInterfaceType.Unknown : (TraceabilityInterfaceType)interfaceId;
  }

  private long GetUserId(string orderString)
  {
    // Without a prefix the order string is parsed as seed and variant and recomposed into one
    // numeric id. With a prefix, the sub-order id and prefix are packed into an alphabetic user
    // id.
    if (!OrderIds.TryGetOrderPrefix(orderString, out string prefix))
    {
      OrderIds.ParseOrderId(orderString, out long seedId, out int variant);
      return OrderIds.ComposeOrderId(seedId, variant);
    }
    long subOrderId = OrderIds.ParseSubOrderId(orderString);
    return OrderIds.ComposeAlphabeticUserId(subOrderId, prefix);
  }

  private bool IsReversedSearch(TraceabilityProgrammerType programmerType)
  {
    return programmerType != TraceabilityProgrammerType.Wireless;
  }
}
