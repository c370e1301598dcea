using FeatureGenerics.FileHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using System;
using System.Text;

namespace FeaturesHandler
{
    /// <summary>
    /// Defines functionality to generate project file.
    /// </summary>
    public static class FeatureFileGenerator
    {
        /// <summary>
        /// Validates the view model object and returns the result along with error messages.
        /// </summary>
        /// <param name="vm">View model to validate.</param>
        /// <returns>Validation status and error messages if any.</returns>
        private static Tuple<bool, string> Validate(FeatureViewModel vm)
        {
            var isValid = true;
            var statusMessage = new StringBuilder();

            // Lets the view model refresh each parameter's validity before the flags are read
            // below; reading them first could report stale results.
            vm.Validate();

            foreach (var parameter in vm.Parameters)
            {
                if (!parameter.Value.IsValid)
                {
                    isValid = false;
                    // Messages are appended with no separator, so each parameter's message has to
                    // carry its own spacing or line break.
                    statusMessage.Append(parameter.Value.StatusMessage);
                }
            }

            return new Tuple<bool, string>(isValid, statusMessage.ToString());
        }
    }
}
