/*
 * Brings the device's access level back to its reset state, but only when the device needs an
 * access level and at least one level is defined. Otherwise it finishes as a success straight
 * away. In the reset case, completion is signalled by the AccessLevelSet event rather than by the
 * return of RunActivity.
 */
using System;
using System.Linq;
using ActivitiesInterface;
using CapabilitiesModule;
using Languages;

namespace DevLayer.Activity
{
    public class ResetAccessLevelActivity : ActivitiesInterface.Activity
    {
        private readonly IAccessLevelActivityContent _activityContent;

        public ResetAccessLevelActivity(IAccessLevelActivityContent activityContent, bool waitForUserInput) : base(
            activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.ResourceText15;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(AccessLevelActivityStep),
                AccessLevelActivityStep.ResetAccessLevel));
        }

        protected override void RunActivity()
        {
            // Only run this activity if the device requires an access level
            if (_activityContent.ReadDevice.DeviceProperties.AccessLevelRequired &&
                AccessControl.Levels.Any())
            {
                // Subscribing before the reset call means an event raised during that call is
                // still caught.
                AccessControl.AccessLevelSet += AccessControl_AccessLevelSet;
                AccessControl.ResetAccessLevel(_activityContent.ReadDevice.Node);
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }

        private void AccessControl_AccessLevelSet(object sender, EventArgs e)
        {
            // Detached first so that a later access-level change made by another activity does not
            // call InvokeDone on this one a second time.
            AccessControl.AccessLevelSet -= AccessControl_AccessLevelSet;
            InvokeDone(new SuccessPurpose());
        }
    }
}
