using FeatureGenerics.FileHandler;
using System.Collections.Generic;

namespace FeaturesHandler
{
    /// <summary>
    /// Defines base functionality of file generation result.
    /// </summary>
    public class FeatureFileGeneratorResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureFileGeneratorResult"/> class.
        /// </summary>
        internal FeatureFileGeneratorResult()
        {
            // Starts empty rather than null so callers can enumerate or add per-feature results
            // without a null check.
            this.ResultPerFeature = new List<FeatureGeneratorResultPerFeature>();
        }

        /// <summary>
        /// Gets a value indicating whether file generation is succeeded.
        /// </summary>
        public bool Succeeded
        {
            // Defaults to false until the generator sets it, so a result that is never completed
            // reads as a failure.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the feature type object that holds all the parameters.
        /// </summary>
        public SaveData FeatureFileData
        {
            // Stays null until the generator assigns it; callers need to check for that before
            // reading it.
            get;
            internal set;
        }

        /// <summary>
        /// List of per feature generation result to a file.
        /// </summary>
        public List<FeatureGeneratorResultPerFeature> ResultPerFeature
        {
            get;
            internal set;
        }
    }
}
