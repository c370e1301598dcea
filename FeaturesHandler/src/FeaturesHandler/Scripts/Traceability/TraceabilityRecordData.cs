/*
 * Holds the programmer, interface and user identifiers plus a four-part programmer version for one
 * traceability record, and compares records by value.
 */
using System;

namespace FeaturesHandler.Scripts.Traceability
{
  public class TraceabilityRecordData : IEquatable<TraceabilityRecordData>
  {
    public int ProgrammerId { get; set; }

    public int InterfaceId { get; set; }

    public long UserId { get; set; }

    public int ProgrammerVersionMajor { get; set; }

    public int ProgrammerVersionMinor { get; set; }

    public int ProgrammerVersionMicro { get; set; }

    public int ProgrammerVersionUpdate { get; set; }

    /// <summary>
    /// Two records are equal only when all seven properties match, compared one by one rather than
    /// by reference.
    /// </summary>
    public bool Equals(TraceabilityRecordData other)
    {
      return ProgrammerId == other.ProgrammerId && InterfaceId == other.InterfaceId && UserId == other.UserId && ProgrammerVersionMajor == other.ProgrammerVersionMajor && ProgrammerVersionMinor == other.ProgrammerVersionMinor && ProgrammerVersionMicro == other.ProgrammerVersionMicro && ProgrammerVersionUpdate == other.ProgrammerVersionUpdate;
    }
  }
}
