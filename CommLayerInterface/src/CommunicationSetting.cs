/*
 * Holds communication settings as an ordered array of named groups, each with an array of
 * ItemValue entries. Equality and hashing are structural: settings match when their groups match
 * in order, and groups match by name and by their values in order. LoadSettings copies values from
 * another setting into the groups this one already has.
 */
using System;
using System.Linq;

namespace CommLayerInterface
{
    public sealed class CommunicationSetting : IEquatable<CommunicationSetting>
    {
        public bool Equals(CommunicationSetting other)
        {
            if (other == null)
                return false;

            // == is not overloaded here, so this is a reference check before the element-wise
            // comparison.
            if (this == other) return true;

            // SequenceEqual uses SettingsGroup.Equals for each pair, so the groups must match in
            // count, order, name and values.
            return Groups.SequenceEqual(other.Groups);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((CommunicationSetting)obj);
        }

        public override int GetHashCode()
        {
            // Order matters: with two groups the result is (h1 * 397) ^ h2, so swapping them
            // changes it. An empty array gives 0.
            return Groups?.Aggregate(0, (h, g) => (h * 397) ^ (g?.GetHashCode() ?? 0)) ?? 0;
        }



        public SettingsGroup[] Groups { get; set; } = new SettingsGroup[0];

        public bool LoadSettings(CommunicationSetting s)
        {
            try
            {
                var groups = s.Groups;

                for(var groupIndex = 0 ; groupIndex < groups.Length ; groupIndex ++)
                {
                    var group = groups[groupIndex];

                    // Groups are matched by position. A source group beyond this setting's count,
                    // or with a different name at the same index, is skipped.
                    if(Groups.Count() > groupIndex)
                    {
                        if(group.Name == Groups[groupIndex].Name)
                        {
                            var values = group.Values;
                            for(var index = 0 ; index < values.Length ; index++)
                            {
                                var val = values[index];

                                // Each value is loaded into the item at the same index in the
                                // existing group, and no new items are added.
                                Groups[groupIndex].Values[index].LoadValue(val);
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                // Any exception ends the load with false, and values copied before the failure
                // stay loaded.
                return false;
            }
        }
    }

    public sealed class SettingsGroup : IEquatable<SettingsGroup>
    {
        public string Name { get; set; }

        public ItemValue[] Values { get; set; }

        public bool Equals(SettingsGroup other)
        {

            if (other == null)
                return false;

            if (this == other) return true;

            if (!string.Equals(Name, other.Name))
                return false;

            // The lengths are compared first, so arrays of different sizes fail quickly before the
            // element-by-element SequenceEqual.
            if (Values?.Length != other.Values?.Length)
                return false;

            return Values.SequenceEqual(other.Values);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((SettingsGroup)obj);
        }

        public override int GetHashCode()
        {
            // Values contributes a hash of its items in order.
            return ((Name?.GetHashCode() ?? 0)*397) ^ (Values?.Aggregate(0, (h, v) => (h * 397) ^ (v?.GetHashCode() ?? 0)) ?? 0);
        }
    }
}
