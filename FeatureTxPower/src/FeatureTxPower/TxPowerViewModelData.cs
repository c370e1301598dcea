using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureTxPower
{
    /// <summary>
    /// The radio transmit power of the node: one signed value, bounded by the limits the device
    /// declares.
    /// </summary>
    public class TxPowerViewModelData : FeatureViewModel
    {
        #region Constructors

        public TxPowerViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            // Until the device declares its limits, the whole signed byte range is allowed.
            TxPower.Min = sbyte.MinValue;
            TxPower.Max = sbyte.MaxValue;
        }

        /// <summary>
        /// Copy constructor used by Clone: fresh Parameter objects are built first, so base.Copy
        /// fills this instance's own parameters.
        /// </summary>
        private TxPowerViewModelData(TxPowerViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #endregion

        #region Properties

        public Parameter<sbyte> TxPower
        {
            get { return (Parameter<sbyte>)Parameters[FeatureSet.TxPower.TxPower]; }
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new TxPowerViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as TxPowerViewModelData;

            if (otherModel == null)
                return false;

            return FeatureVersion == otherModel.FeatureVersion && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is TxPowerViewModelData))
                throw new ArgumentException("Cannot cast input " + model.GetType() + " to a " + GetType() + " model.");

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {FeatureSet.TxPower.TxPower, new Parameter<sbyte>(FeatureSet.TxPower.TxPower, FeatureSet.TxPower.ShortName)}
            };
        }

        #endregion
    }
}
