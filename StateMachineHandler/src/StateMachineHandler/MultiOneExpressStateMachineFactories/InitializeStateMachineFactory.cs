using System.Collections.Generic;

using ActivitiesExecutor;

using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

using ActivitiesInterface;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
	/// <summary>
	/// Builds the printer set-up sequence: pick a default printer, then validate it, ending in a
	/// single stop state.
	/// </summary>
	public class InitializeStateMachineFactory : IMultiOneExpressStateMachineFactory
	{
		#region Constants

		/// <summary>
		/// These ids key the transition table and name the targets of OnSuccess, OnFailure and
		/// OnRetry, so each must be unique and match a key.
		/// </summary>
		private const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";
		private const string VALIDATE_DIRECT_PRINTER = "ValidateDirectPrinter";
		private const string STOP = "Stop";

		#endregion Constants

		#region Public Methods

		/// <summary>
		/// Creates the state machine for the initialize operation
		/// </summary>
		/// <returns>The state machine</returns>
		/// <param name="workflowStorage">The workflow storage</param>
		/// <param name="waitForUserInput">A value indicating whether or not the activities should wait for input to continue</param>
		/// <param name="ignoreWarnings">A value indicating whether or not warnings can be ignored</param>
		public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
		{
			// Both success and failure of validation end in the same stop state, so callers cannot
			// tell them apart by the final state alone.
			return new StateMachine
			{
				StartActivityId = SELECT_DEFAULT_PRINTER,
				ShutdownActivityId = STOP,
				FinalActivitiesIds = new List<string>()
				{
					STOP,
				},
				Transitions = new Dictionary<string, Transition>
				{
					{
						SELECT_DEFAULT_PRINTER,
						new Transition(new SelectDefaultPrinterActivity(workflowStorage, waitForUserInput))
						{
							OnSuccess = VALIDATE_DIRECT_PRINTER,
							OnFailure = STOP,
						}
					},
					{
						VALIDATE_DIRECT_PRINTER,
						new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
						{
							OnSuccess = STOP,
							OnFailure = STOP,
							OnRetry = SELECT_DEFAULT_PRINTER
						}
					},
					{
						STOP,
						new Transition(new MultiOneBasicStopActivity(workflowStorage, false))
					},
				}
			};
		}

		/// <summary>
		/// Left empty; this sequence is not altered after creation.
		/// </summary>
		public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
		{
		}

		#endregion Public Methods
	}
}
