/*
 * Picks the activity that identifies devices, based on the content's MultipleDeviceConfiguring and
 * CommissionAll flags and its communication type. Create sends one flag combination to GetIdentify
 * and every other combination to GetMultipleIdentify. Callers get back an ActivityBase to wire
 * events on and Start.
 */
using CommLayer;
using DevLayer.Activity;
using NetworkLayout;
using System;

internal static class IdentifyActivityFactory
{
    internal static ActivityBase Create(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode, byte? communicationAddress)
    {
        // Only MultipleDeviceConfiguring true with CommissionAll false takes the GetIdentify path.
        // For example, both flags false, or CommissionAll true, fall through to
        // GetMultipleIdentify.
        if (activityContent.MultipleDeviceConfiguring)
        {
            if (!activityContent.CommissionAll)
            {
                return GetIdentify(activityContent, networkNode);
            }
        }

        return GetMultipleIdentify(activityContent, networkNode, communicationAddress);
    }

    private static ActivityBase GetIdentify(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode)
    {
        switch (activityContent.CommunicationType)
        {
            case CommLayerInterface.CommType.Dali:
                return new DaliDiscoverActivity(activityContent.CommunicationManager, networkNode);
            default:
                // Outside DALI this path has no activity and throws, whereas GetMultipleIdentify
                // falls back to DiscoverActivity.
                throw new NotSupportedException("Communication type not supported");
        }
    }

    private static ActivityBase GetMultipleIdentify(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode, byte? communicationAddress)
    {
        switch (activityContent.CommunicationType)
        {
            case CommLayerInterface.CommType.Dali:
                if (activityContent.CommissionAll)
                {
                    return new CommissionDevicesActivity(activityContent.CommunicationManager, networkNode);
                }
                else
                {
                    // communicationAddress is used only in this branch; the other branches ignore
                    // it.
                    return new DaliDiscoverActivity2(activityContent.CommunicationManager, networkNode, communicationAddress);
                }
            default:
                return new DiscoverActivity(activityContent.CommunicationManager, networkNode);
        }
    }
}
