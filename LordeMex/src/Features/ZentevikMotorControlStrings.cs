namespace LordeMex.Features
{
    /// <summary>
    /// Units of the motor control sliders. LordeMex ships no resource file for them, so each text
    /// reads as its own name.
    /// </summary>
    internal static class ZentevikMotorControlStrings
    {
        internal static string mac => "mac";

        internal static string mad => "mad";
    }
}
