/*
 * Shared base for initialization activities. It first asks a communication proxy whether the root
 * node of the chosen network layout needs initialization. If it does not, the activity succeeds at
 * once. If it does, the activity subscribes to the proxy's completion event and the content's
 * storage-changed event, then starts initialization. The first completion detaches both handlers
 * and hands the result to the subclass's OnCommInitializationDone.
 */
using System;
using System.Threading;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Languages;

namespace DevLayer.Activity
{
	public abstract class InitializeCommunicationActivityBase : ActivitiesInterface.Activity, IDisposable
	{
		private CommInitializationProxy _proxy;
		private CancellationTokenSource _cancellationTokenSource;
		private CancellationToken _cancellationToken;

		protected InitializeCommunicationActivityBase(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
		{
			ActivityContent = activityContent;
		}

		public override string Name
		{
			get { return Strings.ResourceText13; }
		}

		/// <summary>
		/// Kept as the interface type, so subclasses can reach initialize and finalize fields
		/// without casting.
		/// </summary>
		protected IInitializeFinalizeCommunicationActivityContent ActivityContent { get; }

		public void Dispose()
		{
			// The source exists only once RunActivity gets past its early return, hence the
			// null-conditional.
			_cancellationTokenSource?.Dispose();
		}

		protected override void ResetActivity()
		{
			ActivityContent.SetCurrentStep(Enum.GetName(typeof(InitializeFinalizeCommunicationActivityStep), InitializeFinalizeCommunicationActivityStep.None));
		}

		protected override void RunActivity()
		{
			_proxy = new CommInitializationProxy(ActivityContent.CommunicationManager);
			var node = ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;
			// When no initialization is required, no handlers are attached and no cancellation
			// source is created.
			if (!_proxy.InitializationRequired(node))
			{
				InvokeDone(new SuccessPurpose());
				return;
			}

			// We are only expecting one initialization request
			_cancellationTokenSource = new CancellationTokenSource();
			// A storage change with the user action set to Cancel triggers cancellation of the
			// source.
			ActivityContent.StorageChangedEvent += OnStorageChanged;
			// The completion handler is attached before the call below, so a completion raised
			// synchronously inside that call is still handled.
			_proxy.CommInitializationDone += CommInitializationDone;

			_proxy.InitializeCommunication(node, ReadWriteStatus.DataRetained32, false);
			_cancellationToken = _cancellationTokenSource.Token;
		}

		protected abstract void OnCommInitializationDone(StatusEventArgs eventArgs);

		/// <summary>
		/// Both handlers are removed before the subclass runs, so later completions or storage
		/// changes no longer reach this activity.
		/// </summary>
		protected void CommInitializationDone(object sender, StatusEventArgs eventArgs)
		{
			_proxy.CommInitializationDone -= CommInitializationDone;

			ActivityContent.StorageChangedEvent -= OnStorageChanged;

			OnCommInitializationDone(eventArgs);
		}

		private void OnStorageChanged(object sender, EventArgs e)
		{
			if (ActivityContent.UserAction == UserAction.Cancel)
			{
				_cancellationTokenSource.Cancel();
			}
		}
	}
}
