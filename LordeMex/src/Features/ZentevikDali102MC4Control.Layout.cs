using System.Drawing;
using System.Windows.Forms;
using static LordeMex.Features.Dali102ChannelLayout;

namespace LordeMex.Features
{
    /// <summary>
    /// The designer part no file holds: the widgets of the four channels, their layout and the
    /// handlers the other pieces hold for them.
    /// </summary>
    public partial class ZentevikDali102MC4Control
    {
        /// <summary>
        /// The view creates the control for its feature version; the pieces show four channels for
        /// every version.
        /// </summary>
        public ZentevikDali102MC4Control(int featureVersion) : this()
        {
        }

        /// <summary>
        /// One group box per channel (groupBox1..4), each holding the level sliders with their MASK
        /// boxes, the fade combo boxes, operating mode and short address, the sixteen scenes and the
        /// sixteen gear groups. Scene and group widgets are named nudScene3_2, chkGroup5_4 ..., the
        /// names the Changed events report.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            ZentevikNumericUpDown[] s1 = Scenes(""), s2 = Scenes("_2"), s3 = Scenes("_3"), s4 = Scenes("_4");
            ZentevikCheckBox[] g1 = Groups(""), g2 = Groups("_2"), g3 = Groups("_3"), g4 = Groups("_4");
            nudScene0 = s1[0]; nudScene1 = s1[1]; nudScene2 = s1[2]; nudScene3 = s1[3]; nudScene4 = s1[4]; nudScene5 = s1[5]; nudScene6 = s1[6]; nudScene7 = s1[7];
            nudScene8 = s1[8]; nudScene9 = s1[9]; nudScene10 = s1[10]; nudScene11 = s1[11]; nudScene12 = s1[12]; nudScene13 = s1[13]; nudScene14 = s1[14]; nudScene15 = s1[15];
            nudScene0_2 = s2[0]; nudScene1_2 = s2[1]; nudScene2_2 = s2[2]; nudScene3_2 = s2[3]; nudScene4_2 = s2[4]; nudScene5_2 = s2[5]; nudScene6_2 = s2[6]; nudScene7_2 = s2[7];
            nudScene8_2 = s2[8]; nudScene9_2 = s2[9]; nudScene10_2 = s2[10]; nudScene11_2 = s2[11]; nudScene12_2 = s2[12]; nudScene13_2 = s2[13]; nudScene14_2 = s2[14]; nudScene15_2 = s2[15];
            nudScene0_3 = s3[0]; nudScene1_3 = s3[1]; nudScene2_3 = s3[2]; nudScene3_3 = s3[3]; nudScene4_3 = s3[4]; nudScene5_3 = s3[5]; nudScene6_3 = s3[6]; nudScene7_3 = s3[7];
            nudScene8_3 = s3[8]; nudScene9_3 = s3[9]; nudScene10_3 = s3[10]; nudScene11_3 = s3[11]; nudScene12_3 = s3[12]; nudScene13_3 = s3[13]; nudScene14_3 = s3[14]; nudScene15_3 = s3[15];
            nudScene0_4 = s4[0]; nudScene1_4 = s4[1]; nudScene2_4 = s4[2]; nudScene3_4 = s4[3]; nudScene4_4 = s4[4]; nudScene5_4 = s4[5]; nudScene6_4 = s4[6]; nudScene7_4 = s4[7];
            nudScene8_4 = s4[8]; nudScene9_4 = s4[9]; nudScene10_4 = s4[10]; nudScene11_4 = s4[11]; nudScene12_4 = s4[12]; nudScene13_4 = s4[13]; nudScene14_4 = s4[14]; nudScene15_4 = s4[15];
            chkGroup0 = g1[0]; chkGroup1 = g1[1]; chkGroup2 = g1[2]; chkGroup3 = g1[3]; chkGroup4 = g1[4]; chkGroup5 = g1[5]; chkGroup6 = g1[6]; chkGroup7 = g1[7];
            chkGroup8 = g1[8]; chkGroup9 = g1[9]; chkGroup10 = g1[10]; chkGroup11 = g1[11]; chkGroup12 = g1[12]; chkGroup13 = g1[13]; chkGroup14 = g1[14]; chkGroup15 = g1[15];
            chkGroup0_2 = g2[0]; chkGroup1_2 = g2[1]; chkGroup2_2 = g2[2]; chkGroup3_2 = g2[3]; chkGroup4_2 = g2[4]; chkGroup5_2 = g2[5]; chkGroup6_2 = g2[6]; chkGroup7_2 = g2[7];
            chkGroup8_2 = g2[8]; chkGroup9_2 = g2[9]; chkGroup10_2 = g2[10]; chkGroup11_2 = g2[11]; chkGroup12_2 = g2[12]; chkGroup13_2 = g2[13]; chkGroup14_2 = g2[14]; chkGroup15_2 = g2[15];
            chkGroup0_3 = g3[0]; chkGroup1_3 = g3[1]; chkGroup2_3 = g3[2]; chkGroup3_3 = g3[3]; chkGroup4_3 = g3[4]; chkGroup5_3 = g3[5]; chkGroup6_3 = g3[6]; chkGroup7_3 = g3[7];
            chkGroup8_3 = g3[8]; chkGroup9_3 = g3[9]; chkGroup10_3 = g3[10]; chkGroup11_3 = g3[11]; chkGroup12_3 = g3[12]; chkGroup13_3 = g3[13]; chkGroup14_3 = g3[14]; chkGroup15_3 = g3[15];
            chkGroup0_4 = g4[0]; chkGroup1_4 = g4[1]; chkGroup2_4 = g4[2]; chkGroup3_4 = g4[3]; chkGroup4_4 = g4[4]; chkGroup5_4 = g4[5]; chkGroup6_4 = g4[6]; chkGroup7_4 = g4[7];
            chkGroup8_4 = g4[8]; chkGroup9_4 = g4[9]; chkGroup10_4 = g4[10]; chkGroup11_4 = g4[11]; chkGroup12_4 = g4[12]; chkGroup13_4 = g4[13]; chkGroup14_4 = g4[14]; chkGroup15_4 = g4[15];

