/// <summary>
/// Invocation contract taking a value plus index arguments and returning an object.
/// </summary>
internal interface IRemoteCall
{
    object Invoke(object value, object[] indexers);
}
