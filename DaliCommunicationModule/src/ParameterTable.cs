/*
 * Holds a fixed lookup from parameter names, obtained through StringLookup.ta, to an integer, and
 * every entry maps to ConstantTable.td(3). The static constructor fills it once, before the first
 * use of the class, and Parameters hands out the dictionary itself.
 */
using System.Collections.Generic;

internal static class ParameterTable
{
    /// <summary>
    /// Keys are the strings returned by StringLookup.ta; the dictionary uses default ordinal string
    /// comparison, so keys differing only in case count as separate entries.
    /// </summary>
    private static readonly Dictionary<string, int> _parameters;

    /// <summary>
    /// The type initializer runs before the first access to Parameters, so callers never see a
    /// partly filled table. If an Add throws, the initializer fails and every later use of the
    /// class throws TypeInitializationException.
    /// </summary>
    static ParameterTable()
    {
        _parameters = new Dictionary<string, int>();
        AddParameters();
    }

    /// <summary>
    /// Returns the same mutable instance, not a copy, so an entry added or removed by one caller is
    /// seen by all. Reading an absent key through the indexer throws KeyNotFoundException, so
    /// TryGetValue or ContainsKey is needed for names that may not be listed.
    /// </summary>
    internal static Dictionary<string, int> Parameters
    {
        get
        {
            return _parameters;
        }
    }

    /// <summary>
    /// Adds 46 entries, each with the value td(3). Dictionary.Add throws ArgumentException on a
    /// duplicate key, so any two ta calls here that return the same string stop the class from
    /// initializing.
    /// </summary>
    private static void AddParameters()
    {
        _parameters.Add(StringLookup.ta(18009), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18017), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18314), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16486), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16496), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18243), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18257), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16848), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16891), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18348), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18338), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18395), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18400), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18210), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18255), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18418), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18182), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16594), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16614), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16402), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16422), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16840), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16860), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18352), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18372), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16476), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16467), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16442), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16457), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16634), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16393), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18279), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18290), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16768), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16803), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16556), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16567), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16644), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16657), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16600), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16599), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16538), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(16529), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18202), ConstantTable.td(3));
        _parameters.Add(StringLookup.ta(18222), ConstantTable.td(3));
        // A new parameter goes in this list, with a key distinct from every other key above.
        _parameters.Add(StringLookup.ta(16702), ConstantTable.td(3));
    }
}
