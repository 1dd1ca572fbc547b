using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
    /// <summary>
    /// The settings of an audit trail log that its editor changes
    /// </summary>
    public interface IHmiAuditTrailLog
    {
        bool EnableAtSysStart { get; set; }
        bool DisplayAlarmMessage { get; set; }
        bool ForcingAllowedBypassSigning { get; set; }
        bool ForcingAllowedSpaceExceeded { get; set; }

        /// <summary>
        /// Raised with the property's name when one of the flags changes its value
        /// </summary>
        event ObjectChangedEventHandler ObjectChangedEvent;
    }

    /// <summary>
    /// A log of the operator's actions
    /// </summary>
    public class HmiAuditTrailLog : HmiBaseLog, IHmiAuditTrailLog
    {
        private bool enableAtSysStart;
        private bool displayAlarmMessage;
        private bool forcingAllowedBypassSigning;
        private bool forcingAllowedSpaceExceeded;

        public event ObjectChangedEventHandler ObjectChangedEvent;

        public bool EnableAtSysStart
        {
            get { return enableAtSysStart; }
            set { Change(ref enableAtSysStart, value, "EnableAtSysStart"); }
        }

        public bool DisplayAlarmMessage
        {
            get { return displayAlarmMessage; }
            set { Change(ref displayAlarmMessage, value, "DisplayAlarmMessage"); }
        }

        public bool ForcingAllowedBypassSigning
        {
            get { return forcingAllowedBypassSigning; }
            set { Change(ref forcingAllowedBypassSigning, value, "ForcingAllowedBypassSigning"); }
        }

        public bool ForcingAllowedSpaceExceeded
        {
            get { return forcingAllowedSpaceExceeded; }
            set { Change(ref forcingAllowedSpaceExceeded, value, "ForcingAllowedSpaceExceeded"); }
        }

        /// <summary>
        /// Free storage space in MB below which the low free space event is raised
        /// </summary>
        public int LowFreeStorageSpace { get; set; }

        private void Change(ref bool field, bool value, string propertyName)
        {
            if (field != value)
            {
                bool oldValue = field;
                field = value;
                ObjectChangedEvent?.Invoke(this, new ObjectChangedEventArgs(this, propertyName, oldValue));
            }
        }
    }
}
