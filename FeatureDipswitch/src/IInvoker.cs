/// <summary>
/// Contract that takes an untyped name and an object array and returns an untyped object.
/// </summary>
interface IInvoker
{
    object Invoke(object name, object[] index);
}
