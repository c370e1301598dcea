/*
 * Handles the result of finalizing NFC communication and maps it to one of three outcomes. Partial
 * write protection that lists memory banks logs those bank ids and fails with the
 * partial-write-protected code. A plain success, or partial write protection with no banks listed,
 * records the written device's identifier, advances batch progress and completes successfully. Any
 * other result fails with the finalize-failure code.
 */
using System;
using System.Linq;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Languages;

namespace DevLayer.Activity
{
	public class FinalizeNfcCommunicationActivity : FinalizeCommunicationActivityBase
	{
		public FinalizeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
		{
		}

		/// <summary>
		/// Indicate that the finalization is complete. The result of the comm finalization will be in CommLayerInterface.StatusEventArgs
		/// </summary>
		/// <param name="eventArgs"></param>
		protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
		{
			if (eventArgs is InitializeFinalizeStatusEventArgs initializeFinalizeStatusEventArgs)
			{
				// The Any() check matters: partial write protection with an empty bank list skips
				// this branch and is then accepted as success by the check below.
				if (initializeFinalizeStatusEventArgs.StatusResult.Equals(StatusResultValue.PartialWriteProtected) && initializeFinalizeStatusEventArgs.MemoryBankIds.Any())
				{
					// Bank ids are joined with single spaces, so banks 3 and 7 show as "3 7" in
					// the report.
					InvokeLoggableEvent(string.Format(Strings.ResourceText06, string.Join(" ", initializeFinalizeStatusEventArgs.MemoryBankIds)), LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.Report);
					FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.DDKFinalizeCommunication, ExitCode.GeneralUnsuccessfulOperation, ((int)ComponentErrorCode.NFCPartialWriteProtected).ToString());
					return;
				}
			}

			// If communication is successfully finalized, then store the device's unique id as entered by the user
			if (eventArgs.Result || (eventArgs is InitializeFinalizeStatusEventArgs eventArgs1 && eventArgs1.StatusResult.Equals(StatusResultValue.PartialWriteProtected)))
			{
				// With no write device, no identifier is stored, yet batch progress still advances
				// and the activity still succeeds.
				if (ActivityContent.WriteDevice != null)
				{
					var deviceIdentifier = ((NodeInfo)ActivityContent.WriteDevice.Node.NodeInfo).DeviceIdentifier;
					ActivityContent.UniqueDeviceIds.Add(deviceIdentifier);
				}

				// Each successful finalization counts one step of batch progress.
				ActivityContent.BatchProgress++;
				InvokeDone(new SuccessPurpose());
				return;
			}

			// Reached only when the result is false and the status is not partial write
			// protection.
			FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.DDKFinalizeCommunication, ExitCode.GeneralUnsuccessfulOperation, ((int)ComponentErrorCode.NFCFinalizeCommunicationFailure).ToString());
		}
	}
}
