/*
 * Holds a luminaire name and version as two string parameters, plus the list of (luminaire,
 * version) pairs to choose from, with FactoryLinkViewModelValidator plugged in for validation and
 * correction. Both constructors build the parameter dictionary before touching any parameter; the
 * private one backs Clone. The selected pair is found in the list by matching both parameter
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public class FactoryLinkViewModelData : FeatureViewModel
    {
        public FactoryLinkViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // The dictionary must exist before the two casts below index into it and set both
            // values to empty strings.
            InitializeParameterDictionary();
            ((Parameter<string>)Parameters[NameFactoryLinkViewModel.Luminaire]).Value = string.Empty;
            ((Parameter<string>)Parameters[NameFactoryLinkViewModel.LuminaireVersion]).Value = string.Empty;
            Luminaires = new List<Tuple<string, string>>();

            ValidateModelDelegate = FactoryLinkViewModelValidator.Validate;
            CorrectModelDelegate = FactoryLinkViewModelValidator.CorrectModel;
        }

        private FactoryLinkViewModelData(FactoryLinkViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The clone shares the same list object as the source, so a change to either list is
            // seen through both.
            Luminaires = model.Luminaires;
            // The parameters are created first, so base.Copy has the clone's own parameters to
            // copy the luminaire and version into.
            InitializeParameterDictionary();
            // Called from this constructor, base.Copy goes straight to FeatureViewModel.Copy and
            // bypasses this class's override, so InvokeViewModelChanged is not called here.
            base.Copy(model);

            ValidateModelDelegate = FactoryLinkViewModelValidator.Validate;
            CorrectModelDelegate = FactoryLinkViewModelValidator.CorrectModel;
        }
        #region //properties
        public Parameter<string> Luminaire => (Parameter<string>)Parameters[NameFactoryLinkViewModel.Luminaire];
        public Parameter<string> LuminaireVersion => (Parameter<string>)Parameters[NameFactoryLinkViewModel.LuminaireVersion];
        public List<Tuple<string, string>> Luminaires { get; set; }
        public override object Clone()
        {
            return new FactoryLinkViewModelData(this);
        }
        public Tuple<string, string> GetLuminaireVersionByIndex(int index)
        {
            // ElementAt throws ArgumentOutOfRangeException when index falls outside the list.
            return Luminaires.ElementAt(index);
        }

        public int GetSelectedLuminaireIndex()
        {
            // Both name and version must match: for [(A,1),(A,2)] with values A and 2 the result
            // is 1; with no match or an empty list it is 0, which may not point at an element.
            var item = Luminaires.FirstOrDefault(x => x.Item1 == Luminaire.Value && x.Item2 == LuminaireVersion.Value);
            return item != null ? Luminaires.IndexOf(item) : 0;
        }

        public bool DataFailure { get; set; }

        #endregion
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as FactoryLinkViewModelData;
            if (model == null)
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed so the calls from the constructors cannot reach a further override; each call
        /// replaces the whole dictionary and drops the earlier values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {NameFactoryLinkViewModel.Luminaire, new Parameter<string>(NameFactoryLinkViewModel.Luminaire, StringsViewModel.ViewModelLuminaire)},
                {NameFactoryLinkViewModel.LuminaireVersion, new Parameter<string>(NameFactoryLinkViewModel.LuminaireVersion, StringsViewModel.ViewModelLuminaireVersion)},
            };
       
        }

        internal static class NameFactoryLinkViewModel
        {
            /// <summary>
            /// nameof yields the key strings "Luminaire" and "LuminaireVersion".
            /// </summary>
            public static string Luminaire => nameof(Luminaire);
            public static string LuminaireVersion => nameof(LuminaireVersion);
        }

    }//endclass
}//endnamespace
