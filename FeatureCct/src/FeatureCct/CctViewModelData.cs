/*
 * Holds the CCT feature's state: one integer parameter for the value in kelvin, bounded from 0 to
 * CctMaxValue, plus the device's CCT mode and its list of selectable values. Clone uses a private
 * copy constructor that builds its own parameter dictionary and list. This lets the data handler
 * load into a clone without touching the live model.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureCct
{
    public class CctViewModelData : FeatureViewModel
    {
        public CctViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            CctList = new List<int>();

            InitializeMinMax();
        }

        /// <summary>
        /// Copy constructor for Clone; the clone gets its own copy of CctList.
        /// </summary>
        private CctViewModelData(CctViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            CctList = new List<int>(model.CctList);
            
            CctModeValue = model.CctModeValue;
            
            base.Copy(model);
        }

        public CctMode CctModeValue { get; set; }

        /// <summary>
        /// Relies on both constructors having filled Parameters through
        /// InitializeParameterDictionary.
        /// </summary>
        public Parameter<int> CctValue => (Parameter<int>)Parameters[CctParameters.CctValue];

        public List<int> CctList { get; set; }

        public override object Clone()
        {
            return new CctViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as CctViewModelData;
            // A model of any other type compares unequal. Otherwise the parameter comparison
            // decides.
            if (model == null)
                return false;
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed because the constructors call it, so CctViewModel cannot replace the parameter
        /// set they build.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            var parameterList = new System.Collections.Generic.Dictionary<string, Parameter>();

            parameterList.Add(CctParameters.CctValue, new Parameter<int>(CctParameters.CctValue, "") { Unit = FeatureGenericStrings.ViewModel_Kelvin });

            this.Parameters = parameterList;
        }

        /// <summary>
        /// Min and Max match the range that ScheduleWrite enforces.
        /// </summary>
        private void InitializeMinMax()
        {
            ((Parameter<int>)this.Parameters[CctParameters.CctValue]).Min = 0;
            ((Parameter<int>)this.Parameters[CctParameters.CctValue]).Max = CctConstants.CctMaxValue;
        }

        public static class CctParameters
        {
            public static string CctValue => "CctValue";
        }
    }
}
