/*
 * Copies scene and gear group values from _viewModel into one of two controls, _controlMC3 or
 * _controlMC4, and sets whether that control allows configuration changes. Methods that branch on
 * FeatureVersion write _controlMC3 when it is 3 and _controlMC4 for any other value. UpdateGroups4
 * and UpdateScenes4 always write _controlMC4, with no check. Each update writes a border status,
 * then a status message, then sixteen numbered values; scene updates set a range before any of
 * this. None of the update methods test their control for null, so the control matching
 * FeatureVersion must exist before they run; only InitializePrivileges returns quietly when it is
 * missing.
 */
using FeatureDali102MC;
using System.Windows.Forms;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        /// <summary>
        /// Copies group set 3 (the sixteen gear group values suffixed _3, with their status and
        /// message) into the control chosen by FeatureVersion. Both controls expose group set 3, so
        /// this method needs the version branch, unlike UpdateGroups4.
        /// </summary>
        private void UpdateGroups3()
        {
            // Version 3 selects _controlMC3. Every other value, not only 4, falls to the else
            // branch and writes _controlMC4, so that control must be non-null there.
            if (_viewModel.FeatureVersion == 3)
            {
                // ViewUtility converts the view model's parameter status to the control's border
                // status type. The message is set next. The group values that follow are copied as
                // they are, with no conversion and no range.
                _controlMC3.GroupStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus3);
                _controlMC3.GroupStatusMessage3 = _viewModel.GearGroupsStatusMessage3;
                // Indices map one to one from 0 to 15: GearGroupN_3 goes to GroupN_3. Adding or
                // renaming a group means changing both branches together.
                _controlMC3.Group0_3 = _viewModel.GearGroup0_3;
                _controlMC3.Group1_3 = _viewModel.GearGroup1_3;
                _controlMC3.Group2_3 = _viewModel.GearGroup2_3;
                _controlMC3.Group3_3 = _viewModel.GearGroup3_3;
                _controlMC3.Group4_3 = _viewModel.GearGroup4_3;
                _controlMC3.Group5_3 = _viewModel.GearGroup5_3;
                _controlMC3.Group6_3 = _viewModel.GearGroup6_3;
                _controlMC3.Group7_3 = _viewModel.GearGroup7_3;
                _controlMC3.Group8_3 = _viewModel.GearGroup8_3;
                _controlMC3.Group9_3 = _viewModel.GearGroup9_3;
                _controlMC3.Group10_3 = _viewModel.GearGroup10_3;
                _controlMC3.Group11_3 = _viewModel.GearGroup11_3;
                _controlMC3.Group12_3 = _viewModel.GearGroup12_3;
                _controlMC3.Group13_3 = _viewModel.GearGroup13_3;
                _controlMC3.Group14_3 = _viewModel.GearGroup14_3;
                _controlMC3.Group15_3 = _viewModel.GearGroup15_3;
            }
            else
            {
                // These are the same sixteen assignments as in the version 3 branch, aimed at
                // _controlMC4. Keep both branches in step when a group property changes.
                _controlMC4.GroupStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus3);
                _controlMC4.GroupStatusMessage3 = _viewModel.GearGroupsStatusMessage3;
                _controlMC4.Group0_3 = _viewModel.GearGroup0_3;
                _controlMC4.Group1_3 = _viewModel.GearGroup1_3;
                _controlMC4.Group2_3 = _viewModel.GearGroup2_3;
                _controlMC4.Group3_3 = _viewModel.GearGroup3_3;
                _controlMC4.Group4_3 = _viewModel.GearGroup4_3;
                _controlMC4.Group5_3 = _viewModel.GearGroup5_3;
                _controlMC4.Group6_3 = _viewModel.GearGroup6_3;
                _controlMC4.Group7_3 = _viewModel.GearGroup7_3;
                _controlMC4.Group8_3 = _viewModel.GearGroup8_3;
                _controlMC4.Group9_3 = _viewModel.GearGroup9_3;
                _controlMC4.Group10_3 = _viewModel.GearGroup10_3;
                _controlMC4.Group11_3 = _viewModel.GearGroup11_3;
                _controlMC4.Group12_3 = _viewModel.GearGroup12_3;
                _controlMC4.Group13_3 = _viewModel.GearGroup13_3;
                _controlMC4.Group14_3 = _viewModel.GearGroup14_3;
                _controlMC4.Group15_3 = _viewModel.GearGroup15_3;
            }

        }

        /// <summary>
        /// Copies group set 4 into _controlMC4 with no FeatureVersion check and no null test, so a
        /// null _controlMC4 throws NullReferenceException here. It follows the same order as
        /// UpdateGroups3: border status, message, then groups 0 to 15.
        /// </summary>
        private void UpdateGroups4()
        {
            _controlMC4.GroupStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus4);
            _controlMC4.GroupStatusMessage4 = _viewModel.GearGroupsStatusMessage4;
            _controlMC4.Group0_4 = _viewModel.GearGroup0_4;
            _controlMC4.Group1_4 = _viewModel.GearGroup1_4;
            _controlMC4.Group2_4 = _viewModel.GearGroup2_4;
            _controlMC4.Group3_4 = _viewModel.GearGroup3_4;
            _controlMC4.Group4_4 = _viewModel.GearGroup4_4;
            _controlMC4.Group5_4 = _viewModel.GearGroup5_4;
            _controlMC4.Group6_4 = _viewModel.GearGroup6_4;
            _controlMC4.Group7_4 = _viewModel.GearGroup7_4;
            _controlMC4.Group8_4 = _viewModel.GearGroup8_4;
            _controlMC4.Group9_4 = _viewModel.GearGroup9_4;
            _controlMC4.Group10_4 = _viewModel.GearGroup10_4;
            _controlMC4.Group11_4 = _viewModel.GearGroup11_4;
            _controlMC4.Group12_4 = _viewModel.GearGroup12_4;
            _controlMC4.Group13_4 = _viewModel.GearGroup13_4;
            _controlMC4.Group14_4 = _viewModel.GearGroup14_4;
            _controlMC4.Group15_4 = _viewModel.GearGroup15_4;
        }

        /// <summary>
        /// Copies scene set 1 (the unsuffixed Scene0 to Scene15) into the control chosen by
        /// FeatureVersion. Unlike group values, scenes are objects carrying Value, Min and Max.
        /// Only Value is copied for each scene; Min and Max are read from Scene0 alone.
        /// </summary>
        private void UpdateScenes()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // The scene range is set before any scene value is assigned, so the range is
                // already in place when the values arrive. The bounds come from Scene0 alone and
                // are applied to all sixteen scenes in this set.
                _controlMC3.InitializeSceneDefaults(_viewModel.Scene0.Max, _viewModel.Scene0.Min);
                // The scene status and message come from SceneParameterStatus() and
                // SceneStatusMessage(). UpdateScenes2, UpdateScenes3 and UpdateScenes4 use the
                // same two calls for their own sets.
                _controlMC3.ScenesStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC3.ScenesStatusMessage = _viewModel.SceneStatusMessage();
                // Each SceneN.Value goes to the control's SceneN. For example, if Scene0 has Min
                // 10 and Max 200, the call above hands the control 200 and 10, and that one range
                // covers Scene0 to Scene15 here.
                _controlMC3.Scene0 = _viewModel.Scene0.Value;
                _controlMC3.Scene1 = _viewModel.Scene1.Value;
                _controlMC3.Scene2 = _viewModel.Scene2.Value;
                _controlMC3.Scene3 = _viewModel.Scene3.Value;
                _controlMC3.Scene4 = _viewModel.Scene4.Value;
                _controlMC3.Scene5 = _viewModel.Scene5.Value;
                _controlMC3.Scene6 = _viewModel.Scene6.Value;
                _controlMC3.Scene7 = _viewModel.Scene7.Value;
                _controlMC3.Scene8 = _viewModel.Scene8.Value;
                _controlMC3.Scene9 = _viewModel.Scene9.Value;
                _controlMC3.Scene10 = _viewModel.Scene10.Value;
                _controlMC3.Scene11 = _viewModel.Scene11.Value;
                _controlMC3.Scene12 = _viewModel.Scene12.Value;
                _controlMC3.Scene13 = _viewModel.Scene13.Value;
                _controlMC3.Scene14 = _viewModel.Scene14.Value;
                _controlMC3.Scene15 = _viewModel.Scene15.Value;
            }
            else
            {
                // InitializeSceneDefaults takes Max first and Min second, as in the version 3
                // branch. Swapping the two arguments would hand the control the minimum as its
                // first bound.
                _controlMC4.InitializeSceneDefaults(_viewModel.Scene0.Max, _viewModel.Scene0.Min);
                _controlMC4.ScenesStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC4.ScenesStatusMessage = _viewModel.SceneStatusMessage();
                _controlMC4.Scene0 = _viewModel.Scene0.Value;
                _controlMC4.Scene1 = _viewModel.Scene1.Value;
                _controlMC4.Scene2 = _viewModel.Scene2.Value;
                _controlMC4.Scene3 = _viewModel.Scene3.Value;
                _controlMC4.Scene4 = _viewModel.Scene4.Value;
                _controlMC4.Scene5 = _viewModel.Scene5.Value;
                _controlMC4.Scene6 = _viewModel.Scene6.Value;
                _controlMC4.Scene7 = _viewModel.Scene7.Value;
                _controlMC4.Scene8 = _viewModel.Scene8.Value;
                _controlMC4.Scene9 = _viewModel.Scene9.Value;
                _controlMC4.Scene10 = _viewModel.Scene10.Value;
                _controlMC4.Scene11 = _viewModel.Scene11.Value;
                _controlMC4.Scene12 = _viewModel.Scene12.Value;
                _controlMC4.Scene13 = _viewModel.Scene13.Value;
                _controlMC4.Scene14 = _viewModel.Scene14.Value;
                _controlMC4.Scene15 = _viewModel.Scene15.Value;
            }

        }

        /// <summary>
        /// Copies scene set 2 (the members suffixed _2) the same way UpdateScenes does. Its range
        /// is taken from Scene0_2.
        /// </summary>
        private void UpdateScenes2()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // Bounds come from Scene0_2 alone and are set before any value. For example, with
                // Scene0_2 at Min 10 and Max 200, that single range is the one the control gets
                // for all sixteen scenes of set 2.
                _controlMC3.InitializeSceneDefaults(_viewModel.Scene0_2.Max, _viewModel.Scene0_2.Min);
                // The status goes to ScenesStatus2, but its source is the shared
                // SceneParameterStatus(). As a result, scene sets 1 to 4 are each given the same
                // status and message at the time of their update.
                _controlMC3.ScenesStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC3.ScenesStatusMessage2 = _viewModel.SceneStatusMessage();
                _controlMC3.Scene0_2 = _viewModel.Scene0_2.Value;
                _controlMC3.Scene1_2 = _viewModel.Scene1_2.Value;
                _controlMC3.Scene2_2 = _viewModel.Scene2_2.Value;
                _controlMC3.Scene3_2 = _viewModel.Scene3_2.Value;
                _controlMC3.Scene4_2 = _viewModel.Scene4_2.Value;
                _controlMC3.Scene5_2 = _viewModel.Scene5_2.Value;
                _controlMC3.Scene6_2 = _viewModel.Scene6_2.Value;
                _controlMC3.Scene7_2 = _viewModel.Scene7_2.Value;
                _controlMC3.Scene8_2 = _viewModel.Scene8_2.Value;
                _controlMC3.Scene9_2 = _viewModel.Scene9_2.Value;
                _controlMC3.Scene10_2 = _viewModel.Scene10_2.Value;
                _controlMC3.Scene11_2 = _viewModel.Scene11_2.Value;
                _controlMC3.Scene12_2 = _viewModel.Scene12_2.Value;
                _controlMC3.Scene13_2 = _viewModel.Scene13_2.Value;
                _controlMC3.Scene14_2 = _viewModel.Scene14_2.Value;
                _controlMC3.Scene15_2 = _viewModel.Scene15_2.Value;
            }
            else
            {
                // This else branch serves every FeatureVersion other than 3. The order is the same
                // as above: range, status, message, then values 0 to 15.
                _controlMC4.InitializeSceneDefaults(_viewModel.Scene0_2.Max, _viewModel.Scene0_2.Min);
                _controlMC4.ScenesStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC4.ScenesStatusMessage2 = _viewModel.SceneStatusMessage();
                _controlMC4.Scene0_2 = _viewModel.Scene0_2.Value;
                _controlMC4.Scene1_2 = _viewModel.Scene1_2.Value;
                _controlMC4.Scene2_2 = _viewModel.Scene2_2.Value;
                _controlMC4.Scene3_2 = _viewModel.Scene3_2.Value;
                _controlMC4.Scene4_2 = _viewModel.Scene4_2.Value;
                _controlMC4.Scene5_2 = _viewModel.Scene5_2.Value;
                _controlMC4.Scene6_2 = _viewModel.Scene6_2.Value;
                _controlMC4.Scene7_2 = _viewModel.Scene7_2.Value;
                _controlMC4.Scene8_2 = _viewModel.Scene8_2.Value;
                _controlMC4.Scene9_2 = _viewModel.Scene9_2.Value;
                _controlMC4.Scene10_2 = _viewModel.Scene10_2.Value;
                _controlMC4.Scene11_2 = _viewModel.Scene11_2.Value;
                _controlMC4.Scene12_2 = _viewModel.Scene12_2.Value;
                _controlMC4.Scene13_2 = _viewModel.Scene13_2.Value;
                _controlMC4.Scene14_2 = _viewModel.Scene14_2.Value;
                _controlMC4.Scene15_2 = _viewModel.Scene15_2.Value;
            }

        }

        /// <summary>
        /// Copies scene set 3 (suffix _3) into the control chosen by FeatureVersion. Its range is
        /// taken from Scene0_3.
        /// </summary>
        private void UpdateScenes3()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // The Scene0_3 range goes in first, so each of the sixteen values below is
                // assigned into a set that already has its bounds.
                _controlMC3.InitializeSceneDefaults(_viewModel.Scene0_3.Max, _viewModel.Scene0_3.Min);
                _controlMC3.ScenesStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC3.ScenesStatusMessage3 = _viewModel.SceneStatusMessage();
                _controlMC3.Scene0_3 = _viewModel.Scene0_3.Value;
                _controlMC3.Scene1_3 = _viewModel.Scene1_3.Value;
                _controlMC3.Scene2_3 = _viewModel.Scene2_3.Value;
                _controlMC3.Scene3_3 = _viewModel.Scene3_3.Value;
                _controlMC3.Scene4_3 = _viewModel.Scene4_3.Value;
                _controlMC3.Scene5_3 = _viewModel.Scene5_3.Value;
                _controlMC3.Scene6_3 = _viewModel.Scene6_3.Value;
                _controlMC3.Scene7_3 = _viewModel.Scene7_3.Value;
                _controlMC3.Scene8_3 = _viewModel.Scene8_3.Value;
                _controlMC3.Scene9_3 = _viewModel.Scene9_3.Value;
                _controlMC3.Scene10_3 = _viewModel.Scene10_3.Value;
                _controlMC3.Scene11_3 = _viewModel.Scene11_3.Value;
                _controlMC3.Scene12_3 = _viewModel.Scene12_3.Value;
                _controlMC3.Scene13_3 = _viewModel.Scene13_3.Value;
                _controlMC3.Scene14_3 = _viewModel.Scene14_3.Value;
                _controlMC3.Scene15_3 = _viewModel.Scene15_3.Value;
            }
            else
            {
                // Runs the same steps against _controlMC4 for every version other than 3.
                _controlMC4.InitializeSceneDefaults(_viewModel.Scene0_3.Max, _viewModel.Scene0_3.Min);
                _controlMC4.ScenesStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
                _controlMC4.ScenesStatusMessage3 = _viewModel.SceneStatusMessage();
                _controlMC4.Scene0_3 = _viewModel.Scene0_3.Value;
                _controlMC4.Scene1_3 = _viewModel.Scene1_3.Value;
                _controlMC4.Scene2_3 = _viewModel.Scene2_3.Value;
                _controlMC4.Scene3_3 = _viewModel.Scene3_3.Value;
                _controlMC4.Scene4_3 = _viewModel.Scene4_3.Value;
                _controlMC4.Scene5_3 = _viewModel.Scene5_3.Value;
                _controlMC4.Scene6_3 = _viewModel.Scene6_3.Value;
                _controlMC4.Scene7_3 = _viewModel.Scene7_3.Value;
                _controlMC4.Scene8_3 = _viewModel.Scene8_3.Value;
                _controlMC4.Scene9_3 = _viewModel.Scene9_3.Value;
                _controlMC4.Scene10_3 = _viewModel.Scene10_3.Value;
                _controlMC4.Scene11_3 = _viewModel.Scene11_3.Value;
                _controlMC4.Scene12_3 = _viewModel.Scene12_3.Value;
                _controlMC4.Scene13_3 = _viewModel.Scene13_3.Value;
                _controlMC4.Scene14_3 = _viewModel.Scene14_3.Value;
                _controlMC4.Scene15_3 = _viewModel.Scene15_3.Value;
            }

        }

        /// <summary>
        /// Copies scene set 4 into _controlMC4 only. As in UpdateGroups4, there is no version
        /// branch and no null test, so a null _controlMC4 throws here.
        /// </summary>
        private void UpdateScenes4()
        {
            _controlMC4.InitializeSceneDefaults(_viewModel.Scene0_4.Max, _viewModel.Scene0_4.Min);
            // ScenesStatus4 and ScenesStatusMessage4 take the shared scene status and message, as
            // the other scene methods do.
            _controlMC4.ScenesStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SceneParameterStatus());
            _controlMC4.ScenesStatusMessage4 = _viewModel.SceneStatusMessage();
            _controlMC4.Scene0_4 = _viewModel.Scene0_4.Value;
            _controlMC4.Scene1_4 = _viewModel.Scene1_4.Value;
            _controlMC4.Scene2_4 = _viewModel.Scene2_4.Value;
            _controlMC4.Scene3_4 = _viewModel.Scene3_4.Value;
            _controlMC4.Scene4_4 = _viewModel.Scene4_4.Value;
            _controlMC4.Scene5_4 = _viewModel.Scene5_4.Value;
            _controlMC4.Scene6_4 = _viewModel.Scene6_4.Value;
            _controlMC4.Scene7_4 = _viewModel.Scene7_4.Value;
            _controlMC4.Scene8_4 = _viewModel.Scene8_4.Value;
            _controlMC4.Scene9_4 = _viewModel.Scene9_4.Value;
            _controlMC4.Scene10_4 = _viewModel.Scene10_4.Value;
            _controlMC4.Scene11_4 = _viewModel.Scene11_4.Value;
            _controlMC4.Scene12_4 = _viewModel.Scene12_4.Value;
            _controlMC4.Scene13_4 = _viewModel.Scene13_4.Value;
            _controlMC4.Scene14_4 = _viewModel.Scene14_4.Value;
            _controlMC4.Scene15_4 = _viewModel.Scene15_4.Value;
        }

        /// <summary>
        /// Sets whether the control matching FeatureVersion allows configuration changes, based on
        /// the ConfigurationModify privilege for the Dali102MC feature. It is the only method here
        /// that tolerates a missing control: it returns without setting anything.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // A null _controlMC3 ends the method with nothing set, so no privilege is applied.
                // Calling it again after the control exists is what sets ConfiguringAllowed.
                if (_controlMC3 == null)
                {
                    return;
                }
                // The result of OperationAllowedOnFeature is assigned directly. When it is false,
                // ConfiguringAllowed becomes false; when it is true, it becomes true.
                _controlMC3.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali102MC, FeatureOperation.ConfigurationModify);
            }
            else
            {
                // Any version other than 3 checks _controlMC4 instead. A null control here returns
                // the same way, with nothing set.
                if (_controlMC4 == null)
                {
                    return;
                }
                // This is the same privilege query as in the version 3 branch, so both controls
                // follow one rule for whether configuration may be modified.
                _controlMC4.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali102MC, FeatureOperation.ConfigurationModify);
            }

        }
    }
}
