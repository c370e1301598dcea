namespace FeatureCodedMains
{
    /// <summary>
    /// Texts of the coded mains feature: the readable names of its parameters and the message of
    /// its validator.
    /// </summary>
    internal static class Strings
    {
        internal static string CodedMains_Override => "Override";

        internal static string FadeTime => "Fade time";

        internal static string FastFadeTime => "Fast fade time";

        internal static string FallbackDetectionTime => "Fallback detection time";

        internal static string PowerOnLevel => "Power on level";

        internal static string Scene0 => "Scene 0";

        internal static string Scene1 => "Scene 1";

        internal static string Scene2 => "Scene 2";

        internal static string Scene3 => "Scene 3";

        internal static string Scene4 => "Scene 4";

        internal static string Scene5 => "Scene 5";

        internal static string Scene6 => "Scene 6";

        internal static string Scene7 => "Scene 7";

        internal static string Scene8 => "Scene 8";

        internal static string Scene9 => "Scene 9";

        internal static string Scene10 => "Scene 10";

        internal static string Scene11 => "Scene 11";

        internal static string Scene12 => "Scene 12";

        /// <summary>The selected scene is not applicable.</summary>
        internal static string CodedMainsSingleSceneConflictMessage => "The selected scene is not applicable.";
    }
}
