// Stand-in of the host framework (Utah): the Dynamic snap-in, which keeps each object's event scripts.
using System.Collections;
using System.Collections.Generic;
using Siemens.Welrator.Hmi.Utah.Scripting;

namespace Siemens.Welrator.Hmi.Utah.Dynamics
{
    public interface IDynamicObject
    {
        object AnimationViewElement { get; }
    }

    public interface IDynamicSnapIn
    {
        ArrayList GetDynamicObjects(object owner, object[] objects, string dynamicType, ArrayList dynamicNames, bool create);
    }

    public class DynamicObject : IDynamicObject
    {
        public DynamicObject(object animationViewElement)
        {
            AnimationViewElement = animationViewElement;
        }

        public object AnimationViewElement { get; }
    }

    /// <summary>For an object and a name, that object's one event script of that name, created when asked to.</summary>
    public class DynamicSnapIn : IDynamicSnapIn
    {
        private readonly Dictionary<KeyValuePair<object, string>, DynamicObject> scripts = new Dictionary<KeyValuePair<object, string>, DynamicObject>();

        public ArrayList GetDynamicObjects(object owner, object[] objects, string dynamicType, ArrayList dynamicNames, bool create)
        {
            ArrayList found = new ArrayList();
            foreach (string name in dynamicNames)
            {
                KeyValuePair<object, string> key = new KeyValuePair<object, string>(owner, name);
                DynamicObject script;
                if (!scripts.TryGetValue(key, out script) && create)
                {
                    script = scripts[key] = new DynamicObject(new EventScript(name));
                }
                if (script != null)
                {
                    found.Add(script);
                }
            }
            return found;
        }
    }
}
