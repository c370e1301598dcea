using System;
using System.Collections.Generic;
using Zentevik.FlexUnit;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.DongleCommandHandler
{
  /// <summary>
  /// Device monitor of Zigbee.IO.Lib.
  /// </summary>
  internal class DeviceMonitor : AbstractDeviceMonitor
  {
    /// <summary>
    /// Device Monitor constructor.
    /// </summary>
    /// <param name="actionRunner">Action runner.</param>
    public DeviceMonitor(IActionRunner actionRunner)
      : base(actionRunner)
    { ackHandlers = new Dictionary<string, AckMessageHandler>(); }

    /// <summary>
    /// Register ACK-handler to be called
    /// when command starting with specified component arrives.
    /// Only ACK-messages are handled and hence will be filtered.
    /// </summary>
    /// <param name="component">
    /// Component to filter on.
    /// Must exactly match first part of full command.
    /// </param>
    /// <param name="ackHandler">Handler to be called.</param>
    public void RegisterAckHandler(string component,
                                   AckMessageHandler ackHandler)
    {
      // A component already registered keeps its first handler; a second registration for it is
      // silently ignored.
      if (!ackHandlers.ContainsKey(component))
      {
        ackHandlers.Add(component, ackHandler);
      }
    }

    /// <summary>
    /// Send command that requires ACK and wait for it.
    /// </summary>
    /// <param name="command">Command to send.</param>
    /// <param name="timeout">
    /// Timeout in milliseconds to wait for ACK.
    /// </param>
    /// <returns>True if timeout waiting for ACK, false otherwise.</returns>
    public bool SendAndWaitForAck(Command command, int timeout)
    {
      // Create copy of command with partial options.
      Command cmd = new Command(CommandOptions.Partial, command.Component,
                                command.Function);
      // Recording starts before the send so an ACK that arrives quickly is not missed.
      CommandHistory ch = CommandHistory.StartNew();
      Flex.Send(command, ListenPort);
      // Index into the received subset; messages before it were already inspected on an earlier
      // pass and are not handed to handlers again.
      int commandsProcessed = 0;
      System.Diagnostics.Stopwatch watch =
        System.Diagnostics.Stopwatch.StartNew();
      // The overall timeout bounds the loop, but each wait below may itself take up to the full
      // timeout, so the total can exceed it.
      while (watch.ElapsedMilliseconds < timeout)
      {
        try
        {
          // Matches on the partial copy, so any response with the same component and function
          // counts, whatever its arguments.
          ch.WaitForCommand(cmd, timeout);
        }
        catch (TimeoutException)
        {
          // Timeout waiting for command so return true - error
          ch.StopRecording();
          return true;
        }

        // Check new unhandled messages.
        var received = ch.Subset(cmd);
        // Walks only the messages added since the last pass; a handler returning false lets the
        // search continue.
        while (commandsProcessed < received.Count)
        {
          CommandHistory.ReceivedCommand c = received[commandsProcessed];

          // Only filter registered command components
          if (ackHandlers.ContainsKey(c.Command.Component))
          {
            // Create message of command...
            var message = AcknowledgeMessage.Parse(c.TimeReceived.Value, c.Command)
                          as AcknowledgeMessage;
            
            // ... and call message or timeout handler if message not null.
            if ((message != null) &&
                (ackHandlers[c.Command.Component].Invoke(message))) 
            {
              // Command was processed succesfully, so return false - no error
              ch.StopRecording();
              return false;
            }
          }
          // Unregistered components and unparsable messages are skipped here too.
          commandsProcessed++;
        }
      }

      // Timeout reached so return true - error
      ch.StopRecording();
      // Note the inverted sense: true means no handler accepted an ACK in time.
      return true;
    }

    /// <summary>
    /// Install command hook.
    /// </summary>
    /// <param name="commandHook">Command hook to install.</param>
    protected override void InstallHookThread(
      EventHandler<CommandEventArgs> commandHook)
    {
      // The hook runs on whatever thread raises CommandReceived on the listen port.
      ListenPort.CommandReceived += commandHook;
    }

    /// <summary>
    /// Uninstall command hook.
    /// </summary>
    /// <param name="commandHook">Command hook to uninstall.</param>
    protected override void UninstallHookThread(
      EventHandler<CommandEventArgs> commandHook)
    {
      ListenPort.CommandReceived -= commandHook;
    }

    #region Private fields

    /// <summary>
    /// Message handler where ACK-messages will be redirected.
    /// </summary>
    /// <returns>True if message processed, false if not.</returns>
    public delegate bool AckMessageHandler(AcknowledgeMessage ackMessage);

    /// <summary>
    /// Handlers that will be called for commands triggered.
    /// Component of the command will be key.
    /// </summary>
    private readonly Dictionary<string, AckMessageHandler> ackHandlers;
    #endregion
  }
}
