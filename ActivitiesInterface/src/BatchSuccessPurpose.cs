/*
 * Marker purpose for a batch success, which InvokeDone does not count as failure.
 */
namespace ActivitiesInterface
{
    public class BatchSuccessPurpose : IMessagePurpose
    { }
}
