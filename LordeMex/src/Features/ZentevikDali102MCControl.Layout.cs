using System.Drawing;
using System.Windows.Forms;
using static LordeMex.Features.Dali102ChannelLayout;

namespace LordeMex.Features
{
    /// <summary>
    /// The designer part no file holds: the constructor, the widgets of the three channels, their
    /// layout and the handlers .Handlers and .CheckBoxHandlers hold for them. The handlers of .Handlers raise the Changed
    /// events in this order (power-on level, system
    /// failure, min, max, fade time, fade rate, extended base, extended multiplier, operating mode,
    /// short address, scenes, groups; three channels each), whatever the handler's own name.
    /// </summary>
    public partial class ZentevikDali102MCControl
    {
        /// <summary>
        /// The view creates the control for its feature version; the pieces show three channels
        /// for every version.
        /// </summary>
        public ZentevikDali102MCControl(int featureVersion)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the decorated controls.
            _decoratorPowerOnLevel = new ZentevikStatusDecorator(slPowerOnLevel);
            _decoratorSystemFailureLevel = new ZentevikStatusDecorator(slSystemFailureLevel);
            _decoratorMinLevel = new ZentevikStatusDecorator(slMinLevel);
            _decoratorMaxLevel = new ZentevikStatusDecorator(slMaxLevel);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFadeTime);
            _decoratorFadeRate = new ZentevikStatusDecorator(cboFadeRate);
            _decoratorExtendedFadeTimeBase = new ZentevikStatusDecorator(cboExtendedFadeTimeBase);
            _decoratorExtendedFadeTimeMultiplier = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier);
            _decoratorOperatingMode = new ZentevikStatusDecorator(nudOperatingMode);
            _decoratorShortAddress = new ZentevikStatusDecorator(nudShortAddress);
            _decoratorScenes = new ZentevikStatusDecorator(grpScenes);
            _decoratorGearGroups = new ZentevikStatusDecorator(grpGearGroups);
            _decoratorPowerOnLevel_2 = new ZentevikStatusDecorator(slPowerOnSlider2);
            _decoratorSystemFailureLevel_2 = new ZentevikStatusDecorator(slSystemFailureLevel2);
            _decoratorMinLevel_2 = new ZentevikStatusDecorator(slMinLevel2);
            _decoratorMaxLevel_2 = new ZentevikStatusDecorator(slMaxLevel2);
            _decoratorFadeTime_2 = new ZentevikStatusDecorator(cboFadeTime2);
            _decoratorFadeRate_2 = new ZentevikStatusDecorator(cboFadeRate2);
            _decoratorExtendedFadeTimeBase_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase2);
            _decoratorExtendedFadeTimeMultiplier_2 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier2);
            _decoratorOperatingMode_2 = new ZentevikStatusDecorator(nudOperatingMode2);
            _decoratorShortAddress_2 = new ZentevikStatusDecorator(nudShortAddress2);
            _decoratorScenes_2 = new ZentevikStatusDecorator(grpScenes2);
            _decoratorGearGroups_2 = new ZentevikStatusDecorator(grpGroups2);
            _decoratorPowerOnLevel_3 = new ZentevikStatusDecorator(slPowerOnSlider3);
            _decoratorSystemFailureLevel_3 = new ZentevikStatusDecorator(slSystemFailureLevel3);
            _decoratorMinLevel_3 = new ZentevikStatusDecorator(slMinLevel3);
            _decoratorMaxLevel_3 = new ZentevikStatusDecorator(slMaxLevel3);
            _decoratorFadeTime_3 = new ZentevikStatusDecorator(cboFadeTime3);
            _decoratorFadeRate_3 = new ZentevikStatusDecorator(cboFadeRate3);
            _decoratorExtendedFadeTimeBase_3 = new ZentevikStatusDecorator(cboExtendedFadeTimeBase3);
            _decoratorExtendedFadeTimeMultiplier_3 = new ZentevikStatusDecorator(cboExtendedFadeTimeMultiplier3);
            _decoratorOperatingMode_3 = new ZentevikStatusDecorator(nudOperatingMode3);
            _decoratorShortAddress_3 = new ZentevikStatusDecorator(nudShortAddress3);
            _decoratorScenes_3 = new ZentevikStatusDecorator(grpScenes3);
            _decoratorGearGroups_3 = new ZentevikStatusDecorator(grpGroups3);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ZentevikNumericUpDown[] s1 = Scenes(""), s2 = Scenes("_2"), s3 = Scenes("_3");
            ZentevikCheckBox[] g1 = Groups(""), g2 = Groups("_2"), g3 = Groups("_3");
            nudScene0 = s1[0]; nudScene1 = s1[1]; nudScene2 = s1[2]; nudScene3 = s1[3]; nudScene4 = s1[4]; nudScene5 = s1[5]; nudScene6 = s1[6]; nudScene7 = s1[7];
            nudScene8 = s1[8]; nudScene9 = s1[9]; nudScene10 = s1[10]; nudScene11 = s1[11]; nudScene12 = s1[12]; nudScene13 = s1[13]; nudScene14 = s1[14]; nudScene15 = s1[15];
            nudScene0_2 = s2[0]; nudScene1_2 = s2[1]; nudScene2_2 = s2[2]; nudScene3_2 = s2[3]; nudScene4_2 = s2[4]; nudScene5_2 = s2[5]; nudScene6_2 = s2[6]; nudScene7_2 = s2[7];
            nudScene8_2 = s2[8]; nudScene9_2 = s2[9]; nudScene10_2 = s2[10]; nudScene11_2 = s2[11]; nudScene12_2 = s2[12]; nudScene13_2 = s2[13]; nudScene14_2 = s2[14]; nudScene15_2 = s2[15];
            nudScene0_3 = s3[0]; nudScene1_3 = s3[1]; nudScene2_3 = s3[2]; nudScene3_3 = s3[3]; nudScene4_3 = s3[4]; nudScene5_3 = s3[5]; nudScene6_3 = s3[6]; nudScene7_3 = s3[7];
            nudScene8_3 = s3[8]; nudScene9_3 = s3[9]; nudScene10_3 = s3[10]; nudScene11_3 = s3[11]; nudScene12_3 = s3[12]; nudScene13_3 = s3[13]; nudScene14_3 = s3[14]; nudScene15_3 = s3[15];
            chkGroup0 = g1[0]; chkGroup1 = g1[1]; chkGroup2 = g1[2]; chkGroup3 = g1[3]; chkGroup4 = g1[4]; chkGroup5 = g1[5]; chkGroup6 = g1[6]; chkGroup7 = g1[7];
            chkGroup8 = g1[8]; chkGroup9 = g1[9]; chkGroup10 = g1[10]; chkGroup11 = g1[11]; chkGroup12 = g1[12]; chkGroup13 = g1[13]; chkGroup14 = g1[14]; chkGroup15 = g1[15];
            chkGroup0_2 = g2[0]; chkGroup1_2 = g2[1]; chkGroup2_2 = g2[2]; chkGroup3_2 = g2[3]; chkGroup4_2 = g2[4]; chkGroup5_2 = g2[5]; chkGroup6_2 = g2[6]; chkGroup7_2 = g2[7];
            chkGroup8_2 = g2[8]; chkGroup9_2 = g2[9]; chkGroup10_2 = g2[10]; chkGroup11_2 = g2[11]; chkGroup12_2 = g2[12]; chkGroup13_2 = g2[13]; chkGroup14_2 = g2[14]; chkGroup15_2 = g2[15];
            chkGroup0_3 = g3[0]; chkGroup1_3 = g3[1]; chkGroup2_3 = g3[2]; chkGroup3_3 = g3[3]; chkGroup4_3 = g3[4]; chkGroup5_3 = g3[5]; chkGroup6_3 = g3[6]; chkGroup7_3 = g3[7];
            chkGroup8_3 = g3[8]; chkGroup9_3 = g3[9]; chkGroup10_3 = g3[10]; chkGroup11_3 = g3[11]; chkGroup12_3 = g3[12]; chkGroup13_3 = g3[13]; chkGroup14_3 = g3[14]; chkGroup15_3 = g3[15];

            slPowerOnLevel = Slider("slPowerOnLevel", slPowerOnLevel_ValueChanged); slPowerOnSlider2 = Slider("slPowerOnSlider2", slPowerOnSlider2_ValueChanged); slPowerOnSlider3 = Slider("slPowerOnSlider3", slPowerOnSlider3_ValueChanged);
            slSystemFailureLevel = Slider("slSystemFailureLevel", slSystemFailureLevel_ValueChanged); slSystemFailureLevel2 = Slider("slSystemFailureLevel2", slSystemFailureLevel2_ValueChanged); slSystemFailureLevel3 = Slider("slSystemFailureLevel3", slSystemFailureLevel3_ValueChanged);
            slMinLevel = Slider("slMinLevel", slMinLevel_ValueChanged); slMinLevel2 = Slider("slMinLevel2", slMinLevel2_ValueChanged); slMinLevel3 = Slider("slMinLevel3", slMinLevel3_ValueChanged);
            slMaxLevel = Slider("slMaxLevel", slMaxLevel_ValueChanged); slMaxLevel2 = Slider("slMaxLevel2", slMaxLevel2_ValueChanged); slMaxLevel3 = Slider("slMaxLevel3", slMaxLevel3_ValueChanged);
            chkPowerOnLevel = Mask("chkPowerOnLevel", chkPowerOnLevel_Changed); chkPowerOnLevel2 = Mask("chkPowerOnLevel2", chkPowerOnLevel_Changed2); chkPowerOnLevel3 = Mask("chkPowerOnLevel3", chkPowerOnLevel_Changed3);
            chkSystemFailureLevel = Mask("chkSystemFailureLevel", chkSystemFailureLevel_Changed); chkSystemFailureLevel2 = Mask("chkSystemFailureLevel2", chkSystemFailureLevel_Changed2); chkSystemFailureLevel3 = Mask("chkSystemFailureLevel3", chkSystemFailureLevel_Changed3);
            cboFadeTime = Combo("cboFadeTime", cboFadeTime_SelectedIndexChanged); cboFadeTime2 = Combo("cboFadeTime2", cboFadeTime2_SelectedIndexChanged); cboFadeTime3 = Combo("cboFadeTime3", cboFadeTime3_SelectedIndexChanged);
            cboFadeRate = Combo("cboFadeRate", cboFadeRate_SelectedIndexChanged); cboFadeRate2 = Combo("cboFadeRate2", cboFadeRate2_SelectedIndexChanged); cboFadeRate3 = Combo("cboFadeRate3", cboFadeRate3_SelectedIndexChanged);
            cboExtendedFadeTimeBase = Combo("cboExtendedFadeTimeBase", cboExtendedFadeTimeBase_SelectedIndexChanged); cboExtendedFadeTimeBase2 = Combo("cboExtendedFadeTimeBase2", cboExtendedFadeTimeBase2_SelectedIndexChanged); cboExtendedFadeTimeBase3 = Combo("cboExtendedFadeTimeBase3", cboExtendedFadeTimeBase3_SelectedIndexChanged);
            cboExtendedFadeTimeMultiplier = Combo("cboExtendedFadeTimeMultiplier", cboExtendedFadeTimeMultiplier_SelectedIndexChanged); cboExtendedFadeTimeMultiplier2 = Combo("cboExtendedFadeTimeMultiplier2", cboExtendedFadeTimeMultiplier2_SelectedIndexChanged); cboExtendedFadeTimeMultiplier3 = Combo("cboExtendedFadeTimeMultiplier3", cboExtendedFadeTimeMultiplier3_SelectedIndexChanged);
            nudOperatingMode = Numeric("nudOperatingMode", numericDali102Slider_Validating, NudOperatingMode_OnValueChanged); nudOperatingMode2 = Numeric("nudOperatingMode2", numericDali102Slider_Validating, NudOperatingMode2_OnValueChanged);
            nudOperatingMode3 = Numeric("nudOperatingMode3", numericDali102Slider_Validating, NudOperatingMode3_OnValueChanged);
            nudShortAddress = Numeric("nudShortAddress", numericDali102Slider_Validating, NudShortAddress_OnValueChanged); nudShortAddress2 = Numeric("nudShortAddress2", numericDali102Slider_Validating, NudShortAddress2_OnValueChanged);
            nudShortAddress3 = Numeric("nudShortAddress3", numericDali102Slider_Validating, NudShortAddress3_OnValueChanged);
            grpScenes = Box("grpScenes", "Scenes", s1, numericDali102Slider_Validating, SceneNumeric_ValueChanged); grpScenes2 = Box("grpScenes2", "Scenes", s2, numericDali102Slider_Validating, SceneNumeric2_ValueChanged);
            grpScenes3 = Box("grpScenes3", "Scenes", s3, numericDali102Slider_Validating, SceneNumeric3_ValueChanged);
            grpGearGroups = Box("grpGearGroups", "Gear groups", g1, null, CheckBox_OnCheckedChanged); grpGroups2 = Box("grpGroups2", "Gear groups", g2, null, checkBoxCheckedChanged);
            grpGroups3 = Box("grpGroups3", "Gear groups", g3, null, checkBoxCheckStateChanged);

            groupBox1 = Channel(1, true, out panel1, slPowerOnLevel, chkPowerOnLevel, slSystemFailureLevel, chkSystemFailureLevel, slMaxLevel, slMinLevel, cboFadeTime, cboFadeRate, cboExtendedFadeTimeBase, cboExtendedFadeTimeMultiplier, nudOperatingMode, nudShortAddress, grpScenes, grpGearGroups);
            groupBox2 = Channel(2, true, out panel2, slPowerOnSlider2, chkPowerOnLevel2, slSystemFailureLevel2, chkSystemFailureLevel2, slMaxLevel2, slMinLevel2, cboFadeTime2, cboFadeRate2, cboExtendedFadeTimeBase2, cboExtendedFadeTimeMultiplier2, nudOperatingMode2, nudShortAddress2, grpScenes2, grpGroups2);
            groupBox3 = Channel(3, true, out panel3, slPowerOnSlider3, chkPowerOnLevel3, slSystemFailureLevel3, chkSystemFailureLevel3, slMaxLevel3, slMinLevel3, cboFadeTime3, cboFadeRate3, cboExtendedFadeTimeBase3, cboExtendedFadeTimeMultiplier3, nudOperatingMode3, nudShortAddress3, grpScenes3, grpGroups3);
            Controls.AddRange(new Control[] { groupBox3, groupBox2, groupBox1 });
            // The editable widgets start as ConfiguringAllowed (still false) has them.
            UpdateReadOnlyState();

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = Color.White;
            Name = "ZentevikDali102MCControl";
            Size = new Size(700, 620);
            ResumeLayout(false);
        }
    }
}
