using System;
using System.Collections.Generic;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using Xunit;

namespace MultiOne.Tests
{
	public class ActivitiesExecutorTests
	{
		private class Content : IActivityContent
		{
			public UserAction UserAction { get; set; }
			public bool EarlierActivityFailed { get; set; }
			public event EventHandler StorageChangedEvent;
		}

		/// <summary>Reports the given outcomes, one per run.</summary>
		private class ScriptedActivity : Activity
		{
			private readonly Queue<IMessagePurpose> _outcomes;
			private readonly string _name;

			public ScriptedActivity(Content content, string name, params IMessagePurpose[] outcomes) : base(content, false)
			{
				_name = name;
				_outcomes = new Queue<IMessagePurpose>(outcomes);
			}

			public override string Name => _name;
			protected override void ResetActivity() { }
			protected override void RunActivity() { InvokeDone(_outcomes.Dequeue()); }
		}

		private class TestExecutor : Executor
		{
			public TestExecutor(StateMachine machine) : base(machine) { }
			protected override void SetExecutionDoneReason() { ExecutionDone = ExecutionDone.Stop; }
		}

		[Fact]
		public void ChartFollowsRetrySuccessAndFailureTransitionsToItsFinalStep()
		{
			var content = new Content();
			var machine = new StateMachine { StartActivityId = "A" };
			machine.AddTransition("A", new Transition(new ScriptedActivity(content, "a", new RetryPurpose(), new SuccessPurpose())) { OnRetry = "A", OnSuccess = "B" });
			machine.AddTransition("B", new Transition(new ScriptedActivity(content, "b", new FailurePurpose())) { OnFailure = "C", OnSuccess = "A" });
			machine.AddTransition("C", new Transition(new ScriptedActivity(content, "c", new SuccessPurpose())));
			machine.FinalActivitiesIds.Add("C");
			var executor = new TestExecutor(machine);
			var done = new ManualResetEventSlim();
			ExecutionDone reason = ExecutionDone.None;
			executor.Done += (s, e) => { reason = e.ExectionDoneReason; done.Set(); };

			executor.Start();

			Assert.True(done.Wait(10000));
			Assert.Equal(ExecutionDone.Stop, reason);
			Assert.True(content.EarlierActivityFailed);
			string[] trace = executor.ActivityTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
			string[] expected = { "A: Started", "A: Cancel", "A: Started", "A: Success", "B: Started", "B: Failure", "C: Started", "C: Success" };
			Assert.Equal(expected.Length, trace.Length);
			for (int i = 0; i < expected.Length; i++)
				Assert.EndsWith(" " + expected[i], trace[i]);
		}

		[Fact]
		public void ExecutorRefusesAChartWithoutStartStep()
		{
			Assert.Throws<ArgumentException>(() => new TestExecutor(new StateMachine { StartActivityId = "missing" }));
		}
	}
}
