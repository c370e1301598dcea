// Stands in for the native ICP client library (icselriNia) that Zentevik.CPP.Client wraps; the
// library is not served by any registry. It holds only the declarations that the built files of
// Zentevik.CPP.Client name; the library's functions and structures are not here, so nothing reaches the platform
// service through it.

/// <summary>The commands of the ICP library, as passed to the native callback.</summary>
public enum icpCommandEn
{
}

/// <summary>The result codes of the ICP library, as passed to the native callback.</summary>
public enum icpErrorEn
{
}

/// <summary>A service parameter (name and value) of a service portal.</summary>
public unsafe struct icpServiceParametersSt
{
    public sbyte* name;
    public sbyte* value;
}

/// <summary>A time zone of the platform service.</summary>
public unsafe struct icpTimeZonesSt
{
    public sbyte* id;
    public sbyte* displayName;
    public byte supportsDST;
}

/// <summary>A data download request; inputData receives the chunk read.</summary>
public unsafe struct icpDownloadDataReqSt
{
    public void* inputData;
}

/// <summary>A data download response; the completion flag is the byte at offset 4.</summary>
public struct icpDownloadDataRspSt
{
    public uint downloadSize;
    public byte downloadCompleteFlag;
    public uint lengthBytesRead;
}

/// <summary>A data collection (upload) response.</summary>
public unsafe struct icpDataCollectionRspSt
{
    public sbyte* guid;
    public uint chunkOffset;
}

/// <summary>The response to an upload size query.</summary>
public struct icpDataCollectionUploadSzRspSt
{
    public uint downloadSize;
}

/// <summary>An event of the platform service.</summary>
public unsafe struct icpEventSt
{
    public sbyte* eventId;
    public sbyte* eventType;
    public sbyte* serviceTag;
    public sbyte* action;
    public sbyte* data;
    public sbyte* replyTo;
    public sbyte* conversationId;
    public int priority;
}

/// <summary>The response to a fetch of events.</summary>
public unsafe struct icpEventRspSt
{
    public uint totalNoOfEvents;
    public uint eventsReturned;
    public icpEventSt* events;
}
