using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
    /// <summary>
    /// Common part of all logs: where a log is stored
    /// </summary>
    public class HmiBaseLog : HmiObject
    {
        /// <summary>
        /// Path of a log that is kept in memory and not in a file
        /// </summary>
        public const string MemoryPath = "Memory";

        /// <summary>
        /// Storage location of the log
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Medium the log is stored on
        /// </summary>
        public string StorageMedia { get; set; }
    }

    /// <summary>
    /// A log of tag values
    /// </summary>
    public interface IHmiDataLog
    {
    }

    /// <summary>
    /// A log of tag values; tags name it as their DataLog
    /// </summary>
    public class HmiDataLog : HmiBaseLog, IHmiDataLog
    {
    }

    /// <summary>
    /// A log of messages
    /// </summary>
    public interface IHmiEventLog
    {
    }

    /// <summary>
    /// A log of messages; message classes name it as their Archive
    /// </summary>
    public class HmiEventLog : HmiBaseLog, IHmiEventLog
    {
    }
}
