/*
 * Maps the library's ResultValue onto the communication layer's Result, one case per member, and
 * throws ArgumentOutOfRangeException for any other value.
 */
using ArtNetCommunicationLibrary;
using CommLayerInterface;
using System;

internal static class ResultConversions
{
    internal static Result ToCommResult(this ResultValue value)
    {
        switch (value)
        {
            case ResultValue.Success:
                return Result.Success;

            case ResultValue.Failed:
                return Result.Failed;

            case ResultValue.TimeOut:
                return Result.TimeOut;

            case ResultValue.NoData:
                return Result.NoData;

            // Reached by any integer cast to ResultValue that is not one of the four cases above.
            default:
                throw new ArgumentOutOfRangeException(StringTable.Get(33613), ArtNetCommHandlerStrings.ArtNetCommHandler_UnknownEnumValue);
        }
    }
}
