/*
 * Writes the message and the full exception text to the console; additionalProps are not written.
 */
using System;
using System.Collections.Generic;
using MiroLia.Moblile.Shared;

namespace MiroLia.Mobile.Droid
{
    public class ConsoleLogger : ILogger
    {
        public void Error(string message, Exception ex, Dictionary<string, string> additionalProps = null)
        {
            Console.WriteLine($"{message}: {ex}");
        }
    }
}
