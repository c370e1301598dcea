/*
 * Copies values that the user changed in a control back into `_viewModel`, one handler per event
 * source, so the view model follows the screen. Each handler switches on the event's `Name` and
 * copies exactly one matching member into the view model property of the same index and suffix.
 * The group handlers without a suffix and with suffixes `_2` and `_3`, and the scenes handler,
 * pick the source by testing `_viewModel.FeatureVersion == 3`: 3 reads `_controlMC3`, any other
 * value reads `_controlMC4`. The `_4` group handler reads only `_controlMC4`. Names that match no
 * case leave the view model unchanged.
 */
using FeatureDali102MC;
using LordeMex.Features;
using FeatureGenerics.ViewModel;

namespace MultiOne.Features.View
{
    /// <summary>Dali 102MC panel</summary>
    internal partial class Dali102MCView : ViewBase
    {
        /// <summary>
        /// Gear Groups event Handler
        /// </summary>
        private void ControlOnChangedGearGroups(object sender, PropertyEventArgs dali102EventArgs)
        {
            // The switch on a string compares whole names exactly and is case-sensitive, so only
            // the sixteen names `chkGroup0` to `chkGroup15` change anything here. A name such as
            // `chkGroup0_2` or `ChkGroup0` falls to `default`. A null `Name` also goes to
            // `default`. A null `dali102EventArgs` throws a `NullReferenceException` when its
            // `Name` is read.
            switch (dali102EventArgs.Name)
            {
                // Worked case: with `FeatureVersion` 3 and `Name` "chkGroup0", `GearGroup0` takes
                // `_controlMC3.Group0`. With `FeatureVersion` 4, or 0, or 2, it takes
                // `_controlMC4.Group0`, because only exactly 3 selects the first branch.
                case "chkGroup0":
                    // `FeatureVersion` is read again on every event and nothing is cached. If the
                    // version changes between two events, the next event already reads from the
                    // other control. The unused control is not read at all for this event.
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup0 = _controlMC3.Group0;
                    else
                        _viewModel.GearGroup0 = _controlMC4.Group0;
                    // Ending the case here keeps each event to a single view-model write. The
                    // other fifteen group properties keep their earlier values until their own
                    // names arrive.
                    break;
                // Whole-string matching keeps "chkGroup1" from also catching "chkGroup10" through
                // "chkGroup15". Each of those has its own case further down.
                case "chkGroup1":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup1 = _controlMC3.Group1;
                    else
                        _viewModel.GearGroup1 = _controlMC4.Group1;
                    break;
                // Each case reads the member with the same index from both controls. Both control
                // types must therefore expose it for this code to compile, even though only one is
                // read at run time.
                case "chkGroup2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup2 = _controlMC3.Group2;
                    else
                        _viewModel.GearGroup2 = _controlMC4.Group2;
                    break;
                case "chkGroup3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup3 = _controlMC3.Group3;
                    else
                        _viewModel.GearGroup3 = _controlMC4.Group3;
                    break;
                case "chkGroup4":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup4 = _controlMC3.Group4;
                    else
                        _viewModel.GearGroup4 = _controlMC4.Group4;
                    break;
                // The same version test is repeated in every case of this handler. Changing how
                // the control is chosen means editing all sixteen cases, or the groups would read
                // from different controls.
                case "chkGroup5":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup5 = _controlMC3.Group5;
                    else
                        _viewModel.GearGroup5 = _controlMC4.Group5;
                    break;
                case "chkGroup6":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup6 = _controlMC3.Group6;
                    else
                        _viewModel.GearGroup6 = _controlMC4.Group6;
                    break;
                case "chkGroup7":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup7 = _controlMC3.Group7;
                    else
                        _viewModel.GearGroup7 = _controlMC4.Group7;
                    break;
                // The view model setter runs only when this exact name arrives. A change on
                // another group's control does not refresh `GearGroup8`.
                case "chkGroup8":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup8 = _controlMC3.Group8;
                    else
                        _viewModel.GearGroup8 = _controlMC4.Group8;
                    break;
                case "chkGroup9":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup9 = _controlMC3.Group9;
                    else
                        _viewModel.GearGroup9 = _controlMC4.Group9;
                    break;
                // Example of exact matching: "chkGroup10" reaches only this case and never the
                // "chkGroup1" case. With `FeatureVersion` 3 it copies `_controlMC3.Group10` into
                // `GearGroup10`.
                case "chkGroup10":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup10 = _controlMC3.Group10;
                    else
                        _viewModel.GearGroup10 = _controlMC4.Group10;
                    break;
                case "chkGroup11":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup11 = _controlMC3.Group11;
                    else
                        _viewModel.GearGroup11 = _controlMC4.Group11;
                    break;
                case "chkGroup12":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup12 = _controlMC3.Group12;
                    else
                        _viewModel.GearGroup12 = _controlMC4.Group12;
                    break;
                case "chkGroup13":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup13 = _controlMC3.Group13;
                    else
                        _viewModel.GearGroup13 = _controlMC4.Group13;
                    break;
                case "chkGroup14":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup14 = _controlMC3.Group14;
                    else
                        _viewModel.GearGroup14 = _controlMC4.Group14;
                    break;
                // This is the last index handled here, index 15. A name such as "chkGroup16"
                // matches no case and is ignored below.
                case "chkGroup15":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup15 = _controlMC3.Group15;
                    else
                        _viewModel.GearGroup15 = _controlMC4.Group15;
                    break;
                // Unknown names end here without an exception and without writing to the view
                // model. This lets the handler be attached to a source that also raises events for
                // other names.
                default:
                    break;
            }
        }
        /// <summary>
        /// Gear Groups event Handler
        /// </summary>
        private void ControlOnChangedGearGroups2(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Handles only names ending in `_2`, from "chkGroup0_2" to "chkGroup15_2", and writes
            // to the `GearGroupN_2` properties. The names of the first handler, without a suffix,
            // fall to `default` here. The two handlers can receive the same events without writing
            // the same property twice.
            switch (dali102MCEventArgs.Name)
            {
                // With `FeatureVersion` 3 and "chkGroup0_2", `GearGroup0_2` takes
                // `_controlMC3.Group0_2`. Any other version reads `_controlMC4.Group0_2`, just as
                // in the first handler.
                case "chkGroup0_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup0_2 = _controlMC3.Group0_2;
                    else
                        _viewModel.GearGroup0_2 = _controlMC4.Group0_2;
                    break;
                case "chkGroup1_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup1_2 = _controlMC3.Group1_2;
                    else
                        _viewModel.GearGroup1_2 = _controlMC4.Group1_2;
                    break;
                case "chkGroup2_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup2_2 = _controlMC3.Group2_2;
                    else
                        _viewModel.GearGroup2_2 = _controlMC4.Group2_2;
                    break;
                case "chkGroup3_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup3_2 = _controlMC3.Group3_2;
                    else
                        _viewModel.GearGroup3_2 = _controlMC4.Group3_2;
                    break;
                case "chkGroup4_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup4_2 = _controlMC3.Group4_2;
                    else
                        _viewModel.GearGroup4_2 = _controlMC4.Group4_2;
                    break;
                case "chkGroup5_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup5_2 = _controlMC3.Group5_2;
                    else
                        _viewModel.GearGroup5_2 = _controlMC4.Group5_2;
                    break;
                case "chkGroup6_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup6_2 = _controlMC3.Group6_2;
                    else
                        _viewModel.GearGroup6_2 = _controlMC4.Group6_2;
                    break;
                case "chkGroup7_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup7_2 = _controlMC3.Group7_2;
                    else
                        _viewModel.GearGroup7_2 = _controlMC4.Group7_2;
                    break;
                case "chkGroup8_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup8_2 = _controlMC3.Group8_2;
                    else
                        _viewModel.GearGroup8_2 = _controlMC4.Group8_2;
                    break;
                case "chkGroup9_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup9_2 = _controlMC3.Group9_2;
                    else
                        _viewModel.GearGroup9_2 = _controlMC4.Group9_2;
                    break;
                // "chkGroup10_2" must be matched whole, so it does not clash with "chkGroup1_2" or
                // with "chkGroup10" from the first handler.
                case "chkGroup10_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup10_2 = _controlMC3.Group10_2;
                    else
                        _viewModel.GearGroup10_2 = _controlMC4.Group10_2;
                    break;
                case "chkGroup11_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup11_2 = _controlMC3.Group11_2;
                    else
                        _viewModel.GearGroup11_2 = _controlMC4.Group11_2;
                    break;
                case "chkGroup12_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup12_2 = _controlMC3.Group12_2;
                    else
                        _viewModel.GearGroup12_2 = _controlMC4.Group12_2;
                    break;
                case "chkGroup13_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup13_2 = _controlMC3.Group13_2;
                    else
                        _viewModel.GearGroup13_2 = _controlMC4.Group13_2;
                    break;
                case "chkGroup14_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup14_2 = _controlMC3.Group14_2;
                    else
                        _viewModel.GearGroup14_2 = _controlMC4.Group14_2;
                    break;
                // Last case of the `_2` set. Indexes 0 to 15 give sixteen entries, the same count
                // as the first handler.
                case "chkGroup15_2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup15_2 = _controlMC3.Group15_2;
                    else
                        _viewModel.GearGroup15_2 = _controlMC4.Group15_2;
                    break;
                // Names that are not in the `_2` set are dropped here with no effect on the view
                // model.
                default:
                    break;
            }
        }
        /// <summary>
        /// Gear Groups event Handler
        /// </summary>
        private void ControlOnChangedGearGroups3(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Handles only names ending in `_3`, from "chkGroup0_3" to "chkGroup15_3", into
            // `GearGroupN_3`. It uses the same rule of version 3 or else `_controlMC4` as the
            // first two handlers.
            switch (dali102MCEventArgs.Name)
            {
                // Example: `FeatureVersion` 4 and "chkGroup0_3" set `GearGroup0_3` from
                // `_controlMC4.Group0_3`. `FeatureVersion` 3 would read `_controlMC3.Group0_3`
                // instead.
                case "chkGroup0_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup0_3 = _controlMC3.Group0_3;
                    else
                        _viewModel.GearGroup0_3 = _controlMC4.Group0_3;
                    break;
                case "chkGroup1_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup1_3 = _controlMC3.Group1_3;
                    else
                        _viewModel.GearGroup1_3 = _controlMC4.Group1_3;
                    break;
                case "chkGroup2_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup2_3 = _controlMC3.Group2_3;
                    else
                        _viewModel.GearGroup2_3 = _controlMC4.Group2_3;
                    break;
                case "chkGroup3_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup3_3 = _controlMC3.Group3_3;
                    else
                        _viewModel.GearGroup3_3 = _controlMC4.Group3_3;
                    break;
                case "chkGroup4_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup4_3 = _controlMC3.Group4_3;
                    else
                        _viewModel.GearGroup4_3 = _controlMC4.Group4_3;
                    break;
                case "chkGroup5_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup5_3 = _controlMC3.Group5_3;
                    else
                        _viewModel.GearGroup5_3 = _controlMC4.Group5_3;
                    break;
                case "chkGroup6_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup6_3 = _controlMC3.Group6_3;
                    else
                        _viewModel.GearGroup6_3 = _controlMC4.Group6_3;
                    break;
                case "chkGroup7_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup7_3 = _controlMC3.Group7_3;
                    else
                        _viewModel.GearGroup7_3 = _controlMC4.Group7_3;
                    break;
                case "chkGroup8_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup8_3 = _controlMC3.Group8_3;
                    else
                        _viewModel.GearGroup8_3 = _controlMC4.Group8_3;
                    break;
                case "chkGroup9_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup9_3 = _controlMC3.Group9_3;
                    else
                        _viewModel.GearGroup9_3 = _controlMC4.Group9_3;
                    break;
                // Both control types need a `Group10_3` member for this case, because each branch
                // names its own control's property.
                case "chkGroup10_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup10_3 = _controlMC3.Group10_3;
                    else
                        _viewModel.GearGroup10_3 = _controlMC4.Group10_3;
                    break;
                case "chkGroup11_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup11_3 = _controlMC3.Group11_3;
                    else
                        _viewModel.GearGroup11_3 = _controlMC4.Group11_3;
                    break;
                case "chkGroup12_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup12_3 = _controlMC3.Group12_3;
                    else
                        _viewModel.GearGroup12_3 = _controlMC4.Group12_3;
                    break;
                case "chkGroup13_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup13_3 = _controlMC3.Group13_3;
                    else
                        _viewModel.GearGroup13_3 = _controlMC4.Group13_3;
                    break;
                case "chkGroup14_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup14_3 = _controlMC3.Group14_3;
                    else
                        _viewModel.GearGroup14_3 = _controlMC4.Group14_3;
                    break;
                // Last index of the `_3` set. The switch covers indexes 0 to 15 and nothing beyond
                // them.
                case "chkGroup15_3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.GearGroup15_3 = _controlMC3.Group15_3;
                    else
                        _viewModel.GearGroup15_3 = _controlMC4.Group15_3;
                    break;
                // Names outside the `_3` set are ignored here.
                default:
                    break;
            }
        }
        /// <summary>
        /// Gear Groups event Handler
        /// </summary>
        private void ControlOnChangedGearGroups4(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Unlike the three group handlers before it, this handler does not test
            // `FeatureVersion`. Every case reads `_controlMC4`, whatever the version. Only names
            // ending in `_4`, from "chkGroup0_4" to "chkGroup15_4", are matched.
            switch (dali102MCEventArgs.Name)
            {
                // Example: "chkGroup0_4" copies `_controlMC4.Group0_4` into `GearGroup0_4`,
                // whether `FeatureVersion` is 3 or 4.
                case "chkGroup0_4":
                    _viewModel.GearGroup0_4 = _controlMC4.Group0_4;
                    break;
                case "chkGroup1_4":
                    _viewModel.GearGroup1_4 = _controlMC4.Group1_4;
                    break;
                case "chkGroup2_4":
                    _viewModel.GearGroup2_4 = _controlMC4.Group2_4;
                    break;
                case "chkGroup3_4":
                    _viewModel.GearGroup3_4 = _controlMC4.Group3_4;
                    break;
                case "chkGroup4_4":
                    _viewModel.GearGroup4_4 = _controlMC4.Group4_4;
                    break;
                case "chkGroup5_4":
                    _viewModel.GearGroup5_4 = _controlMC4.Group5_4;
                    break;
                case "chkGroup6_4":
                    _viewModel.GearGroup6_4 = _controlMC4.Group6_4;
                    break;
                case "chkGroup7_4":
                    _viewModel.GearGroup7_4 = _controlMC4.Group7_4;
                    break;
                case "chkGroup8_4":
                    _viewModel.GearGroup8_4 = _controlMC4.Group8_4;
                    break;
                case "chkGroup9_4":
                    _viewModel.GearGroup9_4 = _controlMC4.Group9_4;
                    break;
                // "chkGroup10_4" is matched whole, so it is never mistaken for "chkGroup1_4".
                case "chkGroup10_4":
                    _viewModel.GearGroup10_4 = _controlMC4.Group10_4;
                    break;
                case "chkGroup11_4":
                    _viewModel.GearGroup11_4 = _controlMC4.Group11_4;
                    break;
                case "chkGroup12_4":
                    _viewModel.GearGroup12_4 = _controlMC4.Group12_4;
                    break;
                case "chkGroup13_4":
                    _viewModel.GearGroup13_4 = _controlMC4.Group13_4;
                    break;
                case "chkGroup14_4":
                    _viewModel.GearGroup14_4 = _controlMC4.Group14_4;
                    break;
                // Last index of the `_4` set, index 15. Sixteen cases in all, like the other group
                // handlers.
                case "chkGroup15_4":
                    _viewModel.GearGroup15_4 = _controlMC4.Group15_4;
                    break;
                // Other names, including the group names without a suffix and those ending in `_2`
                // or `_3`, end here with no change.
                default:
                    break;
            }
        }

