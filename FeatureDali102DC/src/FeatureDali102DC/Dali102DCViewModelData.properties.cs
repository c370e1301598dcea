using FeatureGenerics.ViewModel;
using System.Linq;
using static Utility.FeatureSet;

namespace FeatureDali102DC
{
    public partial class Dali102DCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Channel 1 accessors have no suffix but read the "_1" keys, while channel 2 accessors end
        /// in "_2". Keep this pairing when adding a setting, or the two channels will share or swap
        /// a parameter. Every accessor casts from the dictionary, so a key missing from
        /// InitializeParameterDictionary throws here.
        /// </summary>
        public Parameter<byte> PowerOnLevel
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.PowerOnLevel_1]; }
        }

        /// <summary>
        /// This mirrors the channel 1 accessor above. The two channels have separate parameters and
        /// are never linked, so changing one level does not touch the other channel.
        /// </summary>
        public Parameter<byte> PowerOnLevel_2
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.PowerOnLevel_2]; }
        }

        public Parameter<byte> SystemFailureLevel
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.SystemFailureLevel_1]; }
        }

        public Parameter<byte> SystemFailureLevel_2
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.SystemFailureLevel_2]; }
        }

        public Parameter<byte> MinLevel
        {
            get { return
                (Parameter<byte>) Parameters[Dali102DC.MinLevel_1]; }
        }

        public Parameter<byte> MinLevel_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.MinLevel_2];
            }
        }

        public Parameter<byte> MaxLevel
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.MaxLevel_1]; }
        }

        public Parameter<byte> MaxLevel_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.MaxLevel_2];
            }
        }

        public Parameter<byte> FadeRate
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.FadeRate_1]; }
        }

        public Parameter<byte> FadeRate_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.FadeRate_2];
            }
        }

        public Parameter<byte> FadeTime
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.FadeTime_1]; }
        }

        public Parameter<byte> FadeTime_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.FadeTime_2];
            }
        }

        public Parameter<byte> ExtendedFadeTimeBase
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.ExtendedFadeTimeBase_1]; }
        }

        public Parameter<byte> ExtendedFadeTimeBase_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.ExtendedFadeTimeBase_2];
            }
        }

        public Parameter<byte> ExtendedFadeTimeMultiplier
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.ExtendedFadeTimeMultiplier_1]; }
        }

        public Parameter<byte> ExtendedFadeTimeMultiplier_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.ExtendedFadeTimeMultiplier_2];
            }
        }

        public Parameter<byte> ShortAddress
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.ShortAddress_1]; }
        }

        public Parameter<byte> ShortAddress_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.ShortAddress_2];
            }
        }

        public Parameter<byte> OperatingMode
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.OperatingMode_1]; }
        }

        public Parameter<byte> OperatingMode_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.OperatingMode_2];
            }
        }

        /// <summary>
        /// The sixteen GearGroupN flags do not hold state of their own. Each one reads or writes a
        /// single bit of the GearGroups ushort, so setting a flag changes GearGroups.Value, and
        /// changing GearGroups.Value changes the flags.
        /// </summary>
        public bool GearGroup0
        {
            get
            {
                return GetGearGroupMembership(0);
            }
            set
            {
                SetGearGroupMembership(value, 0);
            }
        }

        /// <summary>
        /// This is the channel 2 version of GearGroup0. It uses the same bit layout but works on
        /// GearGroups_2, so group flags on the two channels are independent.
        /// </summary>
        public bool GearGroup0_2
        {
            get
            {
                return GetGearGroupMembership_2(0);
            }
            set
            {
                SetGearGroupMembership_2(value, 0);
            }
        }

        public bool GearGroup1
        {
            get
            {
                return GetGearGroupMembership(1);
            }
            set
            {
                SetGearGroupMembership(value, 1);
            }
        }

        public bool GearGroup1_2
        {
            get
            {
                return GetGearGroupMembership_2(1);
            }
            set
            {
                SetGearGroupMembership_2(value, 1);
            }
        }

        public bool GearGroup2
        {
            get
            {
                return GetGearGroupMembership(2);
            }
            set
            {
                SetGearGroupMembership(value, 2);
            }
        }

        public bool GearGroup2_2
        {
            get
            {
                return GetGearGroupMembership_2(2);
            }
            set
            {
                SetGearGroupMembership_2(value, 2);
            }
        }

        public bool GearGroup3
        {
            get
            {
                return GetGearGroupMembership(3);
            }
            set
            {
                SetGearGroupMembership(value, 3);
            }
        }

        public bool GearGroup3_2
        {
            get
            {
                return GetGearGroupMembership_2(3);
            }
            set
            {
                SetGearGroupMembership_2(value, 3);
            }
        }

        public bool GearGroup4
        {
            get
            {
                return GetGearGroupMembership(4);
            }
            set
            {
                SetGearGroupMembership(value, 4);
            }
        }

        public bool GearGroup4_2
        {
            get
            {
                return GetGearGroupMembership_2(4);
            }
            set
            {
                SetGearGroupMembership_2(value, 4);
            }
        }

        public bool GearGroup5
        {
            get
            {
                return GetGearGroupMembership(5);
            }
            set
            {
                SetGearGroupMembership(value, 5);
            }
        }

        public bool GearGroup5_2
        {
            get
            {
                return GetGearGroupMembership_2(5);
            }
            set
            {
                SetGearGroupMembership_2(value, 5);
            }
        }

        public bool GearGroup6
        {
            get
            {
                return GetGearGroupMembership(6);
            }
            set
            {
                SetGearGroupMembership(value, 6);
            }
        }

        public bool GearGroup6_2
        {
            get
            {
                return GetGearGroupMembership_2(6);
            }
            set
            {
                SetGearGroupMembership_2(value, 6);
            }
        }

        public bool GearGroup7
        {
            get
            {
                return GetGearGroupMembership(7);
            }
            set
            {
                SetGearGroupMembership(value, 7);
            }
        }

        public bool GearGroup7_2
        {
            get
            {
                return GetGearGroupMembership_2(7);
            }
            set
            {
                SetGearGroupMembership_2(value, 7);
            }
        }

        public bool GearGroup8
        {
            get
            {
                return GetGearGroupMembership(8);
            }
            set
            {
                SetGearGroupMembership(value, 8);
            }
        }

        public bool GearGroup8_2
        {
            get
            {
                return GetGearGroupMembership_2(8);
            }
            set
            {
                SetGearGroupMembership_2(value, 8);
            }
        }

        public bool GearGroup9
        {
            get
            {
                return GetGearGroupMembership(9);
            }
            set
            {
                SetGearGroupMembership(value, 9);
            }
        }

        public bool GearGroup9_2
        {
            get
            {
                return GetGearGroupMembership_2(9);
            }
            set
            {
                SetGearGroupMembership_2(value, 9);
            }
        }

        public bool GearGroup10
        {
            get
            {
                return GetGearGroupMembership(10);
            }
            set
            {
                SetGearGroupMembership(value, 10);
            }
        }

        public bool GearGroup10_2
        {
            get
            {
                return GetGearGroupMembership_2(10);
            }
            set
            {
                SetGearGroupMembership_2(value, 10);
            }
        }

        public bool GearGroup11
        {
            get
            {
                return GetGearGroupMembership(11);
            }
            set
            {
                SetGearGroupMembership(value, 11);
            }
        }

        public bool GearGroup11_2
        {
            get
            {
                return GetGearGroupMembership_2(11);
            }
            set
            {
                SetGearGroupMembership_2(value, 11);
            }
        }

        public bool GearGroup12
        {
            get
            {
                return GetGearGroupMembership(12);
            }
            set
            {
                SetGearGroupMembership(value, 12);
            }
        }

        public bool GearGroup12_2
        {
            get
            {
                return GetGearGroupMembership_2(12);
            }
            set
            {
                SetGearGroupMembership_2(value, 12);
            }
        }

        public bool GearGroup13
        {
            get
            {
                return GetGearGroupMembership(13);
            }
            set
            {
                SetGearGroupMembership(value, 13);
            }
        }

        public bool GearGroup13_2
        {
            get
            {
                return GetGearGroupMembership_2(13);
            }
            set
            {
                SetGearGroupMembership_2(value, 13);
            }
        }

        public bool GearGroup14
        {
            get
            {
                return GetGearGroupMembership(14);
            }
            set
            {
                SetGearGroupMembership(value, 14);
            }
        }

        public bool GearGroup14_2
        {
            get
            {
                return GetGearGroupMembership_2(14);
            }
            set
            {
                SetGearGroupMembership_2(value, 14);
            }
        }

        public bool GearGroup15
        {
            get
            {
                return GetGearGroupMembership(15);
            }
            set
            {
                SetGearGroupMembership(value, 15);
            }
        }

        public bool GearGroup15_2
        {
            get
            {
                return GetGearGroupMembership_2(15);
            }
            set
            {
                SetGearGroupMembership_2(value, 15);
            }
        }

        /// <summary>
        /// Group status comes from the single GearGroups parameter, not from each flag. A failure
        /// reported here applies to the whole bit mask of channel 1.
        /// </summary>
        public ParameterStatus GearGroupsStatus
        {
            get { return GearGroups.Status; }
        }

        public string GearGroupsStatusMessage
        {
            get { return GearGroups.StatusMessage; }
        }

        /// <summary>
        /// These accessors end in "2" rather than "_2", unlike the parameter accessors. They report
        /// on GearGroups_2 for channel 2.
        /// </summary>
        public ParameterStatus GearGroupsStatus2
        {
            get { return GearGroups_2.Status; }
        }

        public string GearGroupsStatusMessage2
        {
            get { return GearGroups_2.StatusMessage; }
        }

        /// <summary>
        /// Scene accessors must keep "Scene" in the parameter name. SceneParameterStatus and
        /// SceneStatusMessage find scene parameters by that text, not by this list of properties.
        /// </summary>
        public Parameter<byte> Scene0
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene0_1]; }
        }

        public Parameter<byte> Scene0_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene0_2];
            }
        }

        public Parameter<byte> Scene1
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene1_1]; }
        }

        public Parameter<byte> Scene1_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene1_2];
            }
        }

        public Parameter<byte> Scene2
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene2_1]; }
        }

        public Parameter<byte> Scene2_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene2_2];
            }
        }

        public Parameter<byte> Scene3
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene3_1]; }
        }

        public Parameter<byte> Scene3_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene3_2];
            }
        }

        public Parameter<byte> Scene4
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene4_1]; }
        }

        public Parameter<byte> Scene4_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene4_2];
            }
        }

        public Parameter<byte> Scene5
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene5_1]; }
        }

        public Parameter<byte> Scene5_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene5_2];
            }
        }

        public Parameter<byte> Scene6
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene6_1]; }
        }

        public Parameter<byte> Scene6_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene6_2];
            }
        }

        public Parameter<byte> Scene7
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene7_1]; }
        }

        public Parameter<byte> Scene7_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene7_2];
            }
        }

        public Parameter<byte> Scene8
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene8_1]; }
        }

        public Parameter<byte> Scene8_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene8_2];
            }
        }

        public Parameter<byte> Scene9
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene9_1]; }
        }

        public Parameter<byte> Scene9_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene9_2];
            }
        }

        public Parameter<byte> Scene10
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene10_1]; }
        }

        public Parameter<byte> Scene10_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene10_2];
            }
        }

        public Parameter<byte> Scene11
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene11_1]; }
        }

        public Parameter<byte> Scene11_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene11_2];
            }
        }

        public Parameter<byte> Scene12
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene12_1]; }
        }

        public Parameter<byte> Scene12_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene12_2];
            }
        }

        public Parameter<byte> Scene13
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene13_1]; }
        }

        public Parameter<byte> Scene13_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene13_2];
            }
        }

        public Parameter<byte> Scene14
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene14_1]; }
        }

        public Parameter<byte> Scene14_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene14_2];
            }
        }

        public Parameter<byte> Scene15
        {
            get { return (Parameter<byte>)Parameters[Dali102DC.Scene15_1]; }
        }

        public Parameter<byte> Scene15_2
        {
            get
            {
                return (Parameter<byte>)Parameters[Dali102DC.Scene15_2];
            }
        }

        /// <summary>
        /// This is a 16-bit mask with one bit per group. Group N is bit 15 - N, so group 0 is
        /// 0x8000 (32768) and group 15 is 0x0001 (1).
        /// </summary>
        public Parameter<ushort> GearGroups
        {
            get { return (Parameter<ushort>)Parameters[Dali102DC.GearGroups_1]; }
        }

        public Parameter<ushort> GearGroups_2
        {
            get
            {
                return (Parameter<ushort>)Parameters[Dali102DC.GearGroups_2];
            }
        }

        /// <summary>
        /// This returns Invalid if any scene parameter of the channel whose names end in
        /// <paramref name="channel"/> ("_1" or "_2") is invalid, and Valid otherwise.
        /// </summary>
        public ParameterStatus SceneParameterStatus(string channel)
        {
            // Matching on Name.Contains("Scene") and the channel's ending picks up that channel's
            // scenes and any other parameter of it whose name contains that text. With no scene
            // parameters, or none invalid, Any is false and the result is Valid.
            return
                Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene") && keyValuePair.Value.Name.EndsWith(channel))
                    .Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid)
                    ? ParameterStatus.Invalid
                    : ParameterStatus.Valid;
        }
        /// <summary>
        /// This joins the status messages of the failed scene parameters of the channel whose
        /// names end in <paramref name="channel"/>. It returns an empty string when none have failed.
        /// </summary>
        public string SceneStatusMessage(string channel)
        {
            // Each message is prefixed with a newline, starting from an empty string, so a
            // non-empty result always begins with a newline. With two failures "A" and "B" the
            // result is NewLine + "A" + NewLine + "B". Messages follow the dictionary's
            // enumeration order.
            return
                Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene") && keyValuePair.Value.Name.EndsWith(channel))
                    .Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Invalid)
                    .Aggregate(string.Empty,
                        (current, keyValuePair) =>
                            current + System.Environment.NewLine + keyValuePair.Value.StatusMessage);
        }
    }
}
