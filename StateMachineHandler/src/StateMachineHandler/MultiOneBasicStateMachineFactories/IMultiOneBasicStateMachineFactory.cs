using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    /// <summary>
    /// Builds one of the MultiOne Basic workflows over the basic storage; ModifyStateMachine then
    /// adapts the built graph.
    /// </summary>
    public interface IMultiOneBasicStateMachineFactory
    {
        StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings);

        void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput);
    }
}
