using System;
using System.Diagnostics;
using System.IO;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Writes errors to AutoLoader.log in the temp folder and to Trace.
    /// </summary>
    public static class AutoLogger
    {
        private static object logLock = new object();

        public static void ErrorLog(Exception exc, string message)
        {
            string entry = string.Format("{0} {1}: {2}", DateTime.Now, message, exc);
            Trace.WriteLine(entry);
            // Loads and discovery log from their own threads.
            lock (logLock)
            {
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "AutoLoader.log"), entry + Environment.NewLine);
            }
        }
    }
}
