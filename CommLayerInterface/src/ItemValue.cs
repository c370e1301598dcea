using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace CommLayerInterface
{
    /// <summary>
    /// Class for creating ItemValue object
    /// </summary>
    public sealed partial class ItemValue : IEquatable<ItemValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemValue"/> class.
        /// </summary>
        public ItemValue()
        {
            // Mirrors the DefaultValue attributes on the range and validity properties so a new
            // item starts with a range of 0 to 65535 and counts as valid.
            MaxValue = 65535;
            MinValue = 0;
            IsValid = true;
        }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the item value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the items type.
        /// </summary>
        [XmlIgnore]
        public SettingsType ItemType { get; set; }

        /// <summary>
        /// Gets or sets ChosenValue Type.
        /// </summary>
        [XmlIgnore]
        public ItemValue ChosenValue { get; set; }

        /// <summary>
        /// Gets or sets Items Type.
        /// </summary>
        [XmlIgnore]
        public ItemValue[] Items { get; set; }

        /// <summary>
        /// Gets or sets Maximum Value.
        /// </summary>
        [DefaultValue(65535)]
        [XmlIgnore]
        public int MaxValue { get; set; }

        /// <summary>
        /// Gets or sets Minimum Value.
        /// </summary>
        [DefaultValue(0)]
        [XmlIgnore]
        public int MinValue { get; set; }

        /// <summary>
        /// Gets or sets value to determine if the Item is Valid.
        /// </summary>
        [DefaultValue(true)]
        [XmlIgnore]
        public bool IsValid { get; set; }

        public ItemValue[] XmlItems
        {
            get
            {
                // A chosen value takes priority over the option list, so Items is never written
                // while ChosenValue is set.
                if (ChosenValue != null)
                {
                    ItemValue[] items = new ItemValue[1];
                    items[0] = ChosenValue;

                    return items;
                }

                // Returns null when neither ChosenValue nor Items is set.
                return Items;
            }
            set
            {
                // A one-element array is read back as a chosen value, so a list with exactly one
                // real option also lands in ChosenValue rather than Items; value must not be null
                // here.
                if (value.Length == 1)
                {
                    ChosenValue = value[0];
                    return;
                }

                Items = value;
            }
        }

        /// <summary>
        /// Only an exact runtime type match can be equal; the typed Equals overload does the field
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() != GetType()
                ? false
                : Equals((ItemValue)obj);
        }

        /// <summary>
        /// Returns a Hash code of an object.
        /// </summary>
        /// <returns>Hash code of an object</returns>
        public override int GetHashCode()
        {
            // Unchecked so the multiply by 397 may wrap on overflow instead of throwing.
            unchecked
            {
                int result = Name == null ? 0 : Name.GetHashCode();
                result = (result * 397) ^ (Value == null ? 0 : Value.GetHashCode());
                result = (result * 397) ^ (int)ItemType;
                result = (result * 397) ^ (ChosenValue == null ? 0 : ChosenValue.GetHashCode());
                // Items contributes a hash of its elements in order, as Equals compares them.
                result = (result * 397) ^ (Items == null ? 0 : Items.Aggregate(0, (h, i) => (h * 397) ^ (i == null ? 0 : i.GetHashCode())));
                result = (result * 397) ^ MaxValue;
                result = (result * 397) ^ MinValue;
                result = (result * 397) ^ IsValid.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Copies a saved value onto this item, matching by Name; a saved item with another name is
        /// ignored entirely.
        /// </summary>
        public void LoadValue(ItemValue val)
        {
            if (val.Name == Name)
            {
                Value = val.Value;

                // XmlItems is read several times below and, with ChosenValue set, yields a new
                // array on every read.
                if (val.XmlItems == null)
                {
                    return;
                }

                // A single saved item is a saved selection: pick the local option whose Value
                // matches and load the saved one into it recursively, so the option list itself
                // stays as built locally.
                if (val.XmlItems.Length == 1)
                {
                    // Items must be non-null here; if several options share the matching Value,
                    // the last one becomes ChosenValue.
                    foreach (var item in Items)
                    {
                        if (item.Value == val.XmlItems[0].Value)
                        {
                            ChosenValue = item;
                            item.LoadValue(val.XmlItems[0]);
                        }
                    }

                    return;
                }

                // Lists of different length are skipped rather than partially loaded, since the
                // position pairing below would be wrong.
                if (Items.Length != val.XmlItems.Length)
                {
                    return;
                }

                int i = 0;

                // Pairs local and saved items by position, so both lists must keep the same order;
                // each child again matches on its own Name.
                foreach (var item in Items)
                {
                    item.LoadValue(val.XmlItems[i]);
                    i++;
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
