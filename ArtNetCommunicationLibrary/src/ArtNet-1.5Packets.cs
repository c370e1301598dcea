/*
 * Two plain data holders with no logic of their own: FrameBuffers keeps two byte arrays plus an
 * entry array and a label, and DeviceRecord keeps an address, name, flags, revision and a
 * reference to one FrameBuffers.
 */
using System;
using CommLayerInterface;
using NetworkLayout;

internal class FrameBuffers
{
    byte[] sArtPoll;        //============ 9 Bytes
    byte[] sReply;              //============ 67 Bytes
    ResponseState[] sUnivInfo;
    string sNetworkInterface;

    /// <summary>
    /// Both arrays start zero-filled, while Entries and Label stay null until a caller assigns
    /// them.
    /// </summary>
    public FrameBuffers()
    {
        this.Header = new byte[9];
        this.Payload = new byte[67];
    }

    /// <summary>
    /// The setter takes any array, including null or one of another length, so the 9-byte size
    /// holds only until it is replaced.
    /// </summary>
    public byte[] Header
    {
        get { return sArtPoll; }
        set { sArtPoll = value; }
    }

    public byte[] Payload
    {
        get { return sReply; }
        set { sReply = value; }
    }

    public ResponseState[] Entries
    {
        get { return sUnivInfo; }
        set { sUnivInfo = value; }
    }

    public string Label
    {
        get { return sNetworkInterface; }
        set { sNetworkInterface = value; }
    }
}

internal class DeviceRecord
{
    DMXAddress mAddress;
    string mName;
    byte mFlags;
    int mRevision;
    FrameBuffers mBuffers;

    /// <summary>
    /// Only Name gets a value here; Address, Flags and Revision keep their defaults and Buffers
    /// stays null until assigned.
    /// </summary>
    public DeviceRecord()
    {
        this.Name = string.Empty;
    }

    public DMXAddress Address
    {
        get { return mAddress; }
        set { mAddress = value; }
    }

    public string Name
    {
        get { return mName; }
        set { mName = value; }
    }

    public byte Flags
    {
        get { return mFlags; }
        set { mFlags = value; }
    }

    public int Revision
    {
        get { return mRevision; }
        set { mRevision = value; }
    }

    /// <summary>
    /// This holds a reference, so changes made through it are seen by every other holder of the
    /// same FrameBuffers.
    /// </summary>
    public FrameBuffers Buffers
    {
        get { return mBuffers; }
        set { mBuffers = value; }
    }
}
