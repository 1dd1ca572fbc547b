// Stand-in of the host framework (Utah): the error service writes each message to its channel.
using System;
using System.Diagnostics;
using System.IO;

namespace Siemens.Welrator.Hmi.Utah.SystemDiagnosis
{
    public enum OutputChannels { Trace, ConsoleAndLogFile, SystemLog }

    public enum MessageLevels { Error, Warning }

    public class ErrorService
    {
        /// <summary>The host's log file.</summary>
        public static string LogFile { get; set; } = Path.Combine(Path.GetTempPath(), "Utah.log");

        public static void AddMessage(object sender, OutputChannels channel, int id, MessageLevels level, string message,
                                      string detail = "", Exception exception = null, string helpKey = "", params object[] args)
        {
            string line = string.Format("{0} {1} {2}: {3} {4}", level, sender?.GetType().Name, id, message, exception?.Message).TrimEnd();
            if (channel == OutputChannels.Trace)
            {
                Trace.WriteLine(line);
                return;
            }
            if (channel == OutputChannels.ConsoleAndLogFile)
            {
                Console.WriteLine(line);
            }
            File.AppendAllText(LogFile, line + Environment.NewLine);
        }

        public static void AddMessageToLogFile(object sender, Exception exception)
        {
            File.AppendAllText(LogFile, sender?.GetType().Name + ": " + exception + Environment.NewLine);
        }
    }
}
