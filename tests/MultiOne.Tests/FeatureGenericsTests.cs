using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	public class FeatureGenericsTests
	{
		private class LevelModel : FeatureViewModel
		{
			public LevelModel(ValidateModel rule) : base("Level", "Level")
			{
				InitializeParameterDictionary();
				ValidateModelDelegate = rule;
			}

			public Parameter<int> Level => (Parameter<int>)Parameters["Level"];
			public override void InitializeParameterDictionary() => Parameters = new Dictionary<string, Parameter> { { "Level", new Parameter<int>("Level") { Min = 10, Max = 100 } } };
			public override object Clone() => throw new NotSupportedException();
			public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) => EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		/// <summary>Reads one two-byte value from bank 0xC1 into its "Level" table.</summary>
		private class LevelScript : FeatureScript
		{
			public LevelScript(ICommunicationManager commManager) : base(commManager)
			{
				FeatureData.Add("Level", new DataTable("Level") { Columns = { { "Level", typeof(int) } } });
			}

			public override List<ushort> UsedMemoryBanks() => new List<ushort> { 0xC1 };

			public void ScheduleRead(NetworkNode node) => QueueAction(() => ReadMemoryBank(0xC1, 4, 2, m => FeatureData["Level"].Rows.Add(m.Data[0] << 8 | m.Data[1]), node), "Level", ReadWriteStatus.Read, node);
		}

		/// <summary>Keeps the memory bank read it is given, so a test can answer it, and the writes, in order.</summary>
		internal class ReadRecorder : ICommunicationManager
		{
			public CommunicationMessage Request;
			public DataCollector.DataChangedHandler Reply;

			public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null)
			{
				Request = new CommunicationMessage { Node = node, DC = dc, Addr = addr, NrOfBytes = numberOffBytes, TransactionId = 7 };
				Reply = dataChangedHandler;
				transactionIdHandler?.Invoke(7);
			}

			public event EventHandler CommunicationTypeChanged;
			public CommType CurrentCommType => CommType.Tcp;
			public ICommunicationLayer GetCurrentCommunicationLayer => throw new NotSupportedException();
			public List<CommType> GetConnectedInterfaces() => throw new NotSupportedException();
			public ICommunicationLayer SwitchToProtocol(CommType protocolType) => throw new NotSupportedException();
			public ICommHandler GetCommunicationHandler(CommType type) => throw new NotSupportedException();
			public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo) => throw new NotSupportedException();
			public void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null) => throw new NotSupportedException();
			public void StopServices() => throw new NotSupportedException();
			public NetworkLayout.NetworkLayout GetNetworkLayout(CommType type) => throw new NotSupportedException();
			public readonly List<Tuple<byte, byte[]>> Writes = new List<Tuple<byte, byte[]>>();
			public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => Writes.Add(Tuple.Create(addr, data));
			public void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null) => throw new NotSupportedException();
			public Commands GetCommands(CommType type) => throw new NotSupportedException();
			public void AbortCommunication() => throw new NotSupportedException();
		}

		[Fact]
		public void ParameterIsValidOnlyWithinItsRangeAndClipsIntoIt()
		{
			var level = new Parameter<int>("Level") { Min = 10, Max = 100, Value = 50 };
			level.Validate();
			Assert.True(level.IsValid);
			Assert.Equal(ParameterStatus.Valid, level.Status);

			level.Value = 150;
			level.Validate();
			Assert.False(level.IsValid);
			Assert.Equal(ParameterStatus.Invalid, level.Status);
			Assert.Contains("100", level.StatusMessage);

			level.Clip();
			Assert.Equal(100, level.Value);
			Assert.True(level.IsValid);
		}

		[Fact]
		public void ParameterReportsOnlyRealChangesAndNeedsACheckAfterThem()
		{
			Assert.Equal(ParameterStatus.InvalidValue, new Parameter<int>("Level").Status);
			var level = new Parameter<int>("Level") { Min = 10, Max = 100 };
			var changes = new List<ParameterChangedEventArgs.PropertyName>();
			level.ParameterChanged += (s, e) => changes.Add(e.PropertyThatChanged);

			level.Value = 20;
			level.Value = 20;
			Assert.Equal(ParameterChangedEventArgs.PropertyName.Value, Assert.Single(changes));
			Assert.Equal(ParameterStatus.Unchecked, level.Status);

			level.Min = 200;
			Assert.Equal(200, level.Max);
		}

		[Fact]
		public void ViewModelValidatesItsParametersThenItsRuleAndCorrectsByClipping()
		{
			var ruleRuns = 0;
			var model = new LevelModel(m => ruleRuns++);
			model.Level.Value = 5;

			model.Validate();
			Assert.False(model.IsValid);
			Assert.Equal(1, ruleRuns);

			model.ValidateAndCorrect();
			Assert.Equal(10, model.Level.Value);
			Assert.True(model.IsValid);
			Assert.Equal(2, ruleRuns);
		}

		[Fact]
		public void ViewModelsHoldingDifferentValuesAreNotEqual()
		{
			var written = new LevelModel(null);
			written.Level.Value = 20;
			var readBack = new LevelModel(null);
			readBack.Level.Value = 30;

			Assert.False(written.Equals(readBack));
		}

		[Fact]
		public void ScriptReadFillsFeatureDataFromTheMemoryBankReply()
		{
			var manager = new ReadRecorder();
			var script = new LevelScript(manager);
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(5) };
			FeatureEventArgs received = null;
			script.FeatureReceived += (s, e) => received = e;

			script.ScheduleRead(node);
			Assert.Equal((ushort)0xC1, manager.Request.DC);
			Assert.Equal(4, manager.Request.Addr);
			Assert.Null(received);

			manager.Reply(new CommunicationMessage { TransactionId = 7, Result = Result.Ok, Data = new byte[] { 0x0F, 0xA0 } });

			Assert.Equal(4000, script.GetData("Level").Rows[0]["Level"]);
			Assert.NotNull(received);
			Assert.True(received.Result);
			Assert.Equal("Level", received.FeatureName);
			Assert.Same(node, received.Node);
		}
	}
}
