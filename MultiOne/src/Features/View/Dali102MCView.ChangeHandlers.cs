/*
 * Copies values edited on one of two control objects back into the matching view-model properties,
 * with one handler per setting. Each handler reads the control value at the moment it runs, so
 * data moves one way here, from control to view model. Most handlers choose the source by the view
 * model's FeatureVersion: exactly 3 selects _controlMC3, and any other value selects _controlMC4.
 * Handlers whose names end in 4, ControlOnChangedScenes4 among them, always read _controlMC4. The
 * three scene handlers dispatch on the Name carried by a PropertyEventArgs, while every other
 * handler ignores its sender and arguments and copies one fixed setting.
 */
using System;
using FeatureDali102MC;
using LordeMex.Features;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        #region Event Handlers

        /// <summary>
        /// Handles a change to one of the sixteen scene values in the "_2" group, indices 0 through
        /// 15. The handler doesn't get the new value from the event arguments. It uses Name only to
        /// pick which scene changed, then reads that scene's current value from whichever control
        /// matches FeatureVersion. The value is stored in the view-model property with the same
        /// index and suffix. The sender argument is never read, so the method behaves the same
        /// whichever object raised the event.
        /// </summary>
        private void ControlOnChangedScenes2(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Matching is an exact, case-sensitive string comparison. A name with no matching
            // case, such as "nudScene16_2" or one from another group, falls out of the switch and
            // changes nothing. A null Name also matches no case, so it is ignored the same way.
            switch (dali102MCEventArgs.Name)
            {
                // Worked case: a Name of "nudScene0_2" with FeatureVersion 3 copies
                // _controlMC3.Scene0_2 into _viewModel.Scene0_2.Value. With FeatureVersion 4 the
                // same event copies _controlMC4.Scene0_2 instead.
                case "nudScene0_2":
                    // FeatureVersion is read on every event, not cached. If it changes between two
                    // edits, the second edit reads from the other control. Only the exact value 3
                    // takes this branch, so 0, 2 or 5 all fall to _controlMC4.
                    if (_viewModel.FeatureVersion == 3)
                    {
                        // Scene index and group suffix are the same on both sides: the control's
                        // Scene0_2 feeds the view model's Scene0_2. Adding a scene means adding a
                        // matching case with identical names on all three objects.
                        _viewModel.Scene0_2.Value = _controlMC3.Scene0_2;
                    }
                    else
                    {
                        // This is the fallback for every version that isn't 3, and it reads the
                        // same-named property from _controlMC4.
                        _viewModel.Scene0_2.Value = _controlMC4.Scene0_2;
                    }
                    // Each case ends with break because C# doesn't allow falling through into the
                    // next case label once a case has a body.
                    break;
                case "nudScene1_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene1_2.Value = _controlMC3.Scene1_2;
                    }
                    else
                    {
                        _viewModel.Scene1_2.Value = _controlMC4.Scene1_2;
                    }
                    break;
                case "nudScene2_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene2_2.Value = _controlMC3.Scene2_2;
                    }
                    else
                    {
                        _viewModel.Scene2_2.Value = _controlMC4.Scene2_2;
                    }
                    break;
                case "nudScene3_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene3_2.Value = _controlMC3.Scene3_2;
                    }
                    else
                    {
                        _viewModel.Scene3_2.Value = _controlMC4.Scene3_2;
                    }
                    break;
                // This case follows the same pattern as the others. Only the index in the string
                // and the property names change, and they must stay in step or an edit is stored
                // in the wrong scene.
                case "nudScene4_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene4_2.Value = _controlMC3.Scene4_2;
                    }
                    else
                    {
                        _viewModel.Scene4_2.Value = _controlMC4.Scene4_2;
                    }
                    break;
                case "nudScene5_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene5_2.Value = _controlMC3.Scene5_2;
                    }
                    else
                    {
                        _viewModel.Scene5_2.Value = _controlMC4.Scene5_2;
                    }
                    break;
                case "nudScene6_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene6_2.Value = _controlMC3.Scene6_2;
                    }
                    else
                    {
                        _viewModel.Scene6_2.Value = _controlMC4.Scene6_2;
                    }
                    break;
                case "nudScene7_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene7_2.Value = _controlMC3.Scene7_2;
                    }
                    else
                    {
                        _viewModel.Scene7_2.Value = _controlMC4.Scene7_2;
                    }
                    break;
                // Suppose the Name is "nudScene8_2" and FeatureVersion is 2. The version isn't 3,
                // so this case copies _controlMC4.Scene8_2.
                case "nudScene8_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene8_2.Value = _controlMC3.Scene8_2;
                    }
                    else
                    {
                        _viewModel.Scene8_2.Value = _controlMC4.Scene8_2;
                    }
                    break;
                case "nudScene9_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene9_2.Value = _controlMC3.Scene9_2;
                    }
                    else
                    {
                        _viewModel.Scene9_2.Value = _controlMC4.Scene9_2;
                    }
                    break;
                case "nudScene10_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene10_2.Value = _controlMC3.Scene10_2;
                    }
                    else
                    {
                        _viewModel.Scene10_2.Value = _controlMC4.Scene10_2;
                    }
                    break;
                case "nudScene11_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene11_2.Value = _controlMC3.Scene11_2;
                    }
                    else
                    {
                        _viewModel.Scene11_2.Value = _controlMC4.Scene11_2;
                    }
                    break;
                case "nudScene12_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene12_2.Value = _controlMC3.Scene12_2;
                    }
                    else
                    {
                        _viewModel.Scene12_2.Value = _controlMC4.Scene12_2;
                    }
                    break;
                case "nudScene13_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene13_2.Value = _controlMC3.Scene13_2;
                    }
                    else
                    {
                        _viewModel.Scene13_2.Value = _controlMC4.Scene13_2;
                    }
                    break;
                case "nudScene14_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene14_2.Value = _controlMC3.Scene14_2;
                    }
                    else
                    {
                        _viewModel.Scene14_2.Value = _controlMC4.Scene14_2;
                    }
                    break;
                // This is the last index handled, 15, which makes sixteen cases in this group.
                case "nudScene15_2":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene15_2.Value = _controlMC3.Scene15_2;
                    }
                    else
                    {
                        _viewModel.Scene15_2.Value = _controlMC4.Scene15_2;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the "_3" group of scene values in the same way as ControlOnChangedScenes2. Name
        /// picks one of sixteen scenes, 0 through 15. The new value is read from _controlMC3 when
        /// FeatureVersion is 3 and from _controlMC4 otherwise. Both controls therefore expose a
        /// Scene*_3 set, so a version-3 view can still edit this group.
        /// </summary>
        private void ControlOnChangedScenes3(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // Names from the "_2" or "_4" groups find no case here and are ignored. The same event
            // can therefore be routed to more than one of the scene handlers without writing the
            // wrong property.
            switch (dali102MCEventArgs.Name)
            {
                // Worked case: the Name "nudScene0_3" with FeatureVersion 3 stores
                // _controlMC3.Scene0_3 in _viewModel.Scene0_3.Value.
                case "nudScene0_3":
                    // The version check is repeated in every case rather than hoisted above the
                    // switch, so each case stands alone. A change to the selection rule has to be
                    // made in all sixteen cases.
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene0_3.Value = _controlMC3.Scene0_3;
                    }
                    else
                    {
                        _viewModel.Scene0_3.Value = _controlMC4.Scene0_3;
                    }
                    break;
                case "nudScene1_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene1_3.Value = _controlMC3.Scene1_3;
                    }
                    else
                    {
                        _viewModel.Scene1_3.Value = _controlMC4.Scene1_3;
                    }
                    break;
                case "nudScene2_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene2_3.Value = _controlMC3.Scene2_3;
                    }
                    else
                    {
                        _viewModel.Scene2_3.Value = _controlMC4.Scene2_3;
                    }
                    break;
                case "nudScene3_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene3_3.Value = _controlMC3.Scene3_3;
                    }
                    else
                    {
                        _viewModel.Scene3_3.Value = _controlMC4.Scene3_3;
                    }
                    break;
                case "nudScene4_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene4_3.Value = _controlMC3.Scene4_3;
                    }
                    else
                    {
                        _viewModel.Scene4_3.Value = _controlMC4.Scene4_3;
                    }
                    break;
                case "nudScene5_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene5_3.Value = _controlMC3.Scene5_3;
                    }
                    else
                    {
                        _viewModel.Scene5_3.Value = _controlMC4.Scene5_3;
                    }
                    break;
                case "nudScene6_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene6_3.Value = _controlMC3.Scene6_3;
                    }
                    else
                    {
                        _viewModel.Scene6_3.Value = _controlMC4.Scene6_3;
                    }
                    break;
                // Suppose the Name is "nudScene7_3" and FeatureVersion is 4. This case then reads
                // _controlMC4.Scene7_3.
                case "nudScene7_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene7_3.Value = _controlMC3.Scene7_3;
                    }
                    else
                    {
                        _viewModel.Scene7_3.Value = _controlMC4.Scene7_3;
                    }
                    break;
                case "nudScene8_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene8_3.Value = _controlMC3.Scene8_3;
                    }
                    else
                    {
                        _viewModel.Scene8_3.Value = _controlMC4.Scene8_3;
                    }
                    break;
                case "nudScene9_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene9_3.Value = _controlMC3.Scene9_3;
                    }
                    else
                    {
                        _viewModel.Scene9_3.Value = _controlMC4.Scene9_3;
                    }
                    break;
                case "nudScene10_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene10_3.Value = _controlMC3.Scene10_3;
                    }
                    else
                    {
                        _viewModel.Scene10_3.Value = _controlMC4.Scene10_3;
                    }
                    break;
                case "nudScene11_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene11_3.Value = _controlMC3.Scene11_3;
                    }
                    else
                    {
                        _viewModel.Scene11_3.Value = _controlMC4.Scene11_3;
                    }
                    break;
                case "nudScene12_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene12_3.Value = _controlMC3.Scene12_3;
                    }
                    else
                    {
                        _viewModel.Scene12_3.Value = _controlMC4.Scene12_3;
                    }
                    break;
                case "nudScene13_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene13_3.Value = _controlMC3.Scene13_3;
                    }
                    else
                    {
                        _viewModel.Scene13_3.Value = _controlMC4.Scene13_3;
                    }
                    break;
                case "nudScene14_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene14_3.Value = _controlMC3.Scene14_3;
                    }
                    else
                    {
                        _viewModel.Scene14_3.Value = _controlMC4.Scene14_3;
                    }
                    break;
                // This is the final index in this group, 15. Any higher index has no case and is
                // silently ignored.
                case "nudScene15_3":
                    if (_viewModel.FeatureVersion == 3)
                    {
                        _viewModel.Scene15_3.Value = _controlMC3.Scene15_3;
                    }
                    else
                    {
                        _viewModel.Scene15_3.Value = _controlMC4.Scene15_3;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the "_4" group of scene values. There is no version check here: every matching
        /// Name reads _controlMC4, even when FeatureVersion is 3. Within these handlers, only
        /// _controlMC4 exposes a Scene*_4 set. Name still selects one of sixteen scenes, 0 through
        /// 15, and an unknown name is ignored.
        /// </summary>
        private void ControlOnChangedScenes4(object sender, PropertyEventArgs dali102MCEventArgs)
        {
            // The same exact-string dispatch as the other scene handlers. Only names ending in
            // "_4" match here.
            switch (dali102MCEventArgs.Name)
            {
                // Worked case: the Name "nudScene0_4" copies _controlMC4.Scene0_4 into
                // _viewModel.Scene0_4.Value, whatever FeatureVersion holds.
                case "nudScene0_4":
                    _viewModel.Scene0_4.Value = _controlMC4.Scene0_4;
                    break;
                case "nudScene1_4":
                    _viewModel.Scene1_4.Value = _controlMC4.Scene1_4;
                    break;
                case "nudScene2_4":
                    _viewModel.Scene2_4.Value = _controlMC4.Scene2_4;
                    break;
                case "nudScene3_4":
                    _viewModel.Scene3_4.Value = _controlMC4.Scene3_4;
                    break;
                case "nudScene4_4":
                    _viewModel.Scene4_4.Value = _controlMC4.Scene4_4;
                    break;
                case "nudScene5_4":
                    _viewModel.Scene5_4.Value = _controlMC4.Scene5_4;
                    break;
                case "nudScene6_4":
                    _viewModel.Scene6_4.Value = _controlMC4.Scene6_4;
                    break;
                case "nudScene7_4":
                    _viewModel.Scene7_4.Value = _controlMC4.Scene7_4;
                    break;
                case "nudScene8_4":
                    _viewModel.Scene8_4.Value = _controlMC4.Scene8_4;
                    break;
                case "nudScene9_4":
                    _viewModel.Scene9_4.Value = _controlMC4.Scene9_4;
                    break;
                case "nudScene10_4":
                    _viewModel.Scene10_4.Value = _controlMC4.Scene10_4;
                    break;
                case "nudScene11_4":
                    _viewModel.Scene11_4.Value = _controlMC4.Scene11_4;
                    break;
                case "nudScene12_4":
                    _viewModel.Scene12_4.Value = _controlMC4.Scene12_4;
                    break;
                case "nudScene13_4":
                    _viewModel.Scene13_4.Value = _controlMC4.Scene13_4;
                    break;
                case "nudScene14_4":
                    _viewModel.Scene14_4.Value = _controlMC4.Scene14_4;
                    break;
                // This is the last of the sixteen indices in the "_4" group.
                case "nudScene15_4":
                    _viewModel.Scene15_4.Value = _controlMC4.Scene15_4;
                    break;
            }
        }

        /// <summary>
        /// Copies the first short address into the view model. The handler ignores its arguments
        /// and reads the current value from the version-selected control. It works as a plain
        /// EventArgs handler, with no name or value passed in.
        /// </summary>
        private void ControlOnChangedShortAddress(object sender, EventArgs args)
        {
            // The value 3 selects _controlMC3, and every other version, including one never set
            // explicitly, selects _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ShortAddress.Value = _controlMC3.ShortAddress;
            }
            else
            {
                _viewModel.ShortAddress.Value = _controlMC4.ShortAddress;
            }
        }
        /// <summary>
        /// The second short address. The control property is named ShortAddress2 and the view-model
        /// property ShortAddress_2, so the two names differ by an underscore and must be kept
        /// paired by hand.
        /// </summary>
        private void ControlOnChangedShortAddress2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ShortAddress_2.Value = _controlMC3.ShortAddress2;
            }
            else
            {
                _viewModel.ShortAddress_2.Value = _controlMC4.ShortAddress2;
            }
        }

        /// <summary>
        /// The third short address follows the same version rule. With FeatureVersion 3 it reads
        /// _controlMC3.ShortAddress3, and otherwise _controlMC4.ShortAddress3.
        /// </summary>
        private void ControlOnChangedShortAddress3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ShortAddress_3.Value = _controlMC3.ShortAddress3;
            }
            else
            {
                _viewModel.ShortAddress_3.Value = _controlMC4.ShortAddress3;
            }
        }
        /// <summary>
        /// The fourth short address has no version branch and always comes from _controlMC4.
        /// </summary>
        private void ControlOnChangedShortAddress4(object sender, EventArgs args)
        {
            _viewModel.ShortAddress_4.Value = _controlMC4.ShortAddress4;
        }
        /// <summary>
        /// Operating mode for the fourth group is always read from _controlMC4, with no
        /// FeatureVersion check.
        /// </summary>
        private void OnControlOnChangedOperatingMode4(object sender, EventArgs args)
        {
            _viewModel.OperatingMode_4.Value = _controlMC4.OperatingMode4;
        }

        /// <summary>
        /// Operating mode for the third group is read from _controlMC3 when FeatureVersion is 3,
        /// and from _controlMC4 otherwise.
        /// </summary>
        private void OnControlOnChangedOperatingMode3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.OperatingMode_3.Value = _controlMC3.OperatingMode3;
            }
            else
            {
                _viewModel.OperatingMode_3.Value = _controlMC4.OperatingMode3;
            }
        }
        /// <summary>
        /// The first operating mode follows the same two-way selection as the other version-checked
        /// handlers. The value is copied without conversion.
        /// </summary>
        private void OnControlOnChangedOperatingMode(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.OperatingMode.Value = _controlMC3.OperatingMode;
            }
            else
            {
                _viewModel.OperatingMode.Value = _controlMC4.OperatingMode;
            }
        }

        /// <summary>
        /// The second operating mode pairs the control's OperatingMode2 with the view model's
        /// OperatingMode_2.
        /// </summary>
        private void OnControlOnChangedOperatingMode2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.OperatingMode_2.Value = _controlMC3.OperatingMode2;
            }
            else
            {
                _viewModel.OperatingMode_2.Value = _controlMC4.OperatingMode2;
            }
        }

        /// <summary>
        /// Copies the first extended fade time multiplier. Unlike the address and mode handlers,
        /// this one and the later fade and level handlers convert the control value with an
        /// explicit byte cast before storing it.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeMultiplier(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // If the source is an integer type wider than a byte, the cast in an unchecked
                // context keeps only the low eight bits, so 300 would be stored as 44. A source
                // already in 0 to 255 passes through unchanged.
                _viewModel.ExtendedFadeTimeMultiplier.Value = (byte)_controlMC3.ExtendedFadeTimeMultiplier;
            }
            else
            {
                _viewModel.ExtendedFadeTimeMultiplier.Value = (byte)_controlMC4.ExtendedFadeTimeMultiplier;
            }
        }

        /// <summary>
        /// The second multiplier uses the same version rule and byte conversion as the first.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeMultiplier2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ExtendedFadeTimeMultiplier_2.Value = (byte)_controlMC3.ExtendedFadeTimeMultiplier2;
            }
            else
            {
                _viewModel.ExtendedFadeTimeMultiplier_2.Value = (byte)_controlMC4.ExtendedFadeTimeMultiplier2;
            }
        }

        /// <summary>
        /// For the third multiplier, version 3 reads _controlMC3.ExtendedFadeTimeMultiplier3 and
        /// any other version reads _controlMC4.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeMultiplier3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ExtendedFadeTimeMultiplier_3.Value = (byte)_controlMC3.ExtendedFadeTimeMultiplier3;
            }
            else
            {
                _viewModel.ExtendedFadeTimeMultiplier_3.Value = (byte)_controlMC4.ExtendedFadeTimeMultiplier3;
            }
        }

        /// <summary>
        /// The fourth multiplier always comes from _controlMC4 and is cast to byte like the others.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeMultiplier4(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeMultiplier_4.Value = (byte)_controlMC4.ExtendedFadeTimeMultiplier4;
        }

        /// <summary>
        /// The fourth extended fade time base is read from _controlMC4 without a version check and
        /// stored as a byte.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeBase4(object sender, EventArgs args)
        {
            _viewModel.ExtendedFadeTimeBase_4.Value = (byte)_controlMC4.ExtendedFadeTimeBase4;
        }
        /// <summary>
        /// For the third extended fade time base, FeatureVersion 3 selects _controlMC3 and any
        /// other value selects _controlMC4. The result is cast to byte.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeBase3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ExtendedFadeTimeBase_3.Value = (byte)_controlMC3.ExtendedFadeTimeBase3;
            }
            else
            {
                _viewModel.ExtendedFadeTimeBase_3.Value = (byte)_controlMC4.ExtendedFadeTimeBase3;
            }
        }
        /// <summary>
        /// The first extended fade time base follows the same pattern, with the control's
        /// ExtendedFadeTimeBase stored in the view model's ExtendedFadeTimeBase.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeBase(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ExtendedFadeTimeBase.Value = (byte)_controlMC3.ExtendedFadeTimeBase;
            }
            else
            {
                _viewModel.ExtendedFadeTimeBase.Value = (byte)_controlMC4.ExtendedFadeTimeBase;
            }
        }
        /// <summary>
        /// The second extended fade time base pairs ExtendedFadeTimeBase2 on the control with
        /// ExtendedFadeTimeBase_2 on the view model.
        /// </summary>
        private void ControlOnChangedExtendedFadeTimeBase2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.ExtendedFadeTimeBase_2.Value = (byte)_controlMC3.ExtendedFadeTimeBase2;
            }
            else
            {
                _viewModel.ExtendedFadeTimeBase_2.Value = (byte)_controlMC4.ExtendedFadeTimeBase2;
            }
        }
        /// <summary>
        /// Copies the first fade rate from the version-selected control and stores it as a byte.
        /// Because the value is read when the handler runs, it reflects the control's state at that
        /// moment, not the state when the event was raised.
        /// </summary>
        private void ControlOnChangedFadeRate(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeRate.Value = (byte)_controlMC3.FadeRate;
            }
            else
            {
                _viewModel.FadeRate.Value = (byte)_controlMC4.FadeRate;
            }
        }

        /// <summary>
        /// The second fade rate follows the same version selection and byte conversion.
        /// </summary>
        private void ControlOnChangedFadeRate2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeRate_2.Value = (byte)_controlMC3.FadeRate2;
            }
            else
            {
                _viewModel.FadeRate_2.Value = (byte)_controlMC4.FadeRate2;
            }
        }

        /// <summary>
        /// For the third fade rate, version 3 reads _controlMC3.FadeRate3 and every other version
        /// reads _controlMC4.FadeRate3.
        /// </summary>
        private void ControlOnChangedFadeRate3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeRate_3.Value = (byte)_controlMC3.FadeRate3;
            }
            else
            {
                _viewModel.FadeRate_3.Value = (byte)_controlMC4.FadeRate3;
            }
        }

        /// <summary>
        /// The fourth fade rate is always read from _controlMC4.
        /// </summary>
        private void ControlOnChangedFadeRate4(object sender, EventArgs args)
        {
            _viewModel.FadeRate_4.Value = (byte)_controlMC4.FadeRate4;
        }

        /// <summary>
        /// The fourth fade time is always read from _controlMC4 and stored as a byte.
        /// </summary>
        private void ControlOnChangedFadeTime4(object sender, EventArgs args)
        {
            _viewModel.FadeTime_4.Value = (byte)_controlMC4.FadeTime4;
        }
        /// <summary>
        /// For the third fade time, FeatureVersion decides the source: 3 selects _controlMC3, and
        /// anything else selects _controlMC4.
        /// </summary>
        private void ControlOnChangedFadeTime3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeTime_3.Value = (byte)_controlMC3.FadeTime3;
            }
            else
            {
                _viewModel.FadeTime_3.Value = (byte)_controlMC4.FadeTime3;
            }
        }
        /// <summary>
        /// The first fade time is copied from the version-selected control and narrowed to byte.
        /// </summary>
        private void ControlOnChangedFadeTime(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeTime.Value = (byte)_controlMC3.FadeTime;
            }
            else
            {
                _viewModel.FadeTime.Value = (byte)_controlMC4.FadeTime;
            }
        }
        /// <summary>
        /// The second fade time pairs the control's FadeTime2 with the view model's FadeTime_2.
        /// </summary>
        private void ControlOnChangedFadeTime2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.FadeTime_2.Value = (byte)_controlMC3.FadeTime2;
            }
            else
            {
                _viewModel.FadeTime_2.Value = (byte)_controlMC4.FadeTime2;
            }
        }

        /// <summary>
        /// Copies the first maximum level. The byte cast narrows the control value before it is
        /// stored, so out-of-range integer sources wrap rather than clamp.
        /// </summary>
        private void ControlOnChangedMaxLevel(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MaxLevel.Value = (byte)_controlMC3.MaxLevel;
            }
            else
            {
                _viewModel.MaxLevel.Value = (byte)_controlMC4.MaxLevel;
            }
        }
        /// <summary>
        /// The second maximum level uses the same version choice and conversion as the first.
        /// </summary>
        private void ControlOnChangedMaxLevel2(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MaxLevel_2.Value = (byte)_controlMC3.MaxLevel2;
            }
            else
            {
                _viewModel.MaxLevel_2.Value = (byte)_controlMC4.MaxLevel2;
            }
        }
        /// <summary>
        /// For the third maximum level, version 3 reads _controlMC3.MaxLevel3 and any other version
        /// reads _controlMC4.MaxLevel3.
        /// </summary>
        private void ControlOnChangedMaxLevel3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MaxLevel_3.Value = (byte)_controlMC3.MaxLevel3;
            }
            else
            {
                _viewModel.MaxLevel_3.Value = (byte)_controlMC4.MaxLevel3;
            }
        }
        /// <summary>
        /// The fourth maximum level always comes from _controlMC4.
        /// </summary>
        private void ControlOnChangedMaxLevel4(object sender, EventArgs args)
        {
            _viewModel.MaxLevel_4.Value = (byte)_controlMC4.MaxLevel4;
        }
        /// <summary>
        /// The fourth minimum level always comes from _controlMC4 and is stored as a byte.
        /// </summary>
        private void ControlOnChangedMinLevel4(object sender, EventArgs args)
        {
            _viewModel.MinLevel_4.Value = (byte)_controlMC4.MinLevel4;
        }
        /// <summary>
        /// The third minimum level follows the same version rule as the other third-group handlers,
        /// reading _controlMC3 only when FeatureVersion is exactly 3.
        /// </summary>
        private void ControlOnChangedMinLevel3(object sender, EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MinLevel_3.Value = (byte)_controlMC3.MinLevel3;
            }
            else
            {
                // For any FeatureVersion other than 3, the value is taken from
                // _controlMC4.MinLevel3.
                _viewModel.MinLevel_3.Value = (byte)_controlMC4.MinLevel3;
            }
        }
        #endregion
    }
}
