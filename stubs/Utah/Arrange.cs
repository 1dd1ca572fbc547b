// Stand-in of the host framework (Utah): what a load of objects selects.
using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Common.UI.Arrange
{
    /// <summary>Internal: leave out internal objects; SubFolders: look below sub folders too.</summary>
    public class ExcludeFilter
    {
        public ExcludeFilter(bool internalObjects, bool folders, bool subFolders)
        {
            Internal = internalObjects;
            SubFolders = subFolders;
        }

        public bool Internal { get; }
        public bool SubFolders { get; }
    }

    public class ParentFilter
    {
        public ParentFilter(HmiObjectHandle handle)
        {
            Handle = handle;
        }

        public HmiObjectHandle Handle { get; }
    }

    public class MemberSelector
    {
        public MemberSelector(ExcludeFilter filter, ParentFilter parent, object sort)
        {
            Filter = filter;
            Parent = parent;
        }

        public ExcludeFilter Filter { get; }
        public ParentFilter Parent { get; }
    }
}
