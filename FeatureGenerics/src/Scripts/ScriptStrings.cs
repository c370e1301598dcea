namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Script ids a device definition names for a feature; a plug-in picks its script by them.
    /// </summary>
    public static class ScriptStrings
    {
        public static string CLOScript => "CLOScript";

        public static string CLOManualScript => "CLOManualScript";

        public static string CloLiteScript => "CloLiteScript";

        public static string CloHidScript => "CloHidScript";
    }
}
