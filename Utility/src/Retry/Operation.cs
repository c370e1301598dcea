/*
 * Bundles a delegate and its arguments with a new DefaultRetry, so each operation has its own
 * outcome flag.
 */
namespace Utility.Retry
{
    using System;

    public class Operation
    {
        public Operation(Delegate method, params object[] parameters)
        {
            Method = method;
            Sync = new DefaultRetry();
            Params = parameters;
        }

        public object Method { get; set; }

        public object[] Params { get; set; }

        public IRetrySync Sync { get; set; }
    }
}
