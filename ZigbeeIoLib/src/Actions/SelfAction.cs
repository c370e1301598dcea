/*
 * Wraps a parameterless SelfActionDelegate as an IAction; Execute calls it, or does nothing when
 * it was built with null.
 */
namespace ZigbeeIoLib.Actions
{
    internal class SelfAction : IAction
    {
        private readonly SelfActionDelegate selfActionDelegate;

        public SelfAction(SelfActionDelegate d)
        {
            selfActionDelegate = d;
        }

        public void Execute()
        {
            if (selfActionDelegate != null)
            {
                selfActionDelegate();
            }
        }
    }
}
