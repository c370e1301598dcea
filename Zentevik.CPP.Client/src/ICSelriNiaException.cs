using System;
using System.Security.Permissions;

/// <summary>
/// This class provides the declaration for the exceptions that might occur while un-marshalling native 
/// data to wrapper struct types etc.
/// </summary>
[Serializable()]
class ICSelriNiaException : System.Exception
{
  // When an inner exception is not available
  internal ICSelriNiaException( string message ) : base( message ) { }
}
