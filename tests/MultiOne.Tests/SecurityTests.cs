using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Security.Factory;
using SecurityInterface;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>The error paths of Security's OEM write protection, chosen by the channel as the program's OemProtectionUtility does.</summary>
	public class SecurityTests
	{
		/// <summary>A communication manager that only tells its channel.</summary>
		private class Channel : ICommunicationManager
		{
			public Channel(CommType type) { CurrentCommType = type; }

			public event EventHandler CommunicationTypeChanged;
			public CommType CurrentCommType { get; }
			public ICommunicationLayer GetCurrentCommunicationLayer => throw new NotSupportedException();
			public List<CommType> GetConnectedInterfaces() => throw new NotSupportedException();
			public ICommunicationLayer SwitchToProtocol(CommType protocolType) => throw new NotSupportedException();
			public ICommHandler GetCommunicationHandler(CommType type) => throw new NotSupportedException();
			public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo) => throw new NotSupportedException();
			public void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null) => throw new NotSupportedException();
			public void StopServices() => throw new NotSupportedException();
			public NetworkLayout.NetworkLayout GetNetworkLayout(CommType type) => throw new NotSupportedException();
			public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public Commands GetCommands(CommType type) => throw new NotSupportedException();
			public void AbortCommunication() => throw new NotSupportedException();
		}

		private static OemProtectionStatus Verify(CommType type, List<IFeatureInfo> featureInfos)
		{
			var channel = new Channel(type);
			OwpStrategy strategy = OemProtectionStrategyFactory.GetOwpStrategy(channel, 1, featureInfos);
			var status = OemProtectionStatus.None;
			strategy.PasswordVerified += (sender, e) => status = e.Status;

			strategy.VerifyPassword("1234", ApplicationProfile.Professional, channel, true, null);

			return status;
		}

		[Fact]
		public void OwpOverUartWithoutTheOwpFeatureIsNotSupported()
		{
			Assert.Equal(OemProtectionStatus.NotSupported, Verify(CommType.UART, new List<IFeatureInfo>()));
		}

		[Fact]
		public void OwpOverGsmHasNoPasswordCommandAndIsNotSupported()
		{
			Assert.Equal(OemProtectionStatus.NotSupported, Verify(CommType.GSM, null));
		}
	}
}
