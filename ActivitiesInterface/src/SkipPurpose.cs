/*
 * Marker purpose for a user Skip, which InvokeDone counts as a failure.
 */
namespace ActivitiesInterface
{
	public class SkipPurpose : IMessagePurpose
	{ }
}
