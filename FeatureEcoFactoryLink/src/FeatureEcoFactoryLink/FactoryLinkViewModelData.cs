/*
 * View model for the factory-link feature, holding two string parameters, Luminaire and
 * LuminaireVersion, stored in the base Parameters dictionary and exposed through typed properties.
 * The Luminaires list of (name, version) pairs is what the validator matches the current pair
 * against and what the index helpers search. Validation is wired by assigning FactoryLinkValidator
 * methods to the base delegates in both constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DatabaseHandler.EcoFactoryLink;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureEcoFactoryLink
{
    public class FactoryLinkViewModelData : FeatureViewModel
    {
        #region Parameters

        public Parameter<string> Luminaire => (Parameter<string>) Parameters[ParameterNames.LuminaireParameterName];
        public Parameter<string> LuminaireVersion => (Parameter<string>)Parameters[ParameterNames.LuminaireVersionParameterName];

        #endregion
        
        public List<Tuple<string, string>> Luminaires { get; set; }

        public bool DataFailure { get; set; }

        public ICloudDatabaseHandler CloudDbHandler { get; set; }

        public FactoryLinkViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            // The dictionary must exist before Luminaire and LuminaireVersion are touched, since
            // those properties index into it.
            InitializeParameterDictionary();

            Luminaire.Value = string.Empty;
            LuminaireVersion.Value = string.Empty;
            
            ValidateModelDelegate = FactoryLinkValidator.ValidateViewModel;
            CorrectModelDelegate = FactoryLinkValidator.CorrectViewModel;

            Luminaires = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Copy constructor behind Clone: the clone shares the same Luminaires list instance, and
        /// base.Copy is called directly, so this class's Copy override and its change notification
        /// do not run while cloning.
        /// </summary>
        private FactoryLinkViewModelData(FactoryLinkViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            Luminaires = model.Luminaires;
            
            ValidateModelDelegate = FactoryLinkValidator.ValidateViewModel;
            CorrectModelDelegate = FactoryLinkValidator.CorrectViewModel;

            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone() => new FactoryLinkViewModelData(this);

        public Tuple<string, string> GetLuminaireVersionByIndex(int index)
        {
            // ElementAt throws ArgumentOutOfRangeException when index is outside the list.
            return Luminaires.ElementAt(index);
        }

        public int GetSelectedLuminaireIndex()
        {
            // No match also yields 0, which looks the same as matching the first entry: with
            // [("A","1"),("B","2")], values B/2 give 1 and C/3 give 0.
            Tuple<string, string> luminaire = Luminaires.FirstOrDefault(x => x.Item1 == Luminaire.Value && x.Item2 == LuminaireVersion.Value);
            return luminaire != null ? Luminaires.IndexOf(luminaire) : 0;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            FactoryLinkViewModelData concrete = other as FactoryLinkViewModelData;

            // Returns false for any other view-model type before comparing parameters.
            return concrete != null && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Replaces Parameters with a new dictionary of exactly two entries keyed by
        /// ParameterNames.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterNames.LuminaireParameterName, new Parameter<string>(ParameterNames.LuminaireParameterName, Strings.LocalizedTextFirst, true, (ulong)FlagReader.lg(5), false) },
                { ParameterNames.LuminaireVersionParameterName, new Parameter<string>(ParameterNames.LuminaireVersionParameterName, Strings.LocalizedTextSecond, true, (ulong)FlagReader.lg(5), false) }
            };
        }
        
        internal static class ParameterNames
        {
            public static string LuminaireParameterName { get; } = @"Luminaire";
            public static string LuminaireVersionParameterName { get; } = @"Luminaire Version";
        }
    }
}
