using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// The system preparation of the MultiOne Basic workflows: the same policy and database checks.
	/// </summary>
	public class PrepareBasicSystemActivity : PrepareSystemActivity
	{
		public PrepareBasicSystemActivity(MultiOneBasicStorage workflowStorage, bool waitForUserInput)
			: base(workflowStorage, waitForUserInput)
		{
		}

		public override string Name
		{
			get { return "PrepareBasicSystem"; }
		}
	}
}
