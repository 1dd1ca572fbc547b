// Stand-in of the host framework (Utah): devices and the device proxy of an object.
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Device
{
    public interface IHmiDeviceProxy
    {
        IHmiObject BaseHmiObject { get; }
    }

    /// <summary>Answers for an object's properties: which values they take and which are read-only.</summary>
    public class DeviceProxyBase : IHmiDeviceProxy
    {
        private readonly HashSet<string> readonlyMarks = new HashSet<string>();

        public DeviceProxyBase(IHmiObject baseHmiObject)
        {
            BaseHmiObject = baseHmiObject;
        }

        public IHmiObject BaseHmiObject { get; }

        /// <summary>The host marks a property read-only (or clears the mark).</summary>
        public void SetReadonly(string property, bool isReadonly)
        {
            if (isReadonly) readonlyMarks.Add(property); else readonlyMarks.Remove(property);
        }

        public bool IsValid(string property, object value)
        {
            PropertyInfo info = BaseHmiObject.GetType().GetProperty(property);
            return info != null && info.CanWrite && (value == null || info.PropertyType.IsInstanceOfType(value));
        }

        public bool IsReadonly(string property)
        {
            PropertyInfo info = BaseHmiObject.GetType().GetProperty(property);
            return info == null || !info.CanWrite || readonlyMarks.Contains(property);
        }
    }

    public class DeviceTypeChangeEventArgs : EventArgs
    {
        public DeviceTypeChangeEventArgs(IHmiObject deviceHmiObject)
        {
            DeviceHmiObject = deviceHmiObject;
        }

        public IHmiObject DeviceHmiObject { get; }
    }

    /// <summary>A device of the project; its type change is announced by the project.</summary>
    public class HmiDevice : HmiObject
    {
        private string deviceType;

        public override IHmiObject Device => this;

        internal Project.HmiProject Owner { get; set; }

        public string DeviceType
        {
            get { return deviceType; }
            set
            {
                deviceType = value;
                Owner?.RaiseDeviceTypeChanged(this);
            }
        }
    }
}
