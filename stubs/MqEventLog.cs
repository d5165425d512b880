// Stand-in for MqUtilsNET's MqEventLog, which is not on this machine: each entry is written
// as one line on standard error.
using System;

namespace MqUtilsNET
{
    public static class MqEventLog
    {
        public enum EventLogLevel
        {
            Normal,
            Debug
        }

        public static void LogInformation(string sMessage, EventLogLevel eLevel = EventLogLevel.Normal)
        {
            Console.Error.WriteLine("Information (" + eLevel + "): " + sMessage);
        }

        public static void LogWarning(string sMessage, EventLogLevel eLevel = EventLogLevel.Normal)
        {
            Console.Error.WriteLine("Warning (" + eLevel + "): " + sMessage);
        }

        public static void LogError(Exception ex)
        {
            Console.Error.WriteLine("Error: " + ex);
        }
    }
}
