/*
 * Marker purpose reported when the user chooses GiveUp after an unsuccessful finish.
 */
namespace ActivitiesInterface
{
	public class CancelPurpose : IMessagePurpose
	{ }
}
