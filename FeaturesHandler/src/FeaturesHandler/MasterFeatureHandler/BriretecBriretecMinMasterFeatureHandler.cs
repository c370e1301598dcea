/*
 * Coordinates reading, writing, verifying and resetting a batch of selected features in which
 * Briretec depends on BriretecMin. Writing Briretec first reads it back from the device,
 * recalculates its PWM width and then writes it. If BriretecMin exists but is not in the batch,
 * BriretecMin is read first, and Briretec is written only if the minimum does not exceed it. Each
 * readback temporarily swaps its ReadDone handler away from CommunicationDone, and the handler
 * restores it before acting.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureBriretec;
using FeatureBriretecMin;
using FeatureGenerics;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
	public class BriretecBriretecMinMasterFeatureHandler : MasterFeatureHandlerBase
	{
		#region Private fields

		private IFeatureInfo _briretecMinFeatureInfo;
		private IFeatureInfo _briretecFeatureInfo;
		/// <summary>
		/// Set while Briretec is written without BriretecMin in the batch, so that
		/// InvokeViewModelChanges refreshes only Briretec and then finishes.
		/// </summary>
		private bool _writeBriretecMinWithoutBriretec;

		#endregion

		#region Public methods

		protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false,
			bool ignoreSoftwareOnlyFeatures = false)
		{
			// Cleared on every new batch so the previous batch's detour does not carry over.
			_writeBriretecMinWithoutBriretec = false;

			// A feature is kept only if it is selected; each ignore flag turns off its own filter.
			var features = FeatureInfos.Where(f => (ignoreWrittenFeatures || !f.IsWrittenToDevice) &&
												   (ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) ? f.Selected : false);

			// OrderByDescending on a bool puts BriretecMin first (true sorts after false, reversed), so
			// the minimum is handled before Briretec in the same batch.
			return features.OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.BriretecMin.FeatureId);
		}

		protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
		{
			var featureInfo = feature.Value;
			if (featureInfo == null) return;

			var currentFeatureInfo = feature.Value;
			CurrentFeatureInfoHandled = currentFeatureInfo;

			if (Status == CommLayerInterface.ReadWriteStatus.Read)
			{
				currentFeatureInfo.DataHandlerFacade.Read();
				return;
			}

			if (Status == CommLayerInterface.ReadWriteStatus.Write || Status == CommLayerInterface.ReadWriteStatus.WriteAndVerify || Status == CommLayerInterface.ReadWriteStatus.WriteWP)
			{
				// The detour runs once, only for Briretec, only when BriretecMin is absent from
				// the batch but known overall, so RecoveryDone can compare the two values.
				if (!_writeBriretecMinWithoutBriretec &&
					featureInfo.FeatureSettings.FeatureId == FeatureSet.Briretec.FeatureId &&
					FeatureInfosToHandle.All(f => f.FeatureSettings.FeatureId != FeatureSet.BriretecMin.FeatureId) &&
					FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.BriretecMin.FeatureId))
				{
					_writeBriretecMinWithoutBriretec = true;
					_briretecMinFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.BriretecMin.FeatureId);
					// The swap routes this read's completion to RecoveryDone instead of ending
					// communication.
					_briretecMinFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
					_briretecMinFeatureInfo.DataHandlerFacade.ReadDone += RecoveryDone;
					_briretecMinFeatureInfo.DataHandlerFacade.Read();
					return;
				}

				if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Briretec.FeatureId)
				{
					var briretecViewModel = (BriretecViewModel)CurrentFeatureInfoHandled.ViewModel;
					// The first pass reads Briretec back and returns; the write happens in BriretecReadDone
					// or on a later pass while the flag is set.
					if (!briretecViewModel.IsBriretecWrite)
					{
						briretecViewModel.IsBriretecWrite = true;
						_briretecFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Briretec.FeatureId);
						_briretecFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
						_briretecFeatureInfo.DataHandlerFacade.ReadDone += BriretecReadDone;
						_briretecFeatureInfo.DataHandlerFacade.Read();
						return;
					}
					// Reached when the view model's flag is already set; the write happens
					// directly and the flag is then cleared.
					Handle(currentFeatureInfo);
					briretecViewModel.IsBriretecWrite = false;
					return;
				}

				Handle(currentFeatureInfo);
				return;
			}

			if (Status == CommLayerInterface.ReadWriteStatus.Verify)
			{
				featureInfo.DataHandlerFacade.Verify();
			}
			else if (Status == CommLayerInterface.ReadWriteStatus.Reset)
			{
				featureInfo.DataHandlerFacade.Reset();
			}
		}

		protected override void InvokeViewModelChanges()
		{
			/// Situational handle of BriretecMinWithoutBriretec. When such a occassion <see cref="HandleNextFeatureInfo"/>.
			if (_writeBriretecMinWithoutBriretec)
			{
				FeatureInfosToHandle.First(f => f.FeatureSettings.FeatureId == FeatureSet.Briretec.FeatureId).ViewModel.InvokeViewModelChanged(true);
				InvokeActionDone();
				return;
			}
			base.InvokeViewModelChanges();
		}

		#endregion

		#region Private methods

		private void RecoveryDone(object sender, ResultEventArgs e)
		{
			// The handler is restored before the result is checked, so later BriretecMin reads end
			// in CommunicationDone even after a failure.
			_briretecMinFeatureInfo.DataHandlerFacade.ReadDone -= RecoveryDone;
			_briretecMinFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
			if (e.Success != Success.Ok)
			{
				CommunicationDone(this, e);
				return;
			}

			// CurrentFeatureInfoHandled still holds Briretec, because it was set before the detour
			// began.
			var briretecViewModel = (BriretecViewModel)CurrentFeatureInfoHandled.ViewModel;
			var briretecMinViewModel = (BriretecMinViewModel)_briretecMinFeatureInfo.ViewModel;

			// Equal values pass. For example, a minimum of 30 with a level of 25 gives a warning,
			// and Briretec is not written.
			if (briretecMinViewModel.BriretecMinValue.Value > briretecViewModel.BriretecValue.Value)
			{
				e.Message = MasterFeatureHandlerStrings.BriretecValueLowerThenBriretecMinValue;
				e.Success = Success.Warning;
				CommunicationDone(this, e);
				return;
			}
			// Handling restarts with a fresh node; since the flag is now true, the detour is
			// skipped and the Briretec readback path runs.
			HandleNextFeatureInfo(new LinkedListNode<IFeatureInfo>(CurrentFeatureInfoHandled));
		}

		private void BriretecReadDone(object sender, ResultEventArgs e)
		{
			_briretecFeatureInfo.DataHandlerFacade.ReadDone -= BriretecReadDone;
			_briretecFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
			if (e.Success != Success.Ok)
			{
				CommunicationDone(this, e);
				return;
			}

			var briretecViewModel = (BriretecViewModel)CurrentFeatureInfoHandled.ViewModel;
			briretecViewModel.IsBriretecWrite = false;
			// The PWM width is recomputed from the values just read, before they are written.
			BriretecUtility.CalculatePwmWidthValue(briretecViewModel);
			Handle(CurrentFeatureInfoHandled);
		}

		private void Handle(IFeatureInfo featureInfo)
		{
			// WriteWP always uses a plain Write. Otherwise, WriteAndVerify or RecoveryExecuting
			// selects write-and-verify; for example, Write status with RecoveryExecuting true
			// verifies.
			if (Status != CommLayerInterface.ReadWriteStatus.WriteWP && (WriteAndVerify || RecoveryExecuting))
			{
				featureInfo.DataHandlerFacade.WriteAndVerify();
				return;
			}
			featureInfo.DataHandlerFacade.Write();
		}

		#endregion
	}
}
