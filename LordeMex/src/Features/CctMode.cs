using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    /// <summary>
    /// How ZentevikCctControl presents the colour temperature: Fix shows the value list, Flex shows
    /// only the notice that flex mode is not supported. Simple and DimmingSimple are the modes the
    /// CCT view sets.
    /// </summary>
    [ComVisible(false)]
    public enum CctMode
    {
        Fix,
        Flex,
        Simple,
        DimmingSimple,
    }
}
