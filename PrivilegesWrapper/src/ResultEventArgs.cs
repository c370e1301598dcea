using System;

namespace PrivilegesWrapper
{
	/// <summary>
	/// Carries the result the licence library reports when its privileges change.
	/// </summary>
	internal class ResultEventArgs : EventArgs
	{
		public ResultEventArgs(bool result)
		{
			Result = result;
		}

		public bool Result { get; }
	}
}
