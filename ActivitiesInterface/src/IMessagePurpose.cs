namespace ActivitiesInterface
{
	/// <summary>
	/// Marker for an activity's outcome; the runner tells outcomes apart by their type.
	/// </summary>
	public interface IMessagePurpose
	{ }
}
