using System;

namespace ZigbeeIoLib
{
    /// <summary>
    /// A node in a ControlArea on a Zigmote.
    /// </summary>
    [Serializable]
    public class ControlAreaNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlAreaNode"/> class.
        /// </summary>
        /// <param name="zigBeeNode">The ZigBeeNode this ControlAreaNode represents.</param>
        /// <param name="controlAreaProfile">The ControlAreaProfile the ControlAreaNode can be configured with.</param>
        public ControlAreaNode(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile)
        {
            // Both values are kept as given, null included; equality and hashing tolerate null
            // members.
            ZigBeeNode = zigBeeNode;
            ControlAreaProfile = controlAreaProfile;
        }

        /// <summary>
        /// Gets the ZigBeeNode this ControlAreaNode represents.
        /// </summary>
        public ZigBeeNode ZigBeeNode { get; private set; }

        /// <summary>
        /// Gets the ControlAreaProfile the ControlAreaNode can be configured with.
        /// </summary>
        public ControlAreaProfile ControlAreaProfile { get; private set; }
        
        /// <summary>
        /// Implements the operator ==
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(ControlAreaNode left, ControlAreaNode right)
        {
            // Goes through the static object.Equals, so null == null is true and a null on one
            // side gives false without a NullReferenceException.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(ControlAreaNode left, ControlAreaNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the current object is equal to an other object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns><c>true</c> if the current object is equal to the <paramref name="obj"/> parameter; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check instead of "is", so an instance of a derived class never equals
            // a base instance, which keeps equality symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // Only reached once obj is non-null and of exactly this runtime type, so the private
            // overload below gets a non-null argument of the right class.
            return Equals((ControlAreaNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow; unchecked lets it wrap instead of throwing in a
            // checked build.
            unchecked
            {
                // Must stay consistent with Equals: hash the same two members it compares. A null
                // member hashes as 0, matching Equals treating two nulls as equal.
                return ((ZigBeeNode != null ? ZigBeeNode.GetHashCode() : 0) * 397) ^ 
                    (ControlAreaProfile != null ? ControlAreaProfile.GetHashCode() : 0);
            }
        }

        private bool Equals(ControlAreaNode other)
        {
            return Equals(ZigBeeNode, other.ZigBeeNode) && Equals(ControlAreaProfile, other.ControlAreaProfile);
        }
    }
}
