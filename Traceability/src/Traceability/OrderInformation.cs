/*
 * Models the order behind a traceability session as a small class hierarchy. The abstract base
 * holds an order id and a flag saying whether the session's order ids are valid. Each subclass
 * adds its own field and overrides ToString to render the order as text. Regular orders add a
 * sub-order number, alphabetic orders add a prefix, and expert orders extend alphabetic ones.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Traceability
{
    /// <summary>
    /// Represents the order information of a traceability session.
    /// </summary>
    public abstract class OrderInformation
    {
        #region Properties

        /// <summary>
        /// Gets the unique identifier of the order corresponding to the firmware.
        /// </summary>
        public long OrderId { get; private set; }

        /// <summary>
        /// Gets whether the order Ids in the session data are valid.
        /// </summary>
        public bool ValidOrderIds { get; private set; }

        #endregion Properties

        #region Constructors

        protected OrderInformation(long orderId)
        {
            // The single-argument constructor assumes valid ids; the two-argument constructor
            // chains here first.
            ValidOrderIds = true;
            OrderId = orderId;
        }

        protected OrderInformation(long orderId, bool validOrderIds)
            : this(orderId)
        {
            // This runs after the chained constructor, so the caller's value replaces the default
            // true.
            ValidOrderIds = validOrderIds;
        }

        #endregion Constructors
    }

    public class RegularOrderInformation : OrderInformation
    {
        #region Properties

        public int SubOrderId { get; private set; }

        #endregion Properties

        #region Constructor

        public RegularOrderInformation(long orderId, int subOrderId, bool validOrderIds)
            : base(orderId, validOrderIds)
        {
            SubOrderId = subOrderId;
        }

        #endregion Constructor

        #region Methods

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // A sub-order of zero means there is none. For example, order 1234 with sub-order 0
            // prints "1234" using the invariant culture, while sub-order 5 goes through the
            // resource format.
            return SubOrderId != 0 ? string.Format(StringResources.RegularOrderStringFormat, OrderId, SubOrderId) : OrderId.ToString(CultureInfo.InvariantCulture);
        }

        #endregion Methods
    }

    /// <summary>
    /// Inherits PrefixCharacter, but its ToString passes only OrderId to the message format, so the
    /// prefix does not appear in the text.
    /// </summary>
    public class ExpertOrderInformation : AlphabeticOrderInformation
    {
        public ExpertOrderInformation(long orderId, string prefixCharacter)
            : base(orderId, prefixCharacter)
        { }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return string.Format(TraceabilityStrings.UnknownMessage, OrderId);
        }
    }

    public class AlphabeticOrderInformation : OrderInformation
    {
        #region Properties

        public string PrefixCharacter { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Chains to the base constructor that sets ValidOrderIds to true, so alphabetic and expert
        /// orders always report valid ids.
        /// </summary>
        public AlphabeticOrderInformation(long orderId, string prefixCharacter)
            : base(orderId)
        {
            PrefixCharacter = prefixCharacter;
        }

        #endregion Constructors

        #region Methods

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // For example, prefix "a" with order 42 gives "A42".
            return PrefixCharacter.ToUpper(CultureInfo.InvariantCulture) + OrderId;
        }

        #endregion Methods
    }
}
