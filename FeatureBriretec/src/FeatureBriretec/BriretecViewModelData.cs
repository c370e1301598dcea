using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureBriretec
{
    /// <summary>
    /// Holds the BRIRETEC percentage (BriretecValue, 0 to 100) and the LANRALIN and PWM values the
    /// device reports beside it; BriretecUtility.CalculatePwmWidthValue turns them into the PWM width.
    /// </summary>
    public class BriretecViewModelData : FeatureViewModel
    {
        #region Properties

        public Parameter<int> BriretecValue => (Parameter<int>)Parameters[FeatureSet.Briretec.Value];

        /// <summary>
        /// Gets or sets the LANRALIN current read from the device, in mA.
        /// </summary>
        public int LanralinValue { get; set; }

        /// <summary>
        /// Gets or sets whether LANRALIN is on in the device.
        /// </summary>
        public bool LanralinEnabled { get; set; }

        /// <summary>
        /// Gets or sets the LANRALIN current points of the PWM table.
        /// </summary>
        public List<int> LanralinValues { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets the PWM width points matching LanralinValues.
        /// </summary>
        public List<int> PwmWidthValues { get; set; } = new List<int>();

        public int NumberOfPoints { get; set; }

        public int PwmWidth { get; set; }

        public int PwmPeriod { get; set; }

        public bool PwmEnabled { get; set; }

        /// <summary>
        /// Gets or sets the IsBriretecWrite flag: set while Briretec is being written, so the
        /// values read back before the write are kept as they are.
        /// </summary>
        public bool IsBriretecWrite { get; set; }

        #endregion

        public BriretecViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            ValidateModelDelegate = FeatureValidation.ValidateFeatureViewModel;
            CorrectModelDelegate = FeatureValidation.ValidateFeatureModel;
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private BriretecViewModelData(BriretecViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            CopyValues(model);
            ValidateModelDelegate = FeatureValidation.ValidateFeatureViewModel;
            CorrectModelDelegate = FeatureValidation.ValidateFeatureModel;
            base.Copy(model);
        }

        public override object Clone()
        {
            return new BriretecViewModelData(this);
        }

        /// <summary>
        /// Models of another type never compare equal; otherwise only the parameters are compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is BriretecViewModelData))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// The cast throws when the model is not a BriretecViewModelData.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            CopyValues((BriretecViewModelData)model);
            base.Copy(model);
        }

        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new Dictionary<string, Parameter>();

            parameterList.Add(FeatureSet.Briretec.Value, new Parameter<int>(FeatureSet.Briretec.Value, "")
            {
                Min = Globals.BRIRETEC_MIN_VALUE,
                Max = Globals.BRIRETEC_MAX_VALUE,
                Unit = "%"
            });

            Parameters = parameterList;
        }

        private void CopyValues(BriretecViewModelData other)
        {
            LanralinValue = other.LanralinValue;
            LanralinEnabled = other.LanralinEnabled;
            LanralinValues = other.LanralinValues;
            PwmWidthValues = other.PwmWidthValues;
            NumberOfPoints = other.NumberOfPoints;
            PwmWidth = other.PwmWidth;
            PwmPeriod = other.PwmPeriod;
            PwmEnabled = other.PwmEnabled;
            IsBriretecWrite = other.IsBriretecWrite;
        }
    }
}
