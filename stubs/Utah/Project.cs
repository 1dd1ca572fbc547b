// Stand-in of the host framework (Utah): the project, its object managers and the loading helper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.Arrange;
using Siemens.Welrator.Hmi.Utah.Device;

namespace Siemens.Welrator.Hmi.Utah.Project
{
    /// <summary>The objects of a project, each under its parent, and the host's language.</summary>
    public class HmiProject
    {
        public List<HmiObject> Objects { get; } = new List<HmiObject>();

        public event HmiObjectEventHandler CultureChanged;
        public event EventHandler<DeviceTypeChangeEventArgs> DeviceTypeChanged;

        public T Add<T>(T obj, IHmiObject parent) where T : HmiObject
        {
            obj.Parent = parent;
            HmiDevice device = obj as HmiDevice;
            if (device != null)
            {
                device.Owner = this;
            }
            Objects.Add(obj);
            return obj;
        }

        /// <summary>The object manager of one type.</summary>
        public ObjectManager this[Type hmiType] => new ObjectManager(this, hmiType, null);

        /// <summary>Switches the host's language.</summary>
        public void SetLanguage(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureChanged?.Invoke(this, new HmiObjectEventArgs(culture));
        }

        internal void RaiseDeviceTypeChanged(HmiDevice device)
        {
            DeviceTypeChanged?.Invoke(this, new DeviceTypeChangeEventArgs(device));
        }
    }

    /// <summary>Lists the objects of one type.</summary>
    public class ObjectManager
    {
        private readonly HmiProject project;
        private readonly Type hmiType;

        public ObjectManager(HmiProject project, Type hmiType, IContext context)
        {
            this.project = project;
            this.hmiType = hmiType;
            Context = context;
        }

        public IContext Context { get; }

        /// <summary>The objects of this type under the parent (directly, or anywhere below it
        /// when the filter includes sub folders); internal objects when the filter keeps them.</summary>
        public List<IHmiObject> GetHmiObjectCollection(ExcludeFilter filter, HmiObjectHandle parentHandle)
        {
            IHmiObject parent = parentHandle?.GetHmiBaseObject(Context);
            return project.Objects.Where(o => hmiType.IsInstanceOfType(o)
                    && (parent == null || o.Parent == parent || (filter != null && filter.SubFolders && IsBelow(o, parent)))
                    && !(filter != null && filter.Internal && o.Internal))
                .Cast<IHmiObject>().ToList();
        }

        private static bool IsBelow(HmiObject obj, IHmiObject parent)
        {
            for (IHmiObject p = obj.Parent; p != null; p = (p as HmiObject)?.Parent)
            {
                if (p == parent) return true;
            }
            return false;
        }
    }

    public static class DAHelper
    {
        public static object LoadObjects(ObjectManager manager, MemberSelector selector)
        {
            return new ArrayList(manager.GetHmiObjectCollection(selector.Filter, selector.Parent.Handle));
        }
    }
}
