/*
 * Holds one memory bank's address and the list of feature ids stored on it, which
 * CapabilityMemoryBankMap copies and trims per node.
 */
using System.Collections.Generic;

internal class Capability
{
	private int _bankNumber;

	private List<FeatureId2> _capabilitiesList;

	internal Capability(int address)
	{
		this.Address = address;
	}

	internal int Address
	{
		get
		{
			return _bankNumber;
		}

		private set
		{
			this._bankNumber = value;
		}
	}

	internal List<FeatureId2> Capabilities
	{
		get
		{
			return _capabilitiesList;
		}

		set
		{
			this._capabilitiesList = value;
		}
	}
}
