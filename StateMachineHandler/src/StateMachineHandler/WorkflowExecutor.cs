/*
 * Executors over a state machine that differ only in the completion reason they record. The base
 * workflow executor records none, and each subclass sets one fixed success value for its phase:
 * pre-initialize, pre-single-shot or single-shot.
 */
using ActivitiesExecutor;

namespace StateMachineHandler
{
    public class WorkflowExecutor : Executor
    {
        public WorkflowExecutor(StateMachine stateMachine) : base(stateMachine)
        {
        }

        /// <summary>
        /// Left empty, so a plain workflow run assigns no completion reason of its own.
        /// </summary>
        protected override void SetExecutionDoneReason()
        {
        }
    }

    public class WorkflowInitializeExecutor : WorkflowExecutor
    {
        public WorkflowInitializeExecutor(StateMachine stateMachine) : base(stateMachine)
        {
        }

        protected override void SetExecutionDoneReason()
        {
            // Assigned unconditionally, because this override has no failure path.
            ExecutionDone = ExecutionDone.PreInitializeDoneSuccess;
        }
    }

    public class WorkflowPreSingleShotExecutor : WorkflowExecutor
    {
        public WorkflowPreSingleShotExecutor(StateMachine stateMachine) : base(stateMachine)
        {
        }

        protected override void SetExecutionDoneReason()
        {
            ExecutionDone = ExecutionDone.PreSingleShotDoneSuccess;
        }
    }

    public class WorkflowSingleShotExecutor : WorkflowExecutor
    {
        public WorkflowSingleShotExecutor(StateMachine stateMachine) : base(stateMachine)
        {
        }

        protected override void SetExecutionDoneReason()
        {
            ExecutionDone = ExecutionDone.SingleShotDoneSuccess;
        }
    }
}
