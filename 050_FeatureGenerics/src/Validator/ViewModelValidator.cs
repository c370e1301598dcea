using FeatureGenerics.ViewModel;

namespace FeatureGenerics.Validator.ViewModelValidator
{
    /// <summary>
    /// Feature-specific check run after every parameter has validated itself.
    /// </summary>
    public delegate void ValidateModel(FeatureViewModel viewModel);

    /// <summary>
    /// Feature-specific correction run after every parameter has been clipped.
    /// </summary>
    public delegate void CorrectModel(FeatureViewModel viewModel);

    /// <summary>
    /// Validates a view model: each parameter on its own, then the rules its feature sets.
    /// </summary>
    public class ViewModelValidator
    {
        private ValidateModel _validateModel;
        private CorrectModel _correctModel;

        public void SetValidateModelDelegate(ValidateModel validateModel)
        {
            _validateModel = validateModel;
        }

        public void SetCorrectModelDelegate(CorrectModel correctModel)
        {
            _correctModel = correctModel;
        }

        public void Validate(FeatureViewModel viewModel)
        {
            foreach (var parameter in viewModel.Parameters.Values)
            {
                parameter.Validate();
            }

            if (_validateModel != null)
                _validateModel(viewModel);
        }

        /// <summary>
        /// Clips every parameter into its limits, lets the feature correct the model, then
        /// validates the result.
        /// </summary>
        public void ValidateAndCorrect(FeatureViewModel viewModel)
        {
            foreach (var parameter in viewModel.Parameters.Values)
            {
                parameter.Clip();
            }

            if (_correctModel != null)
                _correctModel(viewModel);

            Validate(viewModel);
        }
    }
}
