using System.Runtime.CompilerServices;

// The tests drive the reader adapter, the memory manager and the bank handlers, which are internal.
[assembly: InternalsVisibleTo("MultiOne.Tests")]
