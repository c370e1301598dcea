/// <summary>
/// Read and write values of an access choice, numbered from one.
/// </summary>
internal enum AccessMode
{
    Read = 1,
    Write = 2
}
