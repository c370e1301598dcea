using System.Collections.Generic;
using System.Linq;
using DaliCommunicationModule;
using IOLab.Dali;

/// <summary>
/// Sends one DALI command, given by its DaliCommands number, to a short address through the active
/// interface. Queries are read and give back their answer byte; other commands are written with
/// data as their data byte (the level of direct arc power, the value of a special command).
/// </summary>
internal class CommandSender
{
    private readonly List<DaliIoHandler> _daliIoHandlers;

    internal CommandSender(List<DaliIoHandler> handlers)
    {
        _daliIoHandlers = handlers;
    }

    public CommunicationData CommandSend(byte shortAddress, int cmdId, byte data)
    {
        IDaliObject command = DaliUtils.Convert(((DaliCommands)cmdId).ToString());
        if (command == null)
            return new CommunicationData(CommunicationResult.Unimplemented, new[] { data });

        DaliIoHandler handler = _daliIoHandlers.First(x => x.IsActive);
        DaliResults result = command.Type == DaliCommandType.Query
            ? handler.DaliRead(shortAddress, command, ref data)
            : handler.DaliWrite(shortAddress, command, data);
        return new CommunicationData(ResultConverter.ToCommunicationResult(result), new[] { data });
    }
}
