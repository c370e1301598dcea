using System;
using System.Collections.Generic;
using Zentevik.FlexUnit;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.DongleCommandHandler
{
    /// <summary>
    /// Watches the port to the dongle: each received command that matches a registered message
    /// type is parsed and its handler is queued on the action runner.
    /// </summary>
    internal abstract class AbstractDeviceMonitor
    {
        private readonly IActionRunner actionRunner;
        private readonly List<Registration> registrations = new List<Registration>();

        protected AbstractDeviceMonitor(IActionRunner actionRunner)
        {
            this.actionRunner = actionRunner;
        }

        protected Port ListenPort { get; private set; }

        public void Start(Port port)
        {
            ListenPort = port;
            InstallHookThread(CommandHook);
        }

        public void Stop()
        {
            if (ListenPort != null)
            {
                UninstallHookThread(CommandHook);
                ListenPort = null;
            }
        }

        public void RegisterMessageHandler(Command type, DeviceMessageParser parser, DeviceMessageReceivedDelegate handler)
        {
            lock (registrations)
            {
                registrations.Add(new Registration { Type = type, Parser = parser, Handler = handler });
            }
        }

        public static Command MakeCopyOfCommand(Command cmd)
        {
            return new Command(cmd.Options, cmd.Component, cmd.Function, cmd.Arguments.ToArray());
        }

        protected abstract void InstallHookThread(EventHandler<CommandEventArgs> commandHook);

        protected abstract void UninstallHookThread(EventHandler<CommandEventArgs> commandHook);

        private void CommandHook(object sender, CommandEventArgs e)
        {
            List<Registration> matching;
            lock (registrations)
            {
                matching = registrations.FindAll(r => r.Type == e.Command);
            }
            foreach (Registration registration in matching)
            {
                actionRunner.DeviceMessageAction(registration.Handler, registration.Parser(e.TimeReceived, e.Command));
            }
        }

        private class Registration
        {
            public Command Type;
            public DeviceMessageParser Parser;
            public DeviceMessageReceivedDelegate Handler;
        }
    }
}
