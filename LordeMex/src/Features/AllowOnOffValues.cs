using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// Special values of a setting that can also be switched off, such as the emergency level of
    /// ZentevikDali202Control. Off is the DALI "MASK" value 255, which a DALI level byte uses for
    /// "no value".
    /// </summary>
    [ComVisible(false)]
    public enum AllowOnOffValues
    {
        Off = 255,
    }
}
