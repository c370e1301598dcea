/*
 * Holds one sub-capability's name together with its memory bank id, last location and version, all
 * set by the constructor and read-only from outside the class.
 */
using Utility;

namespace CapabilitiesModule
{
    public class SubCapabilityResult
    {
        public string SubCapabilityName { get; private set; }

        public ushort MemoryBankId { get; private set; }
        public int MemoryBankLastLocation { get; private set; }

        /// <summary>
        /// 0 if unversioned, otherwise the version number.
        /// </summary>
        public int MemoryBankVersion { get; private set; }

        /// <summary>
        /// Stores each argument as given with no checks, so a null name or negative location or
        /// version passes through unchanged.
        /// </summary>
        public SubCapabilityResult(string subCapabilityName, ushort memoryBankId, int memoryBankLastLocation, int memoryBankVersion)
        {
            SubCapabilityName = subCapabilityName;
            MemoryBankId = memoryBankId;
            MemoryBankLastLocation = memoryBankLastLocation;
            MemoryBankVersion = memoryBankVersion;
        }
    }
}
