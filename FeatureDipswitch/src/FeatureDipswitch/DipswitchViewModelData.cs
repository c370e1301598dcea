/*
 * View-model for the dipswitch feature, built on FeatureViewModel. The Parameters dictionary holds
 * one ContainerParameter<DipswitchScene>, which Schedule exposes. The setting count, the LANRALIN
 * min and max, and sixteen default currents are plain int properties outside that dictionary. The
 * public constructor builds the dictionary and wires the static validation delegates. Clone goes
 * through the private copy constructor, which rebuilds the dictionary, runs base.Copy and then
 * copies the plain properties one by one. Copy(FeatureViewModel) uses base.Copy alone and raises a
 * change notification. The two equality methods compare different things: device flags, version
 * and base parameters in one, and the setting count in the other.
 */
using FeatureDipswitch.Devices.Csc;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureDipswitch
{
    /// <summary>
    /// View-model for the dipswitch feature. Only the settings container is held in Parameters; the
    /// count, LANRALIN limits and default currents are plain properties outside the dictionary.
    /// </summary>
    public class DipswitchViewModelData : FeatureViewModel
    {
        #region ctor / copy ctor
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="featureId"></param>
        public DipswitchViewModelData(string featureId, string readableName, int featureVersion= 1, int? featureIdExtension= null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Initialize the parameter dictionary
            InitializeParameterDictionary();



            // Both delegates point at static ValidationHandlers methods, so every instance shares
            // the same validation and correction routines.
            ValidateModelDelegate = ValidationHandlers.ValidateModel;
            CorrectModelDelegate = ValidationHandlers.CorrectModel;
            // baseclass's initialization already called
            _enabled = true;
        }


        /// <summary>
        /// Copy ctor.
        /// </summary>
        /// <param name="model"></param>
        private DipswitchViewModelData(DipswitchViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor wires the same static delegates, so a clone validates and
            // corrects exactly like its source.
            ValidateModelDelegate = ValidationHandlers.ValidateModel;

            CorrectModelDelegate = ValidationHandlers.CorrectModel;

            // Initialize the parameter dictionary
            InitializeParameterDictionary();

            // Initialize member variables
            base.Copy(model);

            // base.Copy deals only with base state, so every plain property must be copied here by
            // hand. A new plain property that is left out of this list keeps its default value of
            // 0 in clones.
            NrOfProgDipswitchSettings = model.NrOfProgDipswitchSettings;
            LanralinMinCurrent = model.LanralinMinCurrent;
            LanralinMaxCurrent = model.LanralinMaxCurrent;
            DefaultCurrentSetting0 = model.DefaultCurrentSetting0;
            DefaultCurrentSetting1 = model.DefaultCurrentSetting1;
            DefaultCurrentSetting2 = model.DefaultCurrentSetting2;
            DefaultCurrentSetting3 = model.DefaultCurrentSetting3;
            DefaultCurrentSetting4 = model.DefaultCurrentSetting4;
            DefaultCurrentSetting5 = model.DefaultCurrentSetting5;
            DefaultCurrentSetting6 = model.DefaultCurrentSetting6;
            DefaultCurrentSetting7 = model.DefaultCurrentSetting7;
            DefaultCurrentSetting8 = model.DefaultCurrentSetting8;
            DefaultCurrentSetting9 = model.DefaultCurrentSetting9;
            DefaultCurrentSetting10 = model.DefaultCurrentSetting10;
            DefaultCurrentSetting11 = model.DefaultCurrentSetting11;
            DefaultCurrentSetting12 = model.DefaultCurrentSetting12;
            DefaultCurrentSetting13 = model.DefaultCurrentSetting13;
            DefaultCurrentSetting14 = model.DefaultCurrentSetting14;
            DefaultCurrentSetting15 = model.DefaultCurrentSetting15;


        }

        #endregion

        #region Counter parameter

        /// <summary>
        /// Count of programmable settings. SetDefaults sets it to
        /// CscDipswitchCommandHandler.MaxSceneSupported, and ExtendedEquals compares this value.
        /// </summary>
        public int NrOfProgDipswitchSettings { get; set; }

        #endregion

        #region LANRALIN min max current

        /// <summary>
        /// LANRALIN current limits held as plain ints. Nothing in this class checks that min is
        /// less than or equal to max.
        /// </summary>
        public int LanralinMinCurrent { get; set; }
        public int LanralinMaxCurrent { get; set; }

        #endregion

        #region Default Current Settings

        /// <summary>
        /// Sixteen default currents, indexed 0 to 15. The copy constructor carries them over, but
        /// Copy(FeatureViewModel) does not touch them.
        /// </summary>
        public int DefaultCurrentSetting0 { get; set; }
        public int DefaultCurrentSetting1 { get; set; }
        public int DefaultCurrentSetting2 { get; set; }
        public int DefaultCurrentSetting3 { get; set; }
        public int DefaultCurrentSetting4 { get; set; }
        public int DefaultCurrentSetting5 { get; set; }
        public int DefaultCurrentSetting6 { get; set; }
        public int DefaultCurrentSetting7 { get; set; }
        public int DefaultCurrentSetting8 { get; set; }
        public int DefaultCurrentSetting9 { get; set; }
        public int DefaultCurrentSetting10 { get; set; }
        public int DefaultCurrentSetting11 { get; set; }
        public int DefaultCurrentSetting12 { get; set; }
        public int DefaultCurrentSetting13 { get; set; }
        public int DefaultCurrentSetting14 { get; set; }
        public int DefaultCurrentSetting15 { get; set; }

        #endregion



        /// <summary>
        /// Casts the Settings entry on every access. A dictionary without that key makes the lookup
        /// fail, and an entry of another Parameter type makes the cast throw InvalidCastException.
        /// </summary>
        public ContainerParameter<DipswitchScene> Schedule
        {
            get { return (ContainerParameter<DipswitchScene>)Parameters[DipswitchParameters.Settings]; }
        }

        #region Clone

        /// <summary>
        /// Uses the private copy constructor, so the clone gets a new dictionary plus copies of all
        /// plain properties.
        /// </summary>
        public override object Clone()
        {
            var clone = new DipswitchViewModelData(this);
            return clone;
        }

        #endregion

        #region Compare operators

        /// <summary>
        /// Compare with a view-model read from the device
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or a model of another feature type fails the as-cast and returns
            // false.
            var otherData = other as DipswitchViewModelData;
            if (otherData == null)
                return false;

            // HasEnabled and FeatureVersion are always compared. FeatureEnabled is added only when
            // compareEnable is true, so two models that differ only in enable state can still
            // match when compareEnable is false.
            var retval = HasEnabled == otherData.HasEnabled && FeatureVersion == otherData.FeatureVersion;

            if (compareEnable)
                retval &= FeatureEnabled == otherData.FeatureEnabled;

            // && short-circuits: base.EqualsWithParams runs only if the checks above have all
            // passed. Both flags are passed through to it unchanged.
            return retval && base.EqualsWithParams(otherData, compareEnable, compareConfiguration);
        }

        #endregion

        #region Copy from other view-model

        /// <summary>
        /// Copy from other ViewModel
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // The pattern match also fails on null, so a null argument throws ArgumentException
            // rather than NullReferenceException.
            if (model is DipswitchViewModelData other)
            {
                // Only base state is copied. The plain properties on this instance keep their
                // current values.
                base.Copy(other);

                // Update the parameters
                InvokeViewModelChanged(false);
            }
            else
                throw new ArgumentException("Cannot copy from the argument");
        }

        /// <summary>
        /// Extended comparison with another view-model.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
           

            // Only the setting count is compared; LANRALIN limits and default currents do not affect
            // the result.
            var otherData = other as DipswitchViewModelData;
            // Null or a non-dipswitch model returns false before any property is read.
            if (otherData == null)
                return (false);

          
            return (
                NrOfProgDipswitchSettings == otherData.NrOfProgDipswitchSettings
                );
        }

        #region Initializers

        /// <summary>
        /// Initialize the parameter dictionary for reading/writing on
        /// the device.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary with one holding only the Settings container. The
            // method is sealed because both constructors call it, so a derived override can never
            // run in its place during construction.
            Parameters =
                new Dictionary<string, Parameter>
                {
                    {DipswitchParameters.Settings, new ContainerParameter<DipswitchScene>(DipswitchParameters.Settings, "")}
                };
        }
        #endregion

        #endregion

        /// <summary>
        /// Needs the dictionary to be initialized first, because Schedule reads the Settings entry.
        /// Each call sets the count to MaxSceneSupported and appends one more scene.
        /// </summary>
        private void SetDefaults()
        {
            NrOfProgDipswitchSettings = CscDipswitchCommandHandler.MaxSceneSupported;

            // Eighteen arguments: DefaultSetting0 in positions 1 and 3, and DefaultSetting1 in the
            // other sixteen positions.
            var scene = new DipswitchScene(CscDipswitchCommandHandler.DefaultSetting0, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting0
                , CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1
                , CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1
                , CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1
                , CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1
                , CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1, CscDipswitchCommandHandler.DefaultSetting1);

            // Add appends to the container, so calling SetDefaults twice leaves two default
            // scenes.
            Schedule.Parameters.Add(scene);
        }
    }
}
