using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    internal interface IDongleInterfaceFactory
    {
        DongleInterface MakeDongleInterface(IDongleCmdHandler dongleCmdHandler);
    }

    internal class DongleInterfaceFactory : IDongleInterfaceFactory
    {
        private readonly IActionRunner actionRunner;

        public DongleInterfaceFactory(IActionRunner actionRunner)
        {
            this.actionRunner = actionRunner;
        }

        public DongleInterface MakeDongleInterface(IDongleCmdHandler dongleCmdHandler)
        {
            return new DongleInterface(dongleCmdHandler, actionRunner);
        }
    }

    /// <summary>
    /// The dongle as the operations see it: one proxy per component, all on one command handler.
    /// </summary>
    internal class DongleInterface
    {
        public DongleInterface(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner)
        {
            Upload = new UploadProxy(dongleCmdHandler, actionRunner);
            Commissioning = new CommissioningProxy(dongleCmdHandler, actionRunner);
            Zcl = new ZclProxy(dongleCmdHandler, actionRunner);
            Zdp = new CachedZdp(actionRunner, new ZdpProxy(dongleCmdHandler, actionRunner));
        }

        public UploadProxy Upload { get; private set; }

        public CommissioningProxy Commissioning { get; private set; }

        public ZclProxy Zcl { get; private set; }

        public ICachedZdp Zdp { get; private set; }
    }
}
