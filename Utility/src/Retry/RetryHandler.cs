namespace Utility.Retry
{
    using System.Collections.Generic;

    public sealed class RetryHandler
    {
        /// <summary>
        /// Static, so only one handler can be executing at a time.
        /// </summary>
        private static Operation? _currentOperation;

        readonly int _maxRetryCount;

        public RetryHandler(int maxRetry = 1)
        {
            _maxRetryCount = maxRetry;
        }

        readonly List<Operation> _operations = new List<Operation>();

        /// <summary>
        /// Lets the running operation find its signal to report success or failure; null outside
        /// Execute.
        /// </summary>
        public static IRetrySync? GetSync()
        {
            if (_currentOperation == null)
            {
                return null;
            }

            return _currentOperation.Sync;
        }

        public void Add(System.Delegate method, params object[] parameters)
        {
            _operations.Add(new Operation(method, parameters));
        }

        /// <summary>
        /// Runs operations strictly in order, each finishing before the next starts.
        /// </summary>
        public void Execute()
        {
            _operations.ForEach(PerformCurrent);
            _currentOperation = null;
        }

        void PerformCurrent(Operation op)
        {
            _currentOperation = op;
            PerformSync(op);
        }

        /// <summary>
        /// The signal is reset before each attempt, so every wait awaits that attempt's own outcome.
        /// With maxRetry 1 the method runs at most twice: the first run plus one retry.
        /// </summary>
        void PerformSync(Operation op)
        {
            var counter = 0;
            do
            {
                op.Sync.Reset();
                ((dynamic)op.Method).DynamicInvoke(op.Params);
                // Blocks with no timeout until the operation calls Set.
                op.Sync.Wait();
            }
            while (op.Sync.Retry() && counter++ < _maxRetryCount);
        }
    }
}
