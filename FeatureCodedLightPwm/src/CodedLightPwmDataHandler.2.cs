/*
 * Routes each incoming token to one of the five PWM offset parameters of the view model by the
 * token's tag name. The token and its target parameter go to
 * DataProcessor.ProcessNumeric16BitValue. A tag outside the five known ones is logged as an error
 * and otherwise ignored.
 */
using FeatureCodedLightPwm;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class CodedLightPwmDataHandler : FeatureDataHandlerBase
{
    public CodedLightPwmDataHandler(FeatureViewModel viewModel)
        : base(viewModel)
    {
    }

    /// <summary>
    /// Every known tag casts _viewModel to CodedLightPwmViewModel, so the model given to the
    /// constructor must be of that type. Any other model type throws InvalidCastException on the
    /// first recognised tag.
    /// </summary>
    public override void Process(DspToken token, PlDatasetPrivilege privileges)
    {
        switch (token.TagName)
        {
            case FeatureSet.CodedLightPwm.PwmOffsetPlusOne:
                DataProcessor.ProcessNumeric16BitValue(
                    token, 
                    ((CodedLightPwmViewModel)_viewModel).PwmOffset.PlusOne);
                break;

            case FeatureSet.CodedLightPwm.PwmOffsetPlusH:
                DataProcessor.ProcessNumeric16BitValue(
                    token,
                    ((CodedLightPwmViewModel)_viewModel).PwmOffset.PlusH);
                break;

            case FeatureSet.CodedLightPwm.PwmOffsetZero:
                DataProcessor.ProcessNumeric16BitValue(
                    token,
                    ((CodedLightPwmViewModel)_viewModel).PwmOffset.Zero);
                break;

            case FeatureSet.CodedLightPwm.PwmOffsetMinusH:
                DataProcessor.ProcessNumeric16BitValue(
                    token,
                    ((CodedLightPwmViewModel)_viewModel).PwmOffset.MinusH);
                break;

            case FeatureSet.CodedLightPwm.PwmOffsetMinusOne:
                DataProcessor.ProcessNumeric16BitValue(
                    token, 
                    ((CodedLightPwmViewModel)_viewModel).PwmOffset.MinusOne);
                break;

            // An unknown tag stops nothing: the error goes to the shared log dialog and the method
            // returns normally.
            default:
                LogDialog.LogDialog.GetInstance().Error("Unbekanntes Tag: " + token.TagName);
                break;
        }
    }
}
