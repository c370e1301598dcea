namespace ActivitiesInterface
{
	/// <summary>
	/// The choice a user makes when an activity waits for input.
	/// </summary>
	public enum UserAction
	{
		Unknown,
		Accept,
		Continue,
		Retry,
		Skip,
		Cancel,
		GiveUp
	}
}
