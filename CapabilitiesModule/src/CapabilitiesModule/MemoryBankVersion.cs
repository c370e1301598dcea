namespace CapabilitiesModule
{
    using System;

    /// <summary>
    /// Specifies the version of the content of an MBlock along with the bottom location of the memory bank slice containing the properties.
    /// </summary>
    public class MemoryBankVersion : IEquatable<MemoryBankVersion>, ICloneable
    {
        /// <summary>
        /// Creates a new instance of <see cref="MemoryBankVersion"/>.
        /// </summary>
        /// <param name="lastLocation">The bottom location of the last location of the memory bank slice containing the sub-capability's properties.</param>
        /// <param name="contentVersion">The version of the content within the sub-capability's properties.</param>
        public MemoryBankVersion(int lastLocation, int contentVersion)
        {
            // No range check is applied; negative or zero locations and versions are stored as
            // given. Both setters are private, so values never change after construction.
            this.LastLocation = lastLocation;
            this.ContentVersion = contentVersion;
        }

        /// <summary>
        /// Gets the bottom location of the last location of the memory bank slice containing the sub-capability's properties.
        /// </summary>
        public int LastLocation { get; private set; }

        /// <summary>
        /// Gets the version of the content within the sub-capability's properties.
        /// </summary>
        public int ContentVersion { get; private set; }

        /// <summary>
        /// Checks if this instance is equal to the given instance.
        /// </summary>
        /// <param name="other">The other instance to check for equality.</param>
        /// <returns>Returns true if the instances are equal. Otherwise, returns false.</returns>
        public bool Equals(MemoryBankVersion other)
        {
            // Equal only when both the location and the content version match; a null argument
            // gives false.
            return other != null && (this.LastLocation == other.LastLocation && this.ContentVersion == other.ContentVersion);
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public object Clone()
        {
            // Both properties are ints fixed at construction, so copying the two values yields a
            // fully independent instance.
            return new MemoryBankVersion(this.LastLocation, this.ContentVersion);
        }
    }
}
