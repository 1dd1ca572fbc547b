// Stand-in of the host framework (Utah): the marks of a snap-in class and the host's resources.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Welrator.Hmi.Utah.Framework
{
    /// <summary>Marks the class that the host loads as a snap-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UtahSnapInAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UtahLocalAttribute : Attribute
    {
    }
}

namespace Siemens.Welrator.Hmi.Utah.Framework.Resources
{
    public interface IMenuItemResource
    {
        bool Visible { get; set; }
    }

    /// <summary>A menu item of the host.</summary>
    public class MenuItemResource : IMenuItemResource
    {
        private readonly ToolStripItem item;

        public MenuItemResource(ToolStripItem item)
        {
            this.item = item;
        }

        /// <summary>The item's own visibility, also while its menu is closed.</summary>
        public bool Visible
        {
            get { return item.Available; }
            set { item.Available = value; }
        }
    }

    /// <summary>The host's named resources (menu items and the like).</summary>
    public class UtahResourceManager
    {
        private readonly Dictionary<string, object> resources = new Dictionary<string, object>();

        public void Add(string name, object resource)
        {
            resources[name] = resource;
        }

        public object GetResource(string name, object owner)
        {
            object resource;
            return resources.TryGetValue(name, out resource) ? resource : null;
        }
    }
}
