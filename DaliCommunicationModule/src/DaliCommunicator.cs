using IOLab.Dali;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Class that holds typical communication functions specific for programming
/// </summary>
internal class DaliCommunicator : DaliModule
{
    /// <summary>
    /// Reference to list of Dali communication interfaces
    /// </summary>
    private readonly List<DaliIoHandler> _comm;

    /// <summary>
    /// Last values sent to the bank and address registers; null means unknown and forces a resend.
    /// </summary>
    private byte? _dtr1, _dtr2, _dtr;

    private byte? _shortAddress;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="handlers">List of all dali interfaces</param>
    internal DaliCommunicator(List<DaliIoHandler> handlers)
    {
        // The list is kept by reference, so later changes to it are seen here.
        _comm = handlers;
    }

    /// <summary>
    /// Sends typical Dali command to read memory bank together with READ_MEMORY_LOCATION command
    /// </summary>
    /// <param name="shortAddress">Dali device short address</param>
    /// <param name="memoryBank">Memory bank</param>
    /// <param name="address">Address within memory bank</param>
    /// <param name="nrOfBytes">Number of bytes to return after READ_MEMORY_LOCATION command is sent</param>
    /// <returns>CommunicationData</returns>
    public DaliCommunicationModule.CommunicationData ReadMemoryLocation(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes)
    {
        // Set memory bank and address within memory bank
        IOLab.Dali.DaliResults daliResult = SetMemoryBankAndAddress(shortAddress, memoryBank, address);
        if (daliResult != IOLab.Dali.DaliResults.OK)
        {
            // On failure the caller still gets a buffer of nrOfBytes, all zero.
            return new DaliCommunicationModule.CommunicationData(ResultConverter.ToCommunicationResult(daliResult), new byte[nrOfBytes]);
        }

        // Read memory bank together with READ_MEMORY_LOCATION
        return ReadBytes(shortAddress, nrOfBytes);
    }

    /// <summary>
    /// Sends typical Dali command to write memory bank together with WRITE_MEMORY_LOCATION command
    /// </summary>
    /// <param name="shortAddress">Dali device short address</param>
    /// <param name="memoryBank">Memory bank</param>
    /// <param name="address">Address within memory bank</param>
    /// <param name="data">Data that is being sent to dali device</param>
    /// <returns>CommunicationData</returns>
    public DaliCommunicationModule.CommunicationData WriteMemoryLocation(byte shortAddress, ushort memoryBank, byte address, byte[] data)
    {
        // Set memory bank and address within memory bank
        IOLab.Dali.DaliResults daliResult = SetMemoryBankAndAddress(shortAddress, memoryBank, address);
        if (daliResult != IOLab.Dali.DaliResults.OK)
        {
            return new DaliCommunicationModule.CommunicationData(ResultConverter.ToCommunicationResult(daliResult), data);
        }

        return WriteBytes(shortAddress, data);
    }

    /// <summary>
    /// Forgets the remembered values of the data transfer registers
    /// </summary>
    public void ResetTransferRegisters()
    {
        // _shortAddress is kept, but one null register is enough to resend all of them.
        _dtr = null;
        _dtr1 = null;
        _dtr2 = null;
    }

    /// <summary>
    /// Sequence of READ_MEMORY_LOCATION commands that programming platform needs to get data from dali device
    /// </summary>
    /// <returns>Result of the last command and the bytes read</returns>
    private DaliCommunicationModule.CommunicationData ReadBytes(byte shortAddress, byte nrOfBytes)
    {
        IOLab.Dali.DaliResults daliResult = IOLab.Dali.DaliResults.OK;
        byte[] returnBuffer = new byte[nrOfBytes];
        byte data = 0;
        // First throws if no handler has IsActive set.
        DaliIoHandler handler = _comm.First(x => x.IsActive);

        // Stops at the first failed read; later slots stay zero. With nrOfBytes 0 the result is OK
        // with an empty buffer.
        for (int counter = 0; daliResult == IOLab.Dali.DaliResults.OK && counter < nrOfBytes; counter++)
        {
            IOLab.Dali.IDaliObject daliCommand = new IOLab.Dali.Dali_READ_MEMORY_LOCATION();
            daliResult = handler.DaliRead(shortAddress, daliCommand, ref data);
            returnBuffer[counter] = data;
        }

        return new DaliCommunicationModule.CommunicationData(ResultConverter.ToCommunicationResult(daliResult), returnBuffer);
    }

