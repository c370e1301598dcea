using ActivitiesInterface;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Generic
{
	/// <summary>
	/// Final and shutdown step of a workflow; it ends at once with success.
	/// </summary>
	public class StopActivity : ActivitiesInterface.Activity
	{
		public StopActivity(WorkflowStorage workflowStorage, bool waitForUserInput)
			: base(workflowStorage, waitForUserInput)
		{
		}

		public override string Name
		{
			get { return "Stop"; }
		}

		protected override void ResetActivity()
		{
		}

		protected override void RunActivity()
		{
			InvokeDone(new SuccessPurpose());
		}
	}
}
