/*
 * Applies an access level to the device under the "Set access level" label when the device
 * requires one and any levels are defined. Otherwise it succeeds immediately. When a level is
 * applied, the activity finishes only once AccessControl raises AccessLevelSet, and the handler
 * then detaches itself before reporting success.
 */
using System;
using System.Linq;
using ActivitiesInterface;
using CapabilitiesModule;
using Languages;

namespace DevLayer.Activity
{
    public class SetAccessLevelActivity : ActivitiesInterface.Activity
    {
        private readonly IAccessLevelActivityContent _activityContent;

        public SetAccessLevelActivity(IAccessLevelActivityContent activityContent, bool waitForUserInput) : base(
            activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.ResourceText17;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(AccessLevelActivityStep),
                AccessLevelActivityStep.SetAccessLevel));
        }

        protected override void RunActivity()
        {
            // Only run this activity if the device requires an access level
            if (_activityContent.ReadDevice.DeviceProperties.AccessLevelRequired &&
                AccessControl.Levels.Any())
            {
                // Attached before the request so that a synchronously raised AccessLevelSet still
                // reaches the handler.
                AccessControl.AccessLevelSet += AccessControl_AccessLevelSet;
                AccessControl.SetAccessLevel(@"Set access level",
                    _activityContent.ReadDevice.Node);
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }

        private void AccessControl_AccessLevelSet(object sender, EventArgs e)
        {
            // Removing the handler stops later access-level events from completing this activity
            // again.
            AccessControl.AccessLevelSet -= AccessControl_AccessLevelSet;
            InvokeDone(new SuccessPurpose());
        }
    }
}
