/*
 * Builds the state machine for reading values from a device. It first clears earlier read results
 * in the shared storage, then chains activities in this order: prepare the system, wait for a
 * device, initialize NFC communication, identify the device, get its properties, determine the
 * features to read, read the Lanralin value, read the 1-10 V minimum dim level, and finalize
 * communication. Each step's failure leads to FailStop, and so does the finalize step's success,
 * so every run ends there. ModifyStateMachine makes no changes.
 */
using System;
using System.Collections.Generic;

using ActivitiesExecutor;

using DevLayer.Activity;

using FeaturesHandler.Activity;

using Utility;

using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Storage;

using ActivitiesInterface;

using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
	public class ReadActionStateMachineFactory : IMultiOneExpressStateMachineFactory
	{
		#region Constants

		/// <summary>
		/// These ids are both the Transitions dictionary keys and the transition targets, so a
		/// renamed id must match everywhere it is used.
		/// </summary>
		protected const string PREPARE_SYSTEM = "PrepareSystem";
		protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
		protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
		protected const string IDENTIFY_DEVICE = "IdentifyDevice";
		protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
		protected const string DETERMINE_FEATURE_TO_READ = "DetermineFeaturesToRead";
		protected const string READ_LANRALIN_VALUE = "ReadLanralinValue";
		protected const string READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT = "ReadMinDimLevel1To10V";
		protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
		protected const string STOP = "Stop";

		/// <summary>
		/// An expression-bodied property that returns the same id on every call. This one state is
		/// the shutdown activity, the only final activity, and the target of every failure, cancel
		/// and the finalize step's success.
		/// </summary>
		private static string _failStop => "FailStop";

		#endregion Constants

		#region Public Methods

		/// <summary>
		/// Creates the read action state machine
		/// </summary>
		/// <returns>The state machine</returns>
		/// <param name="workflowStorage">The workflow storage</param>
		/// <param name="waitForUserInput">A value indicating whether or not the activities should wait for input to continue</param>
		public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
		{
			// Resets the step to the name of Step.None with an empty GUI message, so the storage
			// does not still carry the step from an earlier run when this machine starts.
			workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.None), string.Empty);
			// Zeroes the Lanralin result and clears the light level, so a value from an earlier
			// read is not taken as this run's result if a read step fails.
			workflowStorage.ReadLanralinValue = 0;
			workflowStorage.ReadLightLevel = null;

			// Only PrepareSystem has a retry route, and only WaitForDeviceToRead routes a cancel.
			// Every activity after PrepareSystem gets false for waitForUserInput, whatever value
			// the caller passed. IdentifyDevice also receives ignoreWarnings and the
			// MultioneExpress application profile.
			return new StateMachine
			{
				StartActivityId = PREPARE_SYSTEM,
				ShutdownActivityId = _failStop,
				FinalActivitiesIds = new List<string>()
				{
					_failStop
				},
				Transitions = new Dictionary<string, Transition>
				{
					{
						PREPARE_SYSTEM,
						new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
						{
							OnSuccess = WAIT_FOR_DEVICE_TO_READ,
							OnFailure = _failStop,
							OnRetry = PREPARE_SYSTEM
						}
					},
					{
						WAIT_FOR_DEVICE_TO_READ,
						new Transition(new WaitForDeviceToReadActivity(workflowStorage, false))
						{
							OnSuccess = INITIALIZE_COMMUNICATION,
							OnCancel = _failStop,
							OnFailure = _failStop
						}
					},
					{
						INITIALIZE_COMMUNICATION,
						new Transition(new InitializeNfcCommunicationActivity(workflowStorage, false))
						{
							OnSuccess = IDENTIFY_DEVICE,
							OnFailure = _failStop,
						}
					},
					{
						IDENTIFY_DEVICE,
						new Transition(new IdentifyDeviceActivity(workflowStorage, false, ignoreWarnings, ApplicationProfile.MultioneExpress))
						{
							OnSuccess = GET_DEVICE_PROPERTIES,
							OnFailure = _failStop
						}
					},
					{
						GET_DEVICE_PROPERTIES,
						new Transition(new GetDevicePropertiesActivity(workflowStorage, false))
						{
							OnSuccess = DETERMINE_FEATURE_TO_READ,
							OnFailure = _failStop
						}
					},
					{
						DETERMINE_FEATURE_TO_READ,
						new Transition(new DetermineFeaturesToReadActivity(workflowStorage, false))
						{
							OnSuccess = READ_LANRALIN_VALUE,
							OnFailure = _failStop
						}
					},
					{
						READ_LANRALIN_VALUE,
						new Transition(new ReadLanralinValueActivity(workflowStorage, false))
						{
							OnSuccess = READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT,
							OnFailure = _failStop
						}
					},
					{
						READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT,
						new Transition(new ReadMinDimLevel1To10VActivity(workflowStorage, false))
						{
							OnSuccess = FINALIZE_COMMUNICATION,
							OnFailure = _failStop
						}
					},
					{
						FINALIZE_COMMUNICATION,
						new Transition(new BasicReadFinalizeNfcCommunicationActivity(workflowStorage, false))
						{
							OnSuccess = _failStop,
							OnFailure = _failStop
						}
					},
					{
						_failStop,
						new Transition(new MultiOneBasicStopActivity(workflowStorage, false))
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
