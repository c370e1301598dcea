using System;
using ArtNetCommunicationLibrary;

/// <summary>
///  Argument passed to the event listeners when a packet has been sent.
/// </summary>
internal class ControllerEventArgs : EventArgs
{
	private ResultValue _errorResult;
	private ArtNetPacket _artPollPacket;
	private byte[] _address;

	/// <summary>
	///  Creates the arguments for a send event.
	/// </summary>
	/// <param name="artPollPkt">Packet available if any.</param>
	/// <param name="address">Address of the client.</param>
	/// <param name="result">Result of the operation.</param>
	internal ControllerEventArgs(ArtNetPacket artPollPkt, byte[] address, ResultValue result)
	{
		Result = result;
		Packet = artPollPkt;
		// The array is kept as given, not copied, so later changes by the caller show through
		// Address.
		Address = address;
	}

	/// <summary>
	///  Get/Set the result.
	/// </summary>
	internal ResultValue Result
	{
		get { return _errorResult; }
		// Private setters mean only the constructor fills these values.
		private set { _errorResult = value; }
	}

	/// <summary>
	///  Get/Set the packet if exist.
	/// </summary>
	internal ArtNetPacket Packet
	{
		get { return _artPollPacket; }
		private set { _artPollPacket = value; }
	}

	/// <summary>
	///  Get/Set the client.
	/// </summary>
	internal byte[] Address
	{
		get { return _address; }
		private set { _address = value; }
	}

	/// <summary>
	/// Unlike the other members, this is not set by the constructor and stays 0 until a caller
	/// assigns it; any code in the assembly can change it later.
	/// </summary>
	internal int Sequence { get; set; }
}

/// <summary>
///  Argument to be passed when receive event is triggered.
/// </summary>
internal class ResultEventArgs : EventArgs
{
	private readonly ResultValue _errorResult;
	private readonly byte[] _data;
	private readonly byte[] _ip;

	/// <summary>
	///  Creates the arguments for a receive event.
	/// </summary>
	/// <param name="result">Result of the operation.</param>
	/// <param name="data">Received bytes.</param>
	/// <param name="ip">Client ip.</param>
	internal ResultEventArgs(ResultValue result, byte[] data, byte[] ip)
	{
		_errorResult = result;
		_data = data;
		// Both arrays are stored by reference, so the readonly fields do not fix their contents.
		_ip = ip;
	}

	/// <summary>
	/// Get the receive result.
	/// </summary>
	internal ResultValue Result
	{
		get { return _errorResult; }
	}

	/// <summary>
	/// Get the received packet bytes.
	/// </summary>
	internal byte[] Data
	{
		get { return _data; }
	}

	/// <summary>
	/// Get the client ip.
	/// </summary>
	internal byte[] Address
	{
		get { return _ip; }
	}
}
