using System.Runtime.CompilerServices;

// The tests drive the address assignment rules of the driver addressing scripts, which are internal.
[assembly: InternalsVisibleTo("MultiOne.Tests")]
