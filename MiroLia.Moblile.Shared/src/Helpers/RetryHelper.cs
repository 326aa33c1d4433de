using System;
using System.Threading.Tasks;

namespace MiroLia.Moblile.Shared.Helpers
{
    public static class RetryHelper
    {
        /// <summary>
        /// Runs the operation up to the given number of times, waiting between tries while it
        /// throws TException; the last failure is rethrown.
        /// </summary>
        public static async Task RetryOnExceptionAsync<TException>(int times, TimeSpan delay, Func<Task> operation) where TException : Exception
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    await operation();
                    return;
                }
                catch (TException) when (attempt < times)
                {
                    await Task.Delay(delay);
                }
            }
        }
    }
}
