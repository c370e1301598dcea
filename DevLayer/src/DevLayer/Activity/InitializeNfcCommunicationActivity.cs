/*
 * Handles the result of an NFC communication initialization. The invalid memory bank list is reset
 * on each completion and filled only on partial write protection, which also counts as failure.
 * Cancellation is checked before the result. A failure records the NFCNotConfigured exit code and
 * a numeric component error code as the GUI message, logs an error, and finishes unsuccessfully.
 */
using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using Languages;

namespace DevLayer.Activity
{
	public class InitializeNfcCommunicationActivity : InitializeCommunicationActivityBase
	{
		public InitializeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
		{
		}

		protected override void OnCommInitializationDone(StatusEventArgs eventArgs)
		{
			var result = eventArgs.Result;
			// The reset keeps a previous run's banks from lingering when this completion reports
			// no partial protection.
			ActivityContent.InvalidDirtyBitsMemoryBanks = new List<ushort>();
			if (eventArgs is InitializeFinalizeStatusEventArgs args)
			{
				// If the communication initialization reports partial write protection,
				// then keep the affected memory banks and treat the initialization as failed
				var status = args.StatusResult;
				if (status.Equals(StatusResultValue.PartialWriteProtected))
				{
					ActivityContent.InvalidDirtyBitsMemoryBanks = args.MemoryBankIds;
					result = false;
				}
			}

			// Cancellation takes priority over both failure and success.
			if (eventArgs.Cancelled)
			{
				InvokeDone(new CancelPurpose());
				return;
			}

			if (!result)
			{
				ActivityContent.LastExitCode = ExitCode.NFCNotConfigured;

				// Initialization not done
				ActivityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(InitializeFinalizeCommunicationActivityStep), InitializeFinalizeCommunicationActivityStep.DDKInitializeCommunication), ((int)ComponentErrorCode.NFCMemoryMapProgIDCreateFailure).ToString());
				InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(Languages.Resources.ComponentStrings.DeviceLayer_Activity_InitializeNfcCommunicationActivity_FailureWhile_Initialization), LoggableEventArgs.Levels.Error);
				FinishAsUnsuccessful();
				return;
			}

			InvokeDone(new SuccessPurpose());
		}
	}
}
