/*
 * Marker purpose for a user Retry, which leaves EarlierActivityFailed unchanged.
 */
namespace ActivitiesInterface
{
	public class RetryPurpose : IMessagePurpose
	{ }
}
