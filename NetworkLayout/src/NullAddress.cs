/*
 * Defines an address with no value, shown as an empty string.
 */
namespace NetworkLayout
{
    public class NullAddress : NetworkAddress
    {
        public override string ToString()
        {
                return string.Empty;
            
        }

        /// <summary>
        /// Ranks equal to any object, including null.
        /// </summary>
        public override int CompareTo(object obj)
        {
                return 0;
            
        }
    }
}
