using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Zentevik.FlexUnit
{
    /// <summary>
    /// Where commands go to a device and come back from it. Every received command is recorded
    /// in the running command histories before CommandReceived is raised.
    /// </summary>
    public abstract class Port
    {
        private static Func<string, Port> factory = portName => new SerialCommandPort(portName);

        public event EventHandler<CommandEventArgs> CommandReceived;

        /// <summary>
        /// Makes the port for a port name: a serial port, unless the factory was pointed at
        /// something standing in for the device.
        /// </summary>
        public static Func<string, Port> Factory
        {
            get { return factory; }
            set { factory = value; }
        }

        public abstract bool IsOpen { get; }

        public abstract void Open();

        public abstract void Close();

        public abstract void Send(Command command);

        protected void OnCommandReceived(Command command)
        {
            DateTime timeReceived = DateTime.Now;
            CommandHistory.Record(command, timeReceived);
            EventHandler<CommandEventArgs> handler = CommandReceived;
            if (handler != null)
            {
                handler(this, new CommandEventArgs(command, timeReceived));
            }
        }
    }

    /// <summary>
    /// A device on a serial port: each command is one line of text ended by a carriage return.
    /// A reader thread takes the received text while the port is open (Mono raises no
    /// DataReceived); text that is no command is dropped.
    /// </summary>
    public class SerialCommandPort : Port
    {
        private const int BaudRate = 115200;

        private readonly SerialPort serialPort;

        public SerialCommandPort(string portName)
        {
            serialPort = new SerialPort(portName, BaudRate, Parity.None, 8, StopBits.One);
            serialPort.Encoding = Encoding.ASCII;
        }

        public override bool IsOpen
        {
            get { return serialPort.IsOpen; }
        }

        public override void Open()
        {
            serialPort.Open();
            new Thread(Read) { IsBackground = true, Name = "FlexUnit " + serialPort.PortName }.Start();
        }

        public override void Close()
        {
            serialPort.Close();
        }

        public override void Send(Command command)
        {
            serialPort.Write(command + "\r");
        }

        private void Read()
        {
            StringBuilder line = new StringBuilder();
            while (true)
            {
                int c;
                try
                {
                    c = serialPort.ReadByte();
                }
                catch (Exception)
                {
                    // Closing the port ends the read.
                    return;
                }
                if (c < 0)
                {
                    return;
                }
                if (c != '\r' && c != '\n')
                {
                    line.Append((char)c);
                    continue;
                }
                Command command = Command.Parse(line.ToString());
                line.Length = 0;
                if (command != null)
                {
                    OnCommandReceived(command);
                }
            }
        }
    }

    public static class Flex
    {
        public static void Send(Command command, Port port)
        {
            port.Send(command);
        }
    }
}
