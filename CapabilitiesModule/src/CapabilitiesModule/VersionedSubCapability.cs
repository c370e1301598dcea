namespace CapabilitiesModule
{
    using System;
    
    /// <summary>
    /// Used to specify a specific sub-capability and its content version.
    /// </summary>
    public class VersionedSubCapability : IEquatable<VersionedSubCapability>, ICloneable
    {
        /// <summary>
        /// The <see cref="SubCapability"/> that this class specifies.
        /// </summary>
        public SubCapability SubCapability { get; set; }

        /// <summary>
        /// The Memory Bank ID that the property's location is specified within.
        /// </summary>
        public ushort MemoryBankId { get; set; }

        /// <summary>
        /// The Version specifier that specifies the last location and the content version of the property value's data.
        /// </summary>
        public MemoryBankVersion Version { get; set; }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public object Clone()
        {
            // Version is cloned rather than shared, so the copy owns its own MemoryBankVersion. A
            // null Version throws here.
            return new VersionedSubCapability
            {
                SubCapability = this.SubCapability,
                MemoryBankId = this.MemoryBankId,
                Version = (MemoryBankVersion)this.Version.Clone()
            };
        }

        /// <summary>
        /// Checks this instance to see if it is equal to the other instance.
        /// </summary>
        /// <param name="other">The other instance to check against.</param>
        /// <returns>Returns true if the instances are equal. Otherwise, returns false.</returns>
        public bool Equals(VersionedSubCapability other)
        {
            // Reference null check, since the == operator is not overloaded. Version must be
            // non-null on this instance; a null other.Version gives false through
            // MemoryBankVersion.Equals.
            return other != null && (
                this.SubCapability == other.SubCapability &&
                this.MemoryBankId == other.MemoryBankId &&
                this.Version.Equals(other.Version)
            );
        }
    }
}