            slPowerOnLevel = Slider("slPowerOnLevel", PowerOnLevelChanged); slPowerOnSlider2 = Slider("slPowerOnSlider2", PowerOnLevelChanged2);
            slPowerOnSlider3 = Slider("slPowerOnSlider3", PowerOnLevelChanged3); slPowerOnSlider4 = Slider("slPowerOnSlider4", PowerOnLevelChanged4);
            slSystemFailureLevel = Slider("slSystemFailureLevel", SystemFailureLevelChanged); slSystemFailureLevel2 = Slider("slSystemFailureLevel2", SystemFailureLevelChanged2);
            slSystemFailureLevel3 = Slider("slSystemFailureLevel3", SystemFailureLevelChanged3); slSystemFailureLevel4 = Slider("slSystemFailureLevel4", SystemFailureLevelChanged4);
            slMinLevel = Slider("slMinLevel", (s, e) => OnMinLevelChangeRequested()); slMinLevel2 = Slider("slMinLevel2", (s, e) => OnMinLevelChangeRequested_2());
            slMinLevel3 = Slider("slMinLevel3", (s, e) => OnMinLevelChangeRequested_3()); slMinLevel4 = Slider("slMinLevel4", (s, e) => OnMinLevelChangeRequested_4());
            slMaxLevel = Slider("slMaxLevel", (s, e) => OnMaxLevelChangeRequested()); slMaxLevel2 = Slider("slMaxLevel2", (s, e) => OnMaxLevelChangeRequested_2());
            slMaxLevel3 = Slider("slMaxLevel3", (s, e) => OnMaxLevelChangeRequested_3()); slMaxLevel4 = Slider("slMaxLevel4", (s, e) => OnMaxLevelChangeRequested_4());
            chkPowerOnLevel = Mask("chkPowerOnLevel", PowerOnLevelLevelCheckedChanged_CheckedChanged); chkPowerOnLevel2 = Mask("chkPowerOnLevel2", PowerOnLevelLevelCheckedChanged2_CheckedChanged);
            chkPowerOnLevel3 = Mask("chkPowerOnLevel3", PowerOnLevelLevelCheckedChanged3_CheckedChanged); chkPowerOnLevel4 = Mask("chkPowerOnLevel4", PowerOnLevelLevelCheckedChanged4_CheckedChanged);
            chkSystemFailureLevel = Mask("chkSystemFailureLevel", SystemFailureLevelCheckedChanged_CheckedChanged); chkSystemFailureLevel2 = Mask("chkSystemFailureLevel2", SystemFailureLevelCheckedChanged2_CheckedChanged);
            chkSystemFailureLevel3 = Mask("chkSystemFailureLevel3", SystemFailureLevelCheckedChanged3_CheckedChanged); chkSystemFailureLevel4 = Mask("chkSystemFailureLevel4", SystemFailureLevelCheckedChanged4_CheckedChanged);
            cboFadeTime = Combo("cboFadeTime", (s, e) => OnFadeTimeChangeRequested()); cboFadeTime2 = Combo("cboFadeTime2", (s, e) => OnFadeTimeChangeRequested_2());
            cboFadeTime3 = Combo("cboFadeTime3", (s, e) => OnFadeTimeChangeRequested_3()); cboFadeTime4 = Combo("cboFadeTime4", (s, e) => OnFadeTimeChangeRequested_4());
            cboFadeRate = Combo("cboFadeRate", (s, e) => OnFadeRateChangeRequested()); cboFadeRate2 = Combo("cboFadeRate2", (s, e) => OnFadeRateChangeRequested_2());
            cboFadeRate3 = Combo("cboFadeRate3", (s, e) => OnFadeRateChangeRequested_3()); cboFadeRate4 = Combo("cboFadeRate4", (s, e) => OnFadeRateChangeRequested_4());
            cboExtendedFadeTimeBase = Combo("cboExtendedFadeTimeBase", (s, e) => OnExtendedFadeTimeBaseChangeRequested()); cboExtendedFadeTimeBase2 = Combo("cboExtendedFadeTimeBase2", (s, e) => OnExtendedFadeTimeBaseChangeRequested_2());
            cboExtendedFadeTimeBase3 = Combo("cboExtendedFadeTimeBase3", (s, e) => OnExtendedFadeTimeBaseChangeRequested_3()); cboExtendedFadeTimeBase4 = Combo("cboExtendedFadeTimeBase4", (s, e) => OnExtendedFadeTimeBaseChangeRequested_4());
            cboExtendedFadeTimeMultiplier = Combo("cboExtendedFadeTimeMultiplier", (s, e) => OnExtendedFadeTimeMultiplierChangeRequested()); cboExtendedFadeTimeMultiplier2 = Combo("cboExtendedFadeTimeMultiplier2", (s, e) => OnExtendedFadeTimeMultiplierChangeRequested_2());
            cboExtendedFadeTimeMultiplier3 = Combo("cboExtendedFadeTimeMultiplier3", (s, e) => OnExtendedFadeTimeMultiplierChangeRequested_3()); cboExtendedFadeTimeMultiplier4 = Combo("cboExtendedFadeTimeMultiplier4", (s, e) => OnExtendedFadeTimeMultiplierChangeRequested_4());
            nudOperatingMode = Numeric("nudOperatingMode", NumericUpDownValidating, OperatingModeControl1_ValueChanged); nudOperatingMode2 = Numeric("nudOperatingMode2", NumericUpDownValidating, OperatingModeControl2_ValueChanged);
            nudOperatingMode3 = Numeric("nudOperatingMode3", NumericUpDownValidating, OperatingModeControl3_ValueChanged); nudOperatingMode4 = Numeric("nudOperatingMode4", NumericUpDownValidating, OperatingModeControl4_ValueChanged);
            nudShortAddress = Numeric("nudShortAddress", NumericUpDownValidating, ShortAddressControl_ValueChanged); nudShortAddress2 = Numeric("nudShortAddress2", NumericUpDownValidating, ShortAddressControl2_ValueChanged);
            nudShortAddress3 = Numeric("nudShortAddress3", NumericUpDownValidating, ShortAddressControl3_ValueChanged); nudShortAddress4 = Numeric("nudShortAddress4", NumericUpDownValidating, ShortAddressControl4_ValueChanged);
            grpScenes = Box("grpScenes", "Scenes", s1, NumericUpDownValidating, NumericUpDownValueChanged); grpScenes2 = Box("grpScenes2", "Scenes", s2, NumericUpDownValidating, NumericUpDownValueChanged2);
            grpScenes3 = Box("grpScenes3", "Scenes", s3, NumericUpDownValidating, NumericUpDownValueChanged3); grpScenes4 = Box("grpScenes4", "Scenes", s4, NumericUpDownValidating, NumericUpDownValueChanged4);
            grpGearGroups = Box("grpGearGroups", "Gear groups", g1, null, CheckBoxCheckedChanged); grpGroups2 = Box("grpGroups2", "Gear groups", g2, null, CheckBoxCheckedChanged2);
            grpGroups3 = Box("grpGroups3", "Gear groups", g3, null, CheckBoxCheckedChanged3); grpGroups4 = Box("grpGroups4", "Gear groups", g4, null, CheckBoxCheckedChanged4);

