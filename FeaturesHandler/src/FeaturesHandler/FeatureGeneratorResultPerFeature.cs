namespace FeaturesHandler
{
    /// <summary>
    /// Defines functionality to store file geneartion result per feature.
    /// </summary>
    public class FeatureGeneratorResultPerFeature
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureGeneratorResultPerFeature"/> class.
        /// </summary>
        /// <param name="featureId">Feature Id.</param>
        /// <param name="succeeded">A value indicating whether generation succeeded.</param>
        internal FeatureGeneratorResultPerFeature(string featureId, bool succeeded) : this(featureId, succeeded, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureGeneratorResultPerFeature"/> class.
        /// </summary>
        /// <param name="featureId">Feature Id.</param>
        /// <param name="succeeded">A value indicating whether generation succeeded.</param>
        /// <param name="errorMessage">Generation error message to show to user.</param>
        internal FeatureGeneratorResultPerFeature(string featureId, bool succeeded, string errorMessage)
        {
            // The two-argument constructor passes an empty string here, so a success result has an
            // empty message rather than null.
            this.FeatureId = featureId;
            this.ErrorMessage = errorMessage;
            // Succeeded and ErrorMessage are independent; nothing stops a failed result from
            // having an empty message.
            this.Succeeded = succeeded;
        }

        /// <summary>
        /// Gets the feature Id.
        /// </summary>
        public string FeatureId
        {
            // Setters are internal so only this assembly can change a result after it is built;
            // outside code sees it as read-only.
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether file generation is succeeded.
        /// </summary>
        public bool Succeeded
        {
            get; 
            internal set;
        }

        /// <summary>
        /// Gets the error message string.
        /// </summary>
        public string ErrorMessage
        {
            get;
            internal set;
        }
    }
}
