using System.Linq;

namespace CommLayerInterface
{
    public sealed partial class ItemValue
    {
        /// <summary>
        /// Field by field; ChosenValue and the Items are compared by their own Equals, so nested
        /// items compare by content.
        /// </summary>
        public bool Equals(ItemValue other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Name == other.Name
                && Value == other.Value
                && ItemType == other.ItemType
                && Equals(ChosenValue, other.ChosenValue)
                && (Items == other.Items || Items != null && other.Items != null && Items.SequenceEqual(other.Items))
                && MaxValue == other.MaxValue
                && MinValue == other.MinValue
                && IsValid == other.IsValid;
        }
    }
}
