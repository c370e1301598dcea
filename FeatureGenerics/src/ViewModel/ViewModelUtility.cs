using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Helpers for parameters made of other parameters.
    /// </summary>
    public static class ViewModelUtility
    {
        /// <summary>
        /// Invalid when any of the parameters is not valid, else Valid; message gets the non-empty
        /// messages of the invalid ones, one per line.
        /// </summary>
        public static ParameterStatus GetCombinedStatus(List<Parameter> parameters, ref string message)
        {
            var invalid = parameters.Where(p => !p.IsValid).ToList();
            message = string.Join(Environment.NewLine, invalid.Select(p => p.StatusMessage).Where(m => !string.IsNullOrEmpty(m)).ToArray());
            return invalid.Any() ? ParameterStatus.Invalid : ParameterStatus.Valid;
        }

        /// <summary>
        /// As GetCombinedStatus, but message gets each distinct message only once.
        /// </summary>
        public static ParameterStatus GetCombinedUniqueStatus(List<Parameter> parameters, ref string message)
        {
            var invalid = parameters.Where(p => !p.IsValid).ToList();
            message = string.Join(Environment.NewLine, invalid.Select(p => p.StatusMessage).Where(m => !string.IsNullOrEmpty(m)).Distinct().ToArray());
            return invalid.Any() ? ParameterStatus.Invalid : ParameterStatus.Valid;
        }
    }
}
