namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage the MultiOne Basic workflows share between their activities.
	/// </summary>
	public class MultiOneBasicStorage : WorkflowStorage
	{
	}
}
