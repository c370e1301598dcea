using CommLayerInterface;
namespace WorkflowDataHandler
{
	/// <summary>
	/// Generates a <see cref="IWorkflowFileValidator"/> from a <see cref="CommType"/>
	/// </summary>
	public static class WorkflowFileValidatorStrategy
	{
		/// <summary>
		/// Any CommType without its own validator gets the null validator instead of an exception,
		/// so callers always receive an instance.
		/// </summary>
		public static IWorkflowFileValidator GetWorkflowFileValidator(CommType commType)
		{
			switch (commType)
			{
				case CommType.DALI:
					return new DaliWorkflowFileValidatorStrategy();
				case CommType.NFC:
					return new NfcWorkflowFileValidatorStrategy();
				default:
					return new NullWorkflowFileValidatorStrategy();
			}
		}
	}

}
