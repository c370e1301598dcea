using FeatureGenerics.ViewModel;
using LordeMex;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Helpers the feature views share.
    /// </summary>
    internal static class ViewUtility
    {
        /// <summary>
        /// Border a widget shows for the status of its parameter. A parameter without a checked
        /// status shows no error.
        /// </summary>
        internal static BorderStatus ParameterStatusToBorderStatus(this ParameterStatus status)
        {
            switch (status)
            {
                case ParameterStatus.Valid:
                    return BorderStatus.Valid;
                case ParameterStatus.Invalid:
                case ParameterStatus.InvalidValue:
                    return BorderStatus.Invalid;
                case ParameterStatus.Warning:
                    return BorderStatus.Warning;
                case ParameterStatus.Error:
                    return BorderStatus.Error;
                default:
                    return BorderStatus.Normal;
            }
        }
    }
}