            groupBox1 = Channel(1, _configuringAllowed, out panel1, slPowerOnLevel, chkPowerOnLevel, slSystemFailureLevel, chkSystemFailureLevel, slMaxLevel, slMinLevel, cboFadeTime, cboFadeRate, cboExtendedFadeTimeBase, cboExtendedFadeTimeMultiplier, nudOperatingMode, nudShortAddress, grpScenes, grpGearGroups);
            groupBox2 = Channel(2, _configuringAllowed, out panel2, slPowerOnSlider2, chkPowerOnLevel2, slSystemFailureLevel2, chkSystemFailureLevel2, slMaxLevel2, slMinLevel2, cboFadeTime2, cboFadeRate2, cboExtendedFadeTimeBase2, cboExtendedFadeTimeMultiplier2, nudOperatingMode2, nudShortAddress2, grpScenes2, grpGroups2);
            groupBox3 = Channel(3, _configuringAllowed, out panel3, slPowerOnSlider3, chkPowerOnLevel3, slSystemFailureLevel3, chkSystemFailureLevel3, slMaxLevel3, slMinLevel3, cboFadeTime3, cboFadeRate3, cboExtendedFadeTimeBase3, cboExtendedFadeTimeMultiplier3, nudOperatingMode3, nudShortAddress3, grpScenes3, grpGroups3);
            groupBox4 = Channel(4, _configuringAllowed, out panel4, slPowerOnSlider4, chkPowerOnLevel4, slSystemFailureLevel4, chkSystemFailureLevel4, slMaxLevel4, slMinLevel4, cboFadeTime4, cboFadeRate4, cboExtendedFadeTimeBase4, cboExtendedFadeTimeMultiplier4, nudOperatingMode4, nudShortAddress4, grpScenes4, grpGroups4);
            Controls.AddRange(new Control[] { groupBox4, groupBox3, groupBox2, groupBox1 });

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = Color.White;
            Name = "ZentevikDali102MC4Control";
            Size = new Size(700, 620);
            ResumeLayout(false);
        }
    }
}
