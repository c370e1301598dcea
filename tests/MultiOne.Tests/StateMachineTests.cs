using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using DatabaseHandler;
using StateMachineHandler;
using StateMachineHandler.MultiOneBasicStateMachineFactories;
using WorkflowActivities.Storage;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// Runs the MultiOne Basic preparation workflow as StateMachineHandler's factory builds it. Not in parallel with
	/// other tests, since the retry run takes the MultiOne database away for a moment.
	/// </summary>
	[CollectionDefinition(nameof(StateMachineTests), DisableParallelization = true)]
	[Collection(nameof(StateMachineTests))]
	public class StateMachineTests
	{
		private readonly List<string> _log = new List<string>();
		private readonly MultiOneBasicStorage _storage = new MultiOneBasicStorage();
		private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
		private ExecutionDone _reason;

		private WorkflowExecutor Start()
		{
			var factory = new PreparationStateMachineFactory();
			StateMachine machine = factory.GetStateMachine(_storage, true, false);
			factory.ModifyStateMachine(machine, _storage, true);
			var executor = new WorkflowInitializeExecutor(machine);
			executor.LoggableEvent += (s, e) => { lock (_log) _log.Add(e.Message); };
			executor.Done += (s, e) => { _reason = e.ExectionDoneReason; _done.Set(); };
			executor.Start();
			return executor;
		}

		private bool Logged(string text, int timeout = 10000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			do
			{
				lock (_log)
					if (_log.Exists(m => m.Contains(text)))
						return true;
				Thread.Sleep(10);
			}
			while (DateTime.Now < end);
			return false;
		}

		/// <summary>Gives the user's choice until the waiting activity has taken it.</summary>
		private void Answer(UserAction action, string taken)
		{
			for (int i = 0; i < 50 && !Logged(taken, 200); i++)
				_storage.UserAction = action;
			Assert.True(Logged(taken, 0));
		}

		[Fact]
		public void PreparationRetriesAfterADatabaseErrorAndSucceeds()
		{
			string database = Path.Combine(Path.GetDirectoryName(typeof(SqliteDatabaseHandler).Assembly.Location), "Database", "MultiOne.db");
			Assert.NotNull(SqliteDatabaseHandler.Instance);
			File.Move(database, database + ".away");
			try
			{
				Start();
				Assert.True(Logged("Database file not found"));
			}
			finally
			{
				File.Move(database + ".away", database);
			}
			Answer(UserAction.Retry, "(PrepareSystem) ended with RetryPurpose");
			Assert.True(Logged("(PrepareSystem) ended with SuccessPurpose"));
			Assert.True(Logged("(ChooseAction) started"));
			Answer(UserAction.Accept, "(ChooseAction) ended with SuccessPurpose");

			Assert.True(_done.Wait(10000));
			Assert.Equal(ExecutionDone.PreInitializeDoneSuccess, _reason);
			Assert.True(Logged("(Stop) ended with SuccessPurpose", 0));
			Assert.False(_storage.EarlierActivityFailed);
		}

		[Fact]
		public void GivingUpTheChoiceFailsIntoFailStopUntilShutdown()
		{
			WorkflowExecutor executor = Start();
			Assert.True(Logged("(ChooseAction) started"));
			Answer(UserAction.GiveUp, "(ChooseAction) ended with FailurePurpose");
			Assert.True(Logged("(FailStop) started"));
			Assert.False(_done.Wait(200));

			executor.Shutdown();

			Assert.True(_done.Wait(10000));
			Assert.Equal(ExecutionDone.Shutdown, _reason);
			Assert.True(Logged("(FailStop) ended with TerminatedPurpose", 0));
			Assert.True(Logged("(Stop) ended with SuccessPurpose", 0));
			Assert.True(_storage.EarlierActivityFailed);
		}
	}
}
