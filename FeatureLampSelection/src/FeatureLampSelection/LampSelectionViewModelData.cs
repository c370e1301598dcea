/*
 * Holds a lamp-selection feature's view model: a container of selectable lamps and an integer
 * index choosing one of them, both kept in the inherited Parameters dictionary under fixed keys.
 * Each constructor sets the validator delegates and then builds that dictionary before anything
 * reads it, because the typed properties cast dictionary entries. Validity and device comparison
 * combine the base checks with per-lamp checks. Clone goes through a private copy constructor that
 * copies via the base class without raising a change notification.
 */
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System.Collections.Generic;
using System.Linq;

namespace FeatureLampSelection
{
    public class LampSelectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Max comes from the lamp count after the dictionary is built. With the single default
        /// lamp, Count - 1 = 0, so the index range is 0..0 and the value starts at 0.
        /// </summary>
        public LampSelectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            ValidateModelDelegate = LampSelectionModelValidator.ValidateViewModel;

            CorrectModelDelegate = LampSelectionModelValidator.ValidateLampSelectionViewModel;

            InitializeParameterDictionary();

            ((Parameter<int>)Parameters[LampSelectionParamKeys.SELECTED_LAMP_INDEX]).Max = ((ContainerParameter<LampSelection>)Parameters[LampSelectionParamKeys.SELECTABLE_LAMPS]).Parameters.Count - 1;
            ((Parameter<int>)Parameters[LampSelectionParamKeys.SELECTED_LAMP_INDEX]).Min = 0;

            ((Parameter<int>)Parameters[LampSelectionParamKeys.SELECTED_LAMP_INDEX]).Value = 0;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        private LampSelectionViewModelData(LampSelectionViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = LampSelectionModelValidator.ValidateViewModel;

            CorrectModelDelegate = LampSelectionModelValidator.ValidateLampSelectionViewModel;

            InitializeParameterDictionary();

            // Calls base.Copy rather than this class's override, so cloning raises no
            // ViewModelChanged event.
            base.Copy(model);
        }

        public Parameter<int> SelectedLampIndex
        {
            get
            {
                return (Parameter<int>)Parameters[LampSelectionParamKeys.SELECTED_LAMP_INDEX];
            }
        }

        public ContainerParameter<LampSelection> SelectableLamps
        {
            get
            {
                return (ContainerParameter<LampSelection>)Parameters[LampSelectionParamKeys.SELECTABLE_LAMPS];
            }
        }

        public override bool IsValid
        {
            get
            {
                bool isValid = base.IsValid;

                // Uses &= rather than an early return, so every lamp's IsValid getter runs even
                // after one fails.
                foreach (LampSelection selectableLamp in SelectableLamps.Parameters)
                {
                    isValid &= selectableLamp.IsValid;
                }

                return isValid;
            }
        }

        public override object Clone()
        {
            return new LampSelectionViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            LampSelectionViewModelData otherLampSelectionViewModelData = other as LampSelectionViewModelData;

            if (otherLampSelectionViewModelData == null)
            {
                // Incorrect type, can't be equal
                return false;
            }

            bool equals = HasEnabled == otherLampSelectionViewModelData.HasEnabled;

            equals &= SelectedLampIndex.Value == otherLampSelectionViewModelData.SelectedLampIndex.Value;

            equals &= FeatureVersion == otherLampSelectionViewModelData.FeatureVersion;

            // Lamp matching goes one way and by Id only: each local lamp Id must appear somewhere
            // in the other list. Order is ignored, and extra lamps on the other side do not change
            // the result.
            foreach (LampSelection selectableLamp in SelectableLamps.Parameters)
            {
                equals &= otherLampSelectionViewModelData.SelectableLamps.Parameters.Any(x => x.Id.Value == selectableLamp.Id.Value);
            }

            return equals;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            // Passes true after the base copy so listeners see the new values; the copy
            // constructor skips this step.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Replaces the whole Parameters dictionary. Both constructors call it before reading any
        /// entry, because the SelectedLampIndex and SelectableLamps getters cast entries looked up
        /// by these keys.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            ContainerParameter<LampSelection> selectableLamps = new ContainerParameter<LampSelection>(
                 LampSelectionParamKeys.SELECTABLE_LAMPS,
                 Strings.VersionMessage);
            // Starts the container with one default lamp, so a freshly built model has one lamp
            // for index 0 to point at.
            selectableLamps.Parameters.Add(new LampSelection());

            Parameters = new Dictionary<string, Parameter>()
            {
                { LampSelectionParamKeys.SELECTABLE_LAMPS, selectableLamps },
                { LampSelectionParamKeys.SELECTED_LAMP_INDEX,
                      new Parameter<int>(
                          LampSelectionParamKeys.SELECTED_LAMP_INDEX,
                          Strings.RangeMessage)
                      // The call named hasEnabledParams: false and featureVersion: 2, which no
                      // Parameter constructor of FeatureGenerics takes.
                }
            };
        }
    }
}
