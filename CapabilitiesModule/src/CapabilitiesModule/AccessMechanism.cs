/*
 * Named access levels, from none up to engineering, numbered zero to four.
 */
namespace CapabilitiesModule
{
    public enum AccessMechanism
    {
        None = 0,
        SimplePassword = 1,
        ExtendedPassword = 2,
        AfterSale = 3,
        Engineering = 4,
    }
}