        /// <summary>
        /// Scenes event Handler
        /// </summary>
        private void ControlOnChangedScenes(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Copies scene values into the `Value` of the view model's `SceneN` members instead of
            // replacing the `SceneN` members themselves. Only "nudScene0" to "nudScene15" are
            // matched. The "chkGroup" names all fall to `default`.
            switch (dali102MCEventArgs.Name)
            {
                // Example: `FeatureVersion` 3 with "nudScene0" sets `Scene0.Value` from
                // `_controlMC3.Scene0`. Any other version reads `_controlMC4.Scene0`.
                case "nudScene0":
                    // As in the group handlers, the version is checked on each event. A version
                    // change affects only scene events raised after it.
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene0.Value = _controlMC3.Scene0;
                    else
                        _viewModel.Scene0.Value = _controlMC4.Scene0;
                    break;
                case "nudScene1":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene1.Value = _controlMC3.Scene1;
                    else
                        _viewModel.Scene1.Value = _controlMC4.Scene1;
                    break;
                case "nudScene2":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene2.Value = _controlMC3.Scene2;
                    else
                        _viewModel.Scene2.Value = _controlMC4.Scene2;
                    break;
                case "nudScene3":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene3.Value = _controlMC3.Scene3;
                    else
                        _viewModel.Scene3.Value = _controlMC4.Scene3;
                    break;
                case "nudScene4":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene4.Value = _controlMC3.Scene4;
                    else
                        _viewModel.Scene4.Value = _controlMC4.Scene4;
                    break;
                case "nudScene5":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene5.Value = _controlMC3.Scene5;
                    else
                        _viewModel.Scene5.Value = _controlMC4.Scene5;
                    break;
                case "nudScene6":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene6.Value = _controlMC3.Scene6;
                    else
                        _viewModel.Scene6.Value = _controlMC4.Scene6;
                    break;
                case "nudScene7":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene7.Value = _controlMC3.Scene7;
                    else
                        _viewModel.Scene7.Value = _controlMC4.Scene7;
                    break;
                case "nudScene8":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene8.Value = _controlMC3.Scene8;
                    else
                        _viewModel.Scene8.Value = _controlMC4.Scene8;
                    break;
                case "nudScene9":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene9.Value = _controlMC3.Scene9;
                    else
                        _viewModel.Scene9.Value = _controlMC4.Scene9;
                    break;
                // Whole-name matching keeps "nudScene10" apart from "nudScene1". Each index from
                // 10 to 15 needs its own case.
                case "nudScene10":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene10.Value = _controlMC3.Scene10;
                    else
                        _viewModel.Scene10.Value = _controlMC4.Scene10;
                    break;
                case "nudScene11":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene11.Value = _controlMC3.Scene11;
                    else
                        _viewModel.Scene11.Value = _controlMC4.Scene11;
                    break;
                case "nudScene12":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene12.Value = _controlMC3.Scene12;
                    else
                        _viewModel.Scene12.Value = _controlMC4.Scene12;
                    break;
                case "nudScene13":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene13.Value = _controlMC3.Scene13;
                    else
                        _viewModel.Scene13.Value = _controlMC4.Scene13;
                    break;
                case "nudScene14":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene14.Value = _controlMC3.Scene14;
                    else
                        _viewModel.Scene14.Value = _controlMC4.Scene14;
                    break;
                // Last scene index handled, giving sixteen scenes from index 0 to 15. A higher
                // index would need a new case and matching members on both controls.
                case "nudScene15":
                    if (_viewModel.FeatureVersion == 3)
                        _viewModel.Scene15.Value = _controlMC3.Scene15;
                    else
                        _viewModel.Scene15.Value = _controlMC4.Scene15;
                    break;
                // Unknown names, including a null `Name`, leave every scene value unchanged.
                default:
                    break;
            }
        }
    }
}
