using System;
using System.Collections.Generic;
using System.Globalization;
using Zentevik.FlexUnit;
using ZigBee;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Base of the proxies of the dongle's components. A request
    /// "[Component,Function,REQ,sequence,arguments...]" is acknowledged first and answered later by
    /// "[Component,Function,RSP,sequence,error,data...]". No acknowledgement within ShortTimeout
    /// or no answer within the request's timeout answers ERR_TIMEOUT; an acknowledgement with an
    /// error answers that error. One answer per function is awaited; a new request of the same
    /// function stops the wait for the earlier one.
    /// </summary>
    internal abstract class DongleProxy : ProxyBase
    {
        private readonly Dictionary<string, Wait> waits = new Dictionary<string, Wait>();
        private readonly HashSet<string> registered = new HashSet<string>();

        protected DongleProxy(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner, string component)
            : base(dongleCmdHandler, actionRunner, component)
        {
        }

        /// <summary>
        /// A timeout of 0 waits for the answer without limit.
        /// </summary>
        protected void Request(string function, int timeout, Action<Error, List<string>> answer, params object[] arguments)
        {
            SequenceNr++;
            string sequenceNr = SequenceNr.ToString(CultureInfo.InvariantCulture);
            List<object> request = new List<object> { "REQ", SequenceNr };
            request.AddRange(arguments);
            Send(new Command(Component, function, request.ToArray()),
                 new Command(CommandOptions.Partial, Component, function, new object[] { "RSP" }), DongleMessage.Parse, timeout,
                 message => ((DongleMessage)message).Arguments.Count > 2 && ((DongleMessage)message).Arguments[1] == sequenceNr,
                 message =>
                 {
                     List<string> response = ((DongleMessage)message).Arguments;
                     answer((Error)Number(response, 2), response.GetRange(3, response.Count - 3));
                 },
                 error => answer(error, new List<string>()));
        }

        /// <summary>
        /// Sends the command (its sequence number in SequenceNr) and waits for its
        /// acknowledgement, then for the first message of the response type that matches.
        /// </summary>
        protected void Send(Command command, Command responseType, DeviceMessageParser parser, int timeout,
                            Func<DeviceMessage, bool> matches, Action<DeviceMessage> answer, Action<Error> fail)
        {
            string function = command.Function;
            if (registered.Add(function))
            {
                DongleCmdHandler.RegisterMessageHandler(responseType, parser, message => Receive(function, message));
            }
            StopWaiting(function);
            if (DongleCmdHandler.SendAndWaitForAck(command, ShortTimeout))
            {
                fail(Error.ERR_TIMEOUT);
                return;
            }
            if (AckMessage.ErrorResult != Error.ERR_OK)
            {
                fail(AckMessage.ErrorResult);
                return;
            }
            Wait wait = new Wait { Matches = matches, Answer = answer };
            wait.Expired = () =>
            {
                StopWaiting(function);
                fail(Error.ERR_TIMEOUT);
            };
            waits[function] = wait;
            if (timeout > 0)
            {
                Timer.Start(wait.Expired, timeout);
            }
        }

        /// <summary>
        /// The destination as arguments: addressing mode, target, endpoint ("-" for none) and
        /// broadcast radius, followed by the given arguments.
        /// </summary>
        protected static object[] Arguments(Address destination, params object[] arguments)
        {
            List<object> all = new List<object>
            {
                destination.AddressingMode,
                Hex(destination.Target),
                destination.Endpoint.HasValue ? destination.Endpoint.Value : "-",
                destination.Radius
            };
            all.AddRange(arguments);
            return all.ToArray();
        }

        protected static string Hex(ulong value)
        {
            return "0x" + value.ToString("X", CultureInfo.InvariantCulture);
        }

        protected static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        protected static byte[] Bytes(string hex)
        {
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return data;
        }

        /// <summary>
        /// The number at index, "0x" marking hex; 0 when the data has no such entry.
        /// </summary>
        protected static ulong Number(List<string> data, int index)
        {
            if (index >= data.Count)
            {
                return 0;
            }
            string text = data[index];
            return text.StartsWith("0x", StringComparison.Ordinal)
                       ? ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                       : ulong.Parse(text, CultureInfo.InvariantCulture);
        }

        private void Receive(string function, DeviceMessage message)
        {
            Wait wait;
            if (waits.TryGetValue(function, out wait) && wait.Matches(message))
            {
                StopWaiting(function);
                wait.Answer(message);
            }
        }

        private void StopWaiting(string function)
        {
            Wait wait;
            if (waits.TryGetValue(function, out wait))
            {
                Timer.Stop(wait.Expired);
                waits.Remove(function);
            }
        }

        private class Wait
        {
            public Func<DeviceMessage, bool> Matches;
            public Action<DeviceMessage> Answer;
            public ZigBeeIoTimerCallback Expired;
        }
    }
}
