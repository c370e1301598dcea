/*
 * Motor axis selector and a two-member unit choice, both hidden from COM.
 */
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public enum MotorControlType
    {
        Tilt = 0,
        Pan = 1,
        Zoom = 2,
    }

    [ComVisible(false)]
    public enum FenraraValuesUnit
    {
        DegreesCelcius = 0,
        Ohm = 1,
    }
}
