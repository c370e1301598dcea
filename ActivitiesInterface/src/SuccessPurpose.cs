/*
 * Marker purpose for success, which leaves EarlierActivityFailed unchanged in InvokeDone.
 */
namespace ActivitiesInterface
{
	public class SuccessPurpose : IMessagePurpose
	{ }
}
