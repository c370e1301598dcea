using System;
using System.Collections.Generic;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// The dongle's own firmware: its version and its factory reset.
    /// </summary>
    internal class UploadProxy : DongleProxy
    {
        public UploadProxy(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner)
            : base(dongleCmdHandler, actionRunner, "Upload")
        {
        }

        /// <summary>
        /// Answers the firmware version as text, such as "4.1.3".
        /// </summary>
        public void GetVersionNumber(EventHandler<StringEventArgs> callback)
        {
            Request("GetVersion", ShortTimeout, (error, data) => callback(this, new StringEventArgs(Text(data), error)));
        }

        /// <summary>
        /// Makes the dongle leave its networks; answers the text the dongle returns.
        /// </summary>
        public void ResetToFactoryNew(EventHandler<StringEventArgs> callback)
        {
            Request("FactoryNew", ShortTimeout, (error, data) => callback(this, new StringEventArgs(Text(data), error)));
        }

        private static string Text(List<string> data)
        {
            return data.Count > 0 ? data[0] : string.Empty;
        }
    }
}
