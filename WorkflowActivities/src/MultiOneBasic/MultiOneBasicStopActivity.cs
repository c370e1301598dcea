using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// Stop step of the MultiOne Basic workflows. With user input it holds the workflow until it is
	/// terminated (shut down or restarted); without, it ends at once with success.
	/// </summary>
	public class MultiOneBasicStopActivity : ActivitiesInterface.Activity
	{
		public MultiOneBasicStopActivity(MultiOneBasicStorage workflowStorage, bool waitForUserInput)
			: base(workflowStorage, waitForUserInput)
		{
		}

		public override string Name
		{
			get { return "MultiOneBasicStop"; }
		}

		protected override void ResetActivity()
		{
		}

		protected override void RunActivity()
		{
			if (WaitForUserInput)
				Wait();
			InvokeDone(new ActivitiesInterface.SuccessPurpose());
		}
	}
}
