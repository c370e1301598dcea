using System.Collections.Generic;
using Utility;

namespace Traceability
{
    /// <summary>
    /// The data read from the COM log of a Zentevik device.
    /// </summary>
    public class TraceabilityFormData
    {
        #region Constructors

        /// <summary>
        /// The record list is created here and has a private setter, so it is never null and
        /// callers add to it rather than replacing it.
        /// </summary>
        public TraceabilityFormData()
        {
            TraceabilityRecords = new List<TraceabilityFormRecord>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Holds empty, known and unknown records; callers check the concrete type to know which
        /// fields are filled.
        /// </summary>
        public List<TraceabilityFormRecord> TraceabilityRecords { get; private set; }
        public int SessionCount { get; set; }
        public int LastUnknownConfigurationTimeStamp { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Represents a single record in the Traceability form.
    /// </summary>
    public abstract class TraceabilityFormRecord
    {
    }

    /// <summary>
    /// Represents an empty record in the Traceability form.
    /// </summary>
    public class TraceabilityEmptyRecord : TraceabilityFormRecord
    {
    }

    /// <summary>
    /// Represents a non-empty record in the Traceability form.
    /// </summary>
    public class TraceabilityNonEmptyRecord : TraceabilityFormRecord
    {
        public TraceabilityProgrammerType ProgrammerType { get; set; }
        public TraceabilityInterfaceType InterfaceType { get; set; }
    }

    /// <summary>
    /// Represents a non-empty record with a known configuration in the Traceability form.
    /// </summary>
    public class TraceabilityKnownRecord : TraceabilityNonEmptyRecord
    {
        public bool ExpertUserSoftwareKey { get; set; }
        public OrderInformation OrderInformation { get; set; }
        public SimpleVersion ProgrammerVersionNumber { get; set; }
        public System.DateTime SessionTimeStamp { get; set; }
    }

    /// <summary>
    /// Represents a non-empty record with an unknown configuration in the Traceability form.
    /// </summary>
    public class TraceabilityUnknownRecord : TraceabilityNonEmptyRecord
    {
        public int UnknownConfigurationTimeStamp { get; set; }
    }
}
