// Stand-in of the host framework (Utah): the base of a view; the grid of its objects when asked for.
using System;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.Arrange;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Project;
using Siemens.Welrator.Hmi.Utah.UIClasses.Grid;

namespace Siemens.Welrator.Hmi.Utah.Common.UI
{
    public class GridViewBase : Form
    {
        protected bool showHeadline = true;
        protected IContext context;
        protected ObjectManager baseManager;
        protected HmiProject managerHost;
        protected IHmiObject baseHmiObject;
        private UtahGrid grid;
        private bool hooked;

        /// <summary>The host opens the view in its context on the objects of a type.</summary>
        public void Initialize(IContext viewContext, Type hmiType)
        {
            context = viewContext;
            managerHost = context.GetService(typeof(HmiProject)) as HmiProject;
            baseManager = new ObjectManager(managerHost, hmiType, context);
            baseHmiObject = BaseHandle.GetHmiObject(context);
            DoInitializeUtahComponent();
            hooked = true;
            HookEvents();
        }

        /// <summary>The grid of the view's objects under its context object.</summary>
        public UtahGrid Grid
        {
            get
            {
                if (grid == null)
                {
                    grid = new UtahGrid(context) { Dock = DockStyle.Fill };
                    grid.ShowObjects(baseManager.GetHmiObjectCollection(new ExcludeFilter(true, false, true), baseHmiObject?.Handle));
                    Controls.Add(grid);
                }
                return grid;
            }
        }

        public virtual bool OnCommand(object sender, CommandArgs commandArgs) => false;

        protected virtual void OnCultureChanged(object sender, HmiObjectEventArgs args)
        {
        }

        protected virtual void OnDeviceTypeChanged(object source, DeviceTypeChangeEventArgs e)
        {
        }

        protected virtual void DoInitializeUtahComponent()
        {
        }

        protected virtual void HookEvents()
        {
            managerHost.CultureChanged += OnCultureChanged;
            managerHost.DeviceTypeChanged += OnDeviceTypeChanged;
        }

        protected virtual void UnHookEvents()
        {
            managerHost.CultureChanged -= OnCultureChanged;
            managerHost.DeviceTypeChanged -= OnDeviceTypeChanged;
        }

        /// <summary>A closed view lets go of the host's events.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && hooked)
            {
                hooked = false;
                UnHookEvents();
            }
            base.Dispose(disposing);
        }
    }
}
