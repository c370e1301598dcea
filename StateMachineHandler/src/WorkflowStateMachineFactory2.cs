/*
 * Builds a minimal two-step state machine. PrepareSystem is the start activity and hands control
 * to Stop whether it succeeds or fails. Stop is both the only final activity and the shutdown
 * activity. ModifyStateMachine only sets the machine's culture from the workflow's selected
 * language.
 */
using System.Globalization;
using ActivitiesExecutor;
using ActivitiesInterface;
using StateMachineHandler;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

class WorkflowStateMachineFactory2 : IAbstractStateMachineFactory
{
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string STOP = "Stop";
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        // Both outcomes lead to Stop, so the machine ends after a single preparation attempt.
        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = STOP,
            OnFailure = STOP
        });

        // Stop gets no OnSuccess or OnFailure target here.
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };
        stateMachine.ShutdownActivityId = STOP;

        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // A null or empty language falls back to the invariant culture; otherwise a neutral name
        // such as "de" becomes the specific culture "de-DE".
        stateMachine.CurrentCultureInfo = string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? CultureInfo.InvariantCulture : CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage);
    }
}
