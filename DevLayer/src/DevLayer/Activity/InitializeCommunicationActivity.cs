/*
 * Handles the result of a general communication initialization. Partial write protection stores
 * the affected memory banks and turns the result into a failure. After that, cancellation is
 * checked first and completes with a cancel purpose. A false result sets the NotConfigured exit
 * code, a step and GUI message pair and an error log entry before the activity fails. Otherwise it
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using Languages;
using Languages.Resources;

namespace DevLayer.Activity
{
	public class InitializeCommunicationActivity : InitializeCommunicationActivityBase
	{
		public InitializeCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
		{
		}

		protected override void OnCommInitializationDone(StatusEventArgs eventArgs)
		{
			var result = eventArgs.Result;
			if (eventArgs is InitializeFinalizeStatusEventArgs initializeFinalizeStatusEventArgs)
			{
				// If the communication initialization reports partial write protection,
				// then keep the affected memory banks and treat the initialization as failed
				if (initializeFinalizeStatusEventArgs.StatusResult.Equals(StatusResultValue.PartialWriteProtected))
				{
					ActivityContent.InvalidDirtyBitsMemoryBanks = new List<ushort>();
					ActivityContent.InvalidDirtyBitsMemoryBanks = initializeFinalizeStatusEventArgs.MemoryBankIds;
					result = false;
				}
			}

			// Cancellation wins over failure, but memory banks from partial protection are already
			// stored by this point.
			if (eventArgs.Cancelled)
			{
				InvokeDone(new CancelPurpose());
				return;
			}

			if (!result)
			{
				// The exit code is set before the activity finishes, so it is in place by the time
				// FinishAsUnsuccessful runs.
				ActivityContent.LastExitCode = ExitCode.NotConfigured;

				// Initialization not done
				ActivityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(InitializeFinalizeCommunicationActivityStep), InitializeFinalizeCommunicationActivityStep.DDKInitializeCommunication), Languages.Languages.PrefixWithErrorNumber(ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure));
				// The log gets the English resource text, while the GUI message above carries the
				// localized text prefixed with an error number.
				InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure), LoggableEventArgs.Levels.Error);
				FinishAsUnsuccessful();
				return;
			}

			InvokeDone(new SuccessPurpose());
		}
	}
}
