// Stand-in of the host framework (Utah): the base class of a snap-in and how the host calls it.
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Framework.Resources;

namespace Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI
{
    [Flags]
    public enum ViewOpenMode { DockedWindow = 1, FloatingWindow = 2 }

    public enum IconTypes { FolderClosed, FolderOpened, Instance }

    public enum VisibleCases { visibleInGeneratorBrowserForIndependant, visibleInEditorBrowserForIndependant, visibleInEditorBrowserForFolder }

    /// <summary>The view that opens for objects of a type.</summary>
    public class ViewDescriptor
    {
        public ViewDescriptor(Type hmiType, Type viewType, ViewOpenMode openMode)
        {
            HmiType = hmiType;
            ViewType = viewType;
        }

        public Type HmiType { get; }
        public Type ViewType { get; }
    }

    public abstract class SnapInBaseUI : ICommandTarget
    {
        protected SnapInBaseUI(ViewDescriptor[] viewDescriptors, int id)
        {
            ViewDescriptors = viewDescriptors;
        }

        public ViewDescriptor[] ViewDescriptors { get; }

        public IContext Context { get; private set; }

        public UtahResourceManager ResourceManager => Context?.GetService(typeof(UtahResourceManager)) as UtahResourceManager;

        /// <summary>The host hands the snap-in its context; then the snap-in hooks its events.</summary>
        public void Initialize(IContext context)
        {
            Context = context;
            DoHookEvents();
        }

        /// <summary>The host's command entry.</summary>
        public bool OnCommand(object sender, CommandArgs commandArgs) => DoCommand(sender, commandArgs);

        /// <summary>The host asks whether objects of a type may go into a folder.</summary>
        public bool AcceptsInFolder(Type hmiType, IHmiFolder folder) => IsFolderCompatible(hmiType, folder);

        /// <summary>The host opens the view of an object (or of a folder's objects) in a new view context.</summary>
        public GridViewBase OpenView(IHmiObject target)
        {
            Type hmiType = (target as IHmiFolder)?.SourceHmiType ?? target.HmiType;
            ViewDescriptor descriptor = ViewDescriptors.First(d => d.HmiType == hmiType);
            Base.Context viewContext = new Base.Context(Context);
            viewContext.AddService(typeof(BaseHandle), target.Handle);
            GridViewBase view = (GridViewBase)Activator.CreateInstance(descriptor.ViewType);
            view.Initialize(viewContext, hmiType);
            return view;
        }

        protected virtual void DoHookEvents()
        {
        }

        protected virtual bool DoCommand(object sender, CommandArgs commandArgs) => false;

        protected virtual bool IsFolderCompatible(Type hmiType, IHmiFolder folderToCheck) => hmiType.IsAssignableFrom(folderToCheck.SourceHmiType);

        public virtual Icon GetIcon(IconTypes requestedIcon, Type hmiType) => null;

        public virtual Icon GetIcon(IconTypes requestedIcon, IHmiObject requestedHmiObject) => null;

        public virtual bool IsVisible(Type hmiType, VisibleCases requestedCase) => false;

        /// <summary>A resource of the snap-in's own assembly.</summary>
        protected virtual object GetSnapInResource(string name) => new ResourceManager(GetType()).GetObject(name);
    }
}
