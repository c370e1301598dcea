/*
 * Gives a communication outcome value semantics: a result code paired with a byte payload, where
 * two instances are equal when their results match and their bytes match element by element.
 */
using System;
using System.Linq;

namespace ZigbeeCommunicationModule
{
    public class CommunicationData : IEquatable<CommunicationData>
    {
        /// <summary>
        /// A null payload becomes a one-element array, so Data is never null and Equals can call
        /// SequenceEqual without a null check.
        /// </summary>
        public CommunicationData(CommunicationResult result, byte[] data = null)
        {
            Result = result;
            Data = data ?? new byte[1];
        }

        public CommunicationResult Result { get; }
        public byte[] Data { get; }

        public static bool operator ==(CommunicationData left, CommunicationData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(CommunicationData left, CommunicationData right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Each byte is folded in as h*31 + b, starting at 17, inside unchecked so long payloads
        /// wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses the array contents, matching Equals, so equal instances hash alike.
            return ((int) Result*ConstantProvider.yj(15)) ^
                   (Data != null ? Data.Aggregate(17, (h, b) => unchecked(h*31 + b)) : 0);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null) return false;
            // An exact runtime type match is required, so a derived instance never equals a base
            // one.
            if (obj.GetType() != GetType()) return false;
            return Equals((CommunicationData) obj);
        }

        public virtual bool Equals(CommunicationData other)
        {
            if (other == null) return false;
            if (Result != other.Result) return false;
            return Data.SequenceEqual(other.Data);
        }
    }
}
