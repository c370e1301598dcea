namespace NetworkLayout
{
    /// <summary>
    /// The address of a ZigBee network: its PAN id.
    /// </summary>
    public class ZigbeeNetworkAddress : ZigbeeAddress
    {
        public ZigbeeNetworkAddress(ulong panId)
        {
            Address = panId;
        }
    }
}
