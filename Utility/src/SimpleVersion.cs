using System;

namespace Utility
{
    /// <summary>
    ///     Represents the custom version of a product as <b>Major.Minor.Micro.Update</b>.
    /// </summary>
    public class SimpleVersion : IEquatable<SimpleVersion>
    {
        /// <summary>
        ///     Initializes a new instance of  the <see cref="SimpleVersion" /> class with a value of <b>Major.Minor.Micro.Update</b> used to represent a version of a product.
        /// </summary>
        /// <param name="major">The major release number.</param>
        /// <param name="minor">The minor release number.</param>
        /// <param name="micro">The micro release number.</param>
        /// <param name="update">The update smarter release number.</param>
        public SimpleVersion(int major, int minor, int micro, int update)
        {
            // Values are stored as given with no range check, so negative parts are accepted.
            Major = major;
            Minor = minor;
            Micro = micro;
            Update = update;
        }

        /// <summary>
        ///     Gets the major version number.
        /// </summary>
        /// <value>The major.</value>
        public int Major { get; private set; }

        /// <summary>
        ///     Gets the minor version number.
        /// </summary>
        /// <value>The minor.</value>
        public int Minor { get; private set; }

        /// <summary>
        ///     Gets the micro version number.
        /// </summary>
        /// <value>The micro.</value>
        public int Micro { get; private set; }

        /// <summary>
        ///     Gets the update version number.
        /// </summary>
        /// <value>The update.</value>
        public int Update { get; private set; }

        /// <summary>
        ///     Returns a value indicating whether this instance is equal to a specified <see cref="SimpleVersion" /> value.
        /// </summary>
        /// <param name="other">A <see cref="SimpleVersion" /> to test for uniqueness.</param>
        /// <returns>true if value is equal to the value of this instance and values are distinct each other; otherwise, false.</returns>
        public bool Equals(SimpleVersion other)
        {
            // Equals(object) and GetHashCode follow the same value semantics as this overload;
            // a null argument compares unequal rather than throwing.
            if (other == null)
                return false;

            // Fields are compared in order of significance and the first mismatch ends the check;
            // all four must match for equality.
            if (Major != other.Major)
                return false;

            if (Minor != other.Minor)
                return false;

            if (Micro != other.Micro)
                return false;

            return Update == other.Update;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as SimpleVersion);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = Major;
                hash = hash * 397 ^ Minor;
                hash = hash * 397 ^ Micro;
                return hash * 397 ^ Update;
            }
        }
    }
}
