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
        private bool _validating;

        public void SetValidateModelDelegate(ValidateModel validateModel)
        {
            _validateModel = validateModel;
        }

        public void SetCorrectModelDelegate(CorrectModel correctModel)
        {
            _correctModel = correctModel;
        }

        /// <summary>
        /// A status the feature's rule sets raises a parameter change, which asks for validation
        /// again; such a request while validating is already answered by the run under way.
        /// </summary>
        public void Validate(FeatureViewModel viewModel)
        {
            if (_validating)
                return;

            _validating = true;
            try
            {
                foreach (var parameter in viewModel.Parameters.Values)
                {
                    parameter.Validate();
                }

                if (_validateModel != null)
                    _validateModel(viewModel);
            }
            finally
            {
                _validating = false;
            }
        }

        /// <summary>
        /// Clips every parameter into its limits, lets the feature correct the model, then
        /// validates the result.
        /// </summary>
        public void ValidateAndCorrect(FeatureViewModel viewModel)
        {
            if (_validating)
                return;

            _validating = true;
            try
            {
                foreach (var parameter in viewModel.Parameters.Values)
                {
                    parameter.Clip();
                }

                if (_correctModel != null)
                    _correctModel(viewModel);
            }
            finally
            {
                _validating = false;
            }

            Validate(viewModel);
        }
    }
}
