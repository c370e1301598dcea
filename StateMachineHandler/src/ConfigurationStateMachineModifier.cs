/*
 * Adjusts the production state machine built by the base factory. The base modifications run
 * first. Then, only for a workflow in Configuration mode, it sets parameters on the
 * AmMaintenanceCommon transition and removes the end activity.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Common;
using WorkflowActivities.DoubleAir;
using WorkflowActivities.Generic;
using WorkflowActivities.Scalda;
using WorkflowActivities.Storage;

class ConfigurationStateMachineModifier : ProductionStateMachineFactory
{
    protected override string EndActivityId => COMMON_AM_MAINTENANCE;

    public override void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // The base changes are applied first, so the configuration-specific edits below act on the
        // machine as the base left it.
        base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        if (workflowStorage.ConfigurationMode == ConfigurationMode.Configuration)
        {
            stateMachine.ModifyTransition("AmMaintenanceCommon", TransitionType.Parameters, "\\\\Common\\\\DmJobs\\\\AM_MAINTENANCE.py");
            stateMachine.ModifyTransition("AmMaintenanceCommon", TransitionType.Parameters, "\\\\Common\\\\DmJobs\\\\AM_MAINTENANCE.py");
            // EndActivityId is overridden here as COMMON_AM_MAINTENANCE, so that is the activity
            // removed.
            stateMachine.RemoveActivity(EndActivityId);
        }
    }
}
