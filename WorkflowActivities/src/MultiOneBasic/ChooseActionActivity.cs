using ActivitiesInterface;
using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// Waits for the user to choose how to go on: Accept or Continue ends with success, any other
	/// choice with failure. Without user input there is nothing to choose and it succeeds.
	/// </summary>
	public class ChooseActionActivity : ActivitiesInterface.Activity
	{
		private readonly MultiOneBasicStorage _workflowStorage;

		public ChooseActionActivity(MultiOneBasicStorage workflowStorage, bool waitForUserInput)
			: base(workflowStorage, waitForUserInput)
		{
			_workflowStorage = workflowStorage;
		}

		public override string Name
		{
			get { return "ChooseAction"; }
		}

		protected override void ResetActivity()
		{
		}

		protected override void RunActivity()
		{
			if (WaitForUserInput)
			{
				WaitForUserToCompleteInteraction();
				if (_workflowStorage.UserAction != UserAction.Accept && _workflowStorage.UserAction != UserAction.Continue)
				{
					InvokeDone(new FailurePurpose());
					return;
				}
			}
			InvokeDone(new SuccessPurpose());
		}
	}
}
