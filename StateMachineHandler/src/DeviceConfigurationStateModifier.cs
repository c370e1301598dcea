/*
 * Changes a workflow state machine after the base factory has shaped it, but only when the storage
 * reports the standard configuration mode. For the Manual configuration type it removes one
 * activity and points three default transitions at new targets. For the None type it removes
 * fifteen activities and rewires the ones left into a short chain. Any other type keeps the base
 * result as is. Each activity id comes from a numbered lookup in the string table.
 */
using FeaturesHandler.Activity;
using WorkflowActivities.Storage;
using ActivitiesExecutor;

class DeviceConfigurationStateModifier : WorkflowStateMachineFactory
{
    /// <summary>
    /// A fixed literal id, where the other ids in this class come from the string table.
    /// </summary>
    protected override string CancelActivityId
    {
        get
        {
            return "StateMachine";
        }
    }

    public override void ModifyStateMachine(StateMachine stateMachine, WorkflowActivities.Storage.WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // The base step runs first, so the removals and rewiring below are applied on top of what
        // it produced.
        base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);

        // In any mode other than standard, only the base changes apply.
        if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.Standard)
        {
            return;
        }

        DeviceConfigurationType configurationType = workflowStorage.ConfigurationType;
        if (configurationType == DeviceConfigurationType.Manual)
        {
            // The same activity is removed in the None branch below.
            stateMachine.RemoveActivity(StringTable.kq(20108));
            stateMachine.ModifyTransition(StringTable.kq(20184), TransitionType.Default, StringTable.kq(20266));
            stateMachine.ModifyTransition(StringTable.kq(20199), TransitionType.Default, StringTable.kq(20209));
            stateMachine.ModifyTransition(StringTable.kq(20101), TransitionType.Default, StringTable.kq(20194));
        }
        else if (configurationType == DeviceConfigurationType.None)
        {
            stateMachine.RemoveActivity(StringTable.kq(20108));
            stateMachine.RemoveActivity(StringTable.kq(20266));
            stateMachine.RemoveActivity(StringTable.kq(20233));
            stateMachine.RemoveActivity(StringTable.kq(19472));
            stateMachine.RemoveActivity(StringTable.kq(19577));
            stateMachine.RemoveActivity(StringTable.kq(19532));
            stateMachine.RemoveActivity(StringTable.kq(19541));
            stateMachine.RemoveActivity(StringTable.kq(20350));
            stateMachine.RemoveActivity(StringTable.kq(20303));
            stateMachine.RemoveActivity(StringTable.kq(19620));
            stateMachine.RemoveActivity(StringTable.kq(19636));
            stateMachine.RemoveActivity(StringTable.kq(20461));
            stateMachine.RemoveActivity(StringTable.kq(20424));
            stateMachine.RemoveActivity(StringTable.kq(19495));
            stateMachine.RemoveActivity(StringTable.kq(19483));

            // This default goes to a different target than in the Manual branch, because the
            // Manual target kq(20266) is among the activities removed above.
            stateMachine.ModifyTransition(StringTable.kq(20184), TransitionType.Default, StringTable.kq(19498));
            stateMachine.ModifyTransition(StringTable.kq(20199), TransitionType.Default, StringTable.kq(20209));

            // Every transition type of kq(20248) is set here, and Retry points back to the same
            // activity so that a retry runs it again.
            stateMachine.ModifyTransition(StringTable.kq(20248), TransitionType.Default, StringTable.kq(20317));
            stateMachine.ModifyTransition(StringTable.kq(20248), TransitionType.Completion, StringTable.kq(20391));
            stateMachine.ModifyTransition(StringTable.kq(20248), TransitionType.Conditional, StringTable.kq(20328));
            stateMachine.ModifyTransition(StringTable.kq(20248), TransitionType.Custom, StringTable.kq(20194));
            stateMachine.ModifyTransition(StringTable.kq(20248), TransitionType.Retry, StringTable.kq(20248));

            // Together with the Retry of kq(20317) below, this forms a loop: a retry goes to
            // kq(20364), then to kq(20248), whose default leads back to kq(20317).
            stateMachine.ModifyTransition(StringTable.kq(20364), TransitionType.Default, StringTable.kq(20248));

            // The main path runs from kq(20248) to kq(20317), then kq(20446), then kq(20101), then
            // kq(20194), and the Completion of each step goes to kq(20391).
            stateMachine.ModifyTransition(StringTable.kq(20317), TransitionType.Default, StringTable.kq(20446));
            stateMachine.ModifyTransition(StringTable.kq(20317), TransitionType.Completion, StringTable.kq(20391));
            stateMachine.ModifyTransition(StringTable.kq(20317), TransitionType.Retry, StringTable.kq(20364));

            stateMachine.ModifyTransition(StringTable.kq(20446), TransitionType.Default, StringTable.kq(20101));
            stateMachine.ModifyTransition(StringTable.kq(20446), TransitionType.Completion, StringTable.kq(20391));
            stateMachine.ModifyTransition(StringTable.kq(20446), TransitionType.Retry, StringTable.kq(20446));

            // Same redirect as the last one in the Manual branch.
            stateMachine.ModifyTransition(StringTable.kq(20101), TransitionType.Default, StringTable.kq(20194));
        }
    }
}
