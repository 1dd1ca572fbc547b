// Stand-in of the host framework (Utah): the plain object model, handles, context and type resolver.
using System;
using System.Collections.Generic;
using Siemens.Welrator.Hmi.Utah.Device;

namespace Siemens.Welrator.Hmi.Utah.Common.Base
{
    public interface IContext
    {
        object GetService(Type serviceType);
    }

    /// <summary>Services by type; a view's context asks its parent for what it does not hold.</summary>
    public class Context : IContext
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly IContext parent;

        public Context(IContext parent = null)
        {
            this.parent = parent;
        }

        public void AddService(Type serviceType, object service)
        {
            services[serviceType] = service;
        }

        public object GetService(Type serviceType)
        {
            object service;
            return services.TryGetValue(serviceType, out service) ? service : parent?.GetService(serviceType);
        }
    }

    public delegate void HmiObjectEventHandler(object sender, HmiObjectEventArgs e);
    public delegate void ObjectChangedEventHandler(object sender, ObjectChangedEventArgs e);

    public class HmiObjectEventArgs : EventArgs
    {
        public HmiObjectEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; }
    }

    public class ObjectChangedEventArgs : HmiObjectEventArgs
    {
        public ObjectChangedEventArgs(object obj, string propertyName, object oldValue)
            : base(obj)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public interface IHmiObject
    {
        HmiObjectHandle Handle { get; }
        Type HmiType { get; }
        IHmiObject Device { get; }
        IHmiDeviceProxy Proxy { get; }
        IHmiObject BaseHmiObject { get; }
        bool Internal { get; set; }
        event HmiObjectEventHandler ObjectModifiedEvent;
    }

    /// <summary>A plain project object: a name, a parent, a handle and a proxy.</summary>
    public class HmiObject : IHmiObject
    {
        private bool isInternal;

        public HmiObject()
        {
            Handle = new HmiObjectHandle(this);
            Proxy = new DeviceProxyBase(this);
        }

        public string Name { get; set; }
        public IHmiObject Parent { get; set; }
        public HmiObjectHandle Handle { get; }
        public Type HmiType => GetType();
        public virtual IHmiObject Device => (Parent as HmiObject)?.Device ?? Parent;
        public IHmiDeviceProxy Proxy { get; }
        public IHmiObject BaseHmiObject => this;

        public bool Internal
        {
            get { return isInternal; }
            set
            {
                bool old = isInternal;
                isInternal = value;
                ObjectModifiedEvent?.Invoke(this, new ObjectChangedEventArgs(this, "Internal", old));
            }
        }

        public event HmiObjectEventHandler ObjectModifiedEvent;

        public override string ToString() => Name;
    }

    public class BaseHandle
    {
        /// <summary>The object that a view's context is opened on.</summary>
        public static IHmiObject GetHmiObject(IContext context)
        {
            return (context?.GetService(typeof(BaseHandle)) as HmiObjectHandle)?.GetHmiBaseObject(context);
        }
    }

    public class HmiObjectHandle : BaseHandle
    {
        private readonly IHmiObject target;

        public HmiObjectHandle(IHmiObject target)
        {
            this.target = target;
        }

        public Type HmiType => target.HmiType;

        public IHmiObject GetHmiBaseObject(IContext context) => target;
    }

    public interface IHmiFolder
    {
        Type SourceHmiType { get; }
        int SubId { get; }
        int Id { get; }
        HmiObjectHandle Handle { get; }
    }

    /// <summary>A folder holding objects of one type.</summary>
    public class HmiFolder : HmiObject, IHmiFolder
    {
        public HmiFolder(Type sourceHmiType, int subId, int id)
        {
            SourceHmiType = sourceHmiType;
            SubId = subId;
            Id = id;
        }

        public Type SourceHmiType { get; }
        public int SubId { get; }
        public int Id { get; }
    }

    /// <summary>Resolves the object types of all snap-ins by name.</summary>
    public static class TypeResolver
    {
        private const string Logging = "Siemens.Welrator.Hmi.Utah.Logging.{0}, Siemens.Welrator.Hmi.Utah.Logging";

        public static Type DataLog => Type.GetType(string.Format(Logging, "HmiDataLog"));
        public static Type EventLog => Type.GetType(string.Format(Logging, "HmiEventLog"));
        public static Type AuditTrailLog => Type.GetType(string.Format(Logging, "HmiAuditTrailLog"));
        public static Type Folder => typeof(HmiFolder);
        public static Type Tag => typeof(Utah.Tag.HmiTag);
        public static Type MessageClass => typeof(Utah.Message.HmiMessageClass);
        public static Type Dynamic => typeof(Dynamics.IDynamicObject);
    }

    public class CommandArgs : EventArgs
    {
        public CommandArgs(string commandID)
        {
            CommandID = commandID;
        }

        public string CommandID { get; }
    }

    public interface ICommandTarget
    {
        bool OnCommand(object sender, CommandArgs commandArgs);
    }
}
