/*
 * Exposes the lumen selection feature's setting labels and identity strings, each getter calling
 * StringResources.Get with a fixed integer key on every read.
 */
namespace Utility
{
    public class LumenSelectionFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// These properties return resource strings, not stored numeric settings, so none of them
        /// holds a value to compute with.
        /// </summary>
        public string LumenCorrectionEnabled
        {
            get { return StringResources.Get(33886); }
        }

        public string MinLumen
        {
            get { return StringResources.Get(42752); }
        }

        public string MaxLumen
        {
            get { return StringResources.Get(42871); }
        }

        public string LumenLevel
        {
            get { return StringResources.Get(34734); }
        }

        public string LuminaireOutputRatio
        {
            get { return StringResources.Get(34695); }
        }

        public string StepSize
        {
            get { return StringResources.Get(42878); }
        }

        /// <summary>
        /// FeatureId uses key 34734, the same as LumenLevel, so both return the same string;
        /// LongName and ShortName have separate keys.
        /// </summary>
        public string FeatureId
        {
            get { return StringResources.Get(34734); }
        }

        public string LongName
        {
            get { return StringResources.Get(42853); }
        }

        public string ShortName
        {
            get { return StringResources.Get(42857); }
        }

        public LumenSelectionFeatures()
        {
        }
    }
}
