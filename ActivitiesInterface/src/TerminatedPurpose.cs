/*
 * Marker purpose that InvokeDone reports in place of any purpose once Terminate has been called.
 */
namespace ActivitiesInterface
{
	public class TerminatedPurpose : IMessagePurpose
	{ }
}
