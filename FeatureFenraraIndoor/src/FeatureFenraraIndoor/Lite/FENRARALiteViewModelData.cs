/*
 * Holds the lite variant's feature state with an empty parameter dictionary and supports cloning
 * and device comparison. Both constructors create the dictionary first; the private one then fills
 * the new instance through Copy, which raises the change notification.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureFenraraIndoor.Lite
{
    public class FENRARALiteViewModelData : FeatureViewModel
    {
        #region Public Constructors

        public FENRARALiteViewModelData( string featureId, string readableName, int featureVersion = 0x01, int? featureIdExtension = null )
            : base( featureId, readableName, featureVersion, featureIdExtension )
        {
            InitializeParameterDictionary();
            _enabled = false;
        }
        /// <summary>
        /// Deep-copy constructor.
        /// </summary>
        /// <param name="model"></param>
        private FENRARALiteViewModelData( FENRARALiteViewModelData model )
            : base( model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension )
        {
            InitializeParameterDictionary();
            // Only Clone calls this, and only on an exact FENRARALiteViewModelData, so this
            // class's Copy override is the one that runs here.
            Copy( model );
        }

        #endregion

        #region Public Methods

        // This method returns a deep copy of this IFeatureViewModel object.
        public override object Clone()
        {
            // A subclass instance also clones to a plain FENRARALiteViewModelData.
            return new FENRARALiteViewModelData( this );
        }

        public override bool EqualsViewModelFromDevice( FeatureViewModel other, bool compareEnable, bool compareConfiguration )
        {
            FENRARALiteViewModelData otherAsteriskViewModelData = other as FENRARALiteViewModelData;
            // A null or differently typed model gives false; subclasses still reach the base
            // parameter comparison with both flags.
            return (otherAsteriskViewModelData == null) ? false : base.EqualsWithParams(other,compareEnable,compareConfiguration);
        }

        public override void Copy( FeatureViewModel model )
        {
            base.Copy( model );
            InvokeViewModelChanged();
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Sealed, so every subclass starts with an empty dictionary at construction.
            Parameters = new Dictionary<string, Parameter>();
        }

        #endregion

    }
}
