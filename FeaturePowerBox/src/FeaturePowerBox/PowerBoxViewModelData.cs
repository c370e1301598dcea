/*
 * Holds a power box feature's view model as a dictionary of four string parameters: serial number,
 * two commercial designations and software version. Each parameter is exposed through a typed
 * property that casts its dictionary entry. Both constructors build the dictionary first. The
 * public one then blanks every value and clears HasEnabled, while the private one fills values
 * from another model for Clone. Device comparison accepts only another instance of this class and
 * otherwise defers to the base parameter comparison.
 */
namespace FeaturePowerBox
{
	using FeatureGenerics.ViewModel;
	using System.Collections.Generic;

	public class PowerBoxViewModelData : FeatureViewModel
	{
        /// <summary>
        /// Each typed property casts its entry to Parameter&lt;string&gt;, which matches because
        /// InitializeParameterDictionary stores every key with that type.
        /// </summary>
        public Parameter<string> SerialNumber
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.SerialNumberId]; }
        }

        public Parameter<string> CommercialDesignation10Nc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignation10NcId]; }
        }

        public Parameter<string> CommercialDesignationLlc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignationLlcId]; }
        }

        public Parameter<string> SwVersion
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.SwVersionId]; }
        }

        public PowerBoxViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before ResetParameterValues, which indexes into it by key.
            this.InitializeParameterDictionary();
            this.ResetParameterValues();
        }

        /// <summary>
        /// Builds this instance's own dictionary before base.Copy takes values from the source.
        /// Calling base.Copy rather than the override means no InvokeViewModelChanged notification
        /// is raised while the clone is constructed.
        /// </summary>
        private PowerBoxViewModelData(PowerBoxViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new PowerBoxViewModelData(this);
        }

        /// <summary>
        /// The public copy notifies listeners with InvokeViewModelChanged(false), but only after
        /// the base copy has completed.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            this.InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or any other FeatureViewModel type yields false before the base
            // comparison. Both flags are passed through unchanged.
            PowerBoxViewModelData powerBoxViewModelData = other as PowerBoxViewModelData;
            bool result;
            if (powerBoxViewModelData == null)
            {
                result = false;
            }
            else
            {
                result = base.EqualsWithParams(other, compareEnable, compareConfiguration);
            }
            return result;
        }

        /// <summary>
        /// Sealed so that the constructors' calls cannot reach a derived override. It replaces the
        /// whole dictionary, so any earlier parameter objects and values are dropped.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {
                    ParameterKeys.SerialNumberId,
                    new Parameter<string>(ParameterKeys.SerialNumberId, Strings.SerialNumberName, true, 10UL, false)
                },
                {
                    ParameterKeys.CommercialDesignation10NcId,
                    new Parameter<string>(ParameterKeys.CommercialDesignation10NcId, Strings.CommercialDesignation10NcName, true, 10UL, false)
                },
                {
                    ParameterKeys.CommercialDesignationLlcId,
                    new Parameter<string>(ParameterKeys.CommercialDesignationLlcId, Strings.CommercialDesignationLlcName, true, 10UL, false)
                },
                {
                    ParameterKeys.SwVersionId,
                    new Parameter<string>(ParameterKeys.SwVersionId, Strings.SwVersionName, true, 10UL, false)
                }
            };
        }

        private void ResetParameterValues()
        {
            // A new model starts with HasEnabled false and every parameter value set to an empty
            // string rather than null.
            base.HasEnabled = false;
            ((Parameter<string>)base.Parameters[ParameterKeys.SerialNumberId]).Value = string.Empty;
            ((Parameter<string>)base.Parameters[ParameterKeys.CommercialDesignation10NcId]).Value = string.Empty;
            ((Parameter<string>)base.Parameters[ParameterKeys.CommercialDesignationLlcId]).Value = string.Empty;
            ((Parameter<string>)base.Parameters[ParameterKeys.SwVersionId]).Value = string.Empty;
        }

        /// <summary>
        /// Keys are fetched from StringLookup on each access and are shared by the dictionary, the
        /// typed properties and the reset step, so all three must use these same members.
        /// </summary>
        private static class ParameterKeys
        {
            public static string SerialNumberId
            {
                get { return StringLookup.kw(36260); }
            }

            public static string CommercialDesignation10NcId
            {
                get { return StringLookup.kw(36265); }
            }

            public static string CommercialDesignationLlcId
            {
                get { return StringLookup.kw(36303); }
            }

            public static string SwVersionId
            {
                get { return StringLookup.kw(36324); }
            }
        }
	}
}
