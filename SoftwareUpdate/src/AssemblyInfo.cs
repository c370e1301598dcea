using System.Runtime.CompilerServices;

// The tests drive the hex record parsers and the flash page splitter, which are internal.
[assembly: InternalsVisibleTo("MultiOne.Tests")]
