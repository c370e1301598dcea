/*
 * Bounds is an immutable pair of a minimum and a maximum, each of its own generic type, with value
 * equality. Equals, GetHashCode and ToString all work from the same two read-only fields, so two
 * instances with equal components compare equal, hash alike and print alike.
 */
using System.Diagnostics;

internal sealed class Bounds<T0, T1>
{
    [DebuggerHidden]
    public Bounds(T0 Min, T1 Max)
    {
        min = Min;
        max = Max;
    }

    public T0 Min
    {
        [DebuggerHidden]
        get
        {
            return min;
        }
    }

    public T1 Max
    {
        [DebuggerHidden]
        get
        {
            return max;
        }
    }

    [DebuggerHidden]
    public override bool Equals(object value)
    {
        var
            other = value as
                    Bounds<T0, T1>;
        // Any object that is null or not a Bounds of the same two type arguments returns false;
        // the default comparers make two null components count as equal.
        if (
            other != null && System.Collections.Generic.EqualityComparer<T0>.Default.Equals(min, other.min) &&
            System.Collections.Generic.EqualityComparer<T1>.Default.Equals(max, other.max))
        {
            return true;
        }

        return false;
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Both component hashes are mixed with the same comparers Equals uses, so any two equal
        // instances always produce the same hash.
        return (CodeTable.qu(1) * CodeTable.qu(2) + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(min)) *
               CodeTable.qu(2) + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(max);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // A null component is passed as a null argument, which string.Format renders as an empty
        // string instead of throwing.
        return string.Format(MessageTable.qr(9815),
                             new object[] { min == null ? null : min.ToString(), max == null ? null : max.ToString() });
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 min;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 max;
}
