/*
 * Event arguments pairing a list of 16-bit group ids with an error code; either constructor leaves
 * the list non-null.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.Operations;
using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib
{
  internal class GroupIdCreatedEventArgs : ResultEventArgs
  {
    public System.Collections.Generic.List<UInt16> groupIdList;
    /// <summary>
    /// Error-only results get an empty list, so readers can test Count instead of null.
    /// </summary>
    public GroupIdCreatedEventArgs(Error error) : this(new System.Collections.Generic.List<UInt16>(), error)
    {
    }
    public GroupIdCreatedEventArgs(System.Collections.Generic.List<UInt16> groupIdList, Error error) : base(error)
    {
      // Copies the list, so later changes to the caller's list don't reach these args.
      this.groupIdList = new System.Collections.Generic.List<UInt16>(groupIdList);
    }
  }
}
