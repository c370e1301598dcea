/*
 * Marker purpose for an unsuccessful activity, the default outcome of FinishAsUnsuccessful.
 */
namespace ActivitiesInterface
{
	public class FailurePurpose : IMessagePurpose
    { }
}
