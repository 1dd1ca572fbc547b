// Stand-in of the host framework (Utah): the host's services (focus, snap-in host, help, texts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Siemens.Welrator.Hmi.Utah.Common.Services
{
    public interface IGlobalFocusService
    {
        ICollection GetSelectedComponents();
    }

    /// <summary>The components selected in the host.</summary>
    public class GlobalFocusService : IGlobalFocusService
    {
        private ICollection selected = new object[0];

        public event EventHandler SelectionChanged;

        public ICollection GetSelectedComponents() => selected;

        public void SetSelectedComponents(ICollection components)
        {
            selected = components;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public interface ISnapInHost
    {
        object this[Type hmiType] { get; }
    }

    /// <summary>The snap-ins loaded by the host, by the type they manage.</summary>
    public class SnapInHost : ISnapInHost
    {
        private readonly Dictionary<Type, object> snapIns = new Dictionary<Type, object>();

        public object this[Type hmiType]
        {
            get { object snapIn; return snapIns.TryGetValue(hmiType, out snapIn) ? snapIn : null; }
            set { snapIns[hmiType] = value; }
        }
    }

    /// <summary>A text read in the current language from the resources of a type.</summary>
    public class MultiLanguageString
    {
        private readonly string key;
        private readonly Type type;

        public MultiLanguageString(string key, Type type)
        {
            this.key = key;
            this.type = type;
        }

        public override string ToString() => new ResourceManager(type).GetString(key);
    }

    public interface IHmiHelp
    {
        void RegisterHelp(Control control, string helpId, MultiLanguageString toolTip);
        void UnregisterHelp(Control control);
    }
}
