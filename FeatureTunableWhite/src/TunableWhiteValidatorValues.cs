using FeatureGenerics.ViewModel;

/// <summary>
/// Name of this module in the validators' messages.
/// </summary>
internal static class ModuleIdentifier
{
    internal const string MODULE_IDENTIFIER_CCTFLEXTUNE = "MODULE_IDENTIFIER_CCTFLEXTUNE";
}

/// <summary>
/// Status the validator of tunable white with DALI 209 gives a parameter that breaks a rule; the
/// validator without DALI 209 gives Error in the same checks.
/// </summary>
internal static class LocalizationDefaults
{
    internal const int InvalidParameter = (int)ParameterStatus.Error;
}

/// <summary>
/// Configuration methods the validator checks against the factory limits.
/// </summary>
internal enum ManualValueOrFactory
{
    Factory,
    FactoryMin
}

/// <summary>
/// FlexTune profiles the validator tells apart; any other value counts as Pattern.
/// </summary>
internal enum FlexTuneProp
{
    Sequencer
}
