using System;
using System.Linq;
using CommLayerInterface;
using NfcCommunication;
using NfcCommunication.NfcInterop;

/// <summary>
/// Class that contains methods that are extending the NFC classes
/// </summary>
internal static class NfcResultExtensions
{
    #region Constants

    /// <summary>
    /// The number of bytes per one block
    /// </summary>
    private const int BYTES_PER_RF_BLOCK = 4;

    #endregion Constants

    #region Internal Methods

    /// <summary>
    /// Extension method that maps NfcResult instance into ResultValue
    /// </summary>
    /// <param name="result">The instance of NfcResult enum structure that is extended</param>
    /// <returns>Converted ResultValue representation of <see cref="NfcResult"/> instance </returns>
    internal static ResultValue ToResultValue(this NfcResult result)
    {
        switch (result)
        {
            case NfcResult.Ok:
                return ResultValue.Success;

            case NfcResult.CommunicationError:
            case NfcResult.ProtocolError:
            case NfcResult.SecurityError:
            case NfcResult.DataError:
            case NfcResult.FirmwareMismatch:
                return ResultValue.CommunicationError;

            case NfcResult.ConnectionError:
                return ResultValue.ConnectionError;

            case NfcResult.Unknown:
                return ResultValue.Failed;

            case NfcResult.NoData:
                return ResultValue.NoData;

            default:
                // Every value not listed above throws here.
                throw new ArgumentOutOfRangeException("result");
        }
    }

    /// <summary>
    /// Extension method that maps <see cref="ResultValue"/> instance into <see cref="Result"/> instance
    /// </summary>
    /// <param name="value">The instance of ResultValue enum structure that is extended</param>
    /// <returns>Converted communications to internal result representation of <see cref="ResultValue"/> instance </returns>
    internal static Result ToCommResult(this ResultValue value)
    {
        switch (value)
        {
            case ResultValue.Success:
                return Result.Success;

            case ResultValue.Failed:
                return Result.Failed;

            case ResultValue.CommunicationError:
                // A communication-level error is reported to the layer above as a protocol error.
                return Result.ProtocolError;

            case ResultValue.NoData:
                return Result.NoData;

            case ResultValue.DirtyBitError:
                return Result.DirtyBitError;

            case ResultValue.ConnectionError:
                return Result.ConnectionError;

            default:
                // The exception message comes from the localized resource entry
                // "ResultTypeIsNotReal".
                throw new ArgumentOutOfRangeException("result", Strings.LocalizedString20);
        }
    }

    /// <summary>
    /// Extension method that calculates the position in the private reduced RF memory map of the byte
    /// defined with the address on the public RF memory map and returns calculated byte position in its
    /// out parameter
    /// </summary>
    /// <param name="address">The byte address in private memory map that will be calculated</param>
    /// <param name="index">The output parameter that returns the calculated position</param>
    /// <returns>The block where the requested byte is placed</returns>
    internal static int ToBlockIndex(int address, out int index)
    {
        // Address 10 gives block 2 (10 / 4) and byte index 2 (10 % 4).
        int result = address / BYTES_PER_RF_BLOCK;

        index = address % BYTES_PER_RF_BLOCK;

        return result;
    }

    /// <summary>
    /// Method that calculates the number of blocks that should be read during read operation
    /// based on "byteIndex" and "numberOfBytes" - the place where read operation starts from and the
    /// number of bytes to be read respectively, because tag firmware does not provide these parameters
    /// </summary>
    /// <param name="byteIndexInBlock">The index of the first byte in the block</param>
    /// <param name="numberOfBytes">The number of bytes to be read</param>
    /// <returns>The number of blocks</returns>
    internal static int ComputeByteSpan(int byteIndexInBlock, int numberOfBytes)
    {
        int result = 1;

        // A read that fits inside the first block needs one block. For example, index 3 with 1
        // byte gives 4, which is not over 4, so the result is 1.
        if (byteIndexInBlock + numberOfBytes > BYTES_PER_RF_BLOCK)
            result = (numberOfBytes + byteIndexInBlock + BYTES_PER_RF_BLOCK - 1) / BYTES_PER_RF_BLOCK;

        return result;
    }

    /// <summary>
    /// Method for reading the tag memory in a current tag session
    /// </summary>
    /// <param name="blockNumberToRead">Index of the block where read operation should start</param>
    /// <param name="numberOfBlocksToRead">The number of blocks that shuld be read from the tag</param>
    /// <param name="resultData">The read data</param>
    /// <param name="adapter">Instance of the NFC reader adapter that should be used for reading the
    /// data</param>
    /// <returns><c>true</c> if the read was successful or <c>false</c> if it failed </returns>
    internal static bool ReadBlocks(int blockNumberToRead, int numberOfBlocksToRead, out byte[] resultData, CommAdapter adapter)
    {
        // When zero blocks are requested, the loop never runs and the method returns false with an
        // empty array.
        ResultValue result = ResultValue.Failed;
        resultData = new byte[0];

        for (int i = 0; i < numberOfBlocksToRead; i++)
        {
            byte[] blockData;

            result = adapter.ReadBlock(blockNumberToRead + i, out blockData);

            // Reading stops at the first failing block. resultData keeps the blocks read before
            // it, so a false return can come with partial data.
            if (result != ResultValue.Success)
                break;

            // Blocks are appended in address order, so the output length is 4 bytes per block
            // read.
            resultData = resultData.Concat(blockData).ToArray();
        }

        return (result == ResultValue.Success);
    }

    /// <summary>
    /// Method for writing to a tag memory in a current tag session
    /// </summary>
    /// <param name="blockNumberToWrite">Index of the block where write operation should start</param>
    /// <param name="numberOfBlocksToWrite">The number of blocks that shuld be written to the tag</param>
    /// <param name="writeData">The data to be written to the tag in byte array format</param>
    /// <param name="adapter">Instance of the NFC reader adapter that should be used for writing the
    /// data</param>
    /// <returns><c>true</c> if the write of the last block was successful or <c>false</c> if it failed </returns>
    internal static bool WriteBlocks(int blockNumberToWrite, int numberOfBlocksToWrite, byte[] writeData, CommAdapter adapter)
    {
        // When zero blocks are requested, the method returns false without calling the adapter.
        ResultValue result = ResultValue.Failed;

        for (int i = 0; i < numberOfBlocksToWrite; i++)
        {
            byte[] block = new byte[BYTES_PER_RF_BLOCK];

            // writeData must hold at least numberOfBlocksToWrite * 4 bytes, otherwise Array.Copy
            // throws. For 3 blocks it needs 12 bytes.
            System.Array.Copy(writeData, i * BYTES_PER_RF_BLOCK, block, 0, BYTES_PER_RF_BLOCK);

            // A failed block does not stop the loop. Later blocks are still written, and only the
            // last result is returned.
            result = adapter.WriteBlock(blockNumberToWrite + i, block);
        }

        return (result == ResultValue.Success);
    } 

    #endregion Internal Methods
}
