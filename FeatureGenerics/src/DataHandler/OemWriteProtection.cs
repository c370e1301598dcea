/*
 * Holds the write-protection password saved with OEM data; the copy constructor copies it into a
 * new instance.
 */
namespace FeatureGenerics.DataHandler
{
    public class OemWriteProtection
    {
        public OemWriteProtection() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="oemWriteProtection">OemWriteProtection to copy</param>
        public OemWriteProtection(OemWriteProtection oemWriteProtection)
        {
            Password = oemWriteProtection.Password;
        }

        public string Password { get; set; }
    }
}
