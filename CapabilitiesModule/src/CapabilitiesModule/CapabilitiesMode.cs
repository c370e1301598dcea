/*
 * Selects between the default capabilities behaviour and the OwpOnly mode.
 */
namespace CapabilitiesModule
{
    public enum CapabilitiesMode
    {
        Default = 0,
        OwpOnly = 1,
    }
}
