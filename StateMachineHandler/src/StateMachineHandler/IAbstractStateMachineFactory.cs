using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    /// <summary>
    /// Builds a workflow's state machine over the shared storage; ModifyStateMachine then adapts
    /// the built graph to the storage's configuration.
    /// </summary>
    public interface IAbstractStateMachineFactory
    {
        StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings);

        void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput);
    }
}
