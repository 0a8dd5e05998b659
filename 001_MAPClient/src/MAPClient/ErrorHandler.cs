using System;

namespace MAPClient
{
    /// <summary>
    /// Keeps the error of the last failed project load.
    /// </summary>
    public class ErrorHandler
    {
        public static string lastAppLoadError = null;
    }
}
