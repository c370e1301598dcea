namespace LordeMex.Features
{
    /// <summary>
    /// Values the feature controls share. No file gives NotSetValue (the key of a combo box's
    /// "not set" entry) or Undefined (a value read before any is known): -1, the "no value" the
    /// wired scene control gives its dim levels.
    /// </summary>
    internal static partial class WidgetConstants
    {
        internal const int NotSetValue = -1;

        internal const int Undefined = -1;
    }
}
