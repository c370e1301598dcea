namespace DeviceLayerInterface { public enum DynadimDimLevel { MAX_DIM_LEVEL_PERCENT_DUAL_CHANNEL = 100 } public enum DynadimFadeTime { MAX_FADE_TIME = 255 } public enum DynadimFadeTimeEx { MAX_FADE_TIME_EX = 65535 } }
namespace FeatureGenerics { public static class FeatureConstants { public const string FeatureDynadimmerDualChannelName = "x"; } }
