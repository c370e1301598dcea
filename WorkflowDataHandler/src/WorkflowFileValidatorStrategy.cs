/*
 * Picks a workflow file validator by communication type: Dali and Nfc each get their own, and any
 * other value gets a new NullWorkflowFileValidatorStrategy, so callers never receive null.
 */
using CommLayerInterface;
namespace WorkflowDataHandler
{
	/// <summary>
	/// Generates a <see cref="IWorkflowFileValidator"/> from a <see cref="CommType"/>
	/// </summary>
	public static class WorkflowFileValidatorStrategy
	{
		public static IWorkflowFileValidator GetWorkflowFileValidator(CommType commType)
		{
			switch (commType)
			{
				case CommType.Dali:
					return new DaliWorkflowFileValidatorStrategy();
				case CommType.Nfc:
					return new NfcWorkflowFileValidatorStrategy();
				default:
					return new NullWorkflowFileValidatorStrategy();
			}
		}
	}

}
