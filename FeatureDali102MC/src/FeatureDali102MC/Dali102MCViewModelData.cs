using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali102MC
{
    /// <summary>
    /// Holds the DALI 102 settings of a multi-channel device, one set per channel (up to four):
    /// levels, fades, operating mode, short address, sixteen scenes and the gear group mask. The
    /// first channel's members carry no suffix, the others _2, _3 and _4 (the power-on level
    /// _MC_2 to _MC_4), as the screens name them. Limits and defaults are those of the
    /// single-channel DALI 102 feature.
    /// </summary>
    public class Dali102MCViewModelData : FeatureViewModel
    {
        public Dali102MCViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            InitializeParameterDictionary();
            AssignParameters();
        }

        /// <summary>
        /// Copy constructor for Clone.
        /// </summary>
        private Dali102MCViewModelData(Dali102MCViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            IsPartialWrite = model.IsPartialWrite;
            IsReadingDuringPartialWrite = model.IsReadingDuringPartialWrite;
            base.Copy(model);
        }

        /// <summary>
        /// Set while only part of the channels is written; Dali102MCMasterFeatureHandler reads the
        /// device back after such a write.
        /// </summary>
        public bool IsPartialWrite { get; set; }

        /// <summary>
        /// Set by Dali102MCMasterFeatureHandler while it reads the device back after a partial write.
        /// </summary>
        public bool IsReadingDuringPartialWrite { get; set; }

        #region Channel 1
        public Parameter<byte> PowerOnLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.PowerOnLevel_MC_1];
        public Parameter<byte> SystemFailureLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.SystemFailureLevel_MC_1];
        public Parameter<byte> MinLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MinLevel_MC_1];
        public Parameter<byte> MaxLevel => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MaxLevel_MC_1];
        public Parameter<byte> FadeRate => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeRate_MC_1];
        public Parameter<byte> FadeTime => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeTime_MC_1];
        public Parameter<byte> ExtendedFadeTimeBase => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1];
        public Parameter<byte> ExtendedFadeTimeMultiplier => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1];
        public Parameter<byte> ShortAddress => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ShortAddress_MC_1];
        public Parameter<byte> OperatingMode => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.OperatingMode_MC_1];
        public Parameter<byte> Scene0 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0 + "_MC_1"];
        public Parameter<byte> Scene1 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1 + "_MC_1"];
        public Parameter<byte> Scene2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2 + "_MC_1"];
        public Parameter<byte> Scene3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3 + "_MC_1"];
        public Parameter<byte> Scene4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4 + "_MC_1"];
        public Parameter<byte> Scene5 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5 + "_MC_1"];
        public Parameter<byte> Scene6 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6 + "_MC_1"];
        public Parameter<byte> Scene7 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7 + "_MC_1"];
        public Parameter<byte> Scene8 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8 + "_MC_1"];
        public Parameter<byte> Scene9 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9 + "_MC_1"];
        public Parameter<byte> Scene10 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10 + "_MC_1"];
        public Parameter<byte> Scene11 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11 + "_MC_1"];
        public Parameter<byte> Scene12 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12 + "_MC_1"];
        public Parameter<byte> Scene13 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13 + "_MC_1"];
        public Parameter<byte> Scene14 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14 + "_MC_1"];
        public Parameter<byte> Scene15 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15 + "_MC_1"];

        public Parameter<ushort> GearGroups => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups + "_MC_1"];

        public bool GearGroup0 { get => GetGearGroup(GearGroups, 0); set => SetGearGroup(GearGroups, value, 0); }
        public bool GearGroup1 { get => GetGearGroup(GearGroups, 1); set => SetGearGroup(GearGroups, value, 1); }
        public bool GearGroup2 { get => GetGearGroup(GearGroups, 2); set => SetGearGroup(GearGroups, value, 2); }
        public bool GearGroup3 { get => GetGearGroup(GearGroups, 3); set => SetGearGroup(GearGroups, value, 3); }
        public bool GearGroup4 { get => GetGearGroup(GearGroups, 4); set => SetGearGroup(GearGroups, value, 4); }
        public bool GearGroup5 { get => GetGearGroup(GearGroups, 5); set => SetGearGroup(GearGroups, value, 5); }
        public bool GearGroup6 { get => GetGearGroup(GearGroups, 6); set => SetGearGroup(GearGroups, value, 6); }
        public bool GearGroup7 { get => GetGearGroup(GearGroups, 7); set => SetGearGroup(GearGroups, value, 7); }
        public bool GearGroup8 { get => GetGearGroup(GearGroups, 8); set => SetGearGroup(GearGroups, value, 8); }
        public bool GearGroup9 { get => GetGearGroup(GearGroups, 9); set => SetGearGroup(GearGroups, value, 9); }
        public bool GearGroup10 { get => GetGearGroup(GearGroups, 10); set => SetGearGroup(GearGroups, value, 10); }
        public bool GearGroup11 { get => GetGearGroup(GearGroups, 11); set => SetGearGroup(GearGroups, value, 11); }
        public bool GearGroup12 { get => GetGearGroup(GearGroups, 12); set => SetGearGroup(GearGroups, value, 12); }
        public bool GearGroup13 { get => GetGearGroup(GearGroups, 13); set => SetGearGroup(GearGroups, value, 13); }
        public bool GearGroup14 { get => GetGearGroup(GearGroups, 14); set => SetGearGroup(GearGroups, value, 14); }
        public bool GearGroup15 { get => GetGearGroup(GearGroups, 15); set => SetGearGroup(GearGroups, value, 15); }
        /// <summary>
        /// The status and message of the channel's single group mask, shared by its sixteen group flags.
        /// </summary>
        public ParameterStatus GearGroupsStatus => GearGroups.Status;

        public string GearGroupsStatusMessage => GearGroups.StatusMessage;

        #endregion

        #region Channel 2
        public Parameter<byte> PowerOnLevel_MC_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.PowerOnLevel_MC_2];
        public Parameter<byte> SystemFailureLevel_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.SystemFailureLevel_MC_2];
        public Parameter<byte> MinLevel_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MinLevel_MC_2];
        public Parameter<byte> MaxLevel_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MaxLevel_MC_2];
        public Parameter<byte> FadeRate_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeRate_MC_2];
        public Parameter<byte> FadeTime_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeTime_MC_2];
        public Parameter<byte> ExtendedFadeTimeBase_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2];
        public Parameter<byte> ExtendedFadeTimeMultiplier_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2];
        public Parameter<byte> ShortAddress_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ShortAddress_MC_2];
        public Parameter<byte> OperatingMode_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.OperatingMode_MC_2];
        public Parameter<byte> Scene0_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0 + "_MC_2"];
        public Parameter<byte> Scene1_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1 + "_MC_2"];
        public Parameter<byte> Scene2_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2 + "_MC_2"];
        public Parameter<byte> Scene3_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3 + "_MC_2"];
        public Parameter<byte> Scene4_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4 + "_MC_2"];
        public Parameter<byte> Scene5_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5 + "_MC_2"];
        public Parameter<byte> Scene6_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6 + "_MC_2"];
        public Parameter<byte> Scene7_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7 + "_MC_2"];
        public Parameter<byte> Scene8_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8 + "_MC_2"];
        public Parameter<byte> Scene9_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9 + "_MC_2"];
        public Parameter<byte> Scene10_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10 + "_MC_2"];
        public Parameter<byte> Scene11_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11 + "_MC_2"];
        public Parameter<byte> Scene12_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12 + "_MC_2"];
        public Parameter<byte> Scene13_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13 + "_MC_2"];
        public Parameter<byte> Scene14_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14 + "_MC_2"];
        public Parameter<byte> Scene15_2 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15 + "_MC_2"];

        public Parameter<ushort> GearGroups2 => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups + "_MC_2"];

        public bool GearGroup0_2 { get => GetGearGroup(GearGroups2, 0); set => SetGearGroup(GearGroups2, value, 0); }
        public bool GearGroup1_2 { get => GetGearGroup(GearGroups2, 1); set => SetGearGroup(GearGroups2, value, 1); }
        public bool GearGroup2_2 { get => GetGearGroup(GearGroups2, 2); set => SetGearGroup(GearGroups2, value, 2); }
        public bool GearGroup3_2 { get => GetGearGroup(GearGroups2, 3); set => SetGearGroup(GearGroups2, value, 3); }
        public bool GearGroup4_2 { get => GetGearGroup(GearGroups2, 4); set => SetGearGroup(GearGroups2, value, 4); }
        public bool GearGroup5_2 { get => GetGearGroup(GearGroups2, 5); set => SetGearGroup(GearGroups2, value, 5); }
        public bool GearGroup6_2 { get => GetGearGroup(GearGroups2, 6); set => SetGearGroup(GearGroups2, value, 6); }
        public bool GearGroup7_2 { get => GetGearGroup(GearGroups2, 7); set => SetGearGroup(GearGroups2, value, 7); }
        public bool GearGroup8_2 { get => GetGearGroup(GearGroups2, 8); set => SetGearGroup(GearGroups2, value, 8); }
        public bool GearGroup9_2 { get => GetGearGroup(GearGroups2, 9); set => SetGearGroup(GearGroups2, value, 9); }
        public bool GearGroup10_2 { get => GetGearGroup(GearGroups2, 10); set => SetGearGroup(GearGroups2, value, 10); }
        public bool GearGroup11_2 { get => GetGearGroup(GearGroups2, 11); set => SetGearGroup(GearGroups2, value, 11); }
        public bool GearGroup12_2 { get => GetGearGroup(GearGroups2, 12); set => SetGearGroup(GearGroups2, value, 12); }
        public bool GearGroup13_2 { get => GetGearGroup(GearGroups2, 13); set => SetGearGroup(GearGroups2, value, 13); }
        public bool GearGroup14_2 { get => GetGearGroup(GearGroups2, 14); set => SetGearGroup(GearGroups2, value, 14); }
        public bool GearGroup15_2 { get => GetGearGroup(GearGroups2, 15); set => SetGearGroup(GearGroups2, value, 15); }
        /// <summary>
        /// The status and message of the channel's single group mask, shared by its sixteen group flags.
        /// </summary>
        public ParameterStatus GearGroupsStatus2 => GearGroups2.Status;

        public string GearGroupsStatusMessage2 => GearGroups2.StatusMessage;

        #endregion

        #region Channel 3
        public Parameter<byte> PowerOnLevel_MC_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.PowerOnLevel_MC_3];
        public Parameter<byte> SystemFailureLevel_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.SystemFailureLevel_MC_3];
        public Parameter<byte> MinLevel_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MinLevel_MC_3];
        public Parameter<byte> MaxLevel_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MaxLevel_MC_3];
        public Parameter<byte> FadeRate_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeRate_MC_3];
        public Parameter<byte> FadeTime_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeTime_MC_3];
        public Parameter<byte> ExtendedFadeTimeBase_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3];
        public Parameter<byte> ExtendedFadeTimeMultiplier_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3];
        public Parameter<byte> ShortAddress_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ShortAddress_MC_3];
        public Parameter<byte> OperatingMode_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.OperatingMode_MC_3];
        public Parameter<byte> Scene0_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0 + "_MC_3"];
        public Parameter<byte> Scene1_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1 + "_MC_3"];
        public Parameter<byte> Scene2_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2 + "_MC_3"];
        public Parameter<byte> Scene3_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3 + "_MC_3"];
        public Parameter<byte> Scene4_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4 + "_MC_3"];
        public Parameter<byte> Scene5_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5 + "_MC_3"];
        public Parameter<byte> Scene6_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6 + "_MC_3"];
        public Parameter<byte> Scene7_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7 + "_MC_3"];
        public Parameter<byte> Scene8_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8 + "_MC_3"];
        public Parameter<byte> Scene9_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9 + "_MC_3"];
        public Parameter<byte> Scene10_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10 + "_MC_3"];
        public Parameter<byte> Scene11_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11 + "_MC_3"];
        public Parameter<byte> Scene12_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12 + "_MC_3"];
        public Parameter<byte> Scene13_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13 + "_MC_3"];
        public Parameter<byte> Scene14_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14 + "_MC_3"];
        public Parameter<byte> Scene15_3 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15 + "_MC_3"];

        public Parameter<ushort> GearGroups3 => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups + "_MC_3"];

        public bool GearGroup0_3 { get => GetGearGroup(GearGroups3, 0); set => SetGearGroup(GearGroups3, value, 0); }
        public bool GearGroup1_3 { get => GetGearGroup(GearGroups3, 1); set => SetGearGroup(GearGroups3, value, 1); }
        public bool GearGroup2_3 { get => GetGearGroup(GearGroups3, 2); set => SetGearGroup(GearGroups3, value, 2); }
        public bool GearGroup3_3 { get => GetGearGroup(GearGroups3, 3); set => SetGearGroup(GearGroups3, value, 3); }
        public bool GearGroup4_3 { get => GetGearGroup(GearGroups3, 4); set => SetGearGroup(GearGroups3, value, 4); }
        public bool GearGroup5_3 { get => GetGearGroup(GearGroups3, 5); set => SetGearGroup(GearGroups3, value, 5); }
        public bool GearGroup6_3 { get => GetGearGroup(GearGroups3, 6); set => SetGearGroup(GearGroups3, value, 6); }
        public bool GearGroup7_3 { get => GetGearGroup(GearGroups3, 7); set => SetGearGroup(GearGroups3, value, 7); }
        public bool GearGroup8_3 { get => GetGearGroup(GearGroups3, 8); set => SetGearGroup(GearGroups3, value, 8); }
        public bool GearGroup9_3 { get => GetGearGroup(GearGroups3, 9); set => SetGearGroup(GearGroups3, value, 9); }
        public bool GearGroup10_3 { get => GetGearGroup(GearGroups3, 10); set => SetGearGroup(GearGroups3, value, 10); }
        public bool GearGroup11_3 { get => GetGearGroup(GearGroups3, 11); set => SetGearGroup(GearGroups3, value, 11); }
        public bool GearGroup12_3 { get => GetGearGroup(GearGroups3, 12); set => SetGearGroup(GearGroups3, value, 12); }
        public bool GearGroup13_3 { get => GetGearGroup(GearGroups3, 13); set => SetGearGroup(GearGroups3, value, 13); }
        public bool GearGroup14_3 { get => GetGearGroup(GearGroups3, 14); set => SetGearGroup(GearGroups3, value, 14); }
        public bool GearGroup15_3 { get => GetGearGroup(GearGroups3, 15); set => SetGearGroup(GearGroups3, value, 15); }
        /// <summary>
        /// The status and message of the channel's single group mask, shared by its sixteen group flags.
        /// </summary>
        public ParameterStatus GearGroupsStatus3 => GearGroups3.Status;

        public string GearGroupsStatusMessage3 => GearGroups3.StatusMessage;

        #endregion

        #region Channel 4
        public Parameter<byte> PowerOnLevel_MC_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.PowerOnLevel_MC_4];
        public Parameter<byte> SystemFailureLevel_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.SystemFailureLevel_MC_4];
        public Parameter<byte> MinLevel_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MinLevel_MC_4];
        public Parameter<byte> MaxLevel_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.MaxLevel_MC_4];
        public Parameter<byte> FadeRate_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeRate_MC_4];
        public Parameter<byte> FadeTime_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.FadeTime_MC_4];
        public Parameter<byte> ExtendedFadeTimeBase_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4];
        public Parameter<byte> ExtendedFadeTimeMultiplier_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4];
        public Parameter<byte> ShortAddress_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.ShortAddress_MC_4];
        public Parameter<byte> OperatingMode_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102MC.OperatingMode_MC_4];
        public Parameter<byte> Scene0_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0 + "_MC_4"];
        public Parameter<byte> Scene1_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1 + "_MC_4"];
        public Parameter<byte> Scene2_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2 + "_MC_4"];
        public Parameter<byte> Scene3_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3 + "_MC_4"];
        public Parameter<byte> Scene4_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4 + "_MC_4"];
        public Parameter<byte> Scene5_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5 + "_MC_4"];
        public Parameter<byte> Scene6_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6 + "_MC_4"];
        public Parameter<byte> Scene7_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7 + "_MC_4"];
        public Parameter<byte> Scene8_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8 + "_MC_4"];
        public Parameter<byte> Scene9_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9 + "_MC_4"];
        public Parameter<byte> Scene10_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10 + "_MC_4"];
        public Parameter<byte> Scene11_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11 + "_MC_4"];
        public Parameter<byte> Scene12_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12 + "_MC_4"];
        public Parameter<byte> Scene13_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13 + "_MC_4"];
        public Parameter<byte> Scene14_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14 + "_MC_4"];
        public Parameter<byte> Scene15_4 => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15 + "_MC_4"];

        public Parameter<ushort> GearGroups4 => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups + "_MC_4"];

        public bool GearGroup0_4 { get => GetGearGroup(GearGroups4, 0); set => SetGearGroup(GearGroups4, value, 0); }
        public bool GearGroup1_4 { get => GetGearGroup(GearGroups4, 1); set => SetGearGroup(GearGroups4, value, 1); }
        public bool GearGroup2_4 { get => GetGearGroup(GearGroups4, 2); set => SetGearGroup(GearGroups4, value, 2); }
        public bool GearGroup3_4 { get => GetGearGroup(GearGroups4, 3); set => SetGearGroup(GearGroups4, value, 3); }
        public bool GearGroup4_4 { get => GetGearGroup(GearGroups4, 4); set => SetGearGroup(GearGroups4, value, 4); }
        public bool GearGroup5_4 { get => GetGearGroup(GearGroups4, 5); set => SetGearGroup(GearGroups4, value, 5); }
        public bool GearGroup6_4 { get => GetGearGroup(GearGroups4, 6); set => SetGearGroup(GearGroups4, value, 6); }
        public bool GearGroup7_4 { get => GetGearGroup(GearGroups4, 7); set => SetGearGroup(GearGroups4, value, 7); }
        public bool GearGroup8_4 { get => GetGearGroup(GearGroups4, 8); set => SetGearGroup(GearGroups4, value, 8); }
        public bool GearGroup9_4 { get => GetGearGroup(GearGroups4, 9); set => SetGearGroup(GearGroups4, value, 9); }
        public bool GearGroup10_4 { get => GetGearGroup(GearGroups4, 10); set => SetGearGroup(GearGroups4, value, 10); }
        public bool GearGroup11_4 { get => GetGearGroup(GearGroups4, 11); set => SetGearGroup(GearGroups4, value, 11); }
        public bool GearGroup12_4 { get => GetGearGroup(GearGroups4, 12); set => SetGearGroup(GearGroups4, value, 12); }
        public bool GearGroup13_4 { get => GetGearGroup(GearGroups4, 13); set => SetGearGroup(GearGroups4, value, 13); }
        public bool GearGroup14_4 { get => GetGearGroup(GearGroups4, 14); set => SetGearGroup(GearGroups4, value, 14); }
        public bool GearGroup15_4 { get => GetGearGroup(GearGroups4, 15); set => SetGearGroup(GearGroups4, value, 15); }
        /// <summary>
        /// The status and message of the channel's single group mask, shared by its sixteen group flags.
        /// </summary>
        public ParameterStatus GearGroupsStatus4 => GearGroups4.Status;

        public string GearGroupsStatusMessage4 => GearGroups4.StatusMessage;

        #endregion

        /// <summary>
        /// Invalid as soon as one scene of any channel is invalid; otherwise Valid.
        /// </summary>
        public ParameterStatus SceneParameterStatus()
        {
            return Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).
                Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid) ? ParameterStatus.Invalid : ParameterStatus.Valid;
        }

        /// <summary>
        /// The messages of the invalid scenes of all channels, each on a new line.
        /// </summary>
        public string SceneStatusMessage()
        {
            var list = Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).
                Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid);
            return list.Aggregate(string.Empty, (current, keyValuePair) => current + Environment.NewLine + keyValuePair.Value.StatusMessage);
        }

        public override object Clone()
        {
            return new Dali102MCViewModelData(this);
        }

        /// <summary>
        /// Only another model of this type is accepted.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var other = model as Dali102MCViewModelData;
            if (other == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model?.FeatureId));
            IsPartialWrite = other.IsPartialWrite;
            IsReadingDuringPartialWrite = other.IsReadingDuringPartialWrite;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali102MCViewModelData otherLocal))
                return false;
            return EqualsWithParams(otherLocal, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// The level keys come from FeatureSet.Dali102MC; the scene and group keys, which that group
        /// does not name, are the DALI 102 names with the same _MC_ channel suffix.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Dali102MC.PowerOnLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_1, "") },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_1, "") },
                { FeatureSet.Dali102MC.MinLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_1, "") },
                { FeatureSet.Dali102MC.MaxLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_1, "") },
                { FeatureSet.Dali102MC.FadeRate_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_1, "") },
                { FeatureSet.Dali102MC.FadeTime_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_1, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, "") },
                { FeatureSet.Dali102MC.ShortAddress_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_1, "") },
                { FeatureSet.Dali102MC.OperatingMode_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_1, "") },
                { FeatureSet.Dali102.Scene0 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene0 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene1 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene1 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene2 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene2 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene3 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene3 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene4 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene4 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene5 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene5 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene6 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene6 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene7 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene7 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene8 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene8 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene9 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene9 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene10 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene10 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene11 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene11 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene12 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene12 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene13 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene13 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene14 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene14 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene15 + "_MC_1", new Parameter<byte>(FeatureSet.Dali102.Scene15 + "_MC_1", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.GearGroups + "_MC_1", new Parameter<ushort>(FeatureSet.Dali102.GearGroups + "_MC_1", "") { Min = 0, Max = FeatureSet.Dali102.GearGroupsMax, Value = 0 } },
                { FeatureSet.Dali102MC.PowerOnLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_2, "") },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_2, "") },
                { FeatureSet.Dali102MC.MinLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_2, "") },
                { FeatureSet.Dali102MC.MaxLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_2, "") },
                { FeatureSet.Dali102MC.FadeRate_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_2, "") },
                { FeatureSet.Dali102MC.FadeTime_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_2, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, "") },
                { FeatureSet.Dali102MC.ShortAddress_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_2, "") },
                { FeatureSet.Dali102MC.OperatingMode_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_2, "") },
                { FeatureSet.Dali102.Scene0 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene0 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene1 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene1 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene2 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene2 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene3 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene3 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene4 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene4 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene5 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene5 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene6 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene6 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene7 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene7 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene8 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene8 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene9 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene9 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene10 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene10 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene11 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene11 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene12 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene12 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene13 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene13 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene14 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene14 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene15 + "_MC_2", new Parameter<byte>(FeatureSet.Dali102.Scene15 + "_MC_2", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.GearGroups + "_MC_2", new Parameter<ushort>(FeatureSet.Dali102.GearGroups + "_MC_2", "") { Min = 0, Max = FeatureSet.Dali102.GearGroupsMax, Value = 0 } },
                { FeatureSet.Dali102MC.PowerOnLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_3, "") },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_3, "") },
                { FeatureSet.Dali102MC.MinLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_3, "") },
                { FeatureSet.Dali102MC.MaxLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_3, "") },
                { FeatureSet.Dali102MC.FadeRate_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_3, "") },
                { FeatureSet.Dali102MC.FadeTime_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_3, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, "") },
                { FeatureSet.Dali102MC.ShortAddress_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_3, "") },
                { FeatureSet.Dali102MC.OperatingMode_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_3, "") },
                { FeatureSet.Dali102.Scene0 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene0 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene1 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene1 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene2 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene2 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene3 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene3 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene4 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene4 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene5 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene5 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene6 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene6 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene7 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene7 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene8 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene8 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene9 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene9 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene10 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene10 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene11 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene11 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene12 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene12 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene13 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene13 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene14 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene14 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene15 + "_MC_3", new Parameter<byte>(FeatureSet.Dali102.Scene15 + "_MC_3", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.GearGroups + "_MC_3", new Parameter<ushort>(FeatureSet.Dali102.GearGroups + "_MC_3", "") { Min = 0, Max = FeatureSet.Dali102.GearGroupsMax, Value = 0 } },
                { FeatureSet.Dali102MC.PowerOnLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_4, "") },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_4, "") },
                { FeatureSet.Dali102MC.MinLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_4, "") },
                { FeatureSet.Dali102MC.MaxLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_4, "") },
                { FeatureSet.Dali102MC.FadeRate_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_4, "") },
                { FeatureSet.Dali102MC.FadeTime_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_4, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, "") },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, "") },
                { FeatureSet.Dali102MC.ShortAddress_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_4, "") },
                { FeatureSet.Dali102MC.OperatingMode_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_4, "") },
                { FeatureSet.Dali102.Scene0 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene0 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene1 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene1 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene2 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene2 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene3 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene3 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene4 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene4 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene5 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene5 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene6 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene6 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene7 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene7 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene8 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene8 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene9 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene9 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene10 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene10 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene11 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene11 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene12 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene12 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene13 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene13 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene14 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene14 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.Scene15 + "_MC_4", new Parameter<byte>(FeatureSet.Dali102.Scene15 + "_MC_4", "") { Min = 0, Max = 255, Value = 255 } },
                { FeatureSet.Dali102.GearGroups + "_MC_4", new Parameter<ushort>(FeatureSet.Dali102.GearGroups + "_MC_4", "") { Min = 0, Max = FeatureSet.Dali102.GearGroupsMax, Value = 0 } }
            };
        }

        /// <summary>
        /// The same limits and defaults as the single-channel DALI 102 feature, per channel.
        /// </summary>
        private void AssignParameters()
        {
            PowerOnLevel.Max = 255;
            PowerOnLevel.Min = 0;
            PowerOnLevel.Value = 254;
            SystemFailureLevel.Max = 255;
            SystemFailureLevel.Min = 0;
            SystemFailureLevel.Value = 254;
            MinLevel.Min = 0;
            MinLevel.Value = 0;
            MaxLevel.Max = 254;
            MaxLevel.Value = 254;
            FadeRate.Max = 15;
            FadeRate.Min = 1;
            FadeRate.Value = 7;
            FadeTime.Max = 15;
            FadeTime.Min = 0;
            FadeTime.Value = 0;
            ExtendedFadeTimeBase.Max = 15;
            ExtendedFadeTimeBase.Min = 0;
            ExtendedFadeTimeBase.Value = 0;
            ExtendedFadeTimeMultiplier.Max = 4;
            ExtendedFadeTimeMultiplier.Min = 0;
            ExtendedFadeTimeMultiplier.Value = 0;
            ShortAddress.Max = 255;
            ShortAddress.Min = 0;
            ShortAddress.Value = 255;
            OperatingMode.Max = 255;
            OperatingMode.Min = 0;
            OperatingMode.Value = FeatureSet.Dali102.OperatingModeDisplayDefault;
            PowerOnLevel_MC_2.Max = 255;
            PowerOnLevel_MC_2.Min = 0;
            PowerOnLevel_MC_2.Value = 254;
            SystemFailureLevel_2.Max = 255;
            SystemFailureLevel_2.Min = 0;
            SystemFailureLevel_2.Value = 254;
            MinLevel_2.Min = 0;
            MinLevel_2.Value = 0;
            MaxLevel_2.Max = 254;
            MaxLevel_2.Value = 254;
            FadeRate_2.Max = 15;
            FadeRate_2.Min = 1;
            FadeRate_2.Value = 7;
            FadeTime_2.Max = 15;
            FadeTime_2.Min = 0;
            FadeTime_2.Value = 0;
            ExtendedFadeTimeBase_2.Max = 15;
            ExtendedFadeTimeBase_2.Min = 0;
            ExtendedFadeTimeBase_2.Value = 0;
            ExtendedFadeTimeMultiplier_2.Max = 4;
            ExtendedFadeTimeMultiplier_2.Min = 0;
            ExtendedFadeTimeMultiplier_2.Value = 0;
            ShortAddress_2.Max = 255;
            ShortAddress_2.Min = 0;
            ShortAddress_2.Value = 255;
            OperatingMode_2.Max = 255;
            OperatingMode_2.Min = 0;
            OperatingMode_2.Value = FeatureSet.Dali102.OperatingModeDisplayDefault;
            PowerOnLevel_MC_3.Max = 255;
            PowerOnLevel_MC_3.Min = 0;
            PowerOnLevel_MC_3.Value = 254;
            SystemFailureLevel_3.Max = 255;
            SystemFailureLevel_3.Min = 0;
            SystemFailureLevel_3.Value = 254;
            MinLevel_3.Min = 0;
            MinLevel_3.Value = 0;
            MaxLevel_3.Max = 254;
            MaxLevel_3.Value = 254;
            FadeRate_3.Max = 15;
            FadeRate_3.Min = 1;
            FadeRate_3.Value = 7;
            FadeTime_3.Max = 15;
            FadeTime_3.Min = 0;
            FadeTime_3.Value = 0;
            ExtendedFadeTimeBase_3.Max = 15;
            ExtendedFadeTimeBase_3.Min = 0;
            ExtendedFadeTimeBase_3.Value = 0;
            ExtendedFadeTimeMultiplier_3.Max = 4;
            ExtendedFadeTimeMultiplier_3.Min = 0;
            ExtendedFadeTimeMultiplier_3.Value = 0;
            ShortAddress_3.Max = 255;
            ShortAddress_3.Min = 0;
            ShortAddress_3.Value = 255;
            OperatingMode_3.Max = 255;
            OperatingMode_3.Min = 0;
            OperatingMode_3.Value = FeatureSet.Dali102.OperatingModeDisplayDefault;
            PowerOnLevel_MC_4.Max = 255;
            PowerOnLevel_MC_4.Min = 0;
            PowerOnLevel_MC_4.Value = 254;
            SystemFailureLevel_4.Max = 255;
            SystemFailureLevel_4.Min = 0;
            SystemFailureLevel_4.Value = 254;
            MinLevel_4.Min = 0;
            MinLevel_4.Value = 0;
            MaxLevel_4.Max = 254;
            MaxLevel_4.Value = 254;
            FadeRate_4.Max = 15;
            FadeRate_4.Min = 1;
            FadeRate_4.Value = 7;
            FadeTime_4.Max = 15;
            FadeTime_4.Min = 0;
            FadeTime_4.Value = 0;
            ExtendedFadeTimeBase_4.Max = 15;
            ExtendedFadeTimeBase_4.Min = 0;
            ExtendedFadeTimeBase_4.Value = 0;
            ExtendedFadeTimeMultiplier_4.Max = 4;
            ExtendedFadeTimeMultiplier_4.Min = 0;
            ExtendedFadeTimeMultiplier_4.Value = 0;
            ShortAddress_4.Max = 255;
            ShortAddress_4.Min = 0;
            ShortAddress_4.Value = 255;
            OperatingMode_4.Max = 255;
            OperatingMode_4.Min = 0;
            OperatingMode_4.Value = FeatureSet.Dali102.OperatingModeDisplayDefault;
        }

        /// <summary>
        /// Group N maps to bit (15 - N), so group 0 is the most significant bit of the mask.
        /// </summary>
        private static bool GetGearGroup(Parameter<ushort> gearGroups, int groupNumber)
        {
            return (gearGroups.Value & (1 << (15 - groupNumber))) != 0;
        }

        private static void SetGearGroup(Parameter<ushort> gearGroups, bool valueToSet, int groupNumber)
        {
            if (valueToSet)
                gearGroups.Value = (ushort)(gearGroups.Value | (1 << (15 - groupNumber)));
            else
                gearGroups.Value = (ushort)(gearGroups.Value & ~(1 << (15 - groupNumber)));
        }
    }
}
