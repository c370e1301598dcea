/*
 * Builds the state machine that prepares the system and then lets the user choose an action.
 * Activities are keyed by string ids, and each transition maps an activity's outcome (success,
 * failure, retry) to the id of the next activity. A successful run ends at Stop, which is both the
 * shutdown and the only final activity, while any failure goes to FailStop. Every activity shares
 * the same workflowStorage instance and waitForUserInput flag.
 */
using System.Collections.Generic;

using ActivitiesExecutor;

using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

using ActivitiesInterface;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
	public class PreparationStateMachineFactory : IMultiOneExpressStateMachineFactory
	{
		#region Constants

		/// <summary>
		/// These ids are both the Transitions dictionary keys and the OnSuccess/OnFailure/OnRetry
		/// targets, so a renamed id must match in both places; they are protected so derived
		/// factories can use them.
		/// </summary>
		protected const string PREPARE_SYSTEM = "PrepareSystem";
		protected const string CHOOSE_ACTION = "ChooseAction";
		protected const string FAIL_STOP = "FailStop";
		protected const string STOP = "Stop";

		#endregion Constants

		#region Public Methods

		/// <summary>
		/// Creates the preparation state machine
		/// </summary>
		/// <returns>The state machine</returns>
		/// <param name="workflowStorage">The workflow storage</param>
		/// <param name="waitForUserInput">A value indicating whether or not the activities should wait for input to continue</param>
		public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
		{
			// Trace: PrepareSystem goes back to itself on retry and on success moves to
			// ChooseAction, which on success moves to Stop; either activity failing moves to
			// FailStop.
			return new StateMachine
			{
				StartActivityId = PREPARE_SYSTEM,
				ShutdownActivityId = STOP,
				FinalActivitiesIds = new List<string>()
				{
					STOP,
				},
				Transitions = new Dictionary<string, Transition>
				{
					{
						PREPARE_SYSTEM,
						new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
						{
							OnSuccess = CHOOSE_ACTION,
							OnFailure = FAIL_STOP,
							OnRetry = PREPARE_SYSTEM
						}
					},
					{
						CHOOSE_ACTION,
						new Transition(new ChooseActionActivity(workflowStorage, waitForUserInput))
						{
							OnSuccess = STOP,
							OnFailure = FAIL_STOP,
						}
					},
					{
						STOP,
						new Transition(new StopActivity(workflowStorage, waitForUserInput))
					},
					{
						FAIL_STOP,
						new Transition(new MultiOneBasicStopActivity(workflowStorage,waitForUserInput))
					},
				}
			};
		}

		/// <summary>
		/// Leaves the given state machine unchanged.
		/// </summary>
		public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
		{
		}

		#endregion Public Methods
	}
}
