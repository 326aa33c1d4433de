/*
 * Logging contract with one error method taking a message, exception and optional extra
 * properties.
 */
using System;
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared
{
    public interface ILogger
    {
        void Error(string message, Exception ex, Dictionary<string, string> additionalProps = null);
    }
}
