/*
 * Holds a session count, an internal time code and a list of records, each with programmer,
 * interface and user identifiers, a four-part programmer version and a session time stamp.
 */
using System.Collections.Generic;

namespace FeaturesHandler
{
    public class TraceabilityData
    {
        public List<TraceabilityRecord> TraceabilityRecords { get; }

        public int SessionCount { get; set; }

        public int InternalTimeCode { get; set; }
        

        public TraceabilityData()
        {
            // Pre-filled with three all-zero records, so indexes 0 to 2 exist before any data is
            // written; the list itself cannot be replaced.
            TraceabilityRecords = new List<TraceabilityRecord>()
            {
                new TraceabilityRecord(),
                new TraceabilityRecord(),
                new TraceabilityRecord()
            };
        }
    }

    public class TraceabilityRecord
    {
        public int ProgrammerId { get; set; }

        public int InterfaceId { get; set; }

        public long UserId { get; set; }

        public int ProgrammerVersionMajor { get; set; }

        public int ProgrammerVersionMinor { get; set; }

        public int ProgrammerVersionMicro { get; set; }

        public int ProgrammerVersionUpdate { get; set; }

        public int SessionTimeStamp { get; set; }
    }
}