    /// <summary>
    /// Sequence of commands that programming platform needs to write data to dali device
    /// </summary>
    /// <returns>Result of the last command and the data</returns>
    private DaliCommunicationModule.CommunicationData WriteBytes(byte shortAddress, byte[] data)
    {
        IOLab.Dali.IDaliObject daliCommand;
        IOLab.Dali.DaliResults daliResult;
        DaliIoHandler handler = _comm.First(x => x.IsActive);

        daliCommand = new IOLab.Dali.Dali_ENABLE_WRITE_MEMORY();
        daliResult = handler.DaliWrite(shortAddress, daliCommand, 0);

        if (daliResult != IOLab.Dali.DaliResults.OK)
        {
            return new DaliCommunicationModule.CommunicationData(ResultConverter.ToCommunicationResult(daliResult), data);
        }

        // A failed write does not stop the loop; only the last result is returned. With empty data
        // the ENABLE_WRITE_MEMORY result is returned.
        foreach (byte value in data)
        {
            daliCommand = new IOLab.Dali.Dali_WRITE_MEMORY_LOCATION();
            daliResult = handler.DaliWrite(shortAddress, daliCommand, value);
        }

        return new DaliCommunicationModule.CommunicationData(ResultConverter.ToCommunicationResult(daliResult), data);
    }

    private IOLab.Dali.DaliResults SetMemoryBankAndAddress(byte shortAddress, ushort memoryBank, byte address)
    {
        IOLab.Dali.IDaliObject daliCommand;
        IOLab.Dali.DaliResults res = IOLab.Dali.DaliResults.OK;
        // Bank 0x0102 gives MSB 0x01 for DTR1 and LSB 0x02 for DTR2.
        byte memoryBankMSB = (byte)(memoryBank >> 8);
        byte memoryBankLSB = (byte)(memoryBank & 0xff);
        byte addressWithinMemoryBank = address;
        // Any register not yet known, for example after ResetTransferRegisters, forces DTR1, DTR2
        // and DTR to be sent again.
        bool anyUnknown = !_dtr1.HasValue || !_dtr2.HasValue || !_dtr.HasValue || !_shortAddress.HasValue;
        // DTR1 is also resent when the requested address is not above the remembered DTR, or when
        // another device is addressed.
        bool setDtr1 = anyUnknown
            || _dtr1 != memoryBankMSB
            || _dtr >= addressWithinMemoryBank
            || _shortAddress != shortAddress;
        // With a bank LSB of 0x00, DTR2 is skipped as long as its remembered value and the device
        // still match.
        bool setDtr2 = anyUnknown
            || _dtr2 != memoryBankLSB
            || _shortAddress != shortAddress
            || (setDtr1 && memoryBankLSB != 0x00)
            || (_dtr >= addressWithinMemoryBank && memoryBankLSB > 0x00);
        DaliIoHandler handler = _comm.First(x => x.IsActive);

        // Go to bank and location
        if (setDtr1 || setDtr2)
        {
            _dtr1 = memoryBankMSB;
            _shortAddress = shortAddress;
            daliCommand = new IOLab.Dali.Dali_DATA_TRANSFER_REGISTER_1();
            res = handler.DaliWrite(shortAddress, daliCommand, memoryBankMSB);
        }

        if (setDtr2 && res == IOLab.Dali.DaliResults.OK)
        {
            _dtr2 = memoryBankLSB;
            daliCommand = new IOLab.Dali.Dali_DATA_TRANSFER_REGISTER_2();
            res = handler.DaliWrite(shortAddress, daliCommand, memoryBankLSB);
        }

        // DTR is always sent, even when both bank registers are skipped.
        if (res == IOLab.Dali.DaliResults.OK)
        {
            _dtr = addressWithinMemoryBank;
            daliCommand = new IOLab.Dali.Dali_DATA_TRANSFER_REGISTER();
            res = handler.DaliWrite(shortAddress, daliCommand, addressWithinMemoryBank);
        }

        return res;
    }
}
